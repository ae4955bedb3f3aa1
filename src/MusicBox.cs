/*
 * Plays and spins the box only while the linked interaction is Open, and mutes it otherwise.
 */
using UnityEngine;

public class MusicBox : MonoBehaviour
{
	public Interact interaction;
	AudioSource myAudio;

	void Start()
	{
		myAudio = GetComponent<AudioSource>();
	}

	void Update()
	{
		if (interaction.state == Interact.State.Open)	{
			myAudio.volume = 1;
			transform.Rotate(-Vector3.left * 30 * Time.deltaTime);
		} else {
			myAudio.volume = 0;
		}
	}
}
