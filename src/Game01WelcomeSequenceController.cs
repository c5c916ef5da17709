/*
 * Fades three logos in and out, one after another, then activates the welcome screen and turns
 * itself off. The intro plays only when the SkipIntro preference is 0 and the persistent data
 * marks a first play. That flag is then cleared, so later visits go straight to the welcome
 * screen.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class Game01WelcomeSequenceController : MonoBehaviour {

	public Game01WelcomeScreenController welcomeScreenController;
	
	private PersistentDataController persistentData;
	
	// Welcome Screen
	public tk2dSprite ellelioLogo;
    public tk2dSprite gardarelLogo;
    public tk2dSprite jimmyjumboLogo;
    
    void Awake()
    {
    	GameObject persistentDataObject = GameObject.FindWithTag("PersistentData");
		
		persistentData = persistentDataObject.GetComponent(typeof(PersistentDataController)) as PersistentDataController;
    	
    	HOTween.Init(false, false, false);
    }

	// Use this for initialization
	void Start () {
		
		Color transparent = new Color(1f, 1f, 1f, 0f);
		Color opaque =  new Color(1f, 1f, 1f, 1f);
		
		ellelioLogo.color = transparent;
		gardarelLogo.color = transparent;
		jimmyjumboLogo.color = transparent;
        
        // GetInt returns 0 for a key that is not stored, so the intro plays unless a nonzero value
        // was saved.
        if((PlayerPrefs.GetInt( persistentData.PrefixName("SkipIntro") ) == 0) && (persistentData.firstPlay)) {
        
	        Sequence mySequence = new Sequence();
	        mySequence.Append( HOTween.To (ellelioLogo, 2f, "color", opaque) );
	        mySequence.Append( HOTween.To (ellelioLogo, 2f, "color", transparent) );
	
	        mySequence.Append( HOTween.To (gardarelLogo, 2f, "color", opaque) );
	        mySequence.Append( HOTween.To (gardarelLogo, 2f, "color", transparent) );
	
	        mySequence.Append( HOTween.To (jimmyjumboLogo, 4f, "color", opaque) );
	        // The last fade calls EnableWelcomeScreen when it completes, so the welcome screen
	        // appears after about 13 seconds of tweens.
	        mySequence.Append( HOTween.To (jimmyjumboLogo, 1f, new TweenParms().Prop("color", transparent).OnStepComplete( EnableWelcomeScreen )));
			mySequence.Play();
			
			persistentData.firstPlay = false;
			
		} else {
			EnableWelcomeScreen();
		}
        
	}
	
	private void EnableWelcomeScreen()
	{
		welcomeScreenController.gameObject.SetActive(true);
		this.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	
}
