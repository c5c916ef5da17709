using UnityEngine;

public class Game01JimmyJumboWelcomeScreenController : MonoBehaviour {
	
	public tk2dAnimatedSprite eyesSprite;
	public tk2dAnimatedSprite noseSprite;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Blink()
	{
		// Skips the call while a previous blink is playing so it isn't restarted mid-animation.
		if(!eyesSprite.Playing) {
			eyesSprite.Play("Blinking");
		}
	}
	
	public void Sniff()
	{
		// Same guard as Blink for the sniff animation.
		if(!noseSprite.Playing) {
			noseSprite.Play("Sniffing");
		}
	}
	
}
