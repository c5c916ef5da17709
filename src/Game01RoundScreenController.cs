/*
 * Shows the round number and a countdown overlay. startCountDown does nothing while a countdown is
 * running. Otherwise it sets the round text, activates this object and runs DoCountdown. With
 * steps 3, DoCountdown shows "...3...", "...2...", "...1..." and then "Via!", each for stepLength
 * seconds, and then hides the object.
 */
using UnityEngine;
using System.Collections;

public class Game01RoundScreenController : MonoBehaviour {
	
	public tk2dTextMesh textMessage;
	public tk2dTextMesh textRoundMessage;
	
	public bool isCounting = false;
	public int steps = 3;
	public float stepLength = 1.0f;
	
	public AudioClip countDownSound;
	public AudioClip coundDownFinishSound;
	
	public string currentRound = "1";
	
	// Use this for initialization
	void Start () {
		// The object starts hidden. startCountDown activates it before starting the coroutine,
		// because a coroutine cannot start on an inactive object.
		this.gameObject.SetActive(false);
		
		this.transform.position = new Vector3(0, 0, -3f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void startCountDown()
	{
		if(isCounting == false) {
			textRoundMessage.text = currentRound;
			textRoundMessage.Commit();
			
			this.gameObject.SetActive(true);
			StartCoroutine(DoCountdown());
		}
	}
	
	public IEnumerator DoCountdown()
	{
		isCounting = true;
		
		int currentStep = steps;
		
		while(currentStep >= 0) {
			
			if(currentStep < 1) {
				textMessage.text = "Via!";
				AudioSource.PlayClipAtPoint(coundDownFinishSound, this.transform.position, 0.2f);
			} else {
				textMessage.text = "..." + currentStep + "...";
				AudioSource.PlayClipAtPoint(countDownSound, this.transform.position);
			}
			
			textMessage.Commit();
			
			yield return new WaitForSeconds(stepLength);
			
			currentStep--;
		}
		
		this.gameObject.SetActive(false);
		isCounting = false;
	}
}
