/*
 * Makes a light cone flicker and fit the free space above it. Every 0.1 s a one-unit raycast along
 * the object's up axis sets the cone's length. At random short intervals a new tint then sets both
 * the material alpha and the Y scale from that length.
 */
using UnityEngine;

public class FridgeLight : MonoBehaviour {
  private float delay;
  private float tint;
  private float flicker;
  private float maxLength;
  
  private Material mat;
  private RaycastHit hit;
  
  void Start() {
    mat = GetComponent<Renderer>().material;
    // The cone stays invisible until the first flicker step sets a scale, which is 0.1 to 0.2 s
    // after start.
    transform.localScale = Vector3.zero;
  }
  
  void Update() {
    if (delay > 0) {
      delay -= Time.deltaTime;
    }
    else {
      delay = 0.1f;
      // A hit 0.6 units away gives a maxLength of 0.5, which keeps the cone just short of the
      // surface. With no hit the cone gets the full length of 1.
      if (Physics.Raycast(new Ray(transform.position, transform.up), out hit, 1f)) {
        maxLength = Vector3.Distance(transform.position, hit.point) - 0.1f;
      }
      else {
        maxLength = 1f;
      }
    }
    
    if (flicker < 0.2f) {
      flicker += Time.deltaTime;
    }
    else {
      // With a tint of 0.9 the alpha is 0.225 and the Y scale is 0.97 times maxLength. With a tint
      // of 1 these become 0.25 and the full length.
      tint = Random.Range(0.9f, 1f);
      mat.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, tint * 0.25f));
      transform.localScale = new Vector3(1f, (0.7f + tint * 0.3f) * maxLength, 1f);
      // Restarting the counter at 0 to 0.1 against the 0.2 threshold puts the next flicker 0.1 to
      // 0.2 s away.
      flicker = Random.Range(0f, 0.1f);
    }
  }
}
