/*
 * Makes a fish dart around its starting position, picking a new random target every 0.2–0.5
 * seconds and easing toward it while facing it.
 */
using UnityEngine;

public class Fish : MonoBehaviour
{
    Vector3 startPosition, targetPosition;
    float wait, speed, distance;

    void Start()
    {
        startPosition = transform.position;
    }

    void Update()
    {
        if (wait > 0f)
        {
            wait -= Time.deltaTime;
            transform.position = Vector3.Slerp(transform.position, targetPosition, Time.deltaTime * speed);
            transform.LookAt(targetPosition);
        }
        else
        {
            wait = Random.Range(0.2f, 0.5f);
            speed = Random.Range(0.3f, 0.5f);
            distance = Random.Range(0.5f, 1f);
            // Offsets span ±distance/2 in x, ±distance/4 in y and ±distance in z, where distance
            // is 0.5–1.
            targetPosition = startPosition + new Vector3((Random.value - 0.5f) * distance,
                                                         (Random.value - 0.5f) * distance * 0.5f,
                                                         (Random.value - 0.5f) * distance * 2f);
        }
    }
}
