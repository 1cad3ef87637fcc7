/*
 * Checks connectivity with a GET request once at start and again every 15 seconds. On a connection
 * or protocol error it disables submit and shows the warning; otherwise it enables submit and
 * hides the warning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class InternetCheck : MonoBehaviour
{
    public GameObject warning;
    public Button submit;
    public float timer;
    public bool isFirst = true;
    public float timer2;

    private void Start()
    {
        StartCoroutine(CheckInternetConnection());
    }

    private void Update()
    {
        timer += Time.deltaTime;
        timer2 += Time.deltaTime;

        // The timer goes back to 0 instead of subtracting 15, so overshoot is dropped: a frame
        // that reaches 15.02 starts the next interval at 0.
        if (timer >= 15)
        {
            StartCoroutine(CheckInternetConnection());
            timer = 0;
        }
    }

    private IEnumerator CheckInternetConnection()
    {
        using (UnityWebRequest www = UnityWebRequest.Get("https://httpbin.org/ip"))
        {
            yield return www.SendWebRequest();

            // Any other result, such as a data processing error, takes the success branch.
            if (www.result == UnityWebRequest.Result.ConnectionError || www.result == UnityWebRequest.Result.ProtocolError)
            {
                Debug.Log("No internet connection: " + www.error);
                Debug.Log("Response Code: " + www.responseCode.ToString());
                submit.interactable = false;
                warning.SetActive(true);
            }
            else
            {
                submit.interactable = true;
                warning.SetActive(false);
            }
        }
    }
}
