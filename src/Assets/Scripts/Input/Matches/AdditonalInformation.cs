/*
 * Holds the free-text note for a match, set through GetAdditionalInfo, and clears both the input
 * field and the stored text when reefscape.resetMain is set.
 */
using TMPro;
using UnityEngine;

public class AdditonalInformation : MonoBehaviour
{
    public ReefscapeSend reefscape;
    public bool reset;

    public TMP_InputField additionalInfoInput;

    public string additionalInfo = "";

    private void Update()
    {
        if (reefscape.resetMain)
        {
            additionalInfoInput.text = "";
            additionalInfo = "";

            reset = true;
        }
        else
            reset = false;
    }

    public void GetAdditionalInfo(string s)
    {
        additionalInfo = s;
    }
}
