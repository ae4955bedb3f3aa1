using UnityEngine;
using System.Collections;

/// <summary>
/// Follows the main camera 10 units up, dropping rain and firing lightning. Camera.main must exist
/// every frame and thunderSound must hold at least one clip.
/// </summary>
public class Rain : MonoBehaviour
{
	public GameObject rainPrefab;
	public AudioClip[ ] thunderSound;
	private float stormTime;
	private float lightTime;
	private float rainTime;
	private Color oldAmbient;
	
	/// <summary>
	/// The first storm comes 10 to 120 s after start, and later ones come 20 to 120 s apart.
	/// </summary>
	public void Start()
	{
		//Intervalo de tormenta
		stormTime = Random.Range(10.0f,120.0f);
		lightTime = Random.Range(0.1f,0.5f);
		
		//Luz del ambiente predeterminado
		oldAmbient = RenderSettings.ambientLight;
	}
	
	void Update()
	{
		//Posición en la cámara actual
		transform.position = Camera.main.transform.position + Vector3.up * 10;
		
		//Gestión de crear gotas de lluvia
		if(rainTime > 0){
			rainTime -= Time.deltaTime;
		}else{
			//Determine la posición relativa de cada gota de lluvia
			Destroy(Instantiate(rainPrefab, transform.position + new Vector3(Random.Range(-8.0f,8.0f),0,Random.Range(-8.0f,8.0f)), Quaternion.identity, transform.parent),2);
			//Intervalo de tiempo para crear la próxima gota de lluvia
			rainTime = Random.Range(0.02f,0.6f);
		}
		
		//Gestión de aparición del rayo
		if(stormTime > 0){
			stormTime -= Time.deltaTime;
		}else{
			// Strike sets stormTime again before its first yield, so only one coroutine starts per
			// countdown. The int Range excludes 3, giving one or two strikes.
			StartCoroutine(Strike(Random.Range(1,3)));
		}
	}
	
	// Contando el tiempo en el que en el juego aparecen diferentes, hasta el rayo es golpeado por el flash
	IEnumerator Strike(int numberOfStrikes)
	{
		//Conteo de tiempo intermitente cada rayo
		lightTime = Random.Range(0.1f,0.3f);
		//Intervalo de tiempo para otro tipo de rayo
		stormTime = Random.Range(20.0f,120.0f);
		
		// Establezca el número de aparición del rayo
		for (int i = 0; i < numberOfStrikes; i++) {
			//Tiempo de destello
			yield return new WaitForSeconds(lightTime*2);
			//Luz de iluminación máxima
			RenderSettings.ambientLight = Color.white;
			//Tiempo de destello
			yield return new WaitForSeconds(lightTime);
			//Luz ambiente predeterminada
			RenderSettings.ambientLight = oldAmbient;
			//Tiempo de destello
			yield return new WaitForSeconds(lightTime);
			//Sonido ambiental de la luz al azar
			Functions.PlaySound(thunderSound[Random.Range(0,thunderSound.Length)], null, 1, 0.1f);
		}
	}
}
