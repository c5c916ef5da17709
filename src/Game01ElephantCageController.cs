using UnityEngine;
using System.Collections;

/// <summary>
/// One cage of the jail: a click flips its bit, and getNumericValue gives its place value while set.
/// </summary>
public class Game01ElephantCageController : MonoBehaviour {
	
	public bool currentValue = false;
	// The place value of the cage's bit: 1, 2, 4, 8 for cages 0 to 3.
	public int numericValue = 1;
	
	public tk2dAnimatedSprite cageSprite;
	public tk2dAnimatedSprite elephantSprite;
	public tk2dTextMesh hint;
	
	// Not a bool, so the first frame shows the value.
	private int shownValue = -1;
	
	void Start () {
		hint.text = numericValue.ToString();
		hint.Commit();
		HideNumericHint();
	}
	
	// Update is called once per frame
	void Update () {
		if(shownValue != (currentValue ? 1 : 0)) {
			cageSprite.Play(currentValue ? "Selected" : "Unselected");
			shownValue = currentValue ? 1 : 0;
		}
	}
	
	void OnMouseDown()
	{
		currentValue = !currentValue;
	}
	
	public int getNumericValue()
	{
		return currentValue ? numericValue : 0;
	}
	
	public void ShowNumericHint()
	{
		hint.gameObject.SetActive(true);
	}
	
	public void HideNumericHint()
	{
		hint.gameObject.SetActive(false);
	}
	
	public void CloseCageAnimation()
	{
		cageSprite.Play("Falling");
	}
	
	/// <summary>
	/// Opens the cage, then its elephant shows the outcome: sad when the cage's bit was wrong, happy when
	/// it was right.
	/// </summary>
	public IEnumerator OpenCageAnimation(bool wrong, bool right)
	{
		cageSprite.Play("Opening");
		
		yield return new WaitForSeconds(0.5f);
		
		if(wrong) {
			elephantSprite.Play("Sad");
		} else if(right) {
			elephantSprite.Play("Happy");
		}
	}
	
}
