/*
 * Pulses this object's alpha: each cycle restarts the TweenAlpha forward with a random 0.1 to 2 s
 * duration, then waits twice that duration before the next cycle.
 */
using UnityEngine;
using System.Collections;

public class LightChange : MonoBehaviour {

	private TweenAlpha twaObj;

	void Awake() {
		twaObj = gameObject.GetComponent<TweenAlpha>();
	}
	
	void Start () {
		change();
	}
	
	void change() {
		StartCoroutine("waitFotChange");
	}
	
	IEnumerator waitFotChange() {
		twaObj.ResetToBeginning();
		twaObj.PlayForward();
		twaObj.duration = Random.Range(0.1f, 2f);
		float fInterval = twaObj.duration * 2;
		yield return new WaitForSeconds(fInterval);
		change();
	}
}
