using UnityEngine;

/// <summary>
/// A level's falling ball. The flag is set when the player respawns from a checkpoint.
/// </summary>
public class BallFallingRolling : MonoBehaviour {

	public static bool noseSpawnPoint;
}
