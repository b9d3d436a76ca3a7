/*
 * Runs the loading overlay when arriving from the area scene, using three coroutines at once: one
 * widens the bar, one counts to 100 percent, and one cycles the dots. The percent counter ends the
 * overlay: it clears the arrival flag, asks GamePlayUIManager to start play after half a second,
 * then hides the grandparent. Otherwise the overlay is hidden at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingBar : MonoBehaviour {

	private RectTransform rectTransform;
	public Text loadingText;
	public Text durationText;
	private string[] dotArray = {string.Empty , "." , ".." , "..."};
	// Use this for initialization
	void Awake () {

		rectTransform = GetComponent<RectTransform>();
		if(ScrollLevel.isComingFromAreaScene)
		{
			StartCoroutine(loadingBar());
			StartCoroutine(loadingTime());
			StartCoroutine(loadingTxt());
		}
		else
		{
			transform.parent.parent.gameObject.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator loadingBar()
	{
	
		yield return new WaitForSeconds(0.5f);
		float dist = rectTransform.parent.GetComponent<RectTransform>().sizeDelta.x;
		float spdPerFrame = 10.0f;
		float duration = 0.15f;
		while(rectTransform.sizeDelta.x<dist)
		{
			rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x+spdPerFrame , rectTransform.sizeDelta.y);
			// Each step waits duration divided by the step count. For example, a 300-wide parent
			// takes 30 steps of 0.005 seconds each.
			yield return new WaitForSeconds(duration/(dist/spdPerFrame));
		}
	}

	IEnumerator loadingTime()
	{
		yield return new WaitForSeconds(0.5f);
		int count = 0;
		float duration = 0.15f;
		int MAX_VALUE = 100;
		while(count<MAX_VALUE)
		{
			count++;
			yield return new WaitForSeconds(duration/MAX_VALUE);
			durationText.text = string.Empty+count+"%"; 
		}
		
		float dur = 0.5f;
		ScrollLevel.isComingFromAreaScene = false;
		GamePlayUIManager.instance.startGameAfterDelay(dur);
		yield return new WaitForSeconds(dur);
		transform.parent.parent.gameObject.SetActive(false);
	}

	IEnumerator loadingTxt()
	{
		int i=0;

		while(true)
		{
			if(i>=0)
			{
				loadingText.text = "Loading"+dotArray[i];
			}
			yield return new WaitForSeconds(0.2f);
			i++;
			// dotArray has four entries, so the index wraps at 4.
			if(i>=4)
			{
				i=0;
			}
		}
	}
}
