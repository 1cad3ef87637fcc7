/*
 * Lets the user pick a game year and one of three competitions, keeps the choices in the public
 * game and competition strings, and shows both on every label in selectedText each frame. Start
 * wires the button listeners and caches each competition button's Animator, so those buttons need
 * an Animator on the same GameObject. When reefscapeSend.resetMain is set, Update clears both
 * choices, re-enables the game buttons and closes all three panels.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Competition : MonoBehaviour
{
    public ReefscapeSend reefscapeSend;
    /// <summary>
    /// Mirrors reefscapeSend.resetMain each frame: true only on frames where the clear ran.
    /// </summary>
    public bool reset;

    [Header("Game")]
    public Button cresendo;
    public Button reefscape;
    public string game;

    [Header("Competition")]
    public Button southernCross;
    private Animator scAnim;
    public Button duelDownUnder;
    private Animator dduAnim;
    public Button melbourneRoboticsTournament;
    private Animator mrtAnim;
    public string competition;

    public List<TextMeshProUGUI> selectedText;

    private void Start()
    {
        // The two game buttons act as a pair: the chosen one is disabled to mark it selected, and
        // the other is re-enabled.
        cresendo.onClick.AddListener(delegate
        {
            cresendo.interactable = false;
            reefscape.interactable = true;

            game = "2024";
        });
        reefscape.onClick.AddListener(delegate
        {
            cresendo.interactable = true;
            reefscape.interactable = false;

            game = "2025";
        });

        scAnim = southernCross.gameObject.GetComponent<Animator>();
        dduAnim = duelDownUnder.gameObject.GetComponent<Animator>();
        mrtAnim = melbourneRoboticsTournament.gameObject.GetComponent<Animator>();

        southernCross.onClick.AddListener(delegate
        {
            // Each competition handler sets Open on its own animator and Close on the other two,
            // resetting the opposite trigger so a trigger left pending from an earlier click
            // cannot fire later.
            scAnim.SetTrigger("Open");
            scAnim.ResetTrigger("Close");

            dduAnim.SetTrigger("Close");
            dduAnim.ResetTrigger("Open");

            mrtAnim.SetTrigger("Close");
            mrtAnim.ResetTrigger("Open");

            competition = "Southern Cross Regional";
        });
        duelDownUnder.onClick.AddListener(delegate
        {
            scAnim.SetTrigger("Close");
            scAnim.ResetTrigger("Open");

            dduAnim.SetTrigger("Open");
            dduAnim.ResetTrigger("Close");

            mrtAnim.SetTrigger("Close");
            mrtAnim.ResetTrigger("Open");

            competition = "Duel Down Under";
        });
        melbourneRoboticsTournament.onClick.AddListener(delegate
        {
            scAnim.SetTrigger("Close");
            scAnim.ResetTrigger("Open");

            dduAnim.SetTrigger("Close");
            dduAnim.ResetTrigger("Open");

            mrtAnim.SetTrigger("Open");
            mrtAnim.ResetTrigger("Close");

            competition = "Melbourne Robotics Tournament";
        });
    }

    private void Update()
    {
        // The text is rebuilt every frame as competition, a newline, then game, so click handlers
        // and resets show up on the next frame.
        foreach (TextMeshProUGUI textMeshProUGUI in selectedText)
            textMeshProUGUI.text = competition + "\n" + game;

        if(reefscapeSend.resetMain)
        {
            cresendo.interactable = true;
            reefscape.interactable = true;
            game = "";

            scAnim.SetTrigger("Close");
            scAnim.ResetTrigger("Open");

            dduAnim.SetTrigger("Close");
            dduAnim.ResetTrigger("Open");

            mrtAnim.SetTrigger("Close");
            mrtAnim.ResetTrigger("Open");

            competition = "";

            reset = true;
        }
        else 
            reset = false;
    }
}
