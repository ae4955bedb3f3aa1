/*
 * Plays a gramophone while isOn is set, and GramophoneHandle sets that flag. While on, the record
 * spins up, the music fades in only once the spin is fast enough, and the top scale flickers.
 * While off, the spin and the volume both wind down.
 */
using UnityEngine;

public class Gramophone : MonoBehaviour {
  [HideInInspector]
  public bool isOn;
  public Transform topPivot;
  public Transform record;
  
  private AudioSource music;
  private float volume;
  private float speed;
  private float flicker;
  
  void Start() {
    music = GetComponent<AudioSource>();
    // These Find calls replace any references set in the Inspector with the children named Record
    // and Top.
    record = transform.Find("Record");
    topPivot = transform.Find("Top");
  }
  
  void Update() {
    if (isOn) {
      if (speed < 5f) {
        speed += Time.deltaTime;
      }
      // Speed grows by 1 per second, so the music starts fading in about 4 s after switch-on and
      // reaches full volume about a second later.
      if (speed > 4f) {
        volume = Mathf.Clamp01(volume + Time.deltaTime);
      }
      if (flicker < 0.2f) {
        flicker += Time.deltaTime;
      }
      else {
        topPivot.localScale = Vector3.one * Random.Range(0.95f, 1.05f);
        flicker = Random.Range(0f, 0.1f);
      }
    }
    else {
      if (speed > 0f) {
        // Speed drops by a frame's step only while it is positive, so it settles near zero. The
        // record rotation below uses it directly.
        speed -= Time.deltaTime;
      }
      volume = Mathf.Clamp01(volume - Time.deltaTime);
    }
    music.volume = volume;
    // At full speed 5 the record turns 50 degrees per second.
    record.Rotate(Vector3.forward * Time.deltaTime * speed * 10f);
  }
}
