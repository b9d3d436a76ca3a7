/*
 * Shows a short trick label. instantiateFlipText spawns the prefab, writes the text into its first
 * child and starts an iTween chain. Each tween's oncomplete calls the next method on this
 * component, with the text object as its parameter.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Spawns a trick text that grows to 1.5 times its size, then shrinks to zero, hides and is destroyed.
/// </summary>
public class FlipText : MonoBehaviour {

	public static string flipString;
	public Transform flipTextPrefab;

	public static FlipText instance;
	Transform flipTextObj;

	void Start () {
		instance = this;
	}

	void Update () {
	}

	IEnumerator callZoomInAfterDelay() {
		yield return new WaitForSeconds(1);
	}

	public void instantiateFlipText(string textName) {
		flipTextObj = Instantiate(flipTextPrefab, Vector3.zero, Quaternion.identity) as Transform;
		RectTransform child = flipTextObj.GetChild(0).GetComponent<RectTransform>();
		// The prefab's scale is read before zoomIn zeroes it, so the peak is 1.5 times that, e.g.
		// 1 becomes 1.5.
		Vector3 childScale = child.localScale;

		child.gameObject.SetActive(true);
		child.GetComponent<Text>().text = textName;
		zoomIn(child,childScale);
	}
	void zoomIn(RectTransform target,Vector3 actualScale) {
		target.localScale = Vector3.zero;

		Vector3 scale1 = new Vector3(actualScale.x * 1.5f,actualScale.y * 1.5f, actualScale.z * 1.5f);

		float dur = .5f;
		iTween.ScaleTo(target.gameObject,iTween.Hash("scale",scale1, "time",dur,"easeType",iTween.EaseType.easeInSine,"isLocal",true,
		                                              "oncomplete","zoomOut","oncompleteparams",target.gameObject,"oncompletetarget",gameObject));
	}
	void zoomOut(GameObject target) {
		
		float dur = .5f;
		Vector3 scale = Vector3.zero;
		// Shrinks over 0.5 seconds, so a label lasts about one second in all.
		iTween.ScaleTo(target,iTween.Hash("scale",scale, "time",dur,"easeType",iTween.EaseType.easeOutSine,"isLocal",true,
		                                              "oncomplete","disabledText","oncompleteparams",target,"oncompletetarget",gameObject));
	}
	void disabledText(GameObject target) {
		target.SetActive(false);
		// The spawned copy is the text's parent; destroying it keeps copies from piling up.
		Destroy(target.transform.parent.gameObject);
	}
}
