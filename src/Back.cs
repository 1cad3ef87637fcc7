/*
 * Shows or hides each listed canvas object using the flag at the same index in a parallel list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Back : MonoBehaviour
{
    public List<GameObject> canvasList;
    public List<bool> canvasBoolList;

    public void Change()
    {
        // Pairs are matched by index, so lists of different lengths log an error and change
        // nothing.
        if(canvasList.Count == canvasBoolList.Count)
        {
            for (int i = 0; i < canvasList.Count; i++)
            {
                canvasList[i].gameObject.SetActive(canvasBoolList[i]);
            } 
        }
        else
        {
            Debug.LogError("Both lists must contain the same number.");
        }
    }
}
