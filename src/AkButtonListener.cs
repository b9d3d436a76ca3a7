using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of a button that does one thing: OnButtonClicked runs when the Button on the same object
/// is clicked.
/// </summary>
public abstract class AkButtonListener : MonoBehaviour
{
	void Awake ()
	{
		GetComponent<Button>().onClick.AddListener(OnButtonClicked);
	}

	public abstract void OnButtonClicked();
}
