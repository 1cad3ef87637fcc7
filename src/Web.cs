/*
 * Posts account forms to the server through three coroutines, and Start launches DeleteAccount
 * once with fixed arguments. Every frame, Update mirrors four PlayerPrefs keys prefixed Users into
 * public fields. These keys are separate from the Email, Password, TeamName and TeamNumber keys
 * the other account screens use. Login and SignUp log the reply text on success or the error
 * otherwise.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using TMPro;

public class Web : MonoBehaviour
{
    public string usersemail;
    public string usersPassword;
    public string usersteam;
    public string usersteamnumber;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(DeleteAccount("test.user@mail.example", "PASSWORD_PLACEHOLDER"));
    }

    void Update()
    {
        usersemail = PlayerPrefs.GetString("UsersEmail");
        usersPassword = PlayerPrefs.GetString("UsersPassword");
        usersteam = PlayerPrefs.GetString("UsersTeam");
        usersteamnumber = PlayerPrefs.GetString("UsersTeamNumber");
    }

    IEnumerator DeleteAccount(string Email, string Password)
    {
        WWWForm form = new WWWForm();
        form.AddField("Email", Email);
        form.AddField("Password", Password);
        
        using(var www = UnityWebRequest.Post("https://api.teamaccounts.example/DeleteAccount.php", form))
        {
            yield return www.SendWebRequest();
            
            PlayerPrefs.SetString("UsersEmail", "");
            PlayerPrefs.SetString("UsersPassword", "");
            PlayerPrefs.SetString("UsersTeam", "");
            PlayerPrefs.SetString("UsersTeamNumber", "");
            PlayerPrefs.Save();
            Debug.Log(www.error);
        } 
    }
    IEnumerator Login(string Email, string Password){
        WWWForm form = new WWWForm();
        form.AddField("loginEmail", Email);
        form.AddField("loginPass", Password);

        using (var www = UnityWebRequest.Post("https://api.teamaccounts.example/Login.php", form))
        {
            yield return www.SendWebRequest();
       
            // Any failed result logs the error as an error entry, and only a successful request
            // logs the raw reply body.
            if (www.result != UnityWebRequest.Result.Success)
            {
                Debug.LogError(www.error);
            }
     
            else
            {
                Debug.Log(www.downloadHandler.text);
            }
        }
    }
    IEnumerator SignUp(string Email, string Password, string TeamName, string TeamNumber)
    {
        WWWForm form = new WWWForm();
        // SignUp reuses the login prefix for its email and password fields and adds the team
        // fields under the same prefix, with the team number sent as text.
        form.AddField("loginEmail", Email);
        form.AddField("loginPass", Password);
        form.AddField("loginTeamName", TeamName);
        form.AddField("loginTeamNumber", TeamNumber);

        using (var www = UnityWebRequest.Post("https://api.teamaccounts.example/SignUp.php", form))
        {
            yield return www.SendWebRequest();
       
            if (www.result != UnityWebRequest.Result.Success)
            {
                Debug.LogError(www.error);
            }
     
            else
            {
                Debug.Log(www.downloadHandler.text);
            }
        }
    }
}
