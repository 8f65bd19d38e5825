/*
 * Plays a short press pulse on a button: BtnScaling rewinds the TweenScale, enables it for
 * fTwsDuration (0.08 s, also set as its duration in Start), then disables and rewinds it.
 */
using UnityEngine;
using System.Collections;

public class FoodBtnCtr : MonoBehaviour {

	private TweenScale twsObj;
	
	private float fTwsDuration = 0.08f;

	// Use this for initialization
	void Start () {
		twsObj = gameObject.GetComponent<TweenScale>();
		twsObj.duration = fTwsDuration;
	}
	
	public void BtnScaling() {
		twsObj.ResetToBeginning();
		StartCoroutine(waitForBtnScaling());
	}
	IEnumerator waitForBtnScaling() {
		twsObj.enabled = true;
		yield return new WaitForSeconds(fTwsDuration);
		twsObj.enabled = false;
		twsObj.ResetToBeginning();
	}
}
