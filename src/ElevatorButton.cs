/*
 * Routes button presses to an Elevator and reads floor numbers from object names in the hierarchy.
 * A call button on a floor summons the car and opens the doors at once if the car is already
 * there. A floor button inside the car toggles the door at the current floor or asks for another
 * floor.
 */
using UnityEngine;

public class ElevatorButton : MonoBehaviour
{
    public enum Type
    {
        Call,
        Floor,
    }

    public Type type;
    int floor;
    Elevator elevator;
    ElevatorDoors doors;

    void Start()
    {
        switch (type)
        {
            case Type.Call:
                // int.Parse throws unless the grandparent's name is a plain integer, so floor
                // objects must be named by number.
                floor = int.Parse(transform.parent.parent.name);
                doors = transform.parent.parent.Find("Doors").GetComponent<ElevatorDoors>();
                elevator = transform.parent.parent.parent.parent.GetComponent<Elevator>();
                break;
            case Type.Floor:
                floor = int.Parse(name);
                elevator = transform.parent.parent.parent.GetComponent<Elevator>();
                break;
        }
    }

    void PushButton()
    {
        switch (type)
        {
            case Type.Call:
                if (elevator.floorOn == floor && elevator.ready)
                {
                    doors.SendMessage("Open", SendMessageOptions.DontRequireReceiver);
                    elevator.SendMessage("ToggleDoor", true, SendMessageOptions.DontRequireReceiver);
                }
                // This is sent even when the car is already at this floor, where ChangeFloor only
                // resets the idle timer so the doors stay open longer.
                elevator.SendMessage("ChangeFloor", floor, SendMessageOptions.DontRequireReceiver);
                break;
            case Type.Floor:
                if (elevator.floorOn == floor)
                {
                    if (elevator.isOpen)
                        elevator.SendMessage("ToggleDoor", false, SendMessageOptions.DontRequireReceiver);
                    else
                        elevator.SendMessage("ToggleDoor", true, SendMessageOptions.DontRequireReceiver);
                }
                else
                    elevator.SendMessage("ChangeFloor", floor, SendMessageOptions.DontRequireReceiver);
                break;
        }
    }
}
