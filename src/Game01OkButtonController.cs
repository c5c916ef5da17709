/*
 * A button that plays pressed and normal animations on its own sprite and on a child text sprite,
 * and records a push when the mouse is released. isPushed reads and clears that flag, so each
 * release is reported once.
 */
using UnityEngine;

public class Game01OkButtonController : MonoBehaviour {

	private bool wasPushed = false;
	
	private tk2dAnimatedSprite buttonAnimation;
	private tk2dAnimatedSprite textAnimation;

	// Use this for initialization
	void Start () {
		
		buttonAnimation = this.GetComponent(typeof(tk2dAnimatedSprite)) as tk2dAnimatedSprite;
		// The text sprite is taken to be the second tk2dAnimatedSprite found, after this object's
		// own.
		textAnimation = this.GetComponentsInChildren(typeof(tk2dAnimatedSprite))[1] as tk2dAnimatedSprite;
		
		Debug.Log(buttonAnimation != textAnimation);
	
		wasPushed = false;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public bool isPushed()
	{
		if(wasPushed) {
			wasPushed = false;
			return true;
		}
		return false;
	}
	
	// Button Handling
	void OnMouseDown()
	{
		buttonAnimation.Play("Click");
		textAnimation.Play("ClickText");
	}
	
	void OnMouseUp()
	{
		buttonAnimation.Play("Normal");
		textAnimation.Play("NormalText");
		
		wasPushed = true;
	}
	
	public void DisableClick()
	{
		this.collider.enabled = false;
	}
	
	public void EnableClick()
	{
		this.collider.enabled = true;	
	}
	
	public bool IsEnabled()
	{
		return collider.enabled;
	}
	
	public void ScaleSizeByCages(int cages)
	{
		// A value of 2.6 cages gives scale 1, and 4 cages give about 1.54. The text gets 1/1.54,
		// about 0.65, to keep its width.
		float delta = cages/2.6f;
		this.transform.localScale = new Vector3(delta, this.transform.localScale.y, this.transform.localScale.z);
		textAnimation.transform.localScale = new Vector3(1.0f/delta, this.transform.localScale.y, this.transform.localScale.z);
	}
	
}
