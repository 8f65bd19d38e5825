/*
 * Advances the help screens stored in gcGame.S_Help. setHelpNext plays the next button's scale
 * tween. After 0.6 s, scHelpNext restores that button and shows the following page sprite. On the
 * last page it hides the button; otherwise it stores the next page number as the button's
 * argument.
 */
using UnityEngine;
using System.Collections;

public class Help : MonoBehaviour {
	
	private GameObject goMng;
	private AppMng gcApp;
	private GameMng gcGame;

	private string strPanelName = "Panel4(Zm)";
	
	void Awake() {
		goMng = GameObject.FindGameObjectWithTag("Manager");
		gcApp = goMng.GetComponent<AppMng>();
		gcGame = goMng.GetComponent<GameMng>();
	}

	//次の説明に切り替え
	public void setHelpNext(string[] strArrArg) {
		gcGame.S_Help.twsNext.ResetToBeginning();
		gcGame.S_Help.twsNext.Play();
		StartCoroutine("scHelpNext", int.Parse(strArrArg[0]));
	}
	
	IEnumerator scHelpNext(int iHelpNum) {
		yield return new WaitForSeconds(0.6f);
		gcGame.S_Help.twsNext.enabled = false;
		gcGame.S_Help.goNext.transform.localScale = Vector3.one;
		// For argument "2" this shows "help3"; the button is hidden when iMaxHelpNum is at most
		// that new number, 3.
		gcGame.S_Help.uisContents.spriteName = "help"+(iHelpNum+1);
		//最終画面判定
		if(gcGame.iMaxHelpNum <= iHelpNum+1) {
			gcGame.S_Help.goNext.SetActive(false);
		}else {
			gcGame.S_Help.bmNext.strArrArg = new string[]{(iHelpNum+1).ToString()};
		}
	}
	

	/****************************************************************************************
	 * releaseMemory()	リソース開放メソッド
	 * @param		None
	 * @return		None
	 */
	public void releaseMemory() {
		strPanelName = null;

		goMng = null;
		gcApp = null;
		gcGame = null;
	}
}
