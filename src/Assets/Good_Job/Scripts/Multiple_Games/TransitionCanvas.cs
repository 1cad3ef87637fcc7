/*
 * Clicking the button fires the "Transition" Animator trigger and starts a timer; once Update has
 * added enough frame time to reach animationDuration, it hides currentCanvas, shows desiredCanvas,
 * and zeroes and stops the timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransitionCanvas : MonoBehaviour
{
    [Header("Buttons")]
    public Button button;

    [Header("Animation")]
    public GameObject animatedObject;
    public float animationDuration = 3.0f;

    [Header("Canvas")]
    public GameObject currentCanvas;
    public GameObject desiredCanvas;

    public bool timerStart;
    public float timer;

    // Start is called before the first frame update
    void Start()
    {
        button.onClick.AddListener(() =>
        {
            animatedObject.GetComponent<Animator>().SetTrigger("Transition");
            timerStart = true;
        });
    }

    // Update is called once per frame
    void Update()
    {
        // This is tested before the timer advances, so the swap lands on the frame after the timer
        // first reaches the duration.
        if(timer >= animationDuration)
        {
            currentCanvas.SetActive(false);
            desiredCanvas.SetActive(true);
            timerStart = false;
            timer = 0.0f;
        }

        if (timerStart)
        {
            timer += Time.deltaTime;
        }
    }
}
