using UnityEngine;

public class WelcomeBackground : MonoBehaviour
{
    [Header("Background")]
    public GameObject background;

    // Start is called before the first frame update
    void Start()
    {
        // This fires once when the scene loads. The Animator needs a trigger named "Start".
        background.GetComponent<Animator>().SetTrigger("Start");
    }
}
