using UnityEngine;

public class Toilet : MonoBehaviour
{
	public AudioClip flushSound;	//El sonido para inodoros
	public AudioClip noWaterSound;	//El sonido cuando no hay agua en el tanque
	
	private Transform waterCistern;			//Objeto de transferencia de malla de agua
	private Transform waterBowl;			//Transferencia de malla agua redonda vaso de agua
	private Transform waterCisternTop;		//Ponga el objeto más elevado para agua
	private Transform waterCisternBottom;	//El objeto más bajo de posición de agua
	private Transform waterBowlTop;			//Tazón de posición más alta para el agua
	private Transform waterBowlBottom;		//Taza posición más baja para el agua
	
	private Vector3 closedRotation;			//Ponga el currículum de pulsar el botón
	/// <summary>
	/// Set in Start to the rest angle minus 60 degrees about local Y.
	/// </summary>
	private Vector3 openedRotation;			//El botón palanca de posición deprimido
	private bool flushed;					//Si el agua ya está izada
	/// <summary>
	/// Counts down 5 s from a flush, and another flush is refused until it reaches zero and
	/// draining has finished.
	/// </summary>
	private float refill;					//Tiempo de reposición de agua
	/// <summary>
	/// Set to 1 on every push, even a refused one, so the lever moves for 1 s either way.
	/// </summary>
	private float flush;					//Retire el tiempo utilizado en limpieza
	
	/// <summary>
	/// Expects the grandparent to hold WaterCistern and WaterBowl, each with Top and Bottom
	/// children. The markers are moved up to the grandparent so they stay put while the water
	/// meshes move toward them.
	/// </summary>
	private void Start()
	{
		//Buscar tanque de agua en la proyección
		waterCistern = transform.parent.parent.Find("WaterCistern");
		//Buscar tazas de agua en la proyección
		waterBowl = transform.parent.parent.Find("WaterBowl");
		//Tanque de agua superior en búsqueda de la proyección
		waterCisternTop = waterCistern.Find("Top");
		//Tanque de agua en el fondo buscar proyección
		waterCisternBottom = waterCistern.Find("Bottom");
		//Taza de agua superior en búsqueda de la proyección
		waterBowlTop = waterBowl.Find("Top");
		//Taza de agua en el fondo buscar proyección
		waterBowlBottom = waterBowl.Find("Bottom");
		//Ocultar tanque de agua visible
		waterCisternTop.parent = waterCistern.parent;
		//Ocultar tanque de agua visible
		waterCisternBottom.parent = waterCistern.parent;
		//Ocultar taza de agua visible
		waterBowlTop.parent = waterBowl.parent;
		//Ocultar taza de agua visible
		waterBowlBottom.parent = waterBowl.parent;
		
		//Inicialización de la palanca de reposo, botón de posición
		closedRotation = transform.parent.localEulerAngles;
		//Setza la posición de la palanca de inicialización
		openedRotation = closedRotation - Vector3.up*60;
	}
	
	/// <summary>
	/// Lerp with deltaTime*2 covers a share of the remaining gap each frame, so targets are
	/// approached but never exactly reached.
	/// </summary>
	private void Update()
	{
		//Recupera agua de recarga conteo de tiempo
		if(refill > 0)
			refill -= Time.deltaTime;
		
		//Contando el tiempo retirado en limpieza
		if(flush > 0){
			//Agua es retirada cuando se pulsa el botón mientras se retira el conteo del botón
			flush -= Time.deltaTime;
			//Entrego botón como una palanca abierta
			transform.parent.localRotation = Quaternion.Slerp(transform.parent.localRotation, Quaternion.Euler(openedRotation), Time.deltaTime*2);
		}
		else
			//El botón como la palanca de reposo
			transform.parent.localRotation = Quaternion.Slerp(transform.parent.localRotation, Quaternion.Euler(closedRotation), Time.deltaTime*2);
		
		//Si bien el tirón de agua
		if(flushed){
			//Detener el efecto tirón de agua cuando el tanque de agua reciba la posición elevada
			if(Mathf.Abs(waterCistern.position.y-waterCisternBottom.position.y) < 0.1f){
				// Draining ends once the cistern is within 0.1 of its bottom marker on Y.
				// Refilling then runs at rate 0.2, ten times lower than draining.
				flushed = false;
			}
			//Crear tanque de agua a elevarse de efecto
			waterCistern.position = Vector3.Lerp(waterCistern.position, waterCisternBottom.position, Time.deltaTime*2);
			//Crear taza de agua a la baja el efecto
			waterBowl.position = Vector3.Lerp(waterBowl.position, waterBowlBottom.position, Time.deltaTime*2);
		}else{
			//Cuando quite liquidar semanalmente la operación del depósito tiene el efecto de elevación de agua
			waterCistern.position = Vector3.Lerp(waterCistern.position, waterCisternTop.position, Time.deltaTime*0.2f);
			//Cuando quite liquidar semanalmente la operación de elevación tiene un efecto de lavado de agua
			waterBowl.position = Vector3.Lerp(waterBowl.position, waterBowlTop.position, Time.deltaTime*0.2f);
		}
	}
	
	//Cuando se empuja el botón fue llamado
	private void PushButton()
	{
		//Cuente 1 segundo botón de petición para retirar el tiempo
		flush = 1;
		//Al tiempo quitar en conteo hasta que el agua fue retirada y una recarga de tiempo no llego a la tasa de repetición
		if(flushed || refill > 0){
			//Dar la vuelta al sonido del ruido
			Functions.PlaySound(noWaterSound, GetComponent<AudioSource>(), 1, 0.1f);
		}else{
			//Recargar el tiempo de conteo 5 segundos
			refill = 5;
			//Registro de extracción que se ha producido
			flushed = true;
			//Dar la vuelta al sonido
			Functions.PlaySound(flushSound, GetComponent<AudioSource>(), 1, 0.1f);
		}
	}
}
