/*
 * Records endgame play for one match: one climb outcome chosen from five buttons, plus the same
 * coral and algae counters as the autonomous panel. Here L1 coral caps at 132, and the processor
 * and net counts have no upper cap. Start registers all listeners once, click handlers change the
 * int fields and climb, and Update writes the counts to their labels each frame. No choice here
 * disables the counters. When reefscape.resetMain is set, Update zeroes every count, clears climb
 * and re-enables all five climb buttons.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Endgame : MonoBehaviour
{
    public ReefscapeSend reefscape;
    public bool reset;

    public Button shallow;
    public Button deep;
    public Button park;
    public Button broke;
    public Button noAttempt;
    /// <summary>
    /// Empty until a climb button is clicked, then one of Shallow Climb, Deep Climb, Parked, Broke
    /// or No Attempt.
    /// </summary>
    public string climb = "";

    [Header("Coral Scored")]
    public Button coralPlusL1;
    public Button coralMinusL1;
    public TextMeshProUGUI coralDisplayL1;
    public int coralScoredL1;
    public Button coralPlusL2;
    public Button coralMinusL2;
    public TextMeshProUGUI coralDisplayL2;
    public int coralScoredL2;
    public Button coralPlusL3;
    public Button coralMinusL3;
    public TextMeshProUGUI coralDisplayL3;
    public int coralScoredL3;
    public Button coralPlusL4;
    public Button coralMinusL4;
    public TextMeshProUGUI coralDisplayL4;
    public int coralScoredL4;

    [Header("Algea Cleared")]
    public Button algaeClearedPlusL2;
    public Button algaeClearedMinusL2;
    public TextMeshProUGUI algaeClearedDisplayL2;
    public int algaeClearedL2;
    public Button algaeClearedPlusL3;
    public Button algaeClearedMinusL3;
    public TextMeshProUGUI algaeClearedDisplayL3;
    public int algaeClearedL3;

    [Header("Algea Processor")]
    public Button algaeProcessorPlus;
    public Button algaeProcessorMinus;
    public TextMeshProUGUI algaeProcessorDisplay;
    public int algaeProcessor;

    [Header("Algea Net")]
    public Button algaeNetPlus;
    public Button algaeNetMinus;
    public TextMeshProUGUI algaeNetDisplay;
    public int algaeNet;

    /// <summary>
    /// Listeners are added here once; running any Get method again would stack a duplicate listener
    /// and double each click.
    /// </summary>
    private void Start()
    {
        GetClimb();
        GetCoralScored();
        GetAlgaeCleared();
        GetAlgaeProcessor();
        GetAlgaeNet();
    }

    /// <summary>
    /// Labels are refreshed before the reset test, so a reset's zeroed counts show one frame later.
    /// </summary>
    private void Update()
    {
        coralDisplayL1.text = coralScoredL1.ToString();
        coralDisplayL2.text = coralScoredL2.ToString();
        coralDisplayL3.text = coralScoredL3.ToString();
        coralDisplayL4.text = coralScoredL4.ToString();
        algaeClearedDisplayL2.text = algaeClearedL2.ToString();
        algaeClearedDisplayL3.text = algaeClearedL3.ToString();
        algaeProcessorDisplay.text = algaeProcessor.ToString();
        algaeNetDisplay.text = algaeNet.ToString();

        if (reefscape.resetMain)
        {
            shallow.interactable = true;
            deep.interactable = true;
            park.interactable = true;
            broke.interactable = true;
            noAttempt.interactable = true;
            climb = "";

            coralScoredL1 = 0;
            coralScoredL2 = 0;
            coralScoredL3 = 0;
            coralScoredL4 = 0;

            algaeClearedL2 = 0;
            algaeClearedL3 = 0;

            algaeProcessor = 0;

            algaeNet = 0;

            // True only on frames where resetMain triggered this clear, false otherwise.
            reset = true;
        }
        else
            reset = false;
    }

    /// <summary>
    /// The five buttons form a single-choice group: each handler disables the clicked button to
    /// mark it selected, enables the other four and stores its label in climb.
    /// </summary>
    public void GetClimb()
    {
        shallow.onClick.AddListener(delegate
        {
            shallow.interactable = false;
            deep.interactable = true;
            park.interactable = true;
            broke.interactable = true;
            noAttempt.interactable = true;

            climb = "Shallow Climb";
        });
        deep.onClick.AddListener(delegate
        {
            shallow.interactable = true;
            deep.interactable = false;
            park.interactable = true;
            broke.interactable = true;
            noAttempt.interactable = true;

            climb = "Deep Climb";
        });
        park.onClick.AddListener(delegate
        {
            shallow.interactable = true;
            deep.interactable = true;
            park.interactable = false;
            broke.interactable = true;
            noAttempt.interactable = true;

            climb = "Parked";
        });
        broke.onClick.AddListener(delegate
        {
            shallow.interactable = true;
            deep.interactable = true;
            park.interactable = true;
            broke.interactable = false;
            noAttempt.interactable = true;

            climb = "Broke";
        });
        noAttempt.onClick.AddListener(delegate
        {
            shallow.interactable = true;
            deep.interactable = true;
            park.interactable = true;
            broke.interactable = true;
            noAttempt.interactable = false;

            climb = "No Attempt";
        });
    }

    public void GetCoralScored()
    {
        coralPlusL1.onClick.AddListener(delegate
        {
            // In endgame L1 allows up to 132, twice the autonomous cap of 66. At 132 a plus click
            // keeps 132, and a value above 132 is pulled back to it.
            if (coralScoredL1 >= 132)
                coralScoredL1 = 132;
            else
                coralScoredL1++;
        });

        coralMinusL1.onClick.AddListener(delegate
        {
            if (coralScoredL1 <= 0)
                coralScoredL1 = 0;
            else
                coralScoredL1--;
        });
        // L2 to L4 cap at 12, and every level floors at 0, as in autonomous.
        coralPlusL2.onClick.AddListener(delegate
        {
            if (coralScoredL2 >= 12)
                coralScoredL2 = 12;
            else
                coralScoredL2++;
        });
        coralMinusL2.onClick.AddListener(delegate
        {
            if (coralScoredL2 <= 0)
                coralScoredL2 = 0;
            else
                coralScoredL2--;
        });
        coralPlusL3.onClick.AddListener(delegate
        {
            if (coralScoredL3 >= 12)
                coralScoredL3 = 12;
            else
                coralScoredL3++;
        });
        coralMinusL3.onClick.AddListener(delegate
        {
            if (coralScoredL3 <= 0)
                coralScoredL3 = 0;
            else
                coralScoredL3--;
        });
        coralPlusL4.onClick.AddListener(delegate
        {
            if (coralScoredL4 >= 12)
                coralScoredL4 = 12;
            else
                coralScoredL4++;
        });
        coralMinusL4.onClick.AddListener(delegate
        {
            if (coralScoredL4 <= 0)
                coralScoredL4 = 0;
            else
                coralScoredL4--;
        });
    }

    /// <summary>
    /// Algae cleared per level stays within 0 to 3.
    /// </summary>
    public void GetAlgaeCleared()
    {
        algaeClearedPlusL2.onClick.AddListener(delegate
        {
            if (algaeClearedL2 >= 3)
                algaeClearedL2 = 3;
            else
                algaeClearedL2++;
        });

        algaeClearedMinusL2.onClick.AddListener(delegate
        {
            if (algaeClearedL2 <= 0)
                algaeClearedL2 = 0;
            else
                algaeClearedL2--;
        });

        algaeClearedPlusL3.onClick.AddListener(delegate
        {
            if (algaeClearedL3 >= 3)
                algaeClearedL3 = 3;
            else
                algaeClearedL3++;
        });

        algaeClearedMinusL3.onClick.AddListener(delegate
        {
            if (algaeClearedL3 <= 0)
                algaeClearedL3 = 0;
            else
                algaeClearedL3--;
        });
    }

    /// <summary>
    /// The processor count has no upper cap here, unlike the autonomous limit of 18; only the minus
    /// side is clamped, at 0.
    /// </summary>
    public void GetAlgaeProcessor()
    {
        algaeProcessorPlus.onClick.AddListener(delegate
        {
            algaeProcessor++;
        });

        algaeProcessorMinus.onClick.AddListener(delegate
        {
            if (algaeProcessor <= 0)
                algaeProcessor = 0;
            else
                algaeProcessor--;
        });
    }

    /// <summary>
    /// The net count works the same way: it has no upper cap and a floor of 0.
    /// </summary>
    public void GetAlgaeNet()
    {
        algaeNetPlus.onClick.AddListener(delegate
        {
            algaeNet++;
        });

        algaeNetMinus.onClick.AddListener(delegate
        {
            if (algaeNet <= 0)
                algaeNet = 0;
            else
                algaeNet--;
        });
    }
}
