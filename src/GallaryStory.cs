/*
 * Runs a three-page story gallery of 33 buttons, three slots for each of levels 1 to 11. Start
 * caches every button by child name, then sets each button's sprite and collider from the unlock
 * state in PPMng. The current page lives on GameMng as iGallreyPageNo, so it outlasts this panel
 * and is shared with other readers of that manager. pageTap changes the page number, and
 * pageChange redraws the pages and arrows from it.
 */
using UnityEngine;

public class GallaryStory : MonoBehaviour {
	private PPMng gcPP;
	private GameMng gcGm;
	/// <summary>
	/// Page 1 holds levels 1 to 4, page 2 holds levels 5 to 8, and page 3 holds levels 9 to 11,
	/// matching the lookups in Start.
	/// </summary>
	public GameObject goPage01;
	public GameObject goPage02;
	public GameObject goPage03;

	public GameObject goLeftBtn;
	/// <summary>
	/// Each arrow's sprite is greyed and its collider disabled on the page where it cannot move
	/// further.
	/// </summary>
	public UISprite uisLeftBtn;
	public BoxCollider bcLeftBtn;

	public GameObject goRightBtn;
	public UISprite uisRightBtn;
	public BoxCollider bcRightBtn;

	public UILabel uilPageLabel;

	/// <summary>
	/// Cached in Start from children named "BtnL-N" (level L, slot N); a missing child makes Start
	/// throw.
	/// </summary>
	private GameObject goBtn1_1;
	private GameObject goBtn1_2;
	private GameObject goBtn1_3;

	private GameObject goBtn2_1;
	private GameObject goBtn2_2;
	private GameObject goBtn2_3;

	private GameObject goBtn3_1;
	private GameObject goBtn3_2;
	private GameObject goBtn3_3;

	private GameObject goBtn4_1;
	private GameObject goBtn4_2;
	private GameObject goBtn4_3;

	private GameObject goBtn5_1;
	private GameObject goBtn5_2;
	private GameObject goBtn5_3;
	
	private GameObject goBtn6_1;
	private GameObject goBtn6_2;
	private GameObject goBtn6_3;
	
	private GameObject goBtn7_1;
	private GameObject goBtn7_2;
	private GameObject goBtn7_3;

	private GameObject goBtn8_1;
	private GameObject goBtn8_2;
	private GameObject goBtn8_3;

	private GameObject goBtn9_1;
	private GameObject goBtn9_2;
	private GameObject goBtn9_3;

	private GameObject goBtn10_1;
	private GameObject goBtn10_2;
	private GameObject goBtn10_3;

	private GameObject goBtn11_1;
	private GameObject goBtn11_2;
	private GameObject goBtn11_3;

