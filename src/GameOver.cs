using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Drives the win and lose panel: types the heading, blinks the description, counts up the score
/// and pops in up to three filled stars.
/// </summary>
public class GameOver : MonoBehaviour {

	public RawImage[] emptyStarsArray;		//An array which stores the empty star images as raw image
	public RawImage[] filledStarsArray;		//An array which stores the filled star images as raw image
	public Image[] buttonsArray;			//An array which stores the buttons in game win and game lose menu
	public Text headingLabel;				//The text which shows heading in the game win and game lose menu
	public Text levelScore;					//The text which shows the score in the game win and game lose menu
	public Text descriptionLabel;			//The text which shows description in the game win and game lose menu

	public AudioClip tickSound;				//The tick sound when the text is to be shown animatedly
	public AudioClip hitSound;				//The star animation sound

	public Transform bestTimeBadge;			//The indicator for best level combined time

	private string headingStr;				//The heading string which is passed at runtime to label
	private string descriptionStr;			//The description string which is passed at runtime to label
	private bool notExecuted;				//Boolean which sets executions of events accordingly
	private Vector3 actualScale;			//The actual scale of the game win and game lose menu

	// Runs when the panel first shows, before setString types the heading; a Start would run a
	// frame later and clear it.
	void Awake () {

		resetAll();
		notExecuted = true;
		actualScale = transform.localScale;
		ScrollLevel.isStars = true;
		if(ScrollLevel.isStars)
		{
			// Filled stars start hidden so setStarsWithEffect can reveal them one at a time.
			for(int i=0;i<filledStarsArray.Length;i++)
			{
				filledStarsArray[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Method called every frame after Start()
	/// NOT USED
	/// </summary>
	void Update () {
		
	}

	/// <summary>
	/// Method to set the game win and game lose heading and description to label
	/// </summary>
	/// <param name="heading">The heading string which has to be set</param>
	/// <param name="description">The description string which has to be set</param>
	public void setString(string heading , string description )
	{
		resetAll();
		headingStr = heading;
		descriptionStr = description;
		StartCoroutine(typeTheText());
	}

	/// <summary>
	/// Method to set the number of filled stars
	/// </summary>
	/// <param name="stars">The number of stars through which the star has to be filled</param>
	public void setStars(int stars)
	{
		StartCoroutine(setStarsWithEffect(stars));
	}

	/// <summary>
	/// Method to have the effect of the filled stars setting in game win menu
	/// </summary>
	/// <param name="stars">The number of stars</param>
	/// <returns>IEnumerator, which is used to build the coroutine</returns>
	IEnumerator setStarsWithEffect(int stars)
	{
		ScrollLevel.isStars = true;
		if(ScrollLevel.isStars)
		{
			// Clamps to 0..3, so 5 gives 3 and -2 gives 0. filledStarsArray needs at least three
			// entries.
			stars = stars>0?(stars<3?stars:3):0;
			for(int i=0;i<stars;i++)
			{
				//Sound for the star
				SoundManager.instance.StarSound();			
				float dur = 0.25f;
				yield return new WaitForSeconds(0.00001f);
				//Setting the star active
				filledStarsArray[i].gameObject.SetActive(true);
				Vector3 zoomScale = new Vector3(1.8f, 1.8f, 1.8f);
				//Animation of the star
				iTween.ScaleTo(filledStarsArray[i].gameObject, iTween.Hash("scale", zoomScale, "time", dur, "easeType", iTween.EaseType.easeInSine, "isLocal", true));
				// Each star scales up to 1.8 over 0.25 s, then back to 1. The extra millisecond
				// lets one tween finish before the next starts, so each star takes about 0.5 s.
				yield return new WaitForSeconds(dur+0.001f);
				//Animation of the star
				iTween.ScaleTo(filledStarsArray[i].gameObject, iTween.Hash("scale", Vector3.one, "time", dur, "easeType", iTween.EaseType.easeOutSine, "isLocal", true));
				yield return new WaitForSeconds(dur+0.001f);
			}
		}
	}

	/// <summary>
	/// Coroutine to fadeIn the image 
	/// </summary>
	/// <param name="img">The image which has to fadeIn</param>
	/// <returns>IEnumerator, which is used to build the coroutine</returns>
	IEnumerator FadeIn(Image img)
	{
		float duration = 2.0f;
		float speed = 0.0f;
		// Alpha is set from the counter, not from the current alpha. It starts at 1/6 whatever the
		// image had, and reaches full after about six 0.1 s steps.
		while(img.color.a<1.0f)
		{
			speed+=1.0f/6.0f;
			Color newColor = new Color(img.color.r , img.color.g , img.color.b , speed);
			img.color = newColor;
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Method to set the final score animatedly
	/// </summary>
	public void setScore()
	{
		StartCoroutine(typeScore());
	}

	/// <summary>
	/// Coroutine to set the final score animatedly
	/// </summary>
	/// <returns>IEnumerator, which is used to build the coroutine</returns>
	IEnumerator typeScore()
	{
		int score = GamePlayUIManager.score;
		// Counts up in steps of 50. Each tiny wait still lasts at least a frame, so a score of
		// 1000 takes about 21 frames.
		for(int i=0;i<=score;i+=50)
		{
			levelScore.text = string.Empty+i;
			yield return new WaitForSeconds(0.000001f);
		}
		// The steps of 50 can stop short, so 1230 shows 1200. The exact score is written last.
		levelScore.text = string.Empty+score;
	}

	/// <summary>
	/// Methdo to reset the game win and the game lose menu values
	/// </summary>
	void resetAll()
	{
		headingStr = string.Empty;
		descriptionStr = string.Empty;
		headingLabel.text = string.Empty;
		descriptionLabel.text = string.Empty;
	}

	/// <summary>
	/// Coroutine to animatedly type the text
	/// </summary>
	/// <returns>IEnumerator, which is used to build the coroutine</returns>
	IEnumerator typeTheText()
	{
		// One more character appears every 0.15 s, so "You Win !" takes about 1.35 s.
		for(int i=0;i<headingStr.Length;i++)
		{
			headingLabel.text = headingStr.Substring(0 , i+1);
			yield return new WaitForSeconds(0.15F);
		}
		blinkDescriptionLabel();
	}

	void blinkDescriptionLabel()
	{
		descriptionLabel.text = descriptionStr;
		if(descriptionLabel.gameObject.activeSelf)
		{
			descriptionLabel.gameObject.SetActive(false);
		}
		else if(!descriptionLabel.gameObject.activeSelf)
		{
			descriptionLabel.gameObject.SetActive(true);
		}
		// Scaling to the current scale changes nothing and only serves as a 0.55 s timer.
		// oncomplete calls this method again, so the description toggles on and off for as long as
		// the panel runs.
		iTween.ScaleTo(gameObject, iTween.Hash("scale", actualScale, "time", .55, "oncomplete", "blinkDescriptionLabel", "oncompletetarget", gameObject));
	}
}
