/*
 * Every frame, derives the scouting table name from the chosen game and competition, and checks
 * three conditions: a recognised game, one of six driver stations, and a complete robot setup. The
 * begin button is interactable only while all three hold, so it locks again as soon as any choice
 * is cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class SendSetup : MonoBehaviour
{
    [Header("Driverstaion")]
    public UsersDriverstationChoice usersDriverstation;
    public bool driverstationIsSelected;

    [Header("Competiton")]
    public Competition comp;
    public bool compIsReady;

    [Header("Robot Setup")]
    public RobotSetup robotSetup;
    public bool robotSetupIsReady;

    [Header("Autonomous")]
    public Autonomous autonomous;
    public bool autonomousIsReady;

    [Header("Begin")]
    public Button begin;

    public string scoutingTable;

    // Update is called once per frame
    void Update()
    {
        //comp stuff
        if (comp.game == "2024")
        {
            // Game and competition name combine into the table name; for example, "Duel Down
            // Under" in game "2025" gives "2025 DDU". ReefscapeSend posts this value as the
            // competition.
            if (comp.competition == "Southern Cross Regional")
            {
                scoutingTable = "2024 Southern Cross";
            }
            else if (comp.competition == "Duel Down Under")
            {
                scoutingTable = "2024 DDU";
            }
            else if (comp.competition == "Melbourne Robotics Tournament")
            {
                scoutingTable = "2024 MRT";
            }

            compIsReady = true;
        }
        else if (comp.game == "2025")
        {
            if (comp.competition == "Southern Cross Regional")
            {
                scoutingTable = "2025 Southern Cross";
            }
            else if (comp.competition == "Duel Down Under")
            {
                scoutingTable = "2025 DDU";
            }
            else if (comp.competition == "Melbourne Robotics Tournament")
            {
                scoutingTable = "2025 MRT";
            }

            compIsReady = true;
        }
        else
        {
            compIsReady = false;
        }


        //ds stuff
        if(usersDriverstation.driverstation == "red1" || usersDriverstation.driverstation == "red2" || usersDriverstation.driverstation == "red3" ||
            usersDriverstation.driverstation == "blue1" || usersDriverstation.driverstation == "blue2" || usersDriverstation.driverstation == "blue3")
        {
            // Only the exact lowercase names red1 to red3 and blue1 to blue3 reach this branch;
            // any other value, including an empty one, keeps begin locked.
            driverstationIsSelected = true;
        }
        else
        {
            driverstationIsSelected = false;
        }


        //robot stuff
        if (robotSetup.teamNumber != "" && robotSetup.startingPosition != "" && robotSetup.preload != "")
        {
            // All three RobotSetup strings start empty and are emptied again on submit, so this
            // stays false until each one has been set.
            robotSetupIsReady = true;
        }
        else
        {
            robotSetupIsReady = false;
        }

        if(compIsReady && driverstationIsSelected && robotSetupIsReady)
        {
            begin.interactable = true;
        }
        else
        {
            begin.interactable = false;
        }
    }
}
