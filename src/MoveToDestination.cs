using UnityEngine;

//***	IMP	***//
//	Attach this Script on Gameobject	//
//	Object which you want to move	//
//	Set Which Direction You want to move	//
//	Click on Move= true	//
//	Set Speed			//

public class MoveToDestination : MonoBehaviour {
	// true - move Object , false - Stop
	public bool	move;
	// Speed of the Moving  gameobject
	public float 	speed=10;
	//  Object you want to stop at fixed location
	public Transform destination;

	// Which Direction You want to move
	public enum Direction {
		/// <summary>
		/// Start maps each value to a world axis; it sets moveDir once, so changing direction at
		/// runtime has no effect.
		/// </summary>
		forward, back, right,left
	}
	// Set Which Direction You want to move
	public Direction direction;

	// Varible to Stored Which Direction You want to move
	Vector3 moveDir;


	// Use this for initialization
	void Start () {
		//	Set Which Direction You want to move
		switch (direction) {
		// The object stops only at a stop-tagged trigger that is the destination itself.
		case Direction.back:
			moveDir = Vector3.back;
			break;

		case Direction.forward:
			moveDir = Vector3.forward;
			break;

		case Direction.right:
			moveDir = Vector3.right;
			break;
			
		case Direction.left:
			moveDir = Vector3.left;
			break;
		}
	}
	

	/// <summary>
	/// Moves only while move is true. Translate works in local space, so the path follows the
	/// object's rotation.
	/// </summary>
	void FixedUpdate () {
		//		if move is true 
		if(move) {
			// move this object to set direction 
			transform.Translate (moveDir * Time.deltaTime * speed);
		}

	}


	//	Function for Collisision
	void OnTriggerEnter(Collider other){
		//	if collision is with object with Tag = stop 
		if (other.tag == "stop") {
			// Stop the Object
			if(destination && other.gameObject.Equals(destination.gameObject))		
				move = false;
		}
	}
   
} // class MoveToDestination closed
