/*
 * Shows displayNumber on a text mesh and plays the machine and button clips. Update rewrites and
 * commits the text only when the number has changed.
 */
using UnityEngine;

public class Game01MachineController : MonoBehaviour {
	
	public tk2dTextMesh displayArea;
	
	public int displayNumber = 0;
	/// <summary>
	/// The value -1 makes the first Update draw the number, even when that number is 0.
	/// </summary>
	private int currentDisplayNumber = -1;
	
	
	// Sound
	
	public AudioClip machineSound;
	public AudioClip buttonSound;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(currentDisplayNumber != displayNumber) {
			displayArea.text = displayNumber.ToString();
			displayArea.Commit();
			currentDisplayNumber = displayNumber;
		}
	}
	
	public void PlayMachineSound()
	{
		AudioSource.PlayClipAtPoint(machineSound, this.transform.position, 0.25f);
	}
	
	public void PlayButtonSound()
	{
		AudioSource.PlayClipAtPoint(buttonSound, this.transform.position);
	}
	
}
