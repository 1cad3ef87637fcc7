/*
 * Shows the stored email, password, team name and team number in four text fields. It re-reads all
 * four PlayerPrefs keys every frame, so values written by other screens appear on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using TMPro;

public class ViewAccountSettings : MonoBehaviour
{
	public string email;
	public string password;
	public string teamName;
	public string teamNumber;

	public TextMeshProUGUI emailDisplay;
	public TextMeshProUGUI passwordDisplay;
	public TextMeshProUGUI teamNameDisplay;
	public TextMeshProUGUI teamNumberDisplay;
	
    void Update()
    {
        email = PlayerPrefs.GetString("Email");
        password = PlayerPrefs.GetString("Password");
        teamName = PlayerPrefs.GetString("TeamName");
        teamNumber = PlayerPrefs.GetString("TeamNumber");

        emailDisplay.text = email;

        passwordDisplay.text = password;

        teamNameDisplay.text = teamName;

        teamNumberDisplay.text = teamNumber;
    }
}
