using UnityEngine;

public class ToyMobile : MonoBehaviour
{
	/// <summary>
	/// Pushing sets 10 s, restarting the count rather than adding to it.
	/// </summary>
	private float turning;	//Cuando pulse el objeto de detenerse giratorio hora
	private float speed;	//Como un nuevo objeto cuanta velocidad giratoria
	
	/// <summary>
	/// Speed moves between 0 and 1 at 0.5 per second, so spin-up and stopping each take 2 s, at up
	/// to 40 degrees per second.
	/// </summary>
	private void Update()
	{
		//Recuento de tiempo mediante el apretamiento de un botón de parada de rotación
		if(turning > 0){
			turning -= Time.deltaTime;
			//Después de haber empujado el botón, hasta obtener lentamente el conteo máximo de velocidad de rotación
			speed = Mathf.Clamp01(speed + Time.deltaTime*0.5f);
		}else{
			//Después de ese botón será requerido lentamente hasta la parada del conteo de velocidad de rotación
			speed = Mathf.Clamp01(speed - Time.deltaTime*0.5f);
		}
		//Encienda el objeto de rotación
		transform.Rotate(-Vector3.forward*Time.deltaTime*40*speed);
	}
	
	//Cuando se empuja el botón fue llamado
	private void PushButton()
	{
		//Pulse el botón para detener la rotación de alcancar por tiempo
		turning = 10;
	}
}
