/*
 * Handles mobile play. On Start it shows a bottom banner and icon ad through the AdsManager
 * singleton. The debug methods wipe stored data through the PPMng on this object when bDebug is
 * set. The call methods open the Android LINE or Twitter URL, and their Result variants also close
 * the level-up result and pay a per-level bonus.
 */
using UnityEngine;
using MyLibrary;

////////////////////////////////////////////////////////////////////////////////////////////////
// 概 要：  スマホからゲームを遊ぶ時の挙動を管理
// 詳 細：　デバック用のデータ削除、広告表示、
//　　　　　LINE・Twitterへの誘導と報酬付与を管理するスクリプト。
////////////////////////////////////////////////////////////////////////////////////////////////
public class AppMng : MonoBehaviour
{
	/*	**************************************************
		E * Public
		************************************************** */	
	////////////////////////////
	// 定数
	////////////////////////////
	public bool bDebug = false;		// デバックを入れるかどうか
	public int iLevelMaxNum = 0;	// Lvの最大値 

	[SerializeField] string AndroidLineUrl;
	public string AndroidReviewUrl = string.Empty;
	[SerializeField] string AndroidTwitterUrl;
	[SerializeField] string iOSLineUrl;
	public string iOSReviewUrl = string.Empty;
	[SerializeField] string iOSTwitterUrl;


	/*	**************************************************
	 *	デバック時の処理 A.InitAll
	   ************************************************** */
	public void DebugInit()
	{
		if ( bDebug )
		{
			gcPP.deleteAllPP();
		}
	}

	/*	**************************************************
	 *	デバック時の処理2 毎回インストールしている気分を出す
	   ************************************************** */
	public void DebugSet()
	{
		if( bDebug )
		{
			gcPP.deleteAllPP();
		}
	}


	/*	**************************************************
	 *	初期化処理
	   ************************************************** */


	    private PPMng gcPP;
		private GameMng gcGame;
	void Awake()
	{
		// Both components must sit on this same GameObject, and Awake has to run before any method
		// that uses gcPP or gcGame.
		gcPP = GetComponent<PPMng> ();
		gcGame = GetComponent<GameMng> ();
	}
	void Start()
	{
		AdsManager.instance.ctrlShowBanner(AdsManager.eBannerPosition.BOTTOM, true);
		AdsManager.instance.ctrlShowIcon(AdsManager.eIconPosition.BOTTOM, true);
	}
	public void callLineResult()
	{
		gcGame.closeLvUpResult();
		// Pays 100 at most once per level: with a stored LINE level of 3 and iNowlv 5 it adds 100
		// and stores 5, so a second call at level 5 only opens the URL.
		if (gcPP.getLineLv() < gcPP.iNowlv) {
			gcPP.setPPAddMoneyPlus(100);
			gcPP.setLineLv(gcPP.iNowlv);
			gcGame.updateMoneytext();
		}
		Application.OpenURL(AndroidLineUrl);
	}
	public void callLine()
	{
		Application.OpenURL(AndroidLineUrl);
	}
	public void callTwitterResult()
	{
		gcGame.closeLvUpResult();
		// Same once-per-level rule, tracked by a separate Twitter level so the two bonuses are
		// independent.
		if (gcPP.getTwitterLv() < gcPP.iNowlv) {
			gcPP.setPPAddMoneyPlus(100);
			gcPP.setTwitterLv(gcPP.iNowlv);
			gcGame.updateMoneytext();
		}
		Application.OpenURL(AndroidTwitterUrl);
	}
	public void callTwitter()
	{
		Application.OpenURL(AndroidTwitterUrl);
	}
}
