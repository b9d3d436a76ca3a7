using UnityEngine;
using System.Collections;

/// <summary>
/// Brings the bike back after a crash, at rest and no longer crashed, at the position
/// GamePlayUIManager keeps for it.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager instance;

	void Awake () {
		instance = this;
	}

	public void GenrateNewBike () {
		BikeController bike = BikeController.instance;
		bike.transform.position = GamePlayUIManager.instance.newBikePos;
		bike.speed = 0;
		bike.setAccelerate(false);
		bike.setBrake(false);
		BikeController.crashed = false;
	}
}
