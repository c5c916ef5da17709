using UnityEngine;

/// <summary>
/// Data that lives across levels, on an object tagged PersistentData.
/// </summary>
public class PersistentDataController : MonoBehaviour {
	
	// Set on the object, as the inspector would: "Game01" in the player.
	public string prefix;
	
	public string gameLevel = "none";
	public int totalScore = 0;
	
	// True until the intro has started once.
	public bool firstPlay = true;
	
	void Awake () {
		DontDestroyOnLoad(this.gameObject);
	}
	
	public string PrefixName(string name)
	{
		return prefix + name;
	}
	
}
