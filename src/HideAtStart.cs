/*
 * Hides the object's renderer on start, leaving the object itself active.
 */
using UnityEngine;

public class HideAtStart : MonoBehaviour {
  
  void Start() {
    GetComponent<Renderer>().enabled = false;
  }
}
