/*
 * Greets the username saved in PlayerPrefs with one preset line picked at random in Start, and
 * rebuilds the text each frame; presets must be non-empty.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Username : MonoBehaviour
{
    public TextMeshProUGUI helloText;
    public List<string> presets;

    public string username;
    public int randomNumber;

    private void Start()
    {
        username = PlayerPrefs.GetString("Username");
        // The int overload of Random.Range excludes the maximum, so the index runs from 0 to Count
        // - 1.
        randomNumber = Random.Range(0, presets.Count);
    }
    private void Update()
    {
        helloText.text = "Hello " + username + ",\n" + presets[randomNumber];
    }
}
