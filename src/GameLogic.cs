/*
 * Drives the story each frame from the player's position and the state of scene objects. It moves
 * the clown to preset spots, starts its chase, climb, ladder attack and slide, and sends EndGame
 * or Kill to the player. It also fades the rain volume. Most triggers are guarded by a flag so
 * they fire only once. The door-proximity checks have no flag and reposition the clown on every
 * frame the player is near. TrapPlayer, received by message, arms the trap check that ends the
 * game.
 */
using UnityEngine;

public class GameLogic : MonoBehaviour {
  
  public GameObject ladderBathroom;
  public GameObject ladderStudy;
  public GameObject slidingKey;
  public Transform clown;
  public Transform clownBathroom;
  public Transform clownRabbit;
  public Transform clownSewer;
  public Transform clownSliding;
  public Transform clownStreet;
  public Transform clownStudy;
  public Transform player;
  public Transform rabbitHutch;
  public Transform diningDoor;
  public Transform frontDoor;
  public Transform kitchenDoor;
  public Blinds bathroomBlind;
  public Interact bathroomWindow;
  public Interact cellDoor;
  public Interact studyDoor;
  public Clown clownScript;
  public PlayerControl playerScript;
  public AudioSource rain;
  
  /// <summary>
  /// One-shot flags, each set when its event first fires so that later frames skip it.
  /// </summary>
  private bool appearedAtBathroom;
  private bool appearedAtStudy;
  private bool appearedInGarden;
  private bool attacked;
  private bool fell;
  private bool chasedInStreet;
  private bool isTrapped;
  /// <summary>
  /// Rain volume, always clamped to 0.2–0.8 before it is applied. It starts at 0, so the first
  /// frame clamps it up to 0.2.
  /// </summary>
  private float volume;
  
  void Update() {
    if (Vector3.Distance(player.position, diningDoor.position) < 2.5f ||
        Vector3.Distance(player.position, kitchenDoor.position) < 2.5f) {
      // Whether the player holds the sliding key decides the clown's spot: the street spot with
      // the key, the sliding spot without it.
      if (playerScript.HasItem(slidingKey)) {
        clown.position = clownStreet.position;
      }
      else {
        clown.position = clownSliding.position;
      }
    }
    
    if (isTrapped) {
      if (Vector3.Distance(player.position, clown.position) < 3f) {
        // Clearing isTrapped right away sends EndGame only once, even if the player stays within 3
        // units.
        player.SendMessage("EndGame");
        isTrapped = false;
      }
    }
    
    // This runs after the dining and kitchen door check, so the street spot wins when the player
    // is near both doors.
    if (Vector3.Distance(player.position, frontDoor.position) < 2.5f) {
      clown.position = clownStreet.position;
    }
    
    if (Vector3.Distance(player.position, rabbitHutch.position) < 2f && !appearedInGarden) {
      clown.position = clownRabbit.position;
      clownScript.Chase();
      appearedInGarden = true;
    }
    
    if (bathroomBlind.open && !appearedAtBathroom) {
      // Only one ladder is active at a time: this one enables the bathroom ladder and hides the
      // study ladder. The study trigger below does the reverse.
      ladderBathroom.SetActive(true);
      ladderStudy.SetActive(false);
      clown.position = clownBathroom.position;
      clownScript.climb = true;
      appearedAtBathroom = true;
    }
    
    if (bathroomWindow.state == Interact.State.Open && !attacked) {
      StartCoroutine(clownScript.AttackFromLadder());
      attacked = true;
    }
    
    if (studyDoor.state == Interact.State.Open && !appearedAtStudy) {
      ladderStudy.SetActive(true);
      ladderBathroom.SetActive(false);
      clown.position = clownStudy.position;
      clownScript.SlideDown();
      appearedAtStudy = true;
    }
    
    // The street chase needs both conditions: the player above y -5, so not in the lower area, and
    // past x -18.
    if (player.position.y > -5f) {
      if (player.position.x < -18f && !chasedInStreet) {
        clownScript.Chase();
        chasedInStreet = true;
      }
    }
    
    if (player.position.y < -15f && !fell) {
      player.SendMessage("Kill");
      fell = true;
    }
    
    // Rain fades down at 0.2 per second while z is between -5 and 12, and rises everywhere else.
    // Going from 0.8 to 0.2 takes 3 s.
    if (player.position.z > -5f) {
      if (player.position.z < 12f) {
        volume = Mathf.Clamp(volume - Time.deltaTime * 0.2f, 0.2f, 0.8f);
      }
      else {
        volume = Mathf.Clamp(volume + Time.deltaTime * 0.2f, 0.2f, 0.8f);
      }
    }
    else {
      volume = Mathf.Clamp(volume + Time.deltaTime * 0.2f, 0.2f, 0.8f);
    }
    
    rain.volume = volume;
  }
  
  /// <summary>
  /// Received by message. Besides arming the proximity check, it shuts the cell door and places the
  /// clown at the sewer spot.
  /// </summary>
  void TrapPlayer() {
    isTrapped = true;
    cellDoor.SendMessage("Close");
    clown.position = clownSewer.position;
  }
}
