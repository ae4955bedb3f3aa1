using UnityEngine;

public class TVButton : MonoBehaviour {

	//Pulse un tipo de botón
	public Type type;
	public enum Type {
		Power,
		Station
	};
	//Pulse el objeto al lado de Control pantalla de televisión
	private TVScreen screen;
	
	/// <summary>
	/// Only the power button syncs screen visibility with isOn.
	/// </summary>
	void Start () {
		//La identificación de los pulse a la TV de pantalla de control
		screen = transform.parent.parent.Find("Screen").GetComponent<TVScreen>();
		//Método de control de comutación de visualización para conmutadores
		if(type == Type.Power)
			screen.gameObject.SetActive(screen.isOn);
	}
	
	//Cuando se empuja el botón fue llamado
	private void PushButton(){
		// Station only acts while the TV is on and wraps to 0 after the last channel, e.g. 0, 1,
		// 2, 0 with three.
		switch(type){
			//botón Potencia
			case Type.Power:
				//Si la pantalla está encendida
				screen.isOn = !screen.isOn;
				//Método de control de comutación de visualización para conmutadores
				screen.gameObject.SetActive(screen.isOn);
				//Cambio de Canal control de apertura
				screen.SendMessage("ChangeChannel",SendMessageOptions.DontRequireReceiver);
			break;
			
			//Cción interruptor
			case Type.Station:
				//Información en la pantalla del televisor ha sido cambiado
				if(screen.isOn){
					//Cambiar de estación
					if(screen.channelOn < screen.channels-1)
						screen.channelOn++;
					else screen.channelOn = 0;
					//Abrir mensaje de Cambio de Canal
					screen.SendMessage("ChangeChannel",SendMessageOptions.DontRequireReceiver);
				}
			break;
		}
	}
}
