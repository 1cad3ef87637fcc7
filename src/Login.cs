/*
 * Signs a user in by posting the email and password from the input fields to the account server.
 * Unless the reply carries ELI001 or ELI002, it sets the LoggedIn flag and switches canvases.
 * GetEmail and GetPassword keep the typed values and toggle a shared warning. On valid input they
 * store Email, Username and Password in PlayerPrefs, which the other account screens read. The
 * login button's listener reads the fields at click time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using TMPro;

public class Login : MonoBehaviour
{
	[Header("Button")]
	public Button login;

	[Header("Error Text")]
	public TextMeshProUGUI errorText;

	[Header("Canvas")]
	public GameObject current;
	public GameObject desired;

	private string username, email, password;

	void Start()
	{
		login.onClick.AddListener(() => 
		{
			StartCoroutine(SignIn(email, password));
		});
	}

	IEnumerator SignIn(string Email, string Password) 
	{
		WWWForm form = new WWWForm();
		form.AddField("loginEmail", Email);
		form.AddField("loginPass", Password);

		using (UnityWebRequest request = UnityWebRequest.Post("https://api.teamaccounts.example/Account/Login.php", form))
		{
			// A send needs an @ in the email and a password of 6 to 60 characters, the same checks
			// that the input handlers apply.
			if (Email.Contains("@") && password.Length >= 6 && password.Length <= 60) 
			{
            	yield return request.SendWebRequest();
			}

     		if (request.result == UnityWebRequest.Result.Success)
     		{
     			string result = request.downloadHandler.text.Trim();

     			// Codes are matched by substring in order, and any other reply is treated as a
     			// successful login.
     			if (result.Contains("ELI001"))
     			{
     				Debug.Log("Failed Error : ELI001 - No results found.");

     				errorText.text = "This email is not linked to an account.";
     				errorText.gameObject.SetActive(true);
     			}

     			else if (result.Contains("ELI002"))
     			{
     				Debug.Log("Failed Error : ELI002 - Incorrect credentials.");
	     			
     				errorText.text = "Your email and/or password is incorrect.";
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
     			Debug.Log(request.error);


				// No message is set in this branch, so the warning shows whatever text it last
				// held.
				errorText.gameObject.SetActive(true);
     		}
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

			// The text before the first @ becomes the username; for example, "ab@cd" gives "ab".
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
}
