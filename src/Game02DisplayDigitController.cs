/*
 * A single binary digit with a hint that can be shown or hidden and holds its decimal weight.
 * getDecimalValue returns that weight when the digit is 1 and 0 otherwise.
 */
using UnityEngine;

public class Game02DisplayDigitController : MonoBehaviour {
	
	private int binaryValue = 0;
	public int decimalValue;
	
	private tk2dTextMesh hint;
	private tk2dTextMesh digit;

	// Use this for initialization
	void Start () {
		digit = this.GetComponent<tk2dTextMesh>();
		// The hint is taken to be the second tk2dTextMesh found, after this object's own.
		hint = this.GetComponentsInChildren<tk2dTextMesh>()[1];
		
		hint.text = decimalValue.ToString();
		hint.Commit();
		
	}
	
	public void ShowHint()
	{
		hint.gameObject.SetActive(true);
	}
	
	public void HideHint()
	{
		hint.gameObject.SetActive(false);
	}
	
	public void one()
	{
		binaryValue = 1;
		digit.text = "1";
		digit.Commit();
	}
	
	public void zero()
	{
		binaryValue = 0;
		digit.text = "0";
		digit.Commit();
	}
	
	public bool isOne()
	{
		return (binaryValue==1);
	}
	
	public int getDecimalValue()
	{
		return binaryValue * decimalValue;
	}
	
}
