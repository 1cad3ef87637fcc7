/*
 * Sends a new password for the stored email to the account server. If the reply has none of the
 * known error codes, it saves the password locally and swaps canvases. An input field feeds
 * GetPassword, which keeps the value and shows or hides the length warning. Update copies the
 * Email key from PlayerPrefs into email every frame. The confirm listener, added in Start, passes
 * both values to sendPass.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using TMPro;

public class ChangePassword : MonoBehaviour
{
    /// <summary>
    /// Update overwrites this from PlayerPrefs every frame, so a value set in the Inspector does
    /// not last past the first frame.
    /// </summary>
    public string email;
    public string password;

    public Button confirm;
    public GameObject currentCanvas, desiredCanvas;

    [Header("Error Text")]
    public TextMeshProUGUI errorText;

    void Start()
    {
        // The arguments are read when the button is clicked, not when Start runs, so the latest
        // email and typed password are sent.
        confirm.onClick.AddListener(() => 
        {
            StartCoroutine(sendPass(email, password));
        });
    }

    void Update() 
    {
        email = PlayerPrefs.GetString("Email");
    }

    IEnumerator sendPass(string Email, string NewPassword) 
    {
        WWWForm form = new WWWForm();
        form.AddField("Email", Email);
        form.AddField("Password", NewPassword);

        using (UnityWebRequest request = UnityWebRequest.Post("https://api.teamaccounts.example/Account/ChangePass.php", form))
        {
            // This is the same 6 to 60 character rule that GetPassword applies; for example, a 5
            // character password skips the send.
            if (password.Length >= 6 && password.Length <= 60) 
            {
                yield return request.SendWebRequest();
            }
            
            if (request.result == UnityWebRequest.Result.Success)
            {
                string response = request.downloadHandler.text.Trim();

                // Reply codes are matched by substring in this order, and any reply without
                // ECP001, ECP002 or ECP003 counts as a successful change.
                if (response.Contains("ECP001"))
                {
                    Debug.Log("Failed Error : ECP001 - Cannot connect to database.");
                }

                else if (response.Contains("ECP002"))
                {
                    Debug.Log("Failed Error : ECP002 - There is no account linked to your email.");
                }

                else if (response.Contains("ECP003"))
                {
                    Debug.Log("Failed Error : ECP003 - Email and/or Password fields are empty.");
                }
                
                else 
                {
                    // The stored password is replaced only after the server accepts it, so
                    // ViewAccountSettings and DeleteAccount read the new value from here on.
                    PlayerPrefs.SetString("Password", NewPassword);
                    PlayerPrefs.Save();
                    currentCanvas.SetActive(false);
                    desiredCanvas.SetActive(true);
                }
            }

            else 
            {
                Debug.Log(request.error);
            }
        }
    }

    public void GetPassword(string s) 
    {
        password = s;

        if (password.Length >= 6 && password.Length <= 60) 
        {
            errorText.gameObject.SetActive(false);
        }

        else 
        {
            errorText.text = "Your entered password must be more than 6 characters.";
            errorText.gameObject.SetActive(true);
        }
    }
}
