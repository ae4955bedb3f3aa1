/*
 * Moves an elevator car between floor transforms and keeps each floor's Doors object in step
 * through Open and Close messages. ChangeFloor, sent by the buttons, closes the current doors and
 * starts a move. Update then waits two seconds, glides the car five seconds per floor, and opens
 * the doors one second after arrival. Open doors close themselves after eight idle seconds once
 * the player is more than three units away.
 */
using UnityEngine;

public class Elevator : MonoBehaviour
{
    //Public variables
    [HideInInspector]
    public float delay;
    [HideInInspector]
    public bool ready;
    [HideInInspector]
    public bool isOpen;
    public Transform[] floor;
    public int floorOn;

    //Private variables
    Transform playerTransform;
    Transform model, door, openedPosition, closedPosition;
    float doorDelay, idleDelay;
    float elapsedTime, travelTime;
    bool closed;
	int lastFloorOn;

    //Unity Functions
    void Start()
    {
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
        model = transform.Find("Model");
        door = model.Find("Door");
        openedPosition = door.Find("Open");
        closedPosition = door.Find("Closed");
        // The markers are moved onto the model so they stay fixed while the door slides between
        // them.
        openedPosition.parent = model;
        closedPosition.parent = model;

        isOpen = true;
		lastFloorOn = floorOn;
        travelTime = 1f;
    }

    void Update()
    {
        //door position
        if (isOpen)
            door.position = Vector3.Lerp(door.position, openedPosition.position, Time.deltaTime * 2f);
        else
            door.position = Vector3.Lerp(door.position, closedPosition.position, Time.deltaTime * 2f);

        if (delay > 0f)
        {
            delay -= Time.deltaTime;
            return;
        }

        // Vector3.Lerp clamps its fraction, so going past travelTime simply holds the car at the
        // target floor.
        if (elapsedTime < travelTime)
            elapsedTime += Time.deltaTime;

        model.position = Vector3.Lerp(floor[lastFloorOn].position, floor[floorOn].position, elapsedTime / travelTime);
        ready = Mathf.Abs(model.position.y - floor[floorOn].position.y) < 0.1f;
        if (ready)
        {
            // closed marks a door that was shut on purpose and blocks the automatic reopen. After
            // a move it is false, so the doors open once doorDelay runs out.
            if (!isOpen && !closed)
            {
                if (doorDelay > 0f)
                    doorDelay -= Time.deltaTime;
                else
                {
                    floor[floorOn].Find("Doors").SendMessage("Open", SendMessageOptions.DontRequireReceiver);
                    isOpen = true;
                }
            }
            else
            {
                // This branch also runs while closed, sending Close again every frame;
                // ElevatorDoors ignores the repeats.
                if (idleDelay < 8f)
                    idleDelay += Time.deltaTime;
                else if (Vector3.Distance(playerTransform.position, transform.position) > 3f)
                {
                    isOpen = false;
                    closed = true;
                    floor[floorOn].Find("Doors").SendMessage("Close", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    //Private Functions
    void ChangeFloor(int newFloor)
    {
        idleDelay = 0f;
        if (newFloor == floorOn)
            return;

        floor[floorOn].Find("Doors").SendMessage("Close", SendMessageOptions.DontRequireReceiver);
		lastFloorOn = floorOn;
        floorOn = newFloor;
        delay = 2f;
        doorDelay = 1f;
        elapsedTime = 0f;
        // Travel time grows with the floors crossed: going from floor 0 to floor 2 takes 10
        // seconds of movement after the 2-second delay.
        travelTime = Mathf.Abs(floorOn - lastFloorOn) * 5f;
        ready = false;
        isOpen = false;
        closed = false;
    }
    
    void ToggleDoor(bool open)
    {
        isOpen = open;
        closed = !open;
        idleDelay = 0f;

        if (open)
            floor[floorOn].Find("Doors").SendMessage("Open", SendMessageOptions.DontRequireReceiver);
        else
            floor[floorOn].Find("Doors").SendMessage("Close", SendMessageOptions.DontRequireReceiver);
    }
}
