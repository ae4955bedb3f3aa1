/*
 * Keeps one randomly chosen child AudioSource audible as the current station while isOn, and
 * jitters the speaker's scale as a flicker. ChangeStation mutes every child and then unmutes
 * stationOn.
 */
using UnityEngine;

public class Radio : MonoBehaviour
{
	[HideInInspector]
	public float volume;
	[HideInInspector]
	public int stations;
	[HideInInspector]
	public int stationOn;
	public bool isOn;
	Transform speaker;
	float flicker;

	void Start()
	{
		speaker = transform.parent.Find("Speaker");
		stations = transform.childCount;
		stationOn = Random.Range(0, stations);
		ChangeStation();
	}

	void ChangeStation()
	{
		for (int i = 0; i < stations; i ++) {
			transform.GetChild(i).GetComponent<AudioSource>().volume = 0;
		}
		if (isOn) {
			transform.GetChild(stationOn).GetComponent<AudioSource>().volume = 1;
		}
	}

	void Update()
	{
		if (isOn) {
			if (flicker < 0.2f) {
				flicker += Time.deltaTime;
			} else {
				speaker.localScale = Vector3.one * Random.Range(0.95f, 1.05f);
				// The next jitter comes after 0.1 to 0.2 s.
				flicker = Random.Range(0, 0.1f);
			}
		}
	}
}
