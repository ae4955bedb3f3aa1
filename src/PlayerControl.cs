/*
 * First-person controller for walking, climbing ladders, examining and carrying items, placing
 * carried items on hint spots, and the death screens. Update first branches on dead. Otherwise it
 * branches on ladder, held target or free walking, then runs the shared steps: cursor choice,
 * riding moving platforms, pushing ajar doors, click handling, head bob with footsteps and the
 * CharacterController move. target is the item examined in front of the camera, and carried is the
 * item held at the side. The Item click branch refuses a pickup while carried is set. Kill and
 * EndGame only set state, which Update then plays out.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
	public Collider deathCollider;
	public Rigidbody deathBody;
	public Renderer bloodR;
	public Renderer cursorR;
	public Transform inventory;
	public Transform bloodScreen;
	public Texture2D[] cursor;
	public AudioClip[] surfaceSound;
	public AudioClip[] deathSound;
	public AudioClip[] itemSound;
	public AudioClip gameOverSound;
	public AudioClip takeSound;
	/// <summary>
	/// Item held in front of the camera for examination; null when none.
	/// </summary>
	Transform target;
	/// <summary>
	/// Carry-type item parented to the player at the side until it is placed on a Hint.
	/// </summary>
	Transform carried;
	LayerMask defaultLayer = 3;
	LayerMask ladderLayer = 8 << 5;
	LayerMask surfaceSoundLayer = 1 << 9;
	CharacterController myController;
	AudioSource headSource;
	AudioSource feetSource;
	Quaternion yQuaternion;
	Quaternion xQuaternion;
	Quaternion originalRotation;
	Vector2 lookPos;
	/// <summary>
	/// World point the player walks toward automatically (mobile double tap or ladder climb);
	/// Vector3.zero means none.
	/// </summary>
	Vector3 moveTarget;
	Vector3 moveDirection;
	Vector3 cameraBob;
	RaycastHit hit;
	RaycastHit hitB;
	/// <summary>
	/// A first tap sets this to 0.2 s and it counts down; a second tap while it is above zero picks
	/// the walk target.
	/// </summary>
	float clickTimer;
	/// <summary>
	/// Head-bob phase in radians, from 0 to 2π; passing π/2 and π times the two footsteps.
	/// </summary>
	float bobTimer;
	float rotationX = 0F;
	float rotationY = 0F;
	/// <summary>
	/// Seconds of forced forward drift after leaving a ladder.
	/// </summary>
	float ladderDelay;
	/// <summary>
	/// Runs from 0 to 1.5 and slides the blood screen down before bloodAlpha fades it in.
	/// </summary>
	float gameOver;
	float bloodAlpha;
	bool onLadder;
	bool grounded;
	bool turnedPage;
	bool dead;
	/// <summary>
	/// 0 or 1 picks which footstep is due within a bob cycle; it reaches 2 once both have sounded.
	/// </summary>
	int moveSound;
	/// <summary>
	/// Index into surfaceSound, read from the first two characters of the ladder object's name.
	/// </summary>
	int ladderSound;
	public enum Position {Center, Left, Right};
	Item targetScript;
	bool mobile;

	#region Main Code

	void Start()
	{
		// Selects the touch and swipe input paths throughout Update on phones and tablets.
		mobile = Application.isMobilePlatform;
		Cursor.lockState = CursorLockMode.Locked;
		myController = GetComponent<CharacterController>();
		headSource = Camera.main.transform.GetComponent<AudioSource>();
		feetSource = transform.Find("Feet").GetComponent<AudioSource>();
		// Base rotation that UpdateLook multiplies yaw and pitch onto.
		originalRotation = transform.localRotation;
	}

	void Update()
	{
		// After death, gameOver first climbs to 1.5 at half speed (3 s), then bloodAlpha rises to
		// 1 (1 s), and only then does any key load the Title scene.
		if (dead) {
			if (gameOver < 1.5f) {
				gameOver = Mathf.Clamp(gameOver + Time.deltaTime * 0.5f, 0, 1.5f);
			} else if (bloodAlpha < 1) {
				bloodAlpha = Mathf.Clamp01(bloodAlpha + Time.deltaTime);
			} else if (Input.anyKeyDown)	{
				StartCoroutine(Functions.LoadLevel("Title", 2));
			}
			bloodR.material.SetColor("_Color", new Vector4(1, 1, 1, bloodAlpha));
			// The screen slides from y = 1 down to y = -0.5 as gameOver grows from 0 to 1.5.
			bloodScreen.localPosition = new Vector3(0, 1 - gameOver, 0.65f);
		} else {
			if (onLadder) {
				if (mobile)	{
					// On mobile the climb is driven by a target one unit up and one unit forward,
					// renewed every frame.
					moveTarget = transform.position + Vector3.up + transform.forward;
				} else {
					moveDirection = new Vector3(0, Input.GetAxis("Vertical"), 0);
				}
				lookPos.y = GetInput("Y");
				// While a ladder is within 1 unit ahead, the player eases toward facing it, 0.6
				// units in front of it at the hit height. rotationX is resynced so that free look
				// resumes without a jump.
				if (Physics.Raycast(transform.position, transform.forward, out hit, 1, ladderLayer)) {
					transform.rotation = Quaternion.Slerp(transform.rotation, hit.transform.rotation, Time.deltaTime * 5);
					transform.position = Vector3.Lerp(transform.position, new Vector3(hit.transform.position.x, hit.point.y, hit.transform.position.z) - hit.transform.forward * 0.6f, Time.deltaTime * 5);
					UpdateLook(false, true);
					rotationX = transform.eulerAngles.y;
					// This replaces the raw vertical input set above with a local-space value.
					// Refreshing ladderDelay gives 0.3 s of forward drift once the ladder is left.
					moveDirection = transform.TransformDirection(new Vector3(0, Input.GetAxis("Vertical"), 0));
					ladderDelay = 0.3f;
				} else {
					onLadder = false;
					if (mobile)	{
						moveDirection = new Vector3(0, 1, 1);
					}
				}
				// Climbing down onto something within 0.5 units below ends the climb with no drift
				// and clears the walk target.
				if (moveDirection.y < 0 && Physics.Raycast(transform.position, -transform.up, out hit, 0.5f)) {
					onLadder = false;
					ladderDelay = 0;
					moveTarget = Vector3.zero;
				}
			} else {
				lookPos.x = GetInput("X");
				lookPos.y = GetInput("Y");
				// While examining, movement stops and the item is pulled each frame to 0.5 +
				// viewDistance in front of the camera.
				if (target) {
					moveDirection = Vector3.zero;
					target.position = Vector3.Lerp(target.position, Camera.main.transform.position + Camera.main.transform.TransformDirection(Vector3.forward * 0.5f + Vector3.forward * targetScript.viewDistance), Time.deltaTime * 20);
					if (targetScript.type == Item.Type.Book) {
						// Pages turn once per press: turnedPage stays set until horizontal input
						// returns to neutral. On mobile a right swipe turns back and a left swipe
						// turns forward.
						if (Input.GetAxis("Horizontal") < 0 || (mobile && Swipe.lastSwipeDirection == Swipe.Direction.Right)) {
							if (turnedPage == false) {
								target.SendMessage("TurnPage", -1, SendMessageOptions.DontRequireReceiver);
								turnedPage = true;
							}
						} else if (Input.GetAxis("Horizontal") > 0 || (mobile && Swipe.lastSwipeDirection == Swipe.Direction.Left)) {
							if (turnedPage == false) {
								target.SendMessage("TurnPage", 1, SendMessageOptions.DontRequireReceiver);
								turnedPage = true;
							}
						} else {
							turnedPage = false;
						}
					} else {
						// Other items spin with the look input, about the camera's up and side
						// axes.
						target.Rotate(Camera.main.transform.TransformDirection(-Vector3.up) * lookPos.x * Time.deltaTime * 500, Space.World);
						target.Rotate(Camera.main.transform.TransformDirection(-Vector3.left) * lookPos.y * Time.deltaTime * 500, Space.World);
					}
					// Backward input puts the item down.
					if (Input.GetAxis("Vertical") < 0) {
						ReleaseTarget();
					}
				} else {
					UpdateLook(true, true);
					// Right after a ladder, walking input is ignored and the player drifts
					// forward.
					if (ladderDelay > 0) {
						ladderDelay -= Time.deltaTime;
						moveDirection = Vector3.forward * 0.4f;
					} else {
						// In the air the vertical value drops by 1 and is then scaled by 1.3 along
						// with the rest, so the fall speeds up frame by frame: 0, -1.3, -2.99.
						if (grounded) {
							moveDirection.y = 0;
						} else {
							moveDirection.y -= 1;
						}
						moveDirection = new Vector3(Input.GetAxis("Horizontal"), moveDirection.y, Input.GetAxis("Vertical")) * 1.3f;
						// A ladder is mounted when walking forward, falling, or auto-walking on
						// the ground, and only with nothing carried. The ladder's name must start
						// with two digits.
						if (moveDirection.z > 0 || (grounded == false && myController.velocity.y < 0) || (grounded && moveTarget != Vector3.zero)) {
							if (!carried && Physics.Raycast(transform.position, transform.forward, out hit, 1, ladderLayer)) {
								ladderSound = int.Parse(hit.transform.name.Substring(0, 2));
								onLadder = true;
								moveDirection.y = 0;
							}
						}
					}
				}
			}
			// Default cursor each frame; the look-at check below may replace it.
			cursorR.material.mainTexture = cursor[1];
			clickTimer = Mathf.Clamp01(clickTimer - Time.deltaTime);
			// Standing on something tagged Moving parents the player to it, so the player travels
			// with it.
			if (Physics.Raycast(new Ray(transform.position, -Vector3.up), out hit, 1.5f)) {
				if (hit.transform.tag == "Moving") {
					transform.parent = hit.transform;
				} else {
					transform.parent = null;
				}
			} else {
				transform.parent = null;
			}
			// Walking toward an ajar vertical Interact within 1.5 units sends it Toggle.
			if (Mathf.Abs(moveDirection.x) > 0.2f || Mathf.Abs(moveDirection.z) > 0.2f) {
				if (Physics.Raycast(new Ray(transform.position, transform.TransformDirection(moveDirection)), out hit, 1.5f, defaultLayer)) {
					if (hit.transform.gameObject.tag == "Interact") {
						Interact interaction = hit.transform.GetComponent<Interact>();
						if (interaction.type == Interact.Type.Vertical && interaction.state == Interact.State.Ajar) {
							hit.transform.SendMessage("Toggle", SendMessageOptions.DontRequireReceiver);
						}
					}
				}
			}
			// Center-screen ray of 2 units; what it hits picks the cursor and receives clicks.
			if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0)), out hit, 2, defaultLayer)) {
				// Because && binds before ||, this reads: an Item (when off a ladder) or an
				// Interact while nothing is carried, or any Hint.
				if ((hit.transform.gameObject.tag == "Item" && !onLadder || hit.transform.gameObject.tag == "Interact") && !carried || hit.transform.tag == "Hint") {
					if (target) {
						cursorR.material.mainTexture = cursor[0];
					} else {
						cursorR.material.mainTexture = cursor[2];
					}
				}
				// Desktop acts on press; mobile acts on release, and only for a tap, not a swipe.
				if ((Input.GetMouseButtonDown(0) && mobile == false) || (Input.GetMouseButtonUp(0) && mobile && Swipe.lastSwipeDirection == Swipe.Direction.None)) {
					if (onLadder == false) {
						moveTarget = Vector3.zero;
					}
					if (target) {
						// A held item with contains set offers that inner object. A book tries the
						// points at 30% and then 70% of screen width, and anything else tries the
						// centre. If none of them hits, the held item is put down.
						if (targetScript.contains) {
							if (targetScript.type == Item.Type.Book) {
								if (!Take(Position.Left) && !Take(Position.Right)) {
									ReleaseTarget();
								}
							} else {
								if (!Take(Position.Center)) {
									ReleaseTarget();
								}
							}
						} else {
							ReleaseTarget();
						}
					} else {
						// Placing a carried item snaps it to the hint's pose, re-enables its
						// collider and sets its layer to 0. target is borrowed only for this step
						// and cleared at the end.
						switch (hit.transform.tag) {
						case "Hint":
							if (!carried) {
								return;
							}
							Functions.PlaySound(itemSound[(int)carried.GetComponent<Item>().materialType], headSource);
							target = hit.transform;
							carried.parent = null;
							carried.position = target.position;
							carried.rotation = target.rotation;
							carried.GetComponent<Collider>().enabled = true;
							carried.SendMessage("ToggleHints", false, SendMessageOptions.DontRequireReceiver);
							carried.gameObject.layer = 0;
							carried = null;
							Hint hint = target.GetComponent<Hint>();
							if (hint && hint.showOnDrop) {
								hint.showOnDrop.SetActive(true);
							}
							target = null;
							break;
						case "Interact":
							if (!carried) {
								hit.transform.SendMessage("Toggle", SendMessageOptions.DontRequireReceiver);
							}
							break;
						case "Item":
							if (carried || onLadder) {
								return;
							}
							target = hit.transform;
							targetScript = target.GetComponent<Item>();
							if (!targetScript) {
								// Clicking a child part without an Item resolves to its
								// great-grandparent, which must have the Item.
								target = hit.transform.parent.parent.parent;
								targetScript = target.GetComponent<Item>();
								targetScript.gameObject.layer = 10;
							}
							// Parenting to the camera keeps the examined item in view as the
							// player looks around.
							target.parent = Camera.main.transform;
							Functions.PlaySound(itemSound[(int)targetScript.materialType], headSource);
							switch (targetScript.type) {
							case Item.Type.Book:
								target.SendMessage("Read", SendMessageOptions.DontRequireReceiver);
								break;
							// Carry items hang at the player's side with their collider off and
							// are not examined, so target is cleared at once.
							case Item.Type.Carry:
								carried = target;
								carried.SendMessage("ToggleHints", true, SendMessageOptions.DontRequireReceiver);
								carried.parent = transform;
								carried.localPosition = new Vector3(-0.3f, 1, -targetScript.viewDistance);
								carried.localEulerAngles = new Vector3(-10, 0, -10);
								carried.GetComponent<Collider>().enabled = false;
								carried.gameObject.layer = 10;
								target = null;
								targetScript = null;
								break;
							case Item.Type.Standard:
								// Standard items are given a fixed viewing angle.
								target.localEulerAngles = new Vector3(290, 20, 0);
								break;
							}
							break;
						}
					}
				}
			} else {
				// Clicking at nothing within 2 units drops a held item. On mobile, off a ladder,
				// two taps within 0.2 s set the walk target to the point hit within 20 units.
				if ((Input.GetMouseButtonDown(0) && mobile == false) || (Input.GetMouseButtonUp(0) && mobile && Swipe.lastSwipeDirection == Swipe.Direction.None))	{
					if (target) {
						ReleaseTarget();
					} else {
						if (mobile && !onLadder) {
							if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0)), out hit, 20)) {
								if (clickTimer > 0) {
									moveTarget = hit.point;
									clickTimer = 0;
								} else {
									clickTimer = 0.2f;
								}
							}
						}
					}
				}
			}
			// Any horizontal move, ladder climb or auto-walk advances the bob at 5.85 rad/s. The
			// phase wraps at 2π, about 1.07 s per cycle, which also resets moveSound.
			if (Mathf.Abs(moveDirection.x) > 0 || (onLadder && Mathf.Abs(moveDirection.y) > 0) || Mathf.Abs(moveDirection.z) > 0 || moveTarget != Vector3.zero) {
				if (bobTimer < Mathf.PI * 2) {
					bobTimer += Time.deltaTime * 5.85f;
				} else {
					bobTimer = 0;
					moveSound = 0;
				}
				// One step plays while the phase is below π/2 with moveSound 0, and one above π
				// with moveSound 1. The increment stops each from repeating.
				if ((bobTimer < Mathf.PI / 2 && moveSound == 0) || (bobTimer > Mathf.PI && moveSound == 1)) {
					if (onLadder) {
						Functions.PlaySound(surfaceSound[ladderSound], feetSource, 0.3f);
					} else {
						if (moveSound == 0)	{
							// The step sound comes from the surface 0.2 units to the right of the
							// feet for the first step and to the left for the second. surfaceSound
							// is indexed by the first two characters of that surface's name.
							if (Physics.Raycast(transform.position + transform.TransformDirection(-Vector3.left) * 0.2f + Vector3.up * 0.75f, -Vector3.up, out hit, 2, surfaceSoundLayer)) {
								Functions.PlaySound(surfaceSound[int.Parse(hit.transform.name.Substring(0, 2))], feetSource, 0.3f);
							}
						} else {
							if (Physics.Raycast(transform.position + transform.TransformDirection(Vector3.left) * 0.2f + Vector3.up * 0.75f, -Vector3.up, out hit, 2, surfaceSoundLayer)) {
								Functions.PlaySound(surfaceSound[int.Parse(hit.transform.name.Substring(0, 2))], feetSource, 0.3f);
							}
						}
					}
					moveSound ++;
				}
				// The target offset swings in x with cos and in y between -0.334 and 0.316; Lerp
				// at rate 1 smooths it heavily.
				cameraBob = Vector3.Lerp(cameraBob, new Vector3(Mathf.Cos(bobTimer) * 0.26f, -0.334f + Mathf.Abs(Mathf.Sin(bobTimer) * 0.65f), 0), Time.deltaTime * 1);
			} else {
				// Standing still parks the phase at π/2 with moveSound 1, so the next move skips
				// the first step sound and plays the second once the phase passes π.
				bobTimer = Mathf.PI / 2;
				moveSound = 1;
				cameraBob = Vector3.Lerp(cameraBob, new Vector3(0, 0.05f, 0), Time.deltaTime * 1);
			}
			Camera.main.transform.localPosition = new Vector3(0, myController.height, 0) + cameraBob;
			// During auto-walk in the air, the target sinks 1 unit per frame and a -10 vertical
			// term is added. On the ground the target is levelled to the player's height. The
			// player moves 1.3 units/s toward it, and off a ladder the target is cleared within
			// 0.65 units.
			if (moveTarget != Vector3.zero) {
				float arcUp = 0;
				if (!onLadder) {
					if (!grounded) {
						moveTarget -= Vector3.up;
						arcUp = -10;
					} else {
						moveTarget.y = transform.position.y;
						arcUp = 0;
					}
				}
				Vector3 dist = moveTarget - transform.position;
				if (dist.magnitude > 0.65f) {
					grounded = (myController.Move((dist.normalized * 1.3f + Vector3.up * arcUp) * Time.deltaTime) & CollisionFlags.Below) != 0;
				} else {
					if (!onLadder) {
						moveTarget = Vector3.zero;
					}
				}
			} else {
				// grounded comes from the Below flag of this Move and is used next frame.
				grounded = (myController.Move(transform.TransformDirection(moveDirection) * Time.deltaTime) & CollisionFlags.Below) != 0;
			}
		}
	}

	/// <summary>
	/// Hands the body to physics: the controller goes off, the death collider and rigidbody come
	/// on, and it gets a backward push of 100 and a random roll torque within ±20.
	/// </summary>
	void Kill()
	{
		dead = true;
		cursorR.material.mainTexture = cursor[0];
		GetComponent<CharacterController>().enabled = false;
		deathCollider.enabled = true;
		deathBody.isKinematic = false;
		deathBody.AddRelativeForce(-Vector3.forward * 100);
		deathBody.AddRelativeTorque(-Vector3.forward * Random.Range(-20f, 20f));
		Functions.PlaySound(deathSound[Random.Range(0, deathSound.Length)]);
	}

	/// <summary>
	/// Ends play without the ragdoll. The blood screen is hidden, so the dead branch only waits out
	/// its timers before a key returns to the title.
	/// </summary>
	void EndGame()
	{
		dead = true;
		cursorR.material.mainTexture = cursor[0];
		bloodScreen.GetComponent<Renderer>().enabled = false;
		Functions.PlaySound(gameOverSound);
	}

	/// <summary>
	/// Tries to pull the contained object out of the held item. Its collider is enabled only for
	/// the ray, and success means the ray at that screen point hit exactly that object. On success
	/// the container is released and the inner object becomes the examined target; on failure
	/// nothing changes.
	/// </summary>
	bool Take(Position position)
	{
		targetScript.contains.GetComponent<Collider>().enabled = true;
		switch (position) {
		case Position.Center:
			Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0)), out hitB, 2, defaultLayer);
			break;
		case Position.Left:
			Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.3f, Screen.height * 0.5f, 0)), out hitB, 2, defaultLayer);
			break;
		case Position.Right:
			Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.7f, Screen.height * 0.5f, 0)), out hitB, 2, defaultLayer);
			break;
		}
		targetScript.contains.GetComponent<Collider>().enabled = false;
		if (hitB.transform && hitB.transform.gameObject == targetScript.contains.gameObject) {
			targetScript.contains = null;
			ReleaseTarget();
			target = hitB.transform;
			target.parent = Camera.main.transform;
			targetScript = target.GetComponent<Item>();
			target.localEulerAngles = new Vector3(290, 20, 0);
		} else {
			return false;
		}
		return true;
	}

	/// <summary>
	/// On mobile this returns the first touch's drag scaled by deltaTime × 2, or 0 when it isn't
	/// moving. On desktop it returns the mouse axis. Unknown axis names give 0.
	/// </summary>
	float GetInput(string axis)
	{
		if (mobile)	{
			if (Input.touchCount > 0) {
				Touch touch = Input.GetTouch(0);
				if (touch.phase == TouchPhase.Moved) {
					switch (axis) {
					case "X":
						return touch.deltaPosition.x * Time.deltaTime * 2;
					case "Y":
						return touch.deltaPosition.y * Time.deltaTime * 2;
					}
				}
			}
		} else {
			switch (axis) {
			case "X":
				return Input.GetAxis("Mouse X");
			case "Y":
				return Input.GetAxis("Mouse Y");
			}
		}
		return 0;
	}
	#endregion

	#region Custom Functions

	/// <summary>
	/// Take items go to the inventory and are hidden; other items get TrapPlayer and their material
	/// sound. On mobile nothing happens during a swipe, so a swipe never drops the item.
	/// </summary>
	void ReleaseTarget()
	{
		if (mobile && Swipe.lastSwipeDirection != Swipe.Direction.None) {
			return;
		}
		switch (targetScript.type) {
		case Item.Type.Take:
			targetScript.gameObject.layer = 10;
			targetScript.myParent = inventory;
			targetScript.startPos = Vector3.zero;
			targetScript.startRot = Quaternion.identity;
			targetScript.inside = null;
			target.gameObject.SetActive(false);
			Functions.PlaySound(takeSound, headSource);
			break;
		default:
			target.SendMessage("TrapPlayer", SendMessageOptions.DontRequireReceiver);
			Functions.PlaySound(itemSound[(int)targetScript.materialType], headSource);
			break;
		}
		targetScript.Drop();
		targetScript = null;
		target = null;
		Cursor.lockState = CursorLockMode.Locked;
	}

	/// <summary>
	/// Checks only direct children of inventory.
	/// </summary>
	public bool HasItem(GameObject check)
	{
		for (int i = 0; i < inventory.childCount; i ++) {
			if (inventory.GetChild(i).gameObject == check) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Yaw turns the body and pitch tilts the camera. Both are accumulated angles passed through
	/// Functions.ClampAngle with ±360 and ±70, and applied on top of originalRotation.
	/// </summary>
	void UpdateLook(bool x, bool y, float sensitivity = 6)
	{
		if (x) {
			rotationX += lookPos.x * sensitivity;
			rotationX = Functions.ClampAngle(rotationX, -360, 360);
			xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
			transform.localRotation = originalRotation * xQuaternion;
		}
		if (y) {
			rotationY += lookPos.y * sensitivity;
			rotationY = Functions.ClampAngle(rotationY, -70, 70);
			yQuaternion = Quaternion.AngleAxis(rotationY, Vector3.left);
			Camera.main.transform.localRotation = originalRotation * yQuaternion;
		}
	}
	#endregion
}
