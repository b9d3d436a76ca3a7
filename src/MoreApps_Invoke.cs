using UnityEngine;
/// <summary>
/// Opens the store page listing more apps
/// </summary>
public class MoreApps_Invoke : AkButtonListener
{
	/// <summary>
	/// Store page the More Apps button opens.
	/// </summary>
	public string moreApps_url = "https://itunes.apple.com/us/developer/idYOUR_DEVELOPER_ID";

	/// <summary>
	/// Plays the click sound first, then opens the store page.
	/// </summary>
	public override void OnButtonClicked()
	{
		SoundManager.instance.playButtonSound();
		OpenMoreAppsURL ();
	}


	
	public void OpenMoreAppsURL(){	
		Application.OpenURL (moreApps_url);
		print ("moreApps_url Invoked");
		
	}


}
