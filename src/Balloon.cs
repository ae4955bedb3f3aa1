/*
 * While the linked Interact is Open, raises this object 0.8 units per second until its world y
 * reaches zero.
 */
using UnityEngine;

public class Balloon : MonoBehaviour
{
    public Interact inside;

    void Update()
    {
        if(inside.state == Interact.State.Open)
        {
            if (transform.position.y < 0f)
                transform.Translate(Vector3.up * Time.deltaTime * 0.8f);
        }
    }
}
