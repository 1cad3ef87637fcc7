/*
 * Sends the stored email with a new team name and number to the account server. It moves to the
 * next canvas when the reply lacks the ECT001 code. GetTeamName and GetTeamNumber take raw input
 * text, keep it in fields and write it to PlayerPrefs under TeamName and TeamNumber. Update
 * refreshes email from the Email key every frame, and the confirm listener added in Start passes
 * all three fields to sendTeam.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using TMPro;

public class ChangeTeamDetails : MonoBehaviour
{
    public string email;
    public string teamName;
    public int teamNumber;

    public Button confirm;
    public GameObject currentCanvas, desiredCanvas;

    [Header("Error Text")]
    public TextMeshProUGUI errorText;

    void Start()
    {
        confirm.onClick.AddListener(() => 
        {
            StartCoroutine(sendTeam(email, teamName, teamNumber));
        });
    }

    void Update() 
    {
        email = PlayerPrefs.GetString("Email");
    }

    IEnumerator sendTeam(string Email, string TeamName, int TeamNumber) 
    {
        WWWForm form = new WWWForm();
        form.AddField("Email", Email);
        form.AddField("TeamName", TeamName);
        form.AddField("TeamNumber", TeamNumber);

        using (UnityWebRequest request = UnityWebRequest.Post("https://api.teamaccounts.example/Account/ChangeTeam.php", form))
        {
            // The send uses the same 1 to 65535 range that GetTeamNumber checks, so a team number
            // left at 0 after a failed parse is not sent.
            if (teamNumber >= 1 && teamNumber <= 65535) 
            {
                yield return request.SendWebRequest();
            }
            
            if (request.result == UnityWebRequest.Result.Success)
            {
                string response = request.downloadHandler.text.Trim();

                // The whole trimmed reply is logged before the code check.
                Debug.Log(response);

                if (response.Contains("ECT001"))
                {
                    Debug.Log("Failed Error : ECT001 - No matching account found or no changes made.");
                }
                
                else 
                {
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

    public void GetTeamName(string s) 
    {
        teamName = s;

        // No Save call is made here; the key is flushed by the next PlayerPrefs.Save, such as the
        // one in GetTeamNumber.
        PlayerPrefs.SetString("TeamName", teamName);
    }

    public void GetTeamNumber(string s) 
    {
        // Non-numeric or overflowing text fails TryParse and leaves 0, which is outside the
        // accepted range. For example, "abc" and "99999999999" both end up as 0 and show the
        // warning.
        if (!int.TryParse(s, out teamNumber))
        {
            teamNumber = 0;
        }

        if (teamNumber >= 1 && teamNumber <= 65535) 
        {
            errorText.gameObject.SetActive(false);
            // Only an in-range number is stored, written back as its decimal string; for example,
            // input "0042" is saved as "42".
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
