/*
 * Shows a value in binary across a row of digit objects, with digit 0 as the lowest bit. It also
 * places the digits and shows or hides their hints.
 */
using UnityEngine;

public class Game02DisplayController : MonoBehaviour {
	
	public Game02DisplayDigitController[] digits;
	
	public float digitSize;
	public float digitDistance;
	
	public void UpdateDisplay(int value)
	{
		string binaryValue = System.Convert.ToString(value, 2);
		
		for(int i=0; i<digits.Length; i++) {
			
			if(i < binaryValue.Length) {
				
				// Reading from the end of the string gives digit i bit i. Value 6 ("110") sets
				// digit 0 to 0 and digits 1 and 2 to 1.
				if(binaryValue[binaryValue.Length-i-1] == '0') {
					digits[i].zero();
				} else {
					digits[i].one();
				}
				
			} else {
				// Digits past the length of the binary string are set to 0. Bits beyond the number
				// of digits are not shown.
				digits[i].zero();
			}
		}
	}
	
	public void SetNumberOfDigits(int numOfDigit)
	{
		// Starting x so the active digits are centred, with digit 0 rightmost. With 4 digits of
		// size 1 and gap 0.2 it is 1.8, digits at 1.8, 0.6, -0.6, -1.8.
		float delta = ((digitSize + digitDistance) * (numOfDigit-1) / 2f);
		
		for(int i=0; i < digits.Length; i++) {
			GameObject digitObject =  digits[i].gameObject;
			
			if( i < numOfDigit) {
				
				float drift	= delta - (digitSize + digitDistance) * (i);

				Vector3 movedPosition = new Vector3(drift, digitObject.transform.localPosition.y, digitObject.transform.localPosition.z);
				digitObject.transform.localPosition = movedPosition;
					
				digitObject.SetActive(true);
				
			} else {
				digitObject.SetActive(false);
			}
		}
	}
	
	public void ShowHints()
	{
		for(int i=0; i<digits.Length; i++) {
			digits[i].ShowHint();
		}
	}
	
	public void HideHints()
	{
		for(int i=0; i<digits.Length; i++) {
			digits[i].HideHint();
		}
	}
}
