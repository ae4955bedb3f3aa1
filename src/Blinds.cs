/*
 * Eases a set of slats toward open or closed angles every frame, about local Y for horizontal
 * blinds and about local Z for vertical ones. PushButton only flips the open flag, and Update then
 * does the turning.
 */
using UnityEngine;

public class Blinds : MonoBehaviour
{
    //Classes
    public enum Type
    {
        Horizontal,
        Vertical
    }

    //Public Variables
    public Type type;
    public bool open;
    public Transform[] slat;

    //Unity Functions
    void Update()
    {
        // Each frame moves every slat a Time.deltaTime fraction of the way to its target, so the
        // motion slows near the end. Horizontal slats head to 100° open or 180° closed. Vertical
        // slats head to 10° open or 90° closed.
        switch(type)
        {
            case Type.Horizontal:
                if (open)
                    for (int i = 0; i < slat.Length; i++)
                        slat[i].localEulerAngles = Vector3.Lerp(slat[i].localEulerAngles, Vector3.up * 100f, Time.deltaTime);
                else
                    for (int i = 0; i < slat.Length; i++)
                        slat[i].localEulerAngles = Vector3.Lerp(slat[i].localEulerAngles, Vector3.up * 180f, Time.deltaTime);
                break;
            case Type.Vertical:
                if (open)
                    for (int i = 0; i < slat.Length; i++)
                        slat[i].localEulerAngles = Vector3.Lerp(slat[i].localEulerAngles, Vector3.forward * 10f, Time.deltaTime);
                else
                    for (int i = 0; i < slat.Length; i++)
                        slat[i].localEulerAngles = Vector3.Lerp(slat[i].localEulerAngles, Vector3.forward * 90f, Time.deltaTime);
                break;
        }
    }

    //Private Functions
    void PushButton()
    {
        open = !open;
        // The parent's collider is on only while the blinds are closed, so opening them turns it
        // off.
        transform.parent.GetComponent<Collider>().enabled = !open;
    }
}
