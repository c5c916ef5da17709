/*
 * Shows currentPoints on this object's text mesh with dot thousands separators, and redraws only
 * when the value changes.
 */
using UnityEngine;

public class Game01PointsController : MonoBehaviour {
	
	public int currentPoints = 0;
	private int lastPoints = 0;
	
	private tk2dTextMesh display;

	// Use this for initialization
	void Start () {
		lastPoints = -1;
		display = this.GetComponent(typeof(tk2dTextMesh)) as tk2dTextMesh;
	}
	
	// Update is called once per frame
	void Update () {
		if(currentPoints != lastPoints) {
			display.text = formatNumber(currentPoints);
			display.Commit();
			lastPoints = currentPoints;
		}
	}
	
	public void ResetPoints()
	{
		currentPoints = 0;
		lastPoints = -1;
	}
	
	/// <summary>
	/// Puts a dot before each group of three digits counted from the right, so 1234567 becomes
	/// "1.234.567".
	/// </summary>
	private string formatNumber(int pts)
	{
		string sPts = pts.ToString();
		string result = string.Empty;
		int length = sPts.Length;
		
		for(int i = 0; i < length; i++) {
			if( ((length - i)%3==0) && (i!=0) ) {
				result += ".";
			}
			result += sPts[i];
		}
		
		return result;
	}
	
}
