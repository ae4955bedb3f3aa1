/*
 * Hides the showOnDrop object on start. Toggle(bool) later shows or hides it, and nothing happens
 * when none is assigned.
 */
using UnityEngine;

public class Hint : MonoBehaviour {
  
  public GameObject showOnDrop;
  
  void Start() {
    Toggle(false);
  }
  
  void Toggle(bool show) {
    if (showOnDrop) {
      showOnDrop.SetActive(show);
    }
  }
}
