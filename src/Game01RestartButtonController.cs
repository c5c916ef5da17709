using UnityEngine;

public class Game01RestartButtonController : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseUp()
	{
		// Reloads the scene by name, so it must be in the build settings as "Game01".
		Application.LoadLevel("Game01");
	}
	
}
