/*
 * Polls a web endpoint about once per second for the six driver-station values, copies the JSON
 * reply into public fields that other scripts read, and stores them in PlayerPrefs. Update adds up
 * frame time and starts one request coroutine per elapsed second. Each coroutine posts an empty
 * form, parses the reply and, on success, overwrites all six fields.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class Driverstation : MonoBehaviour
{
    public string red1, red2, red3, blue1, blue2, blue3;
    public float timer;

    void Update()
    {
        timer += Time.deltaTime;

        if (timer >= 1)
        {
            StartCoroutine(driverstation());
            // Set to zero rather than reduced by one, so leftover time is dropped; a request that
            // takes longer than a second runs alongside the next one.
            timer = 0;
        }
    }

    IEnumerator driverstation()
    {
        WWWForm form = new WWWForm();

        using UnityWebRequest www = UnityWebRequest.Post("https://database.example/Driverstation/DriverstationUpdate.php", form);

        yield return www.SendWebRequest();

        if (www.result == UnityWebRequest.Result.Success)
        {
            // JsonUtility maps the reply's keys onto the six fields of DriverstationVar that have
            // the same names.
            DriverstationVar our_data = JsonUtility.FromJson<DriverstationVar>(www.downloadHandler.text.Trim());

            if (our_data != null)
            {
                red1 = our_data.red1;
                red2 = our_data.red2;
                red3 = our_data.red3;
                blue1 = our_data.blue1;
                blue2 = our_data.blue2;
                blue3 = our_data.blue3;

                PlayerPrefs.SetString("Blue1", blue1);
                PlayerPrefs.SetString("Blue2", blue2);
                PlayerPrefs.SetString("Blue3", blue3);
                PlayerPrefs.SetString("Red1", red1);
                PlayerPrefs.SetString("Red2", red2);
                PlayerPrefs.SetString("Red3", red3);
                PlayerPrefs.Save();
            }
            else
            {
                Debug.LogError("No user found.");
            }
        }
        else
        {
            Debug.LogError(www.error);
        }
    }
}

/// <summary>
/// Marked Serializable so JsonUtility can fill it; the field names must match the JSON keys in the
/// reply.
/// </summary>
[System.Serializable]
public class DriverstationVar
{
    public string blue1;
    public string blue2;
    public string blue3;
    public string red1;
    public string red2;
    public string red3;
}
