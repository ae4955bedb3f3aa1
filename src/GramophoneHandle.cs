/*
 * Winds the gramophone handle for a while when pushed and switches its Gramophone on and off
 * through isOn. The Gramophone is found on the parent's parent.
 */
using UnityEngine;

public class GramophoneHandle : MonoBehaviour {
  
  public float turn;
  public float speed;
  
  private Gramophone gramophone;
  
  void Start() {
    // This needs the handle to sit two levels below the object that holds the Gramophone.
    gramophone = transform.parent.parent.GetComponent<Gramophone>();
  }
  
  void Update() {
    // A push gives 10 s of winding. Speed rises by 1 per second to 3, so the gramophone turns on
    // after about 3 s.
    if (turn > 0f) {
      if (speed < 3f) {
        speed += Time.deltaTime;
      }
      else {
        gramophone.isOn = true;
      }
      turn -= Time.deltaTime;
    }
    else if (gramophone.isOn) {
      // After winding ends, speed falls from 3 to -10. That is about 13 s, of which only the first
      // 3 s visibly rotate the handle, and then the gramophone switches off.
      if (speed > -10f) {
        speed -= Time.deltaTime;
      }
      else {
        gramophone.isOn = false;
      }
    }
    
    if (speed > 0f) {
      // The rotation is speed degrees per frame and is not scaled by frame time.
      transform.parent.Rotate(Vector3.left * speed);
    }
  }
  
  void PushButton() {
    turn = 10f;
    // A push during wind-down restarts climbing from 0 rather than from a negative speed.
    if (speed < 0f) {
      speed = 0f;
    }
  }
}
