/*
 * Slides a left and a right door between Open and Closed marker transforms, opening at rate 2 and
 * closing faster at rate 5. Open and Close arrive as messages and act only on a real state change,
 * so each sound plays once per change.
 */
using UnityEngine;

public class ElevatorDoors : MonoBehaviour
{
    public AudioClip openSound, closeSound;

    Transform doorL, doorR;
    Transform openedPositionL, openedPositionR;
    Transform closedPositionL, closedPositionR;
    bool isOpen;

    void Start()
    {
        doorL = transform.Find("DoorL");
        doorR = transform.Find("DoorR");
        openedPositionL = doorL.Find("Open");
        openedPositionR = doorR.Find("Open");
        closedPositionL = doorL.Find("Closed");
        closedPositionR = doorR.Find("Closed");
        // The markers are moved off the doors so they stay still while the doors move toward them.
        // isOpen starts false, so the doors begin closing toward the Closed markers.
        openedPositionL.parent = transform.parent;
        openedPositionR.parent = transform.parent;
        closedPositionL.parent = transform.parent;
        closedPositionR.parent = transform.parent;
    }

    void Update()
    {
        if (isOpen)
        {
            doorL.position = Vector3.Lerp(doorL.position, openedPositionL.position, Time.deltaTime * 2f);
            doorR.position = Vector3.Lerp(doorR.position, openedPositionR.position, Time.deltaTime * 2f);
        }
        else
        {
            doorL.position = Vector3.Lerp(doorL.position, closedPositionL.position, Time.deltaTime * 5f);
            doorR.position = Vector3.Lerp(doorR.position, closedPositionR.position, Time.deltaTime * 5f);
        }
    }

    void Open()
    {
        if (isOpen)
            return;
        
        isOpen = true;
        Functions.PlaySound(openSound, transform.GetComponent<AudioSource>(), 1f, 0.1f);
    }

    void Close()
    {
        if (!isOpen)
            return;

        isOpen = false;
        Functions.PlaySound(closeSound, transform.GetComponent<AudioSource>(), 1f, 0.1f);
    }
}
