using UnityEngine;

/// <summary>
/// Puts its object back where and as it was when it woke, each time the player respawns from a
/// checkpoint.
/// </summary>
public class ResetMe : MonoBehaviour {

	Vector3 startPosition;
	Quaternion startRotation;
	bool startActive;

	void Awake () {
		startPosition = transform.position;
		startRotation = transform.rotation;
		startActive = gameObject.activeSelf;
		GamePlayUIManager.OnRespawnFromCp += ResetObject;
	}

	void ResetObject () {
		transform.position = startPosition;
		transform.rotation = startRotation;
		gameObject.SetActive(startActive);
	}

	void OnDestroy () {
		GamePlayUIManager.OnRespawnFromCp -= ResetObject;
	}
}
