using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the game's sounds. It lives on the GameEssential object, so one instance serves every
/// scene: the effects share one source, the background and engine loops have one each.
/// </summary>
public class SoundManager : MonoBehaviour {

	public AudioClip buttonSound;
	public AudioClip starSound;
	public AudioClip towerFallDownSound;
	public AudioClip woodlogSound;
	public AudioClip backgroundSound;
	public AudioClip engineSound;
	public static SoundManager instance;

	AudioSource effectSource;
	AudioSource backgroundSource;
	AudioSource engineSource;

	void Awake () {
		instance = this;
		effectSource = gameObject.AddComponent<AudioSource>();
		backgroundSource = gameObject.AddComponent<AudioSource>();
		engineSource = gameObject.AddComponent<AudioSource>();
	}

	public void playButtonSound () {
		effectSource.PlayOneShot(buttonSound);
	}

	public void StarSound () {
		effectSource.PlayOneShot(starSound);
	}

	public void TowerFallDownSound () {
		effectSource.PlayOneShot(towerFallDownSound);
	}

	public void Woodlog () {
		effectSource.PlayOneShot(woodlogSound);
	}

	/// <summary>
	/// Keeps the background loop playing; a call while it plays does not restart it.
	/// </summary>
	public void BackgroundSound () {
		if(!backgroundSource.isPlaying)
		{
			backgroundSource.clip = backgroundSound;
			backgroundSource.loop = true;
			backgroundSource.Play();
		}
	}

	public void EngineSound () {
		engineSource.clip = engineSound;
		engineSource.loop = true;
		engineSource.Play();
	}

	public void PauseEngineSound () {
		engineSource.Pause();
	}
}
