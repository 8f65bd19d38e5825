/*
 * Turns a button click into a SendMessage call. OnClick resolves a target GameObject from
 * BtnTarget, then sends strFuncName to it, passing strArrArg as one string[] argument when it is
 * non-empty. With bWait set, the send is delayed by fWaitSecond through the scOnClick coroutine.
 * MyMethod.setBmExec fills these fields at run time.
 */
using UnityEngine;
using System.Collections;
using MyLibrary;

public class BtnMng : MonoBehaviour
{
	/*	**************************************************
		E * Public
		************************************************** */
	public bool					bWait = false;						// 待ち時間を挟むかどうか
	public string[]				strArrArg = new string[]{};			// 送ることのできる引数
	public MyDataType.EnumBtnTarget BtnTarget = MyDataType.EnumBtnTarget.MainPanel;
	public string				strTOName = string.Empty;			// Otherへの置き換え用
	public string				strFuncName = string.Empty;			// 押された時とかに送られるメソッド	

	/*	**************************************************
		E * private
		************************************************** */
	GameObject					goTarget = null;					// 特定のオブジェクトにメッセージを送りたい時に使う
	[SerializeField] float fWaitSecond = 0.5f;						// 送信まで待つ時間


	void OnClick()
	{
		// return
		if(string.Empty == strFuncName)
		{
			return;
		}

		// GameObjectの検索
		switch(BtnTarget)
		{
			case MyDataType.EnumBtnTarget.Manager:								// managerに送る場合
				goTarget = GameObject.FindGameObjectWithTag("Manager");
				break;
			case MyDataType.EnumBtnTarget.Chara:								// Charaに送る場合
				goTarget = GameObject.FindGameObjectWithTag("Chara");
				break;
			case MyDataType.EnumBtnTarget.MainPanel:							// MainPanelに送る場合
				goTarget = GameObject.FindGameObjectWithTag("MainPanel");
				break;
			case MyDataType.EnumBtnTarget.Other:									// 名前を指定して送りたい場合
				goTarget = GameObject.Find( strTOName );
				break;
			case MyDataType.EnumBtnTarget.Self:
				goTarget = this.gameObject;
				break;
			case MyDataType.EnumBtnTarget.Parrent:
				// Needs a parent; on a root object transform.parent is null and this line throws.
				goTarget = this.gameObject.transform.parent.gameObject;
				break;
		}
		
		// targetが見つからなかった場合
		if(null == goTarget)
		{
			return;
		}

		// 否は「待ち」がある場合	
		if(!bWait)
		{
			// 引数があれば、targetに送られる引数は配列で出力される
			// 無ければ、放置
			if(0 < strArrArg.Length)
			{
				// The whole array arrives as a single parameter, so the receiving method must take
				// string[].
				goTarget.SendMessage( strFuncName, strArrArg );
			}
			else
			{
				goTarget.SendMessage( strFuncName );					// メッセージ送信ぜよ
			}
		}else
		{
			StartCoroutine("scOnClick");
		}
	}
	IEnumerator scOnClick()
	{
		// Reads the goTarget field after the wait, so if a second click resolves a different
		// target during the wait, both delayed sends go to the newer target.
		yield return new WaitForSeconds( fWaitSecond );
		// 引数があれば、targetに送られる引数は配列で出力される
		// 無ければ、放置
		if(0 < strArrArg.Length)
		{
			goTarget.SendMessage( strFuncName, strArrArg );
		}
		else
		{
			goTarget.SendMessage( strFuncName );					// メッセージ送信ぜよ
		}
	}
}
