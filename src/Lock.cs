/*
 * Opens a padlock after Unlock arrives by message. Update runs only once unlocked. It first slides
 * the Pivot child to its Open marker, then rotates it to Z 180. It then hands the lock to physics,
 * disables lockedObject's collider and removes this component.
 */
using UnityEngine;

public class Lock : MonoBehaviour {

  public Collider lockedObject;
  
  private Transform myTransform;
  private Transform openedPosition;
  private Vector3 openedRotation;
  /// <summary>
  /// Phase 0 slides the pivot and phase 1 rotates it. Each phase advances only when its target is
  /// close enough.
  /// </summary>
  private int state;
  private bool unlocked;
  
  void Start() {
    myTransform = transform.Find("Pivot");
    openedPosition = myTransform.Find("Open");
    // The Open marker is moved to the lock root so it stays fixed while the pivot moves toward it.
    openedPosition.parent = transform;
    openedRotation = Vector3.forward * 180f;
  }
  
  void Update() {
    if (unlocked) {
      switch (state) {
        
        case 0: {
          // Lerping by a frame-time fraction only approaches the marker, so the 0.01 threshold is
          // what ends this phase.
          if (Vector3.Distance(myTransform.position, openedPosition.position) > 0.01f) {
            myTransform.position = Vector3.Lerp(myTransform.position, openedPosition.position, Time.deltaTime * 2f);
          }
          else {
            state++;
          }
          break;
        }
        
        case 1: {
          if (Mathf.Abs(myTransform.eulerAngles.z - openedRotation.z) > 1f) {
            myTransform.eulerAngles = Vector3.Lerp(myTransform.eulerAngles, openedRotation, Time.deltaTime * 5f);
          }
          else {
            unlocked = true;
            // Turning off isKinematic lets the lock fall under physics. Disabling lockedObject's
            // collider stops that collider from blocking anything.
            GetComponent<Rigidbody>().isKinematic = false;
            lockedObject.enabled = false;
            // Destroying only this component leaves the lock object and its Rigidbody in the
            // scene.
            Destroy(this);
          }
          break;
        }
      }
    }
  }
  
  void Unlock() {
    unlocked = true;
    // Removing the tag happens as soon as Unlock arrives, before the animation starts.
    tag = "Untagged";
  }
}
