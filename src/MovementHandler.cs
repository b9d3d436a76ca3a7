using UnityEngine;

public class MovementHandler : MonoBehaviour {



	public MoveToDestination[] moveImmediate;
	public MoveToDestination[] moveAfterDelay;

	// Use this for initialization
	void Start () {
		// Immediate movers stand still until the player enters this trigger.
		Move (false);
		
	}

	void Move(bool stats){
		for (int  i = 0; i < moveImmediate.Length; i++) {
			moveImmediate[i].move = stats;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider other){

		// Any Player-tagged collider starts every immediate mover; nothing here stops them.
		if (other.tag == "Player") {
			Move (true);
		}
	}
   
} // class MovementHandler closed
