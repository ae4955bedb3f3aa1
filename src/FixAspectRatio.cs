/*
 * Fits the camera viewport to Functions.aspectRatio with centred bars, and adds a black background
 * camera behind it to fill those bars.
 */
using UnityEngine;

public class FixAspectRatio : MonoBehaviour
{
    void Start()
    {
        float wh = (float)Screen.width / Screen.height;

        Camera cam = GetComponent<Camera>();
        // Both ratios are cut to two decimals, so a 1920×1080 screen counts as 1.77.
        if ((int)(wh * 100) / 100f == (int)(Functions.aspectRatio * 100) / 100f)
        {
            cam.rect = new Rect(0f, 0f, 1f, 1f);
            return;
        }
        else if (wh > Functions.aspectRatio)
        {
            // For a target of 1.5 on that screen, the inset is about 0.156, which gives bars of
            // about 0.078 on each side.
            float inset = 1f - Functions.aspectRatio / wh;
            cam.rect = new Rect(inset / 2f, 0f, 1f - inset, 1f);
        }
        else
        {
            float inset = 1f - wh / Functions.aspectRatio;
            cam.rect = new Rect(0f, inset / 2f, 1f, 1f - inset);
        }


        var background = new GameObject("BackgroundCamera", typeof(Camera)).GetComponent<Camera>();
        background.depth = -10f;
        background.clearFlags = CameraClearFlags.SolidColor;
        background.backgroundColor = Color.black;
        background.cullingMask = 0;
    }
}
