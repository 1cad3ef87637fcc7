/*
 * Clicking the welcome button shows the login and sign-up buttons, then starts three coroutines at
 * once that fade welcome out and fade the other two in over fadeDuration seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WelcomeButtons : MonoBehaviour

{
    [Header("Buttons")]
    public Button welcome;
    public Button login;
    public Button signUp;
    [Header("Timer")]
    public float timer;
    public float fadeDuration = 0.5f;

    void Start()
    {
        welcome.onClick.AddListener(() =>
        {
            // enable hidden UI first
            login.gameObject.SetActive(true);
            signUp.gameObject.SetActive(true);

            // fade welcome out
            StartCoroutine(Fade(welcome.gameObject, 1f, 0f, fadeDuration));

            // fade login in
            StartCoroutine(Fade(login.gameObject, 0f, 1f, fadeDuration));

            // fade signup in
            StartCoroutine(Fade(signUp.gameObject, 0f, 1f, fadeDuration));
        });
    }

    void Update()
    {
        // Counts seconds since this component began updating; Fade uses its own local timer
        // instead.
        timer = timer + Time.deltaTime;
    }

    IEnumerator Fade(GameObject obj, float startAlpha, float endAlpha, float duration)
    {
        CanvasGroup cg = obj.GetComponent<CanvasGroup>();

        float timer = 0f;
        while (timer < duration)
        {
            timer += Time.deltaTime;
            // Lerp clamps t to 0..1, so the final pass lands exactly on endAlpha.
            cg.alpha = Mathf.Lerp(startAlpha, endAlpha, timer / duration);
            yield return null;
        }
    }

}
