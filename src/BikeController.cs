using UnityEngine;
using System.Collections;

/// <summary>
/// The rider's bike, driven by the HUD's throttle and brake buttons. While the throttle is held it
/// gains speed up to maxSpeed and moves forward; the brake slows it to a stop. A crashed bike, or
/// one while GamePlayUIManager.isGameStart is false, does not move. crashed is static, so the
/// Awakes of a level reloaded after a crash can tell; the new bike clears it in Start.
/// </summary>
public class BikeController : MonoBehaviour {

	public static BikeController instance;
	public static bool crashed;
	public GameObject characterRagdoll;		//The rider's ragdoll, shown after a crash
	public float inputXValue;				//The lean input
	public float acceleration = 10;
	public float brakeForce = 20;
	public float maxSpeed = 30;
	public float speed;

	bool accelerate;
	bool brake;
	bool leftORright;

	void Awake () {
		instance = this;
	}

	void Start () {
		crashed = false;
	}

	public void setAccelerate (bool status) {
		accelerate = status;
	}

	public void setBrake (bool status) {
		brake = status;
	}

	public void setleftORright (bool status) {
		leftORright = status;
	}

	void FixedUpdate () {
		if(crashed || !GamePlayUIManager.isGameStart)
		{
			return;
		}
		if(accelerate)
		{
			speed = System.Math.Min(speed + acceleration * Time.deltaTime, maxSpeed);
		}
		if(brake)
		{
			speed = System.Math.Max(speed - brakeForce * Time.deltaTime, 0);
		}
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}
}
