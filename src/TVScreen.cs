using UnityEngine;

public class TVScreen : MonoBehaviour {

	//Número total de estaciones
	[HideInInspector]
	public int channels;
	//La estación número
	[HideInInspector]
	public int channelOn;
	//Si la televisión está abierta
	public bool isOn;
	//Opciones de tiempo
	private float delay;
	//Transparencia de pantalla
	private float tint;
	//Restablecimiento del intervalo de pantalla
	private float flicker;
	//Pantalla de TV con el fin de alcanzar el valor máximo de altura
	private float maxLength;
	//Imagen en pantalla de documentos
	private Material mat;
	//Pruebas distancia de la pared del televisor
	private RaycastHit hit;
	
	/// <summary>
	/// Each child is one channel and needs an AudioSource. Zero scale hides the screen until the
	/// first flicker update.
	/// </summary>
	void Start () {
		//El número total de visualización de canal
		channels = transform.childCount;
		//Aleatorio habilita la estación
		channelOn = Random.Range(0,channels);
		//Material para la búsqueda de estados de la pantalla del televisor
		mat = GetComponent<Renderer>().material;
		//Visible en la pantalla del cero
		transform.localScale = Vector3.zero;
		//Distinguirse cambio de Canal método
		ChangeChannel();
	}
	
	/// <summary>
	/// Mutes every channel, then unmutes the current one only while on.
	/// </summary>
	void ChangeChannel(){
		//De pedir a todos los estados de sonido de la estación y ruido
		for(int a=0;a<channels;a++){
			transform.GetChild(a).GetComponent<AudioSource>().volume = 0;
		}
		//Si la televisión está abierta
		if(isOn){
			//Estaciones de sonido habilitan
			transform.GetChild(channelOn).GetComponent<AudioSource>().volume = 1;
		}
	}
	
	void Update(){
		//La prueba de la distancia desde la pared de la pantalla del televisor
		if(delay > 0){
			delay -= Time.deltaTime;
		}else{
			//Restablecimiento de tiempo de 0,1 segundos
			delay = 0.1f;
			//Las paredes de la izquierda con el fin de realizar pruebas
			if (Physics.Raycast(new Ray(transform.position+transform.right*0.3f, transform.up), out hit, 1)){
				//Ver altura máxima de la pantalla
				maxLength = Vector3.Distance(transform.position, hit.point)-0.1f;
				//Prueba de la pared derecha
			} else if (Physics.Raycast(new Ray(transform.position-transform.right*0.3f, transform.up), out hit, 1)){
				// Distance is measured from the screen centre, not the ray origin: a hit 0.6 up
				// gives sqrt(0.3²+0.6²)−0.1 ≈ 0.57.
				maxLength = Vector3.Distance(transform.position, hit.point)-0.1f;
			} else {
				// With nothing within 1 unit on either side, the screen keeps full height.
				maxLength = 1;
			}
		}
		
		//Ojo se pantalla intermitente tiempo de colorantes
		if(flicker < 0.2f){
			// Flicker restarts at 0 to 0.1 and fires at 0.2, so the tint changes every 0.1 to 0.2
			// s, with alpha 0.2 to 0.3 and height 0.78 to 0.82 of maxLength.
			flicker += Time.deltaTime;
		}else{
			//Aleatoria transparencia de color
			tint = Random.Range(0.4f, 0.6f);
			//Documento de la imagen de color de actualización
			mat.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, tint*0.5f));
			//Estiramiento de estados de pantalla
			transform.localScale = new Vector3(1, (0.7f+tint*0.2f)*maxLength, 1);
			//Al azar el intervalo de imagen de la estación
			flicker = Random.Range(0f, 0.1f);
		}
	}
}
