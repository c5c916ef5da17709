/*
 * Lays out a row of elephant cages centred on this object and runs the round's cage and monkey
 * animations. Update watches numberOfActiveCages and calls ResetJail whenever it changes, which
 * shows and places the first N cages and hides the rest. getTheNumber adds up the active cages'
 * values. The coroutines close or open cages and play sounds, and they keep is_animating set while
 * they run so that callers can poll isAnimating. Cage clicks are switched on and off through each
 * cage's collider.
 */
using UnityEngine;
using System.Collections;

public class Game01JailAreaController : MonoBehaviour {
	
	public int numberOfActiveCages = 2;
	public float cageWidth = 0.3f;
	public GameObject[] cageObjects;
	
	/// <summary>
	/// Starts at -1 so it never matches on the first Update, which forces an initial ResetJail.
	/// </summary>
	private int currentNumberOfActiveCages = -1;
	
	// Mikey Monkey
	public tk2dAnimatedSprite mikeyMonkey;
	
	public Game01MonkeySoldierController mikeyMonkeySoldier;
	
	public AudioClip mikeyMonkeyAngrySound;
	public AudioClip mikeyMonkeyHappySound;
	public AudioClip cageFalldownSound;
	public AudioClip cageOpeningSound;
	

	// private boolean
    private bool is_animating;
	private bool cage_click_enabled = true;

    // Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Because this is polled, numberOfActiveCages can be changed from outside and the layout
		// follows on the next frame.
		if(currentNumberOfActiveCages!=numberOfActiveCages) {
			ResetJail();
			currentNumberOfActiveCages = numberOfActiveCages;
		}
	}
	
	/**
	 * This function is used to reset all the prison area
	 */
	public void ResetJail () {
		
		// This is the x offset of cage 0, which puts the active cages centred on this object with
		// cage 0 rightmost. With 3 cages of width 0.3 it is -0.15 + 0.45 = 0.3, so the offsets are
		// 0.3, 0 and -0.3.
		float delta = -(cageWidth/2) + (numberOfActiveCages * cageWidth) / 2;

		for(int i=0; i<cageObjects.Length; i++) {
			if(i < numberOfActiveCages) {
				
				cageObjects[i].SetActive(true);
				
				Component[] components = cageObjects[i].GetComponentsInChildren(typeof(Renderer));
				
				for(int k=0; k<components.Length; k++) {
					components[k].renderer.enabled = true;
				}
				
				// The position is reset to the jail's own before the offset is added, so repeated
				// resets do not add up.
				cageObjects[i].transform.position = this.transform.position;
				cageObjects[i].transform.position += Vector3.right * delta;
				delta -= cageWidth;
				
			}else{
				cageObjects[i].SetActive(false);
				
				Component[] components = cageObjects[i].GetComponentsInChildren(typeof(Renderer));
				
				for(int k=0; k<components.Length; k++) {
					components[k].renderer.enabled = false;
				}
			}
		}
	}

	public void SetToZero()
	{
		for(int i = 0; i < numberOfActiveCages; i++) {
			Game01ElephantCageController elephant = cageObjects[i].GetComponent(typeof(Game01ElephantCageController)) as Game01ElephantCageController;
			
			elephant.currentValue = false;
		}
	}
	
	public int getTheNumber()
	{
		int sum = 0;
		
		// Only the first numberOfActiveCages cages count. Cages reporting 1, 0 and 4 give 5.
		for(int i = 0; i < numberOfActiveCages; i++) {
			Game01ElephantCageController elephant = cageObjects[i].GetComponent(typeof(Game01ElephantCageController)) as Game01ElephantCageController;
			
			sum += elephant.getNumericValue();
		}
		
		return sum;
	}

    /// <summary>
    /// This must be started with StartCoroutine. The soldier pushes for 0.5s and then waits, every
    /// cage in the array is closed, and is_animating clears after a further 0.5s.
    /// </summary>
    public IEnumerator playNewQuestAnimation()
    {
        is_animating = true;
		
		mikeyMonkey.Play("Waiting");
		mikeyMonkeySoldier.ShowMonkey("push");
		
        yield return new WaitForSeconds(0.5f);
		
		mikeyMonkeySoldier.ShowMonkey("wait");

        for (int i = 0; i < cageObjects.Length; i++)
        {
            Game01ElephantCageController elephant = cageObjects[i].GetComponent(typeof(Game01ElephantCageController)) as Game01ElephantCageController;
            elephant.CloseCageAnimation();
        }
		
		AudioSource.PlayClipAtPoint(cageFalldownSound, this.transform.position, 3f);

        yield return new WaitForSeconds(0.5f);

        is_animating = false;
    }
	
	/// <summary>
	/// Works like playNewQuestAnimation without the push phase, so it takes about 0.5s.
	/// </summary>
	public IEnumerator playOldQuestAnimation()
    {
        is_animating = true;
		
		mikeyMonkey.Play("Waiting");
		mikeyMonkeySoldier.ShowMonkey("wait");

        for (int i = 0; i < cageObjects.Length; i++)
        {
            Game01ElephantCageController elephant = cageObjects[i].GetComponent(typeof(Game01ElephantCageController)) as Game01ElephantCageController;
            elephant.CloseCageAnimation();
        }
		
		AudioSource.PlayClipAtPoint(cageFalldownSound, this.transform.position, 3f);

        yield return new WaitForSeconds(0.5f);

        is_animating = false;
    }

    /// <summary>
    /// Each cage opens through its own coroutine on this component. The 1.2s hold on is_animating
    /// is fixed and does not depend on those coroutines.
    /// </summary>
    public IEnumerator startRightAnswerAnimations()
    {
        is_animating = true;
		
		mikeyMonkey.Play("Angry");
		
		AudioSource.PlayClipAtPoint(mikeyMonkeyAngrySound, this.transform.position, 0.5f);
		mikeyMonkeySoldier.ShowMonkey("bad");
		
		AudioSource.PlayClipAtPoint(cageOpeningSound, this.transform.position);

        for (int i = 0; i < cageObjects.Length; i++)
        {
            Game01ElephantCageController elephant = cageObjects[i].GetComponent(typeof(Game01ElephantCageController)) as Game01ElephantCageController;
            StartCoroutine(elephant.OpenCageAnimation(false, true));
        }

        yield return new WaitForSeconds(1.2f);

        is_animating = false;
    }

    /// <summary>
    /// Cage i is checked against bit i of rightAnswer, counted from the lowest bit. A match opens
    /// with (false, true) and a mismatch with (true, false). When allTheSame is set, every cage
    /// opens with (true, false). Cages whose controller is disabled are skipped.
    /// </summary>
    public IEnumerator startWrongAnswerAnimations(int rightAnswer, bool allTheSame)
    {
        is_animating = true;
		
		mikeyMonkey.Play("Smiling");
		
		AudioSource.PlayClipAtPoint(mikeyMonkeyHappySound, this.transform.position, 0.5f);
		mikeyMonkeySoldier.ShowMonkey("wait");
		
		// The most significant bit comes first, so 5 gives "101".
		string result = System.Convert.ToString(rightAnswer, 2);
		
		Debug.Log(result.Length);
		Debug.Log(result);
		Debug.Log(cageObjects.Length);
		
		// Pads with leading zeros to one character per cage, so with 4 cages "101" becomes "0101".
		// If the string is already longer, the count is negative and nothing is added.
		int numPaddingZeros = cageObjects.Length - result.Length;
		
		for(int k=0; k<numPaddingZeros; k++) {
			result = "0" + result;
		}
		
		AudioSource.PlayClipAtPoint(cageOpeningSound, this.transform.position);

        for (int i = 0; i < cageObjects.Length; i++)
        {

            Game01ElephantCageController elephant = cageObjects[i].GetComponent(typeof(Game01ElephantCageController)) as Game01ElephantCageController;
			
			if(!elephant.enabled) continue;

            if (allTheSame)
            {
                StartCoroutine(elephant.OpenCageAnimation(true, false));
                continue;
            }

            // With "0101", cage 0 reads the last character and expects 1, cage 1 expects 0, cage 2
            // expects 1 and cage 3 expects 0.
            if (result[result.Length - i - 1] == '1' && elephant.currentValue)
            {
                StartCoroutine(elephant.OpenCageAnimation(false, true));
            }
            else if (result[result.Length - i - 1] == '0' && !elephant.currentValue)
            {
                StartCoroutine(elephant.OpenCageAnimation(false, true));
            }
            else
            {
                StartCoroutine(elephant.OpenCageAnimation(true, false));
            }
            
        }

        yield return new WaitForSeconds(3f);

        is_animating = false;
    }

    public bool isAnimating()
    {
        return is_animating;
    }

    public void ShowDecimalHint()
    {
        for (int i = 0; i < cageObjects.Length; i++)
        {

            Game01ElephantCageController elephant = cageObjects[i].GetComponent(typeof(Game01ElephantCageController)) as Game01ElephantCageController;

            elephant.ShowNumericHint();

        }
    }

    public void HideDecimalHint()
    {
        for (int i = 0; i < cageObjects.Length; i++)
        {

            Game01ElephantCageController elephant = cageObjects[i].GetComponent(typeof(Game01ElephantCageController)) as Game01ElephantCageController;

            elephant.HideNumericHint();

        }
    }
	
	public void EnableCageClick()
	{
		for(int k=0; k <cageObjects.Length; k++) {
			Game01ElephantCageController eleph = cageObjects[k].GetComponent(typeof(Game01ElephantCageController)) as Game01ElephantCageController;
			
			// A cage with its collider off receives no mouse events.
			eleph.collider.enabled = true;
		}
		
		cage_click_enabled = true;
	}
	
	public void DisabelCageClick()
	{
		for(int k=0; k <cageObjects.Length; k++) {
			Game01ElephantCageController eleph = cageObjects[k].GetComponent(typeof(Game01ElephantCageController)) as Game01ElephantCageController;
			
			eleph.collider.enabled = false;
		}
		
		cage_click_enabled = false;
	}
	
	public bool IsCageClickEnabled()
	{
		return cage_click_enabled;
	}
	
}
