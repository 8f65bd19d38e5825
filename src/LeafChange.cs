/*
 * Animates a willow sprite through frames 1, 2, 3, 2, 1 at 0.2 s each, then waits a random 2 to 4
 * s. change then starts a fresh coroutine, and the cycle repeats.
 */
using UnityEngine;
using System.Collections;

public class LeafChange : MonoBehaviour {

	private UISprite uisObj;

	void Awake() {
		uisObj = gameObject.GetComponent<UISprite>();
	}

	// Use this for initialization
	void Start () {
		change();
	}

	void change() {
		StartCoroutine("waitFotChange");
	}
	
	IEnumerator waitFotChange() {
		uisObj.spriteName = "bg05_11_yanagi1";
		yield return new WaitForSeconds(0.2f);
		uisObj.spriteName = "bg05_11_yanagi2";
		yield return new WaitForSeconds(0.2f);
		uisObj.spriteName = "bg05_11_yanagi3";
		yield return new WaitForSeconds(0.2f);
		uisObj.spriteName = "bg05_11_yanagi2";
		yield return new WaitForSeconds(0.2f);
		uisObj.spriteName = "bg05_11_yanagi1";
		float fInterval = Random.Range(2f, 4f);
		yield return new WaitForSeconds(fInterval);
		change();
	}
}
