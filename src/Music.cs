/*
 * Activates one randomly picked track object when the scene starts.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
	public GameObject[] track;

	void Start()
	{
		track[Random.Range(0, track.Length)].SetActive(true);
	}
}
