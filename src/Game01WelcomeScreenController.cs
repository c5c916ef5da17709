/*
 * getGameLevel returns the message of the first option button that reports a push, or "none".
 * Update moves the last button forward or back in z depending on lastOptionEnabled.
 */
using UnityEngine;

public class Game01WelcomeScreenController : MonoBehaviour {
	
	public bool lastOptionEnabled = false;
	public Game01GenericButtonController[] optionButtons;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(lastOptionEnabled) {
			optionButtons[optionButtons.Length-1].transform.localPosition = -Vector3.forward * 2f;
		} else {
			optionButtons[optionButtons.Length-1].transform.localPosition = Vector3.forward * 2f;
		}
	}
	
	public string getGameLevel()
	{
		for(int i=0; i<optionButtons.Length; i++) {
			if(optionButtons[i].isPushed()) {
				return optionButtons[i].returnedMessage;
			}
		}
		
		return "none";
	}
}
