/*
 * Moves the material's main texture offset to a random spot at random intervals of 0.01 to 0.1 s,
 * which makes a jittering grain effect.
 */
using UnityEngine;

public class Grain : MonoBehaviour {
  private float delay;
  
  private Material mat;
  
  void Start() {
    mat = GetComponent<Renderer>().material;
  }
  
  void Update() {
    if (delay > 0) {
      delay -= Time.deltaTime;
    }
    else {
      mat.SetTextureOffset("_MainTex", new Vector2(Random.value, Random.value));
      delay = Random.Range(0.01f, 0.1f);
    }
  }
}
