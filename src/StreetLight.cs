using UnityEngine;

public class StreetLight : MonoBehaviour {

	//Cuando el objeto de la lámpara para recibir el mensaje de la coincidencia, el 10% de probabilidad de que los objetos ya no exista (fallo de la lámpara)
	void Start () {
		// The integer Range gives 0 to 9, so one lamp in ten is removed.
		if(Random.Range(0,10) == 0)
			Destroy(gameObject);
	}
}
