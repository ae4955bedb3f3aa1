/*
 * Every 0.1–0.2 seconds picks a tint of 0.9–1, sets the material alpha to a quarter of it and the
 * scale to 0.97–1.
 */
using UnityEngine;

public class FlickeringLight : MonoBehaviour
{
    float delay;
    float tint;
    float flicker;
    Material mat;

    void Start()
    {
        mat = GetComponent<Renderer>().material;
    }

    void Update()
    {
        if (flicker < 0.2f)
            flicker += Time.deltaTime;
        else
        {
            tint = Random.Range(0.9f, 1f);
            mat.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, tint * 0.25f));
            transform.localScale = Vector3.one * (0.7f + tint * 0.3f);
            flicker = Random.Range(0f, 0.1f);
        }
    }
}
