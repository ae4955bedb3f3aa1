/*
 * Radio knob: PushButton toggles power or steps to the next station, wrapping to 0 after the last.
 * It then spins the knob and tells the radio to refresh.
 */
using UnityEngine;

public class RadioDial : MonoBehaviour
{
	public enum Type {Power, Station};
	public Type type;
	Radio radio;
	float turn;
	int turnDir = 1;

	void Start()
	{
		radio = transform.parent.Find("Radio").GetComponent<Radio>();
		if (type == Type.Power && radio.isOn) {
			turnDir = -1;
		}
	}

	void Update()
	{
		if (turn > 0) {
			turn -= Time.deltaTime;
			// Turns 5 degrees per frame, not per second, for one second.
			transform.Rotate(-Vector3.up * 5 * turnDir);
		}
	}

	void PushButton()
	{
		switch (type) {
		case Type.Station:
			if (radio.isOn) {
				if (radio.stationOn < radio.stations - 1) {
					radio.stationOn ++;
				} else {
					radio.stationOn = 0;
				}
			}
			break;
		case Type.Power:
			radio.isOn = !radio.isOn;
			break;
		}
		turn = 1;
		turnDir = -turnDir;
		radio.SendMessage("ChangeStation", SendMessageOptions.DontRequireReceiver);
	}
}
