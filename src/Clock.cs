/*
 * Sets the H, M and S hands from the local time of day every frame, turning them about local Y.
 */
using UnityEngine;

public class Clock : MonoBehaviour
{
    //Private Variables
    Transform h, m, s;
    float hoursToDegrees = 30f;
    float minutesToDegrees = 6f;

    //Unity Functions
    void Start()
    {
        h = transform.Find("H");
        m = transform.Find("M");
        s = transform.Find("S");
    }

    void Update()
    {
        System.TimeSpan t = System.DateTime.Now.TimeOfDay;
        // The total values pass a full turn, which the rotation wraps: 15:30 gives 15.5 × 30 =
        // 465°, the same as 105°.
        h.localRotation = Quaternion.Euler(Vector3.up * (float)t.TotalHours * hoursToDegrees);
        m.localRotation = Quaternion.Euler(Vector3.up * (float)t.TotalMinutes * minutesToDegrees);
        s.localRotation = Quaternion.Euler(Vector3.up * (float)t.TotalSeconds * minutesToDegrees);
    }
}
