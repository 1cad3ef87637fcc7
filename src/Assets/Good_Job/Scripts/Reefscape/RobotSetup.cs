/*
 * Collects the robot's team number, starting position and preload state for a match. Each group of
 * buttons acts as a single choice: the pressed button is disabled to show it is selected, the
 * others are re-enabled, and a fixed label is stored. Submit clears the text field, all three
 * strings and every button's state.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RobotSetup : MonoBehaviour
{
    public TMP_InputField teamNumberInput;
    public string teamNumber = "";

    public Button blue, middle, red;
    public string startingPosition = "";

    public Button preloaded, notPreloaded;
    public string preload = "";

    public Button submit;

    // Start is called before the first frame update
    void Start()
    {
        blue.onClick.AddListener(() =>
        {
            blue.interactable = false;
            middle.interactable = true;
            red.interactable = true;
            startingPosition = "Blue Barge Side"; 
        });

        middle.onClick.AddListener(() =>
        {
            blue.interactable = true;
            middle.interactable = false;
            red.interactable = true;
            startingPosition = "Middle"; 
        });

        red.onClick.AddListener(() =>
        {
            blue.interactable = true;
            middle.interactable = true;
            red.interactable = false;
            startingPosition = "Red Barge Side"; 
        });

        preloaded.onClick.AddListener(() =>
        {
            preloaded.interactable = false;
            notPreloaded.interactable = true;
            preload = "Preloaded";
        });

        notPreloaded.onClick.AddListener(() =>
        {
            preloaded.interactable = true;
            notPreloaded.interactable = false;
            preload = "Not Preloaded";
        });

        submit.onClick.AddListener(() =>
        {
            // Emptying the strings makes SendSetup's robot check fail again until the next robot
            // is entered.
            teamNumberInput.text = "";
            teamNumber = "";
            blue.interactable = true;
            middle.interactable = true;
            red.interactable = true;
            startingPosition = "";
            preloaded.interactable = true;
            notPreloaded.interactable = true;
            preload = "";
        });
    }

    /// <summary>
    /// Stores the field's text as typed; it is not parsed, so any non-empty text counts as entered.
    /// </summary>
    public void GetTeamNumber(string s)
    {
        teamNumber = s;
    }
}