	// Use this for initialization
	void Start () {
		gcGm = GameObject.FindWithTag("Manager").GetComponent<GameMng>();
		gcPP = GameObject.FindWithTag("Manager").GetComponent<PPMng>();

		//===========Get Button Object
		goBtn1_1 = goPage01.transform.FindChild("Btn1-1").gameObject;
		goBtn1_2 = goPage01.transform.FindChild("Btn1-2").gameObject;
		goBtn1_3 = goPage01.transform.FindChild("Btn1-3").gameObject;

		goBtn2_1 = goPage01.transform.FindChild("Btn2-1").gameObject;
		goBtn2_2 = goPage01.transform.FindChild("Btn2-2").gameObject;
		goBtn2_3 = goPage01.transform.FindChild("Btn2-3").gameObject;

		goBtn3_1 = goPage01.transform.FindChild("Btn3-1").gameObject;
		goBtn3_2 = goPage01.transform.FindChild("Btn3-2").gameObject;
		goBtn3_3 = goPage01.transform.FindChild("Btn3-3").gameObject;

		goBtn4_1 = goPage01.transform.FindChild("Btn4-1").gameObject;
		goBtn4_2 = goPage01.transform.FindChild("Btn4-2").gameObject;
		goBtn4_3 = goPage01.transform.FindChild("Btn4-3").gameObject;

		goBtn5_1 = goPage02.transform.FindChild("Btn5-1").gameObject;
		goBtn5_2 = goPage02.transform.FindChild("Btn5-2").gameObject;
		goBtn5_3 = goPage02.transform.FindChild("Btn5-3").gameObject;
		
		// Each lookup needs the exact child name under the matching page, e.g. "Btn6-2" under
		// goPage02.
		goBtn6_1 = goPage02.transform.FindChild("Btn6-1").gameObject;
		goBtn6_2 = goPage02.transform.FindChild("Btn6-2").gameObject;
		goBtn6_3 = goPage02.transform.FindChild("Btn6-3").gameObject;		

		goBtn7_1 = goPage02.transform.FindChild("Btn7-1").gameObject;
		goBtn7_2 = goPage02.transform.FindChild("Btn7-2").gameObject;
		goBtn7_3 = goPage02.transform.FindChild("Btn7-3").gameObject;

		goBtn8_1 = goPage02.transform.FindChild("Btn8-1").gameObject;
		goBtn8_2 = goPage02.transform.FindChild("Btn8-2").gameObject;
		goBtn8_3 = goPage02.transform.FindChild("Btn8-3").gameObject;

		goBtn9_1 = goPage03.transform.FindChild("Btn9-1").gameObject;
		goBtn9_2 = goPage03.transform.FindChild("Btn9-2").gameObject;
		goBtn9_3 = goPage03.transform.FindChild("Btn9-3").gameObject;

		goBtn10_1 = goPage03.transform.FindChild("Btn10-1").gameObject;
		goBtn10_2 = goPage03.transform.FindChild("Btn10-2").gameObject;
		goBtn10_3 = goPage03.transform.FindChild("Btn10-3").gameObject;

		goBtn11_1 = goPage03.transform.FindChild("Btn11-1").gameObject;
		goBtn11_2 = goPage03.transform.FindChild("Btn11-2").gameObject;
		goBtn11_3 = goPage03.transform.FindChild("Btn11-3").gameObject;

		//============update Button Status
		uilPageLabel.text = "1/3";
		// The label is preset just above; if iGallreyPageNo is not 1, 2 or 3, the label stays
		// "1/3" and each page keeps its current active state.
		pageChange();
		// Reads PPMng for all 33 buttons, including those on pages that are currently hidden.
		allSetBtn();
		pageChange();
	}

	//ページめくり発生時
	public void pageChange() {
		Debug.Log("gcGm.iGallreyPageNo: "+gcGm.iGallreyPageNo);
		// Three independent checks, each showing one page and setting both arrows; a value outside
		// 1 to 3 matches none.
		if(gcGm.iGallreyPageNo == 1) {
			uilPageLabel.text = "1/3";
			goPage01.SetActive(true);
			goPage02.SetActive(false);
			goPage03.SetActive(false);
			//Left off Right on
			uisLeftBtn.color = new Color32(100,100,100,255);
			// Grey (100,100,100) together with a disabled collider marks an arrow as unusable.
			bcLeftBtn.enabled = false;
			uisRightBtn.color = new Color32(255,255,255,255);
			bcRightBtn.enabled = true;
		}
		if(gcGm.iGallreyPageNo == 2) {
			uilPageLabel.text = "2/3";
			goPage01.SetActive(false);
			goPage02.SetActive(true);
			goPage03.SetActive(false);
			//Left on Right on
			uisLeftBtn.color = new Color32(255,255,255,255);
			bcLeftBtn.enabled = true;
			uisRightBtn.color = new Color32(255,255,255,255);
			bcRightBtn.enabled = true;
		}
		if(gcGm.iGallreyPageNo == 3) {
			uilPageLabel.text = "3/3";
			goPage01.SetActive(false);
			goPage02.SetActive(false);
			goPage03.SetActive(true);
			//Left on Right off
			uisLeftBtn.color = new Color32(255,255,255,255);
			bcLeftBtn.enabled = true;
			uisRightBtn.color = new Color32(100,100,100,255);
			bcRightBtn.enabled = false;
		}
	}
	
	
	//ページめくりタップ時
	public void pageTap(string[] strAry) {
		// "Left" steps back and any other first element steps forward. The result is clamped to 1
		// to 3, so tapping left on page 1 stays on 1. strAry needs at least one element.
		if(strAry[0] == "Left") {
			gcGm.iGallreyPageNo--;
			if(gcGm.iGallreyPageNo <= 1) {
				gcGm.iGallreyPageNo = 1;
			}
		}else {
			gcGm.iGallreyPageNo++;
			if(gcGm.iGallreyPageNo >= 3) {
				gcGm.iGallreyPageNo = 3;
			}
		}
		pageChange();
	}

