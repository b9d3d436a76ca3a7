/*
 * Plays the main menu entrance. Awake loads the GameEssential scene additively when LocalAdManager
 * has no instance, records each element's local position and moves the three character images
 * off-screen to the left. Start then runs moveButtons, which tweens everything back in a staggered
 * order. ButtonHandler.isPressedable stays false until the sequence ends, so the help button works
 * only after the intro.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Effects : MonoBehaviour {

	public RawImage Cha1;
	public  RawImage Cha2;
	public  RawImage Cha3;
	public Image playButton;
	public  GameObject camera;
	public Image play;
	public Image help;
	public Image upgrade;
	RectTransform helpRectTransform;
	Vector3 helpActualPos;
	RectTransform playRectTransform;
	Vector3 playActualPos;
	RectTransform upgradeRectTransform;
	Vector3 upgradeActualPos;
	RectTransform player1RectTransform;
	Vector3 player1ActualPos;
	RectTransform player2RectTransform;
	Vector3 player2ActualPos;
	RectTransform player3RectTransform;
	Vector3 player3ActualPos;
	public Transform loadingImage;

	void Awake()
	{
		if(LocalAdManager.instance == null) {
		
			// Additive loading keeps this menu scene and adds the scene's objects to it.
			Application.LoadLevelAdditive ("GameEssential");

		}


		playButton.enabled = true;
		ButtonHandler.isPressedable = false;
		player1RectTransform =  Cha1.GetComponent<RectTransform>();
		// Positions are recorded before anything is moved, so each tween returns its element to
		// its layout place.
		player1ActualPos =  player1RectTransform.localPosition;

		player2RectTransform =  Cha2.GetComponent<RectTransform> ();
		player2ActualPos =  player2RectTransform.localPosition;

		player3RectTransform =  Cha3.GetComponent<RectTransform> ();
		player3ActualPos =  player3RectTransform.localPosition;

		playRectTransform =  play.GetComponent<RectTransform>() ;
		playActualPos =  playRectTransform.localPosition;

		upgradeRectTransform = upgrade.GetComponent<RectTransform>();
		upgradeActualPos =  upgradeRectTransform.localPosition;

		helpRectTransform = help.GetComponent<RectTransform>() ;
		helpActualPos =  helpRectTransform.localPosition;

		// Twice the screen width plus the image width to the left, e.g. a width of 1280 and an
		// image of 200 give x = -2760.
		player1RectTransform.localPosition = new Vector3((Screen.width * - 2f) - player1RectTransform.sizeDelta.x,player1RectTransform.localPosition.y,player1RectTransform.localPosition.z);

		player2RectTransform.localPosition = new Vector3((Screen.width * - 2f) - player2RectTransform.sizeDelta.x,player2RectTransform.localPosition.y,player2RectTransform.localPosition.z);
		player3RectTransform.localPosition = new Vector3((Screen.width * - 2f) - player3RectTransform.sizeDelta.x,player3RectTransform.localPosition.y,player3RectTransform.localPosition.z);

		print (Application.platform);
	}


	// Use this for initialization
	void Start () {
		StartCoroutine(moveButtons());
		
	
		loadingImage.gameObject.SetActive(false);
	}

	IEnumerator moveButtons() {
		float dur = .3f;

		// The waits add up to about 1.54 seconds before the help button is enabled; each move
		// lasts 0.3 seconds, and the play button scale 0.1.
		yield return new WaitForSeconds(.25f);

		iTween.MoveTo(player1RectTransform.gameObject,iTween.Hash("position",player1ActualPos,"time",dur,"easeType",iTween.EaseType.easeOutSine,"isLocal",true));

		yield return new WaitForSeconds(.15f);

		iTween.MoveTo(player2RectTransform.gameObject,iTween.Hash("position",player2ActualPos,"time",dur,"easeType",iTween.EaseType.easeOutSine,"isLocal",true));
		yield return new WaitForSeconds(.12f);
		iTween.MoveTo(player3RectTransform.gameObject,iTween.Hash("position",player3ActualPos,"time",dur,"easeType",iTween.EaseType.easeOutSine,"isLocal",true));
		yield return new WaitForSeconds(.05f);
		iTween.ScaleTo(playButton.gameObject,iTween.Hash("scale",Vector3.one,"time",.1f,"easetype",iTween.EaseType.easeInBack));
		yield return new WaitForSeconds(.25f);
		iTween.MoveTo(playRectTransform.gameObject,iTween.Hash("position",playActualPos,"time",dur,"easeType",iTween.EaseType.easeOutSine,"isLocal",true));
		// Help and upgrade each start 0.21 seconds after the previous button, so their moves
		// overlap.
		yield return new WaitForSeconds(dur * .7f);
		iTween.MoveTo(helpRectTransform.gameObject,iTween.Hash("position",helpActualPos,"time",dur,"easeType",iTween.EaseType.easeOutSine,"isLocal",true));

		yield return new WaitForSeconds(dur * .7f);
		iTween.MoveTo(upgradeRectTransform.gameObject,iTween.Hash("position",upgradeActualPos,"time",dur,"easeType",iTween.EaseType.easeOutSine,"isLocal",true));

		yield return new WaitForSeconds(dur);
		// Set only after the last wait, once the upgrade move has had its full 0.3 seconds.
		ButtonHandler.isPressedable = true;
	}

	// Update is called once per frame
	void Update () {
		
	}

	void OnDisable(){
			}
}
