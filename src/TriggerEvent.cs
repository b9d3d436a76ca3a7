/*
 * When an object tagged Player first enters the trigger, this runs the chosen reaction: it plays
 * the target's Animation, hides the target after a delay, or adds gravity Rigidbodies to the
 * listed objects, and it can also show a delayed particle effect and shake the camera. The flag
 * keeps it to one firing until GamePlayUIManager.OnRespawnFromCp calls ResetOnce, which clears the
 * flag, plays the animation backwards and hides the particle effect again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class TriggerEvent : MonoBehaviour {


	public enum SelectFeature{playAnimation, HideGameObject, onlyParticle, addPhysics};
	public SelectFeature  selectFeature;


	public Transform target; 
	public float hide_delay;
	Animation _animation;


	public GameObject particelEffect;
	public float particleDelay;

	public  bool cameraShake; 
	public float shakedelay;


	bool flag;

	public GameObject[] physicsObjects;
	public float physicsDelay;




	void Awake(){
		gameObject.AddComponent<ResetMe> ();

	}




	void Start () {
		if (selectFeature == SelectFeature.playAnimation) {
			// _animation is only fetched in playAnimation mode, and both the trigger and ResetOnce
			// only touch it in that mode.
			_animation = target.GetComponent<Animation>();
		}

		// The handler is removed again in OnDestroy, so a respawn does not call into a destroyed
		// object.
		GamePlayUIManager.OnRespawnFromCp+=ResetOnce;

	}
	


	void Update () {
	
	}



	void OnTriggerEnter(Collider Other) {
		if (Other.tag == "Player" && !flag) {
			flag = true;
			if (selectFeature == SelectFeature.playAnimation) {
				print ("PLAY");
				_animation.enabled = true;
				_animation.Play ("Take 001");
				_animation ["Take 001"].speed = 1;
			} else if (selectFeature == SelectFeature.HideGameObject) {
				StartCoroutine (ObjectHide ());
			}

			if(particelEffect){
				SoundManager.instance.TowerFallDownSound ();
				StartCoroutine (EnableParticle ());
			}

			if (cameraShake){
				
				StartCoroutine(ShakeCamera());
			}

			if (selectFeature == SelectFeature.addPhysics) {
				SoundManager.instance.Woodlog();
				StartCoroutine (EnablePhysics ());
			}

		}


	}

	IEnumerator ObjectHide(){
		yield return new WaitForSeconds (hide_delay);
		target.gameObject.SetActive (false);
	}

	IEnumerator EnablePhysics(){

		yield return new WaitForSeconds (physicsDelay);

		for (int i = 0; i < physicsObjects.Length; i++) {
			physicsObjects [i].AddComponent<Rigidbody> ();
			physicsObjects [i].GetComponent<Rigidbody> ().useGravity = true;
		}
	}

	IEnumerator EnableParticle(){
		yield return new WaitForSeconds (particleDelay);
		particelEffect.gameObject.SetActive (true);
	}


	void OnBecameInvisible(){
	}



	IEnumerator ShakeCamera(){
		yield return new WaitForSeconds (shakedelay);
		// Shakes the main camera in local space for half a second with an elastic ease-out.
		iTween.ShakePosition(Camera.main.gameObject,iTween.Hash("amount",new Vector3(1f,1.25f,1f),"time",0.5f,"isLocal",true,"easeType",iTween.EaseType.easeOutElastic));
	}
	


	void ResetOnce(){
		flag = false;
		if (selectFeature == SelectFeature.playAnimation) {

			_animation.Play ("Take 001");
			// A speed of -1 plays the clip backwards, returning the target toward its starting
			// pose.
			_animation ["Take 001"].speed = -1;
		}
		if (particelEffect) {
			particelEffect.gameObject.SetActive (false);
		}
	}


	void OnDestroy(){
		GamePlayUIManager.OnRespawnFromCp-=ResetOnce;

	}


} // class TriggerEvent closed
