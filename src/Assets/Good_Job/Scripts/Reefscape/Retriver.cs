/*
 * Reads the saved email, password and logged-in flag at start, then posts them to fetch account
 * data: once on the first frame the flag equals 1, and again every updateCooldown seconds. A
 * response fills the public id, which ReefscapeSend posts as the user ID, and stores the team name
 * and number in PlayerPrefs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// JsonUtility fills these fields by matching JSON key names to field names; keys the response
/// lacks leave the defaults, 0 or null.
/// </summary>
[System.Serializable]
public class TeamData
{
    public int id;
    public string teamName;
    public string teamNumber;
}

public class Retriver : MonoBehaviour
{
    private string email;
    private string password;
    private int loggedIn;

    public int id;
    private string teamName;
    private string teamNumber;

    public float timer;

    private bool isFirst = true;
    public float updateCooldown = 10.0f;

    private void Start()
    {
        email = PlayerPrefs.GetString("Email");
        password = PlayerPrefs.GetString("Password");
        loggedIn = PlayerPrefs.GetInt("LoggedIn");
    }

    private void Update()
    {
        timer += Time.deltaTime;

        // The first fetch skips the cooldown check on its frame and restarts the timer, so the
        // next one comes updateCooldown seconds later, 10 s by default.
        if(isFirst && loggedIn == 1)
        {
            StartCoroutine(Retrive(email, password));
            timer = 0.0f;
            isFirst = false;
            return;
        }

        if (timer >= updateCooldown)
        {
            StartCoroutine(Retrive(email, password));
            timer = 0.0f;
        }
    }

    IEnumerator Retrive(string Email, string Password)
    {
        WWWForm form = new WWWForm();

        form.AddField("Email", Email);
        form.AddField("Password", Password);
        using (UnityWebRequest www = UnityWebRequest.Post("https://scouting-db.example/Account/GetAccountData.php", form))
        {
            yield return www.SendWebRequest();

            if (www.result == UnityWebRequest.Result.Success)
            {
                string jsonResponse = www.downloadHandler.text;
                Debug.Log("Response: " + jsonResponse);

                TeamData teamData = JsonUtility.FromJson<TeamData>(jsonResponse);

                if (teamData != null)
                {
                    id = teamData.id;
                    teamName = teamData.teamName;
                    teamNumber = teamData.teamNumber;

                    PlayerPrefs.SetString("TeamName", teamName);
                    PlayerPrefs.SetString("TeamNumber", teamNumber);
                    PlayerPrefs.Save();
                }
            }
        }
    }
}
