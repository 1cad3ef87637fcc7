/*
 * Opens the forgot-password page in the system browser when Open is called.
 */
using UnityEngine;

public class ForgotPassword : MonoBehaviour
{
    public string url = "https://api.teamaccounts.example/ForgotPassword/forgot.php";

    public void Open() 
    {
        Application.OpenURL(url);
    }
}
