/*
 * Collects sign-up details from input callbacks, checks each value as it arrives and, when the
 * button is pressed, posts them to an account endpoint. GetEmail, GetPassword, GetTeamName and
 * GetTeamNumber store their values in private fields and PlayerPrefs and toggle a shared error
 * label. The button's listener passes the stored fields to CheckIn. CheckIn looks for an error
 * code in the reply and either shows the matching message or marks the user as logged in and
 * switches from the current canvas to the desired one.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Networking;

public class SignUp : MonoBehaviour
{
    [Header("Button")]
    public Button signUp;

    [Header("Error Text")]
    public TextMeshProUGUI errorText;

    [Header("Canvas")]
    public GameObject current, desired;

    private string username, email, password, teamName;
    private int teamNumber;

    void Start()
    {
        // The lambda reads the fields when the button is clicked, so it sends the latest values
        // from the input callbacks.
        signUp.onClick.AddListener(() =>
        {
            StartCoroutine(CheckIn(email, password, teamName, teamNumber));
        });
    }

    IEnumerator CheckIn(string Email, string Password, string TeamName, int TeamNumber)
    {
        WWWForm form = new WWWForm();

        form.AddField("signUpEmail", Email);
        form.AddField("signUpPass", Password);
        form.AddField("signUpTeamName", TeamName);
        form.AddField("signUpTeamNumber", TeamNumber);

        using UnityWebRequest www = UnityWebRequest.Post("https://database.example/Account/SignUp.php", form);

        // The request is sent only when the email contains an @, the password is 6 to 60
        // characters long and the team number is between 1 and 65535. These are the same ranges
        // the input callbacks check.
        if (Email.Contains("@") && password.Length >= 6 && password.Length <= 60 && teamNumber >= 1 && teamNumber <= 65535)
        {
            yield return www.SendWebRequest();
        }

        if (www.result == UnityWebRequest.Result.Success)
        {
            var response = www.downloadHandler.text.Trim();

            // The reply is matched by substring, so any text that contains a code triggers that
            // code's message; any other reply counts as success.
            if (response.Contains("ESU001"))
            {
                Debug.Log("Failed Error : ESU001 - Failed to create account, try again later.");
                errorText.text = "Failed to create account, try again later.";
                errorText.gameObject.SetActive(true);
            }
            else if (response.Contains("ESU002"))
            {
                Debug.Log("Failed Error : ELI002 - This email already has an account connected to it.");
                errorText.text = "This email already has an account connected to it.";
                errorText.gameObject.SetActive(true);
            }
            else
            {
                errorText.gameObject.SetActive(false);
                PlayerPrefs.SetInt("LoggedIn", 1);
                PlayerPrefs.Save();
                current.SetActive(false);
                desired.SetActive(true);
            }    
        }
        else
        {
            Debug.Log(www.error);
        }
    }

    public void GetEmail(string s)
    {
        email = s;

        if (email.Contains("@"))
        {
            errorText.gameObject.SetActive(false);
            PlayerPrefs.SetString("Email", s);
            PlayerPrefs.Save();
            username = email.Split("@")[0];
            PlayerPrefs.SetString("Username", username);
        }
        else
        {
            errorText.text = "The email address you entered cannot be found.";
            errorText.gameObject.SetActive(true);
            username = "";
        }
    }

    public void GetPassword(string s)
    {
        password = s;

        if (password.Length >= 6 && password.Length <= 60)
        {
            errorText.gameObject.SetActive(false);
            PlayerPrefs.SetString("Password", s);
            PlayerPrefs.Save();
        }
        else
        {
            errorText.text = "Your entered password must be more than 6 characters.";
            errorText.gameObject.SetActive(true);
        }
    }

    public void GetTeamName(string s)
    {
        teamName = s;

        PlayerPrefs.SetString("TeamName", s);
        PlayerPrefs.Save();
    }

    public void GetTeamNumber(string s)
    {
        // Text that does not parse becomes 0, which is outside the accepted range and so shows the
        // error.
        if (!int.TryParse(s, out teamNumber))
        {
            teamNumber = 0;
        }

        if (teamNumber >= 1 && teamNumber <= 65535)
        {
            errorText.gameObject.SetActive(false);
            PlayerPrefs.SetString("TeamNumber", teamNumber.ToString());
            PlayerPrefs.Save();
        }
        else
        {
            errorText.text = "The team number entered was either too big or too small, enter a team number between 1 & 65 535";
            errorText.gameObject.SetActive(true);
        }
    }
}
