/*
 * Each PushButton toggles the gas sound and turns the knob for 1.5 seconds, forward when switching
 * on and backward when switching off.
 */
using UnityEngine;

public class OvenKnob : MonoBehaviour
{
	GameObject gasSound;
	bool isOn;
	float turn;
	int dir = 1;

	void Start()
	{
		gasSound = transform.Find("Sound").gameObject;
		gasSound.SetActive(false);
	}

	void Update()
	{
		if (turn > 0)	{
			turn -= Time.deltaTime;
			transform.Rotate(Vector3.up * Time.deltaTime * 50 * dir);
		} else if (!isOn) {
			gasSound.SetActive(false);
		}
	}

	void PushButton()
	{
		isOn = !isOn;
		turn = 1.5f;
		if (isOn) {
			gasSound.SetActive(true);
			dir = 1;
		} else {
			dir = -1;
		}
	}
}
