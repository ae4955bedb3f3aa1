using UnityEngine;

public class Swipe : MonoBehaviour
{
	//La ultima dirección deslizable
	public static Direction lastSwipeDirection;
	//dirección deslizar hacia arriba/hacia abajo/izquierda/derecha
	public enum Direction {
		None,
		Up,
		Down,
		Left,
		Right
	};
	//Mousepad actual de la posición inicial del mouse
	private Vector2 startPosition, lastPosition, currentSwipe;
	
	/// <summary>
	/// The direction lasts only for the frame of release, because every Update resets it to None.
	/// </summary>
	private void Update()
	{
		//Restablecer la dirección de deslizamiento
		lastSwipeDirection = Direction.None;
		
		//Los pulsen atracción de la pendiente nueva posición empieza a otorgar
		if(Input.GetMouseButtonDown(0)){
			startPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		}
		
		//Al final de agarrar la posición del cable a tiempo completo de la pendiente de comparación, para determinar la dirección de la comparación
		if(Input.GetMouseButtonUp(0)){
			//Posición de elevación actual
			currentSwipe = (new Vector2(Input.mousePosition.x, Input.mousePosition.y) - startPosition).normalized;
			
			//Si el movimiento deslizamiento vertical
			if(currentSwipe.x > -0.5f && currentSwipe.x < 0.5f){
				// On a unit vector, |x| < 0.5 means within 30° of vertical, so drags 30° to 60°
				// off both axes give None.
				if(currentSwipe.y > 0.0f){
					lastSwipeDirection = Direction.Up;
				}else if(currentSwipe.y < 0.0f){
					lastSwipeDirection = Direction.Down;
				}
			}
			
			//Si los horizontales
			if(currentSwipe.y > -0.5f && currentSwipe.y < 0.5f){
				// A zero-length drag normalizes to zero, fits both bands and stays None.
				if(currentSwipe.x < 0.0f){
					lastSwipeDirection = Direction.Left;
				}else if(currentSwipe.x > 0.0f){
					lastSwipeDirection = Direction.Right;
				}
			}
		}
	}
	
	
}
