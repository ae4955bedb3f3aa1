/*
 * Swings the parent about its vertical axis, five degrees either side of 180.
 */
using UnityEngine;

public class Pendulum : MonoBehaviour
{
	void Update()
	{
		transform.parent.localEulerAngles = Vector3.up * 180 + Vector3.up * Mathf.Sin(Time.time * 2) * 5;
	}
}
