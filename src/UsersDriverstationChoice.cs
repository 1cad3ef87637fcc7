/*
 * Lets the user claim one of six driver-station slots for a match number and keeps a server record
 * in step. Each slot button disables itself, enables the others and records its value. Once both a
 * slot and a match number exist, the first choice posts a Send and later choices post a Change,
 * with selected tracking which one applies. Unselect, the resetMain flag on the ReefscapeSend
 * component, quitting and pausing all re-enable the buttons and post a Delete for the current id,
 * which Update copies each frame from the Retriver component.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Networking;

public class UsersDriverstationChoice : MonoBehaviour
{
    public string matchNumber = "";
    /// <summary>
    /// "none" means no slot is chosen; GetMatchNumber checks for this exact string before it sends
    /// anything.
    /// </summary>
    public string driverstation = "none";
    /// <summary>
    /// Display form of the slot, such as "Red 1" for "red1". Unselect sets it to "none", but a
    /// reset sets it to an empty string.
    /// </summary>
    public string driverstationSend = "";

    public ReefscapeSend reefscape;

    /// <summary>
    /// Mirrors resetMain each frame and is true only on frames where the reset branch ran.
    /// </summary>
    public bool reset;

    public Retriver retriver;

    public Button red1, red2, red3, blue1, blue2, blue3, unselect, submit;

    /// <summary>
    /// Overwritten from retriver.id in every Update.
    /// </summary>
    public int id = 0;

    public TMP_InputField matchNumberInput;

    /// <summary>
    /// True once a Send has been started, so later selections post a Change instead. Every path
    /// that posts a Delete clears it.
    /// </summary>
    public bool selected = false;

    void Start()
    {
        red1.onClick.AddListener(() =>
        {
            red1.interactable = false;
            red2.interactable = true;
            red3.interactable = true;
            blue1.interactable = true;
            blue2.interactable = true;
            blue3.interactable = true;
            driverstation = "red1";
            driverstationSend = "Red 1";
            // Without a match number nothing is posted; the slot is stored, and GetMatchNumber
            // sends it once a match number arrives.
            if (matchNumber != "")
            {
                if (selected)
                {
                    StartCoroutine(Change(id, matchNumber, "red1"));
                }
                else
                {
                    // Posts the raw key "red1", not the display text.
                    StartCoroutine(Send(id, matchNumber, "red1"));
                    // selected is set as soon as the coroutine starts, not when the reply arrives,
                    // so the next choice becomes a Change even if this Send failed.
                    selected = true;
                }
            }
        });
        red2.onClick.AddListener(() =>
        {
            red1.interactable = true;
            red2.interactable = false;
            red3.interactable = true;
            blue1.interactable = true;
            blue2.interactable = true;
            blue3.interactable = true;
            driverstation = "red2";
            driverstationSend = "Red 2";
            if (matchNumber != "")
            {
                if (selected)
                {
                    StartCoroutine(Change(id, matchNumber, "red2"));
                }
                else
                {
                    StartCoroutine(Send(id, matchNumber, "red2"));
                    selected = true;
                }
            }
        });
        red3.onClick.AddListener(() =>
        {
            red1.interactable = true;
            red2.interactable = true;
            red3.interactable = false;
            blue1.interactable = true;
            blue2.interactable = true;
            blue3.interactable = true;
            driverstation = "red3";
            driverstationSend = "Red 3";
            if (matchNumber != "")
            {
                if (selected)
                {
                    StartCoroutine(Change(id, matchNumber, "red3"));
                }
                else
                {
                    StartCoroutine(Send(id, matchNumber, "red3"));
                    selected = true;
                }
            }
        });
        blue1.onClick.AddListener(() =>
        {
            red1.interactable = true;
            red2.interactable = true;
            red3.interactable = true;
            blue1.interactable = false;
            blue2.interactable = true;
            blue3.interactable = true;
            driverstation = "blue1";
            driverstationSend = "Blue 1";
            if (matchNumber != "")
            {
                if (selected)
                {
                    StartCoroutine(Change(id, matchNumber, "blue1"));
                }
                else
                {
                    StartCoroutine(Send(id, matchNumber, "blue1"));
                    selected = true;
                }
            }
        });
        blue2.onClick.AddListener(() =>
        {
            red1.interactable = true;
            red2.interactable = true;
            red3.interactable = true;
            blue1.interactable = true;
            blue2.interactable = false;
            blue3.interactable = true;
            driverstation = "blue2";
            driverstationSend = "Blue 2";
            if (matchNumber != "")
            {
                if (selected)
                {
                    StartCoroutine(Change(id, matchNumber, "blue2"));
                }
                else
                {
                    StartCoroutine(Send(id, matchNumber, "blue2"));
                    selected = true;
                }
            }
        });
        blue3.onClick.AddListener(() =>
        {
            red1.interactable = true;
            red2.interactable = true;
            red3.interactable = true;
            blue1.interactable = true;
            blue2.interactable = true;
            blue3.interactable = false;
            driverstation = "blue3";
            driverstationSend = "Blue 3";
            if (matchNumber != "")
            {
                if (selected)
                {
                    StartCoroutine(Change(id, matchNumber, "blue3"));
                }
                else
                {
                    StartCoroutine(Send(id, matchNumber, "blue3"));
                    selected = true;
                }
            }
        });
        // Posts a Delete even if nothing was sent. matchNumber is kept, so choosing a slot again
        // sends a new record with the same match number.
        unselect.onClick.AddListener(() =>
        {
            red1.interactable = true;
            red2.interactable = true;
            red3.interactable = true;
            blue1.interactable = true;
            blue2.interactable = true;
            blue3.interactable = true;
            StartCoroutine(Delete(id));
            driverstation = "none";
            driverstationSend = "none";
            selected = false;
        });
    }

    void Update()
    {
        // Read every frame so that coroutines started by the listeners use the latest id.
        id = retriver.id;

        // While resetMain stays true, this branch runs every frame and posts a Delete each time.
        if (reefscape.resetMain)
        {
            red1.interactable = true;
            red2.interactable = true;
            red3.interactable = true;
            blue1.interactable = true;
            blue2.interactable = true;
            blue3.interactable = true;
            StartCoroutine(Delete(id));
            matchNumber = "";
            driverstation = "none";
            driverstationSend = "";
            selected = false;
            reset = true;
        }
        else
        {
            reset = false;
        }
    }

    /// <summary>
    /// Starts the same Delete as unselect but leaves driverstation and matchNumber unchanged.
    /// </summary>
    void OnApplicationQuit()
    {
        red1.interactable = true;
        red2.interactable = true;
        red3.interactable = true;
        blue1.interactable = true;
        blue2.interactable = true;
        blue3.interactable = true;
        StartCoroutine(Delete(id));
        selected = false;
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Only the pause event releases the slot; resuming does not send it again.
        if(pauseStatus == true)
        {
            red1.interactable = true;
            red2.interactable = true;
            red3.interactable = true;
            blue1.interactable = true;
            blue2.interactable = true;
            blue3.interactable = true;
            StartCoroutine(Delete(id));
            selected = false;
        }
    }

    /// <summary>
    /// Posts UserID, MatchNumber and the slot key as form fields; the reply is not examined.
    /// </summary>
    IEnumerator Send(int UserID, string MatchNumber, string SelectedValue)
    {
        WWWForm form = new WWWForm();
      
        form.AddField("UserID", UserID);
     
        form.AddField("MatchNumber", MatchNumber);
    
        form.AddField("Selected", SelectedValue);

        using UnityWebRequest www = UnityWebRequest.Post("https://database.example/Driverstation/DriverstationSend.php", form);

        yield return www.SendWebRequest();
    }

    /// <summary>
    /// Posts the same fields as Send, but to the change endpoint, for a slot that was already sent.
    /// </summary>
    IEnumerator Change(int UserID, string MatchNumber, string SelectedValue)
    {
        WWWForm form = new WWWForm();

        form.AddField("UserID", UserID);

        form.AddField("MatchNumber", MatchNumber);

        form.AddField("Selected", SelectedValue);

        using UnityWebRequest www = UnityWebRequest.Post("https://database.example/Driverstation/DriverstationChange.php", form);

        yield return www.SendWebRequest();
    }

    /// <summary>
    /// Posts only UserID, with no match number or slot.
    /// </summary>
    IEnumerator Delete(int UserID)
    {
        WWWForm form = new WWWForm();

        form.AddField("UserID", UserID);

        using UnityWebRequest www = UnityWebRequest.Post("https://database.example/Driverstation/DriverstationDelete.php", form);

        yield return www.SendWebRequest();
    }

    /// <summary>
    /// Stores the input text even when it is empty; if a slot is already chosen, an empty match
    /// number is still posted.
    /// </summary>
    public void GetMatchNumber(string s)
    {
        matchNumber = s;
        // When the slot was chosen before the match number, the first Send happens here.
        if (driverstation != "none")
        {
            if (selected)
            {
                StartCoroutine(Change(id, matchNumber, driverstation));
            }
            else
            {
                StartCoroutine(Send(id, matchNumber, driverstation));
                selected = true;
            }
        }
    }
}
