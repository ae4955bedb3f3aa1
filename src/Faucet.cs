/*
 * PushButton toggles isOn and restarts a two-second timer during which the handle turns 100° one
 * way or back again. Water appears half a second into turning on and hides once turning off has
 * finished, and while it is active, Update keeps varying its look.
 */
using UnityEngine;

public class Faucet : MonoBehaviour
{ 
    //Public Variables
    public bool isOn;

    //Private Variables
    float count, waterWait;
    float tint;
    GameObject water;
    Material mat;

    void Start()
    {
        // Starting at 2 keeps the handle still until the first press. The Water object is
        // optional.
        count = 2f;
        Transform waterTransform = transform.parent.Find("Water");
        water = waterTransform ? waterTransform.gameObject : null;
        if (water)
        {
            mat = water.GetComponent<Renderer>().material;
            water.SetActive(isOn);
        }
    }

    void Update()
    {
        if (isOn)
        {
            if (count < 2f)
            {
                count += Time.deltaTime;
                transform.Rotate(-Vector3.forward * Time.deltaTime * 50f);
                if (water && count > 0.5f)
                    water.SetActive(true);
            }
        }
        else
        { 
            if (count < 2f)
            {
                count += Time.deltaTime;
                transform.Rotate(Vector3.forward * Time.deltaTime * 50f);
                
            }
            else if (water)
                water.SetActive(false);
        }

        if (water)
        {
            // Every 0.1–0.2 s this picks an alpha of 0.6–0.9, scales the stream by alpha + 0.2
            // (0.8–1.1) and spins it by a random angle.
            if (waterWait < 0.2f)
                waterWait += Time.deltaTime;
            else
            {
                tint = Random.Range(0.6f, 0.9f);
                mat.SetColor("_Color", new Color(1f, 1f, 1f, tint));
                water.transform.localScale = new Vector3(tint + 0.2f, tint + 0.2f, 1f);
                water.transform.Rotate(Vector3.forward * Random.Range(0f, 360f));
                waterWait = Random.Range(0f, 0.1f);
            }
        }
    }

    void PushButton()
    {
        count = 0f;
        isOn = !isOn;
    }
}
