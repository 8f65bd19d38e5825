/*
 * Drives the item shop popup stored in gcGame.S_ItemAndShop. Awake caches the managers and calls
 * ctrlPopUpItem, which displays current money and enables or greys the use button. execItemBuy
 * reads the quantity from a label and, if the purchase passes its checks, writes the new money and
 * item counts through the managers.
 */
using UnityEngine;

public class ItemShop : MonoBehaviour {

	private GameObject goMng;
	private AppMng gcApp;
	private PPMng gcPP;
	private GameMng gcGame;
	
	private string strPanelName = "Panel4(Zm)";

	void Awake() {
		goMng = GameObject.FindGameObjectWithTag("Manager");
		gcApp = goMng.GetComponent<AppMng>();
		gcGame = goMng.GetComponent<GameMng>();
		gcPP = goMng.GetComponent<PPMng>();
		ctrlPopUpItem();
	}

	//ポップアップアイテム使用ボタンの制御
	public void ctrlPopUpItem() {
		//現在の所有金額表示
		gcGame.S_ItemAndShop.uilHaveMoneyTxt.text = gcPP.iHaveMoney.ToString() + "枚";
		//所持金額はあるが、所持成分が残っているか
		if(gcGame.iItemPrice < gcPP.iHaveMoney) {
			// Reached only when the price is strictly below money, so a price of 100 with 100
			// money goes to the greyed branch; the button is also greyed here while bItemUseFlg is
			// set.
			if(gcGame.bItemUseFlg){
				gcGame.S_ItemAndShop.bcUse.enabled = false;
				gcGame.S_ItemAndShop.uisUse.color = new Color32(127,127,127,255);
			}else {
				gcGame.S_ItemAndShop.bcUse.enabled = true;
				gcGame.S_ItemAndShop.uisUse.color = new Color32(255,255,255,255);
			}
		//所持金額が足りない
		}else {
			gcGame.S_ItemAndShop.bcUse.enabled = false;
			gcGame.S_ItemAndShop.uisUse.color = new Color32(127,127,127,255);
		}
	}
	
	public void buyItem() {
	}
	//	SE再生時 スイッチ内処理
	public void execItemBuy() {
		//入力値が0以上かつ
		//所持アイテムと購入アイテムの合計数が最大数より小さいかつ
		//購入合計金額が所持金を超えていない場合に処理実行
		if(
			int.Parse(gcGame.S_ItemAndShop.uilBuyNumTxt.text) > 0 && 
			(int.Parse(gcGame.S_ItemAndShop.uilBuyNumTxt.text) + gcPP.iHaveItem) <= gcGame.iHaveMaxItem &&
			int.Parse(gcGame.S_ItemAndShop.uilBuyNumTxt.text) * gcGame.iItemPrice <= gcPP.iHaveMoney
			) {
			// The label must parse as an int. Example: quantity 3, price 100, 2 items held,
			// maximum 5, money 350 passes all three checks (3 > 0, 5 <= 5, 300 <= 350) and leaves
			// 50 money and 5 items.
			int iResultMoney = gcPP.iHaveMoney - (int.Parse(gcGame.S_ItemAndShop.uilBuyNumTxt.text) * gcGame.iItemPrice);
			int iResultItem = gcPP.iHaveItem + int.Parse(gcGame.S_ItemAndShop.uilBuyNumTxt.text);
			
			gcGame.updateHaveMoney(iResultMoney);
			//所持アイテム数。最大値を超えないように調整
			gcPP.setPPHaveItem(iResultItem);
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
		gcPP = null;
		gcGame = null;
	}
}
