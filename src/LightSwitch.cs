/*
 * Animates a switch and mirrors isOn onto an optional bulb object. PushButton, received by
 * message, flips isOn and updates the bulb. Each frame Update eases the Move child toward the on
 * or off pose. A Push switch slides between Open and Closed markers, and a Toggle switch tilts 60
 * degrees about X.
 */
using UnityEngine;

public class LightSwitch : MonoBehaviour {
  
  public enum Type {
    Push,
    Toggle
  }
  
  public Type type;
  public GameObject bulbLight;
  public bool isOn;
  
  private Transform myTransform;
  private Transform openedPosition;
  private Transform closedPosition;
  private Vector3 closedRotation;
  private Vector3 openedRotation;
  
  void Start() {
      
    // Both types animate the child named Move, so the switch needs that child.
    myTransform = transform.Find("Move");
    
    switch (type) {
      
      case Type.Push: {
        openedPosition = transform.Find("Open");
        closedPosition = transform.Find("Closed");
        // The markers are moved to the switch's parent so they stay fixed while Move slides.
        openedPosition.parent = transform.parent;
        closedPosition.parent = transform.parent;
        break;
      }
      
      case Type.Toggle: {
        closedRotation = myTransform.eulerAngles;
        // Subtracting Vector3.left adds 60 to the X angle, so a closed X of 10 gives an on pose of
        // 70.
        openedRotation = myTransform.eulerAngles - Vector3.left * 60f;
        // Move is taken out from under the switch, so the switch's own transform no longer carries
        // it.
        myTransform.parent = transform.parent;
        break;
      }
    }
    
    // Running Adjust at start makes the bulb match the initial isOn before any push.
    Adjust();
  }
  
  void Update() {
    
    switch (type) {
      
      case Type.Push: {
        if (isOn) {
          myTransform.position = Vector3.Lerp(myTransform.position, openedPosition.position, Time.deltaTime * 5f);
        }
        else {
          myTransform.position = Vector3.Lerp(myTransform.position, closedPosition.position, Time.deltaTime * 5f);
        }
        break;
      }
      
      case Type.Toggle: {
        if (isOn) {
          myTransform.eulerAngles = Vector3.Lerp(myTransform.eulerAngles, openedRotation, Time.deltaTime * 5f);
        }
        else {
          myTransform.eulerAngles = Vector3.Lerp(myTransform.eulerAngles, closedRotation, Time.deltaTime * 5f);
        }
        break;
      }
    }
  }
  
  void PushButton() {
    isOn = !isOn;
    Adjust();
  }
  
  void Adjust() {
    if(bulbLight) {
      bulbLight.SetActive(isOn);
    }
  }
}
