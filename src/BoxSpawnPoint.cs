using UnityEngine;

/// <summary>
/// A level's box spawner. The flag is set when the player respawns from a checkpoint.
/// </summary>
public class BoxSpawnPoint : MonoBehaviour {

	public static bool boxSpawn;
}
