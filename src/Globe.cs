/*
 * Spins the object about its forward axis when a button push message arrives, and the spin slows
 * to a stop.
 */
using UnityEngine;

public class Globe : MonoBehaviour {
  private float speed;
  
  void Update() {
    // After a push the speed falls by 1 per second, so the spin starts at 200 degrees per second
    // and stops after 5 s.
    speed = Mathf.Clamp(speed - Time.deltaTime, 0f, 5f);
    transform.Rotate(-Vector3.forward * Time.deltaTime * 40f * speed);
  }
  
  void PushButton() {
    speed = 5f;
  }
}
