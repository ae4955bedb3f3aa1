using UnityEngine;

public class Ripple : MonoBehaviour
{
	//Velocidad de estiramiento anillo terapia de ondas
	public float speed;
	//El tamaño de diámetro máximo de la onda de terapia de anillo
	public float size;
	//Escala actual de onda de terapia de anillo
	private float scale;
	
	private void Awake()
	{
		//Establecer la escala inicial anillo de protección
		transform.localScale = Vector3.zero;
	}
	
	/// <summary>
	/// Scale runs from 0 to 1 at speed per second, so a ripple lives 1/speed s, e.g. 0.5 s at speed
	/// 2, while alpha fades from 0.2 to 0.
	/// </summary>
	private void LateUpdate()
	{
		//Si la protección de la escala de anillo es menor que el tamaño máximo
		if(scale < 1){
			//Se registra la cantidad de extensión de la protección de anillo
			scale = Mathf.Clamp01(scale+Time.deltaTime*speed);
			//Establecer el radio de extensión anillo de protección
			transform.localScale = Vector3.one*scale*size;
			//Onda terapia de anillo gradualmente se desvanece durante su vida
			GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1,1,1,1-scale) * 0.2f);
		}else{
			//Destruir objeto de anillo terapia de ondas
			Destroy(gameObject);
		}
	}
}
