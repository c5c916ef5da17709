/*
 * Shows one of three monkey objects at a time, driven by a string state. Setting current_state to
 * "push" or "bad" makes Update show that monkey, wait for its animation to stop, and then switch
 * to "wait". Calling ShowMonkey does not change current_state.
 */
using UnityEngine;

public class Game01MonkeySoldierController : MonoBehaviour {

	public GameObject monkeyBad;
	public GameObject monkeyWait;
	public GameObject monkeyPush;
	
	public string current_state = "push";
	

	// Use this for initialization
	void Start () {
		ShowMonkey(current_state);
	}
	
	// Update is called once per frame
	void Update () {
		if(current_state == "push") {
			ShowMonkey(current_state);
			current_state = "push_animation";
		} else if(current_state == "push_animation") {
			if(!monkeyPush.animation.isPlaying) {
				current_state = "wait";
				ShowMonkey(current_state);
			}
		} else if(current_state == "bad") {
			ShowMonkey(current_state);
			current_state = "bad_animation";
		} else if(current_state == "bad_animation") {
			if(!monkeyBad.animation.isPlaying) {
				current_state = "wait";
				ShowMonkey(current_state);
			}
		}
	}
	
	public void ShowMonkey(string name)
	{
		// All three are hidden first, so an unknown name leaves none of them visible.
		monkeyBad.SetActive(false);
		monkeyPush.SetActive(false);
		monkeyWait.SetActive(false);
		
		if(name == "push") {
			monkeyPush.SetActive(true);
			monkeyPush.animation.Play();
		}else if(name == "bad"){
			monkeyBad.SetActive(true);
			monkeyBad.animation.Play();
		}else if(name == "wait") {
			monkeyWait.SetActive(true);
			monkeyWait.animation.Play();
		}
	}
	
}
