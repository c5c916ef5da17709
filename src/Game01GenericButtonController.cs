/*
 * A click latches a flag that isPushed reports once and then clears, so each click counts a single
 * time.
 */
using UnityEngine;

public class Game01GenericButtonController : MonoBehaviour {
	
	public string returnedMessage;
	
	private bool wasPushed = false;
	
	public bool isPushed()
	{
		if(wasPushed) {
			wasPushed = false;
			return true;
		}
		return false;
	}
	
	void OnMouseUp()
	{
		wasPushed = true;
	}
	
}
