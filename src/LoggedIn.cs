/*
 * At startup, chooses which canvas in canvases to show from the LoggedIn flag in PlayerPrefs. With
 * a value of 1, the first canvas is activated and all the others are hidden. Otherwise the first
 * is left as it is, the second is activated and the rest are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoggedIn : MonoBehaviour
{
    private int loggedIn;

    private bool isFirst = true, isSecond = true;

    public List<GameObject> canvases;

    void Start()
    {
        // A missing key reads as 0, so a fresh install takes the logged-out path.
        loggedIn = PlayerPrefs.GetInt("LoggedIn");

        Debug.Log(loggedIn);        

        foreach (GameObject canvas in canvases)
        {
            if (loggedIn == 1)
            {
                // isFirst and isSecond track the position in the loop. For example, with three
                // canvases and loggedIn 0, the first is untouched, the second is shown and the
                // third is hidden.
                if (isFirst) 
                {
                    canvas.SetActive(true);
                    isFirst = false;
                }

                else 
                {
                    canvas.SetActive(false);
                }
            }
            
            else
            {
                if (isFirst) 
                {
                    isFirst = false;
                }
                
                else if (!isFirst && isSecond) 
                {
                    canvas.SetActive(true);
                    isSecond = false;
                }

                else
                {
                    canvas.SetActive(false);
                }
            }
        }
    }
}
