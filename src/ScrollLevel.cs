using UnityEngine;

/// <summary>
/// The area screen's level list. The scripts here use only its statics: the level to play (1 is
/// the first) and the flags the level and the win panel read.
/// </summary>
public class ScrollLevel : MonoBehaviour {

	public static int selectedLevel = 1;
	public static bool isComingFromAreaScene;
	public static bool isStars;
}
