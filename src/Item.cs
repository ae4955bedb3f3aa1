/*
 * Describes a pickable object and remembers its home parent and local pose so that Drop can put it
 * back. An item listed with an inside transform is moved under it at start and registered as the
 * contents of the Item found there or three levels up. Carry items hide their hints at start.
 */
using UnityEngine;

public class Item : MonoBehaviour {

  public enum MaterialType { Standard, Ceramic, Glass, Metal, Small }
  
  public enum Type { Standard, Book, Take, Carry, Equip }
  
  [HideInInspector]
  public Transform myParent;
  
  [HideInInspector]
  public Vector3 startPos;
  
  [HideInInspector]
  public Quaternion startRot;
  
  [HideInInspector]
  public Item contains;
  
  public Type type;
  public MaterialType materialType;
  public GameObject[] hints;
  public Transform inside;
  public float viewDistance;
  
  void Start() {
    
    if (inside) {
      transform.parent = inside;
      Item parent = inside.GetComponent<Item>();
      // When inside has no Item, the Item is looked for on inside's great-grandparent.
      if (!parent && inside.parent.parent.parent) {
        parent = inside.parent.parent.parent.GetComponent<Item>();
      }
      if (parent) {
        parent.contains = this;
      }
    }
    
    if (type == Type.Carry) {
      ToggleHints(false);
    }
    
    // The home parent and pose are taken after the reparenting above, so Drop returns the item
    // inside its container.
    myParent = transform.parent;
    startPos = transform.localPosition;
    startRot = transform.localRotation;
  }
  
  public void Drop() {
    // Resetting to layer 0 puts the item back on the default layer.
    gameObject.layer = 0;
    transform.parent = myParent;
    transform.localPosition = startPos;
    transform.localRotation = startRot;
    if (type == Type.Book) {
      SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }
    if (type == Type.Equip) {
      SendMessage("ToggleEquip", false, SendMessageOptions.DontRequireReceiver);
    }
  }
  
  private void ToggleHints(bool show) {
    foreach (GameObject hint in hints) {
      hint.SetActive(show);
      // After activating each hint, it also sends Toggle(false), so a Hint's showOnDrop object is
      // hidden whatever show is.
      hint.SendMessage("Toggle", false, SendMessageOptions.DontRequireReceiver);
    }
  }
}
