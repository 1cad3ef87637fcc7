/*
 * Signs the user out on a button click. The LoggedIn flag is set to 0 and saved, the welcome
 * canvas replaces the current one, and the stored profile keys are blanked. This is the same local
 * reset that DeleteAccount performs after a successful deletion.
 */
using UnityEngine;
using UnityEngine.UI;

public class Logout : MonoBehaviour
{
    public Button logout;
    public GameObject currentCanvas, welcomeCanvas;

    void Start()
    {
        logout.onClick.AddListener(() => 
        {
            PlayerPrefs.SetInt("LoggedIn", 0);
            PlayerPrefs.Save();
            
            currentCanvas.SetActive(false);
            welcomeCanvas.SetActive(true);

            PlayerPrefs.SetString("Username", "");
            PlayerPrefs.SetString("Email", "");
            PlayerPrefs.SetString("Password", "");
            PlayerPrefs.SetString("TeamName", "");
            PlayerPrefs.SetString("TeamNumber", "");
        });
    }
}
