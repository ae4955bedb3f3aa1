using UnityEngine;

public class Valve : MonoBehaviour
{
	public bool isOn;		//¿Está la tubería válvula abierta
	
	/// <summary>
	/// Seconds into the current turn, where 2 means settled. Opening shows steam after 0.5.
	/// </summary>
	private float count;	//¿El estado de apertura / cierre de los tramos conteo de tiempo
	private float steamWait;//El intervalo de los efectos de vapor de actualización
	private float tint;		//Efectos de vapor transparente
	
	private GameObject steam;	//Cuando la tubería está abierta, aparece el efecto de vapor
	private Material mat;		//Mira el material de los efectos de vapor
	
	/// <summary>
	/// count = 2 marks a finished turn, so nothing rotates at start. Steam is optional and is
	/// looked for as a Steam sibling under the parent.
	/// </summary>
	private void Start()
	{
		//A fin de válvula está en buen estado
		count = 2;
		//A fin de buscar tubería efecto vapor
		Transform steamTransform = transform.parent.Find("Steam");
		if(steamTransform)
			steam = steamTransform.gameObject;
		//Si usted encuentra a los efectos de vapor de la protección está configurado para... Caso de agua válvula tanque
		if(steam){
			//Buscar material vapor efectos
			mat = steam.GetComponent<Renderer>().material;
			//Sacado en la apertura de la válvula de efecto del vapor
			steam.SetActive(isOn);
		}
	}
	
	/// <summary>
	/// Each turn lasts 2 s at 50 degrees per second, 100 degrees in all, and a push mid-turn
	/// restarts the full 2 s from the current angle.
	/// </summary>
	private void Update()
	{
		//Después de la apertura de la válvula de efecto
		if(isOn){
			//Nótese el conteo de tiempo cuando la válvula fue abierta
			if(count < 2){
				//Conteo de tiempo
				count += Time.deltaTime;
				//Ver la válvula de telemando en sentido contrario a las agujas del reloj para abrir la rotación de
				transform.Rotate(-Vector3.left*Time.deltaTime*50);
				//Si la válvula primera apertura durante 0,5 segundos a los efectos del vapor de apertura
				if(steam && count > 0.5f)
					steam.SetActive(true);
			}
		//Cierre de la válvula de efecto
		}else{
			//Vigilancia de un interruptor válvula recuento de tiempo
			if(count < 2){
				// Closing keeps the steam visible until the turn completes, then hides it every
				// frame.
				count += Time.deltaTime;
				//Ver la válvula de telemando en el sentido de las agujas del reloj a la rotación de cierre de
				transform.Rotate(Vector3.left*Time.deltaTime*50);
			//Si la válvula después totalmente cerrada, de los efectos de cierre de vapor
			}else if(steam)
				steam.SetActive(false);
		}
		
		//Si usted encuentra a los efectos de vapor de la protección está configurado
		if(steam){
			//Cuando el vapor es la actualización
			if(steamWait < 0.2f){
				// Refreshes every 0.1 to 0.2 s even while the steam is hidden, with alpha 0.6 to
				// 0.9, scale 0.8 to 1.1 and a random roll.
				steamWait += Time.deltaTime;
			}else{
				//Transparent vapor arbitrario
				tint = Random.Range(0.6f, 0.9f);
				//Volver a pintar la protección de los efectos de vapor materiales
				mat.SetColor("_Color", new Color(1, 1, 1, tint));
				//Vapor tamaño aleatorio actualizado
				steam.transform.localScale = new Vector3(tint+0.2f, tint+0.2f, 1);
				//Residua vapor estaba girado arbitrario
				steam.transform.Rotate(Vector3.forward * Random.Range(0f, 360f));
				//Actualización Establecimiento intervalo de vapor
				steamWait = Random.Range(0f, 0.1f);
			}
		}
	}
	
	//Cuando se empuja el botón fue llamado
	private void PushButton()
	{
		//Encienda o apague la válvula de la cuenta atrás
		count = 0;
		//Establecer válvula de tubería de apertura y cierre eran registrados
		isOn = !isOn;
	}
}