	//ギャラリーボタンセット
	public void allSetBtn() {
		// Arguments are level, slot, button, and each call passes the cached field with the same
		// numbers.
		setScreenStoryBtn(1,1,goBtn1_1);
		setScreenStoryBtn(1,2,goBtn1_2);
		setScreenStoryBtn(1,3,goBtn1_3);

		setScreenStoryBtn(2,1,goBtn2_1);
		setScreenStoryBtn(2,2,goBtn2_2);
		setScreenStoryBtn(2,3,goBtn2_3);
		
		setScreenStoryBtn(3,1,goBtn3_1);
		setScreenStoryBtn(3,2,goBtn3_2);
		setScreenStoryBtn(3,3,goBtn3_3);
		
		setScreenStoryBtn(4,1,goBtn4_1);
		setScreenStoryBtn(4,2,goBtn4_2);
		setScreenStoryBtn(4,3,goBtn4_3);
		
		setScreenStoryBtn(5,1,goBtn5_1);
		setScreenStoryBtn(5,2,goBtn5_2);
		setScreenStoryBtn(5,3,goBtn5_3);
		
		setScreenStoryBtn(6,1,goBtn6_1);
		setScreenStoryBtn(6,2,goBtn6_2);
		setScreenStoryBtn(6,3,goBtn6_3);
		
		setScreenStoryBtn(7,1,goBtn7_1);
		setScreenStoryBtn(7,2,goBtn7_2);
		setScreenStoryBtn(7,3,goBtn7_3);
		
		setScreenStoryBtn(8,1,goBtn8_1);
		setScreenStoryBtn(8,2,goBtn8_2);
		setScreenStoryBtn(8,3,goBtn8_3);
		
		setScreenStoryBtn(9,1,goBtn9_1);
		setScreenStoryBtn(9,2,goBtn9_2);
		setScreenStoryBtn(9,3,goBtn9_3);
		
		setScreenStoryBtn(10,1,goBtn10_1);
		setScreenStoryBtn(10,2,goBtn10_2);
		setScreenStoryBtn(10,3,goBtn10_3);
		
		setScreenStoryBtn(11,1,goBtn11_1);
		setScreenStoryBtn(11,2,goBtn11_2);
		setScreenStoryBtn(11,3,goBtn11_3);
	}
	
	public void setScreenStoryBtn(int Lv,int No, GameObject obj) {
		// An unlocked slot shows "story" + two-digit level + "_" + slot, e.g. level 3 slot 2 gives
		// "story03_2" and level 11 slot 1 gives "story11_1". A locked slot shows "story_Lock" with
		// its collider off.
		if(gcPP.getPPGetStoryBall(Lv,No)) {
			obj.GetComponent<UISprite>().spriteName = "story"+Lv.ToString("00")+"_"+No.ToString();
			obj.GetComponent<BoxCollider>().enabled = true;
		}else {
			obj.GetComponent<UISprite>().spriteName = "story_Lock";
			obj.GetComponent<BoxCollider>().enabled = false;
		}
	}
}
