/*
 * Handles a scene interactable that Toggle, received by message, cycles through Closed, Ajar and
 * Open. Start picks what moves from the Type: the parent is rotated for Horizontal and the
 * Vertical kinds, and the object itself slides for Linear. Update eases that transform toward the
 * pose matching the current state and also animates a door knob. Toggle first checks the dependent
 * interactables and any key item. A Button or Lock only forwards PushButton or Unlock to its own
 * components, and Vertical doors pick their swing direction from which side the player stands on.
 */
using UnityEngine;

public class Interact : MonoBehaviour {
  
  public enum Type {
    Horizontal,
    Linear,
    Vertical,
    VerticalInverse,
    Button,
    Lock
  }
  
  public enum State {
    Closed,
    Open,
    Ajar
  }
  
  public enum Side {
    /// <summary>
    /// None means the door has not been opened from either side yet.
    /// </summary>
    None = -1,
    Front,
    Back
  }
  
  [HideInInspector]
  public State state;
  
  public Type type;
  public bool singleUse;
  public float openAngle;
  public GameObject lockedWith;
  public GameObject enableOnUse;
  public Interact[] requiredToBeClosed;
  public Interact[] requiredToBeOpen;
  public AudioClip unlockSound;
  public AudioClip lockedSound;
  public AudioClip ajarSound;
  public AudioClip openSound;
  public AudioClip closeSound;
  
  private Side openedFrom = Side.None;
  /// <summary>
  /// The knob turns toward +1 while the latch opens and toward -1 while it springs back.
  /// </summary>
  private int turnDir = -1;
  
  private Transform myTransform;
  private Transform knob;
  private Transform playerTransform;
  private Transform openedPosition;
  private Transform closedPosition;
  private Vector3 closedRotation;
  private Vector3 openedRotation;
  private Vector3 ajarRotation;
  private float turn;
  
  void Start() {
    playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
    
    if (type == Type.Vertical) {
      knob = transform.Find("DoorKnob");
    }
    
    switch (type) {
      
      case Type.Horizontal:
      case Type.Vertical:
      case Type.VerticalInverse: {
        myTransform = transform.parent;
        closedRotation = myTransform.eulerAngles;
        // Subtracting Vector3.left adds openAngle to the X angle: closed X 0 with openAngle 90
        // gives opened X 90. Toggle later replaces this for Vertical and VerticalInverse doors.
        openedRotation = closedRotation - Vector3.left * openAngle;
        break;
      }
      
      case Type.Linear: {
        myTransform = transform;
        openedPosition = myTransform.Find("Open");
        closedPosition = myTransform.Find("Closed");
        // The Open and Closed markers are moved to the parent so they stay put while this
        // transform moves. Otherwise they would travel with it and never be reached.
        openedPosition.parent = myTransform.parent;
        closedPosition.parent = myTransform.parent;
        break;
      }
    }
  }
  
