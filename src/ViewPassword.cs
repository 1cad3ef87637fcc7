/*
 * Switches a password field between plain and masked text based on a toggle's bool, then forces
 * the displayed label to redraw.
 */
using TMPro;
using UnityEngine;

public class ViewPassword : MonoBehaviour
{
    public TMP_InputField passwordField;

    public void Password(bool isVisible)
    {
        if (isVisible)
        {
            passwordField.contentType = TMP_InputField.ContentType.Standard;
        }
        else
        {
            passwordField.contentType = TMP_InputField.ContentType.Password;
        }
        passwordField.ForceLabelUpdate();
    }
}
