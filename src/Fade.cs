using UnityEngine;

public class Fade : MonoBehaviour
{
    void Awake()
    {
        // Started from Awake, so the fade-in begins before any Start method runs.
        StartCoroutine(Functions.FadeIn(2f));
    }
}
