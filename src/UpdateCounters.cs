/*
 * Every frame, copies the six driver-station strings from the linked Driverstation component into
 * six text labels, so the labels follow its once-per-second polling.
 */
using TMPro;
using UnityEngine;

public class UpdateCounters : MonoBehaviour
{
    public Driverstation driverstation;
    public TextMeshProUGUI red1Text, red2Text, red3Text, blue1Text, blue2Text, blue3Text;

    void Update()
    {
        red1Text.text = driverstation.red1;
        red2Text.text = driverstation.red2;
        red3Text.text = driverstation.red3;
        blue1Text.text = driverstation.blue1;
        blue2Text.text = driverstation.blue2;
        blue3Text.text = driverstation.blue3;
    }
}
