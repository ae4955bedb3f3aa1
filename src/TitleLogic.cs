using UnityEngine;

public class TitleLogic : MonoBehaviour {

	//Si estás buscando información del programador abierto
	public static bool onInformation;
	
	void Start () {
		// Unlocks the cursor so the title screen can be used with the mouse.
		Cursor.lockState = CursorLockMode.None;
		//Pantalla de presentación de título ligero
		transform.Find("TextTitle").GetComponent<TextMesh>().color = Color.white;
	}
}
