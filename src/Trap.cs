using UnityEngine;

public class Trap : MonoBehaviour {
	
	//Cuando se dispara la trampa, la fila de control principal abrió el disparador de mensajes abierto (sólo objeto de interruptor)
	void TrapPlayer(){
		// Needs an active object named Scene with a TrapPlayer receiver.
		GameObject.Find("Scene").SendMessage("TrapPlayer");
	}
}
