/*
 * Shows the application version, prefixed with v, once at start.
 */
using UnityEngine;
using TMPro;

public class Version : MonoBehaviour
{
    public TextMeshProUGUI text;

    private void Start()
    {
        text.text = "v" + Application.version;
    }
}