  void Update() {
    if (knob) {
      if (turn > 0f) {
        turn -= Time.deltaTime;
        // At 50 degrees per second for 0.5 s the knob turns 25 degrees one way. The branch below
        // then turns it 25 degrees back.
        knob.Rotate(Vector3.left * Time.deltaTime * 50f * turnDir);
      }
      else if (turnDir == 1) {
        turnDir = -1;
        turn = 0.5f;
      }
    }
    
    switch (type) {
      
      case Type.Horizontal:
      case Type.Vertical:
      case Type.VerticalInverse: {
        switch (state) {
          case State.Closed: {
            // Slerp with a frame-time factor eases in exponentially: closing is fastest (5),
            // opening slower (2), and ajar slowest (1).
            myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.Euler(closedRotation), Time.deltaTime * 5f);
            break;
          }
          
          case State.Open: {
            myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.Euler(openedRotation), Time.deltaTime * 2f);
            break;
          }
          
          case State.Ajar: {
            myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.Euler(ajarRotation), Time.deltaTime * 1f);
            break;
          }
        }
        break;
      }
      
      case Type.Linear: {
        if (state == State.Open) {
          myTransform.position = Vector3.Lerp(myTransform.position, openedPosition.position, Time.deltaTime * 2f);
        }
        else {
          myTransform.position = Vector3.Lerp(myTransform.position, closedPosition.position, Time.deltaTime * 5f);
        }
        // enableOnUse is activated once, when the slide gets within 0.1 of the open marker. It is
        // then cleared so it never fires again.
        if (enableOnUse && Vector3.Distance(myTransform.position, openedPosition.position) < 0.1f) {
          enableOnUse.SetActive(true);
          enableOnUse = null;
        }
        break;
      }
    }
  }
  
  void Toggle() {
    // If any required-open interactable is not open, the locked sound plays. If any
    // required-closed one is not closed, Toggle returns silently.
    for (int i = 0; i < requiredToBeOpen.Length; i++) {
      if (requiredToBeOpen[i].state != State.Open) {
        Functions.PlaySound(lockedSound, transform.parent.GetComponent<AudioSource>(), 1f, 0.1f);
        return;
      }
    }
    for (int i = 0; i < requiredToBeClosed.Length; i++) {
      if (requiredToBeClosed[i].state != State.Closed) {
        return;
      }
    }
    
    if (lockedWith) {
      // Holding the key item only unlocks and clears lockedWith; this press returns without
      // opening, so opening takes another Toggle.
      if (playerTransform.GetComponent<PlayerControl>().HasItem(lockedWith)) {
        if (type == Type.Lock) {
          // A Lock plays its sounds from its own AudioSource, and other types play from the
          // parent's.
          Functions.PlaySound(unlockSound, transform.GetComponent<AudioSource>(), 1f, 0.1f);
        }
        else {
          Functions.PlaySound(unlockSound, transform.parent.GetComponent<AudioSource>(), 1f, 0.1f);
        }
        // A shared counter grows with each unlock, and an interstitial is shown whenever the new
        // count is even.
        LoadAdmobAd.Instance.openCounts ++;
        if(LoadAdmobAd.Instance.openCounts % 2 == 0)
        {
            LoadAdmobAd.Instance.ShowInterstitial();
        }

        lockedWith = null;
        return;
      }
      else {
        if (type == Type.Lock) {
          Functions.PlaySound(lockedSound, transform.GetComponent<AudioSource>(), 1f, 0.1f);
        }
        else {
          Functions.PlaySound(lockedSound, transform.parent.GetComponent<AudioSource>(), 1f, 0.1f);
        }
        return;
      }
    }
    
    switch (type) {
      
      case Type.Button: {
        transform.SendMessage("PushButton", SendMessageOptions.DontRequireReceiver);
        Functions.PlaySound(openSound, transform.GetComponent<AudioSource>(), 1f, 0.1f);
        return;
      }
      
      case Type.Lock: {
        transform.SendMessage("Unlock", SendMessageOptions.DontRequireReceiver);
        Functions.PlaySound(openSound, transform.GetComponent<AudioSource>(), 1f, 0.1f);
        return;
      }
      
      case Type.Vertical: {
        // A positive dot means the player is on the side the object's right axis points to, and is
        // treated as Front. Each side swings the door about Y in opposite directions, and the ajar
        // pose is 20% of openAngle.
        if (Vector3.Dot((playerTransform.position - transform.position).normalized, transform.right) > 0f) {
          switch (state) {
            case State.Open: {
              // Pressing from the side the door was opened from does nothing while it is open. A
              // door left ajar from the other side closes instead of flipping direction.
              if (openedFrom == Side.Front) {
                return;
              }
              break;
            }
            case State.Ajar: {
              if (openedFrom == Side.Back) {
                Close();
                return;
              }
              break;
            }
          }
          openedRotation = closedRotation - Vector3.up * openAngle;
          ajarRotation = closedRotation - Vector3.up * openAngle * 0.2f;
          openedFrom = Side.Front;
        }
        else {
          switch (state) {
            case State.Open: {
              if (openedFrom == Side.Back) {
                return;
              }
              break;
            }
            case State.Ajar: {
              if (openedFrom == Side.Front) {
                Close();
                return;
              }
              break;
            }
          }
          openedRotation = closedRotation + Vector3.up * openAngle;
          ajarRotation = closedRotation + Vector3.up * openAngle * 0.2f;
          openedFrom = Side.Back;
        }
        break;
      }
      
      case Type.VerticalInverse: {
        openedRotation = closedRotation + Vector3.up * openAngle;
        break;
      }
    }
    
    switch (state) {
      
      case State.Closed: {
        // A Closed Vertical door first goes Ajar and starts the knob turn if the knob is not
        // already turning. A second Toggle from Ajar opens it fully.
        if (type == Type.Vertical) {
          if (turn <= 0f) {
            turnDir = 1;
            turn = 0.5f;
          }
          state = State.Ajar;
          Functions.PlaySound(ajarSound, transform.parent.GetComponent<AudioSource>(), 1f, 0.1f);
        }
        else {
          Open();
        }
        break;
      }
      
      case State.Open: {
        Close();
        break;
      }
      
      case State.Ajar: {
        Open();
        break;
      }
    }
  }
  
  void Open() {
    if (singleUse) {
      // A single-use interactable loses its tag when opened. Only an object named Bolt also has
      // its collider disabled.
      tag = "Untagged";
      if (name == "Bolt") {
        GetComponent<Collider>().enabled = false;
      }
    }
    state = State.Open;
    Functions.PlaySound(openSound, transform.parent.GetComponent<AudioSource>(), 1f, 0.1f);
  }
  
  void Close() {
    state = State.Closed;
    Functions.PlaySound(closeSound, transform.parent.GetComponent<AudioSource>(), 1f, 0.1f);
  }
}
