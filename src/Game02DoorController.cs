/*
 * Moves two shutters in fixed steps toward positions set by wide, plays the attached audio while
 * they move, and turns the door light on when wide is positive.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class Game02DoorController : MonoBehaviour {
	
	public GameObject leftShutter;
	public GameObject rightShutter;
	
	public tk2dSpriteAnimator doorLight;
	
	public float deltaOpenShutterX = 0.2f;
	public float deltaOpenShutterY = 0.06f;
	
	public float speed = 2f;
	public float step = 0.01f;
	
	public AudioClip sound;

	// Use this for initialization
	void Awake () {
	
		HOTween.Init(false, false, false);
		
	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public IEnumerator OpenTo(float wide)
	{
		Vector3 oldPosL = leftShutter.transform.localPosition;
		Vector3 oldPosR = rightShutter.transform.localPosition;
		
		// The targets are absolute local positions. With wide 1 the shutters go to
		// ±deltaOpenShutterX and up by deltaOpenShutterY, and with wide 0 they go back to the
		// origin.
		Vector3 newPosL = new Vector3(-deltaOpenShutterX * wide, deltaOpenShutterY * wide, 0f);
		Vector3 newPosR = new Vector3(deltaOpenShutterX * wide, deltaOpenShutterY * wide, 0f);
		
		Vector3 deltaL = (newPosL - oldPosL);
		Vector3 deltaR = (newPosR - oldPosR);
		
		// The step count is |Δx| / step. Moving the right shutter by 0.2 with a step of 0.01 takes
		// 20 moves, and each move waits step seconds.
		int iterations = Mathf.RoundToInt(Mathf.Sign(deltaR.x)*deltaR.x/step);
		
		Vector3 stepL = deltaL / iterations;
		Vector3 stepR = deltaR / iterations;
		
		float timeStep = Mathf.Sign(deltaR.x) * speed * (deltaR.x / deltaOpenShutterX);
		
		Debug.Log(timeStep);
        
        audio.Play();
		
        if(wide>0f) {
        	doorLight.Play("lighton");
        }

        for(int i=0; i<iterations; i++) {
        	
			leftShutter.transform.localPosition += stepL;
			rightShutter.transform.localPosition += stepR;
				
			yield return new WaitForSeconds(step);
        }
        
        audio.Stop();
	}
	
}
