/*
 * Runs the menu scene. On start it clears the shared level and score, then each frame it polls the
 * welcome screen for a chosen level. Once a level is chosen it stores it, hides the welcome screen
 * and loads the prefixed game scene. While loading, it shows a progress text instead.
 */
using UnityEngine;

public class Game01MenuGameController : MonoBehaviour {
	
	// Welcome Screen
	public Game01WelcomeScreenController welcomeScreenController;

	
	// Loading game
	public tk2dTextMesh loadingText;
	
	private PersistentDataController persistentData;
	private string gameLevel = "none";
	
	// Use this for initialization
	void Awake () {
		// Needs an object tagged PersistentData to exist when Awake runs.
		GameObject persistentDataObject = GameObject.FindWithTag("PersistentData");
		
		persistentData = persistentDataObject.GetComponent(typeof(PersistentDataController)) as PersistentDataController;
	}
	
	void Start () {
	
		loadingText.gameObject.SetActive(false);
		
		persistentData.gameLevel = "none";
		persistentData.totalScore = 0;
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!Application.isLoadingLevel) {
			gameLevel = welcomeScreenController.getGameLevel();
			if(gameLevel != "none") {
				persistentData.gameLevel = gameLevel;
				welcomeScreenController.gameObject.SetActive(false);
				Application.LoadLevel(persistentData.PrefixName("game"));
			}
		} else {
			loadingText.gameObject.SetActive(true);
			
			float current_progress = Application.GetStreamProgressForLevel(Application.loadedLevel + 1)* 100f;
			loadingText.text = "Caricamento in corso: " + current_progress.ToString() + "%";
			loadingText.Commit();
		}
	}
}
