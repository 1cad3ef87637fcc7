/*
 * Runs a slideshow over a list of UI objects. Start shows only the first object. Every
 * showImageDuration seconds, Update starts a coroutine that fades the current object out, hides
 * it, moves the index forward with wraparound, shows the next object and fades it in. Fading
 * drives the alpha of each object's CanvasGroup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Image : MonoBehaviour
{
    [Header("Images")]
    public List<GameObject> Images;

    [Header("Timer")]
    public float timer, cycleTime;
    public int currentImage;
    public float fadeDuration = 0.5f;
    public float showImageDuration = 7.5f;
    public bool isFirst = true;

    void Start()
    {
        cycleTime = showImageDuration;
        foreach (GameObject gameObject in Images)
        {
            // isFirst is cleared after the first object, so only index 0 starts visible, which
            // matches a currentImage of 0.
            if (isFirst)
            {
                gameObject.SetActive(true);
                isFirst = false;
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= cycleTime)
        {
            timer = 0;
            StartCoroutine(CycleImages());
        }
    }

    IEnumerator CycleImages()
    {
        yield return StartCoroutine(Fade(Images[currentImage], 1, 0, fadeDuration));
        Images[currentImage].SetActive(false);
        // The modulo wraps the index: with 4 images, index 3 advances to 0.
        currentImage = (currentImage + 1) % Images.Count;
        Images[currentImage].SetActive(true);
        yield return StartCoroutine(Fade(Images[currentImage], 0, 1, fadeDuration));
    }

    IEnumerator Fade(GameObject obj, float startAlpha, float endAlpha, float duration)
    {
        CanvasGroup cg = obj.GetComponent<CanvasGroup>();
        float timer = 0;

        while (timer < duration)
        {
            timer += Time.deltaTime;
            // timer/duration climbs from 0; Lerp clamps t at 1, so the final frame lands exactly
            // on endAlpha.
            cg.alpha = Mathf.Lerp(startAlpha, endAlpha, timer / duration);
            yield return null;
        }
    }
}
