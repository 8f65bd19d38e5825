/*
 * Loops a sprite's fade: when endTwa runs with the sprite fully transparent it fades forward
 * again, otherwise it holds three seconds and then plays the fade in reverse.
 */
using UnityEngine;
using System.Collections;

public class FireChange : MonoBehaviour {

	private UISprite  uisSelf;
	private TweenAlpha  twaSelf;

	void Awake() {
		uisSelf = gameObject.GetComponent<UISprite>();
		twaSelf = gameObject.GetComponent<TweenAlpha>();
	}

	public void endTwa() {
		if (uisSelf.color.a == 0f) {
			twaSelf.PlayForward();
		} else {
			StartCoroutine("waitFotFire");
		}
	}

	private IEnumerator waitFotFire() {
		yield return new WaitForSeconds (3f);
		twaSelf.PlayReverse ();
	}
}
