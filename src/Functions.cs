using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Helpers shared by the scripts: sound, screen fades, scene changes and angles.
/// </summary>
public static class Functions
{
    // The game's sound switch, flipped by the title's audio button.
    public static bool audioOff;
    // The screen shape the cameras keep: 16:9.
    public static float aspectRatio = 16f / 9f;

    /// <summary>
    /// Plays the clip once on the source, its pitch 1 give or take a random share of pitchRange;
    /// with no source it plays at the main camera. Nothing plays while audioOff is set.
    /// </summary>
    public static void PlaySound(AudioClip clip, AudioSource source = null, float volume = 1f, float pitchRange = 0f)
    {
        if (audioOff)
            return;
        if (source)
        {
            source.pitch = 1f + Random.Range(-pitchRange, pitchRange);
            source.PlayOneShot(clip, volume);
        }
        else
            AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position, volume);
    }

    public static IEnumerator FadeIn(float time)
    {
        return Fade(1f, 0f, time);
    }

    public static IEnumerator LoadLevel(string level, float time)
    {
        IEnumerator fade = Fade(0f, 1f, time);
        while (fade.MoveNext())
            yield return fade.Current;
        SceneManager.LoadScene(level);
    }

    /// <summary>
    /// Eases the alpha of the black screen, the renderer of the object named Fade.
    /// </summary>
    static IEnumerator Fade(float from, float to, float time)
    {
        Material mat = GameObject.Find("Fade").GetComponent<Renderer>().material;
        for (float t = 0f; t < time; t += Time.deltaTime)
        {
            mat.SetColor("_Color", new Color(0f, 0f, 0f, Mathf.Lerp(from, to, t / time)));
            yield return null;
        }
        mat.SetColor("_Color", new Color(0f, 0f, 0f, to));
    }

    /// <summary>
    /// Turns target toward point at speed degrees per second; about the vertical axis only when
    /// keepUpright is set.
    /// </summary>
    public static void SmoothLookAt(Transform target, Vector3 point, float speed, bool keepUpright)
    {
        Vector3 direction = point - target.position;
        if (keepUpright)
            direction.y = 0f;
        if (direction == Vector3.zero)
            return;
        target.rotation = Quaternion.RotateTowards(target.rotation, Quaternion.LookRotation(direction), speed * Time.deltaTime);
    }

    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360f)
            angle += 360f;
        if (angle > 360f)
            angle -= 360f;
        return Mathf.Clamp(angle, min, max);
    }
}
