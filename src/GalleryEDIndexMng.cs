/*
 * Sets three ending buttons to unlocked or locked from the PPMng flags iCompEnd01 to iCompEnd03. A
 * flag equal to 1 gives the numbered sprite with the collider on. Any other value gives the lock
 * sprite with the collider off.
 */
using UnityEngine;

public class GalleryEDIndexMng : MonoBehaviour {

	public GameObject goBtn01;
	private UISprite uisBtn01;
	private BoxCollider bcBtn01;
	public GameObject goBtn02;
	private UISprite uisBtn02;
	private BoxCollider bcBtn02;
	public GameObject goBtn03;
	public GameObject goBtn03Text;
	private UISprite uisBtn03;
	private BoxCollider bcBtn03;

	private PPMng gcPP;

	// Use this for initialization
	void Start () {
		// The components must be cached before btnChange reads them; btnChange runs only here, so
		// later flag changes are not picked up.
		gcPP = GameObject.FindWithTag("Manager").GetComponent<PPMng>();
		uisBtn01 = goBtn01.GetComponent<UISprite>();
		uisBtn02 = goBtn02.GetComponent<UISprite>();
		uisBtn03 = goBtn03.GetComponent<UISprite>();
		bcBtn01 = goBtn01.GetComponent<BoxCollider>();
		bcBtn02 = goBtn02.GetComponent<BoxCollider>();
		bcBtn03 = goBtn03.GetComponent<BoxCollider>();
		btnChange();
	}
	
	private void btnChange() {
		if(gcPP.iCompEnd01 == 1) {
			bcBtn01.enabled = true;
			uisBtn01.spriteName ="record_ending_button1";
		}else {
			bcBtn01.enabled = false;
			uisBtn01.spriteName ="record_ending_button_Lock";
		}
		
		if(gcPP.iCompEnd02 == 1) {
			bcBtn02.enabled = true;
			uisBtn02.spriteName ="record_ending_button2";
		}else {
			bcBtn02.enabled = false;
			uisBtn02.spriteName ="record_ending_button_Lock";
		}
		
		// The third button also toggles a separate text object, hiding it when unlocked and
		// showing it when locked.
		if(gcPP.iCompEnd03 == 1) {
			bcBtn03.enabled = true;
			uisBtn03.spriteName ="record_ending_button3";
			goBtn03Text.SetActive(false);
		}else {
			bcBtn03.enabled = false;
			uisBtn03.spriteName ="record_ending_button_Lock";
			goBtn03Text.SetActive(true);
		}
	}
}
