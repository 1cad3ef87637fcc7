/*
 * Gathers one match's scouting entries from the retriever, setup, driver-station, robot,
 * autonomous, tele-operated, endgame and additional-information components, and posts them as a
 * form when the send button is clicked. A successful post raises resetMain, shows the main menu
 * and hides the additional-info panel. TeleOperated clears its entries while resetMain is up and
 * reports that through its reset flag. Update lowers resetMain only once the autonomous,
 * tele-operated and endgame reset flags are all true.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class ReefscapeSend : MonoBehaviour
{
    public Button send;

    public Retriver retriver;
    public SendSetup sendSetup;
    public UsersDriverstationChoice usersDriverstationChoice;
    public RobotSetup robotSetup;
    public Autonomous auto;
    public TeleOperated tele;
    public Endgame endgame;
    public AdditonalInformation additionalInformation;

    public bool resetMain;
    public GameObject additionalInfo, mainMenu;

    // Start is called before the first frame update
    void Start()
    {
        send.onClick.AddListener(() =>
        {
            // Values are read at the moment of the click, so whatever each component holds then is
            // what gets sent. Arguments are positional and must follow the parameter order of Send
            // exactly; many neighbours share a type (int or string), so a swap still compiles and
            // sends values under the wrong field names.
            StartCoroutine(Send(retriver.id,
                                sendSetup.scoutingTable,
                                usersDriverstationChoice.matchNumber,
                                usersDriverstationChoice.driverstationSend,
                                robotSetup.teamNumber,
                                robotSetup.preload,
                                robotSetup.startingPosition,
                                auto.mobility,
                                auto.coralScoredL1,
                                auto.coralScoredL2,
                                auto.coralScoredL3,
                                auto.coralScoredL4,
                                auto.algaeClearedL2,
                                auto.algaeClearedL3,
                                auto.algaeProcessor,
                                auto.algaeNet,
                                tele.defence,
                                tele.coralScoredL1,
                                tele.coralScoredL2,
                                tele.coralScoredL3,
                                tele.coralScoredL4,
                                tele.algaeClearedL2,
                                tele.algaeClearedL3,
                                tele.algaeProcessor,
                                tele.algaeNet,
                                endgame.climb,
                                endgame.coralScoredL1,
                                endgame.coralScoredL2,
                                endgame.coralScoredL3,
                                endgame.coralScoredL4,
                                endgame.algaeClearedL2,
                                endgame.algaeClearedL3,
                                endgame.algaeProcessor,
                                endgame.algaeNet,
                                additionalInformation.additionalInfo));
        });
    }

    /// <summary>
    /// Lowering the flag depends on all three components having answered resetMain in some frame;
    /// until every one of them has set its flag, resetMain stays true and TeleOperated keeps
    /// zeroing its counters each frame.
    /// </summary>
    private void Update()
    {
        if (auto.reset && tele.reset && endgame.reset)
        {
            resetMain = false;
        }
    }

    IEnumerator Send(
        int UserId,
        string Competition,
        string Match,
        string Driverstation,
        string TeamNumber,
        string Preload,
        string StartingPos,
        string MobilityAuto,
        int CoralScoredL1Auto,
        int CoralScoredL2Auto,
        int CoralScoredL3Auto,
        int CoralScoredL4Auto,
        int AlgaeClearedL2Auto,
        int AlgaeClearedL3Auto,
        int AlgaeProcessorAuto,
        int AlgaeNetAuto,
        string Defence,
        int CoralScoredL1,
        int CoralScoredL2,
        int CoralScoredL3,
        int CoralScoredL4,
        int AlgaeClearedL2,
        int AlgaeClearedL3,
        int AlgaeProcessor,
        int AlgaeNet,
        string Climb,
        int CoralScoredL1Endgame,
        int CoralScoredL2Endgame,
        int CoralScoredL3Endgame,
        int CoralScoredL4Endgame,
        int AlgaeClearedL2Endgame,
        int AlgaeClearedL3Endgame,
        int AlgaeProcessorEndgame,
        int AlgaeNetEndgame,
        string AdditionalInformation)
    {
        // The form's keys are the names the receiving script sees; tele-operated counts carry no
        // suffix, while autonomous and endgame ones end in Auto and Endgame.
        WWWForm form = new WWWForm();

        // The integer overload of AddField sends the number as its decimal text, so 7 goes out as
        // "7".
        form.AddField("UserID", UserId);

        form.AddField("Competition", Competition);
        form.AddField("Match", Match);
        form.AddField("Driverstation", Driverstation);

        form.AddField("TeamNumber", TeamNumber);
        form.AddField("Preload", Preload);
        form.AddField("StartingPos", StartingPos);

        form.AddField("MobilityAuto", MobilityAuto);
        form.AddField("CoralScoredL1Auto", CoralScoredL1Auto);
        form.AddField("CoralScoredL2Auto", CoralScoredL2Auto);
        form.AddField("CoralScoredL3Auto", CoralScoredL3Auto);
        form.AddField("CoralScoredL4Auto", CoralScoredL4Auto);
        form.AddField("AlgaeClearedL2Auto", AlgaeClearedL2Auto);
        form.AddField("AlgaeClearedL3Auto", AlgaeClearedL3Auto);
        form.AddField("AlgaeProcessorAuto", AlgaeProcessorAuto);
        form.AddField("AlgaeNetAuto", AlgaeNetAuto);

        form.AddField("Defence", Defence);
        form.AddField("CoralScoredL1", CoralScoredL1);
        form.AddField("CoralScoredL2", CoralScoredL2);
        form.AddField("CoralScoredL3", CoralScoredL3);
        form.AddField("CoralScoredL4", CoralScoredL4);
        form.AddField("AlgaeClearedL2", AlgaeClearedL2);
        form.AddField("AlgaeClearedL3", AlgaeClearedL3);
        form.AddField("AlgaeProcessor", AlgaeProcessor);
        form.AddField("AlgaeNet", AlgaeNet);
        
        form.AddField("Climb", Climb);
        form.AddField("CoralScoredL1Endgame", CoralScoredL1Endgame);
        form.AddField("CoralScoredL2Endgame", CoralScoredL2Endgame);
        form.AddField("CoralScoredL3Endgame", CoralScoredL3Endgame);
        form.AddField("CoralScoredL4Endgame", CoralScoredL4Endgame);
        form.AddField("AlgaeClearedL2Endgame", AlgaeClearedL2Endgame);
        form.AddField("AlgaeClearedL3Endgame", AlgaeClearedL3Endgame);
        form.AddField("AlgaeProcessorEndgame", AlgaeProcessorEndgame);
        form.AddField("AlgaeNetEndgame", AlgaeNetEndgame);

        form.AddField("AdditionalInformation", AdditionalInformation);

        // The using block disposes the request once the response has been handled, whether it
        // succeeded or failed.
        using (UnityWebRequest www = UnityWebRequest.Post("https://scouting-db.example/Reefscape.php", form))
        {
            // Suspends the coroutine until the request finishes while the game keeps running.
            yield return www.SendWebRequest();

            // Only a successful result resets the entries and switches panels; on failure the
            // error is logged and every entry stays in place, so send can be pressed again.
            if (www.result == UnityWebRequest.Result.Success)
            {
                resetMain = true;
                mainMenu.SetActive(true);
                additionalInfo.SetActive(false);
            }
            else
            {
                Debug.Log(www.error);
            }
        }
    }
}
