/*
 * Runs a shrinking time bar. While isRunning is set, Update lowers scaleFactor from 1 to 0 over
 * timeLenght seconds and scales the bar sprite to match. The bar switches to its warning or
 * critical animation below the set fractions. isOver is set once the factor reaches zero, and
 * ResetTimer restores a full, stopped bar.
 */
using UnityEngine;

public class Game01TimerController : MonoBehaviour {
	
	tk2dAnimatedSprite barTime;
	
	public bool isOver = false;
	public bool isRunning = false;
	public int timeLenght = 60;
	
	private string normalAnimationID = "Normal";
	private string warningAnimationID = "Warning";
	private string criticalAnimationID = "Critical";
	
	private float scaleFactor = 1.0f;
	
	public float warningAreaFactor = 0.6f;
	public float criticalAreaFactor = 0.3f;
	
	void Awake()
	{
		barTime = GetComponentInChildren(typeof(tk2dAnimatedSprite)) as tk2dAnimatedSprite;
	}
	
	public int GetCurrentTime()
	{
		// Returns the seconds left, rounded, so a length of 60 with factor 0.5 gives 30.
		return (timeLenght > 0) ? Mathf.RoundToInt(timeLenght * scaleFactor) : 0;
	}
	
	public void ResetTimer()
	{
		barTime.Play(normalAnimationID);
		
		scaleFactor = 1.0f;
		
		isOver = false;
		isRunning = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(scaleFactor <= 0) isOver = true;
		
		if(!isOver && isRunning) {
	 
			float deltaAdvance = Time.deltaTime / timeLenght;
			
			scaleFactor -= deltaAdvance;
			
			if(scaleFactor > 0f) {
				
				barTime.scale = new Vector3(scaleFactor, 1.0f, 1.0f);
				
				if(scaleFactor < warningAreaFactor && scaleFactor > criticalAreaFactor) {
					barTime.Play(warningAnimationID);
				} else if(scaleFactor < criticalAreaFactor) {
					barTime.Play(criticalAnimationID);
				}
				
			} else {
				isOver = true;
			}
		}
	}
}
