/*
 * Deletes the signed-in account on the server using the Email and Password stored in PlayerPrefs,
 * then signs the user out locally. The email is read at click time. After a successful request, it
 * clears the LoggedIn flag, shows the welcome canvas and blanks the stored profile strings.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using TMPro;

public class DeleteAccount : MonoBehaviour
{
    private string email;
    public Button delete;
    public GameObject currentCanvas, welcomeCanvas;

    void Start()
    {
        delete.onClick.AddListener(() => 
        {
            email = PlayerPrefs.GetString("Email");
            StartCoroutine(Delete(email));
        });
    }

    IEnumerator Delete(string Email)
    {
        WWWForm form = new WWWForm();
        form.AddField("Email", Email);
        form.AddField("Password", PlayerPrefs.GetString("Password"));
        
        using(var www = UnityWebRequest.Post("https://api.teamaccounts.example/Account/DeleteAccount.php", form))
        {
            yield return www.SendWebRequest();
            
            // Success reflects only the transport result; the reply text is not inspected for an
            // error code.
            if (www.result == UnityWebRequest.Result.Success)
            {
                PlayerPrefs.SetInt("LoggedIn", 0);
                PlayerPrefs.Save();
                currentCanvas.SetActive(false);
                welcomeCanvas.SetActive(true);
                
                // These blanked keys reach disk only on a later Save, unlike LoggedIn, which is
                // saved above.
                PlayerPrefs.SetString("Username", "");
                PlayerPrefs.SetString("Email", "");
                PlayerPrefs.SetString("Password", "");
                PlayerPrefs.SetString("TeamName", "");
                PlayerPrefs.SetString("TeamNumber", "");
            }

            else 
            {
                Debug.LogError(www.error);
            }
        }
    }
}
