/*
 * Shows a message in its text object for a number of seconds through a coroutine; Awake stores the
 * last woken console in the static Instance.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class console : MonoBehaviour
{
    public static console Instance;

    [SerializeField]
    private TMP_Text text;

    private void Awake()
    {
        Instance = this;
    }

    public void startCountdown(string message, int seconds)
    {
        StartCoroutine(countdown(message, seconds));
    }

    IEnumerator countdown(string message, int seconds)
    {
        text.text = message;
        text.gameObject.SetActive(true);
        yield return new WaitForSeconds(seconds);
        text.gameObject.SetActive(false);
    }
}
