/*
 * On a button click, plays the shared button sound, then opens rateus_url through
 * Application.OpenURL.
 */
using UnityEngine;


public class RateUs_Invoke : AkButtonListener
{
	
	public string rateus_url = "https://itunes.apple.com/app/idYOUR_APP_ID?mt=8";
	
	public override void OnButtonClicked()
	{
		SoundManager.instance.playButtonSound();
		OpenRateUsURL ();
	}
	
	
	
	public void OpenRateUsURL(){
		Application.OpenURL (rateus_url);
		print ("OpenRateUsURL Invoked");
		
	}


}
