using UnityEngine;

public class Raindrop : MonoBehaviour
{
	//Superficie de protección cuando se crea la duplicación de la gota de lluvia y la caída de gotas de agua en el material
	public GameObject ripplePrefab;
	//Anillo ondulación de las gotas de lluvia de caer a una superficie líquida
	public GameObject splashPrefab;
	
	/// <summary>
	/// A single downward push of 10 to 50 on top of gravity makes drops fall at different speeds.
	/// </summary>
	private void Start()
	{
		//Velocidad aleatoria
		GetComponent<Rigidbody>().AddForce(-Vector3.up*Random.Range(10.0f,50.0f));
	}
	
	/// <summary>
	/// The first contact always splashes and destroys the drop, and Water-tagged surfaces also get
	/// a ripple.
	/// </summary>
	private void OnCollisionEnter(Collision col)
	{
		//Si la gota de lluvia cae en la superficie del agua
		if(col.gameObject.tag == "Water")
			Instantiate(ripplePrefab, col.contacts[0].point, Quaternion.identity);
		//Salpicar el agua
		Instantiate(splashPrefab, col.contacts[0].point, Quaternion.Euler(Vector3.up*Random.Range(0.0f,360.0f)));
		//Destruya el objeto de la gota de agua
		Destroy(gameObject);
	}
}
