/*
 * Pulling the chain through PushButton steps a speed setting 3, 2, 1, 0 and back to 3, and dips
 * the object 0.3 units for one second. Update eases blade speed toward twice the setting and ties
 * the sound volume to it.
 */
using UnityEngine;

public class CeilingFan : MonoBehaviour
{
    //Public Variables:
    public Transform blades;
    public int setting;
    public AudioSource bladeSound;

    //Private Variables:
    float pull, speed;
    Vector3 startPosition, pulledPosition;

    //Unity Functions
    void Start()
    {
        startPosition = transform.position;
        pulledPosition = startPosition - Vector3.up * 0.3f;
    }

    void Update()
    {
        //position
        if (pull > 0f)
        {
            pull -= Time.deltaTime;
            
            transform.position = Vector3.Lerp(transform.position, pulledPosition, Time.deltaTime);
        }
        else
            transform.position = Vector3.Lerp(transform.position, startPosition, Time.deltaTime);

        speed = Mathf.Lerp(speed, setting * 2f, Time.deltaTime);
        // At setting 3, speed approaches 6, which spins the blades about 300° per second. Volume
        // is full once speed passes 1.
        blades.Rotate(Vector3.forward * speed * Time.deltaTime * 50f);
        bladeSound.volume = Mathf.Clamp01(speed);
    }

    void PushButton()
    {
        // Presses during the one-second pull are ignored.
        if (pull > 0f)
            return;

        if (setting > 0)
            setting--;
        else
            setting = 3;
        
        pull = 1f;
    }
}
