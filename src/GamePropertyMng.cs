/*
 * Holds the game's tuning values, scene object references and runtime flags for the room, popups,
 * food, level-up and ending, and fills lookup values from literal numbers. getNextLvExp sets the
 * experience needed for the next level from the level read through gcPP, then derives the story
 * reward from it, so the two values always change together. setFoodSpec builds the food table in
 * fArrFoodSpec. setCharaPosData fills movement and eating offsets for all 12 character forms,
 * taking each form's vertical range from the invisible wall objects.
 */
using UnityEngine;
using System.Collections.Generic;
using static MyLibrary.MyDataType;
using MyLibrary_CSVLoad;

public class GamePropertyMng : MonoBehaviour
{
	#region パブリック変数
	[HideInInspector] public GameObject goUIRoot;
	#endregion

	#region プロテクト変数
	protected AppMng gcApp;
	/// <summary>
	/// getNextLvExp reads iNowlv through this reference, so it must be assigned before that method
	/// runs.
	/// </summary>
	protected PPMng gcPP;
	protected SocialMng gcSm;
	protected AdsManager gcAds;
	protected CharaCtrl gcChara;
	protected NGUIUtilScalableUIRoot gcNGUIScalable;
	#endregion

	#region 最大値等を指定していく変数
	public int iMaxLv;
	public int iMaxVoice;
	public int iOpeningNum;
	public int iHaveMaxMoney;
	public int iHaveMaxItem;
	public int iItemPrice;
	public int iMaxItemBuyNum;
	public int iMaxHelpNum;

	public string strCommonResPath;
	public string strOpeningResPath;
	public string strGameResPath;
	
	//CMチケット
	public int iCMBallDrop;
	public int iGetCMCoin;
	
	/// <summary>
	/// Not read or written by the methods here.
	/// </summary>
	protected bool bEndNowFlg;
	#endregion

	#region オーディオ系
	protected AudioSource asUIRoot;
	#endregion
	
	#region ギャラリー,アイテム系フラグ
	public bool bGalleryOn;
	public bool bEDinGallery;
	[HideInInspector] public bool bItemUseFlg;
	public float fItemUseTime;
	[HideInInspector] public float fItemUseTimer;
	
	[HideInInspector] public bool bFoodFeaverFlg;
	[HideInInspector] public bool bAdModeFlg;
	#endregion
	
	#region ゲームオブジェクト系(背景系)
	public GameObject goPanel1;
	public GameObject goPanel2;
	public GameObject goPanel3;
	public GameObject goPanel4;
	public GameObject goPanel5;
	protected GameObject goBg;
	protected GameObject goNextBg;
	#endregion

	#region ゲームオブジェクト系(ルームボタン系)
	protected GameObject goFirstRoomBtn;
	[HideInInspector] public BoxCollider bcFirstRoomBtn;
	[HideInInspector] public UISprite uisFirstRoomBtn;
	protected GameObject goNextRoomBtn;
	#endregion

	#region ゲームオブジェクト系(ボール系)
	[HideInInspector] public GameObject goStoryBall;//ストーリーボール
	protected GameObject goCMBall;				//CMボール(ポケットに入れたら、CM着火。)
	protected GameObject goCMBallPopUp;			//フリーCMボールをもらった報告用ポップアップ。
	protected GameObject goCMCompPopUp;			//CM動画をみて、もらったコイン報告用ポップアップ。
	protected GameObject goReviewCompPopUp;		//レビューをして、もらったコイン報告用ポップアップ。
	#endregion

	#region ゲームオブジェクト系(ポップアップ系)
	protected GameObject goPopUpStory;
	protected GameObject goPopUpItemGet;

	protected GameObject goPopUpGalleryIndex;
	protected GameObject goPopUpGalleryStory;
	protected GameObject goPopUpReviewIndex;
	protected bool bGalleryStoryNow;			//GalleryStory表示中はTRUE表示OFFと同時にFalse

	protected GameObject goPopUpGalleryEDIndex;
	protected GameObject goPopUpEDStory;
	protected GameObject goPopUpEDStart;
	#endregion
	
	#region ゲームオブジェクト系(つぶやくボタン系)
	protected GameObject goTwitterBoostBtn;
	protected BoxCollider bcTwitterBoostBtn;
	protected UISprite uisTwitterBoostBtn;
	#endregion

	#region ゲームオブジェクト系(パーティクル系)
	public GameObject goFoodParticle;
	protected ParticleSystem psFoodParticle;
	public GameObject goCoinParticle;
	protected ParticleSystem psCoinParticle;
	protected GameObject goCoinIcon;
	protected GameObject goFoodIcon;
	protected TweenScale twsCoinIcon;
	protected TweenScale twsFoodIcon;
	protected UISprite uisCoinIcon;
	protected UISprite uisFoodIcon;
	#endregion
	
	#region ゲームオブジェクト系(レベルアップ演出系)
	public GameObject goLvUpText;
	protected UILabel uilLvUpText;
	#endregion

	#region ゲームオブジェクト系(かまって系)
	protected GameObject goTutoArrow;
	#endregion
	
	#region テキストCSVリソース系
	public TextAsset taTextCSV1;
	public TextAsset taTextCSV2;
	public TextAsset taTextCSV3;
	public TextAsset taTextCSVLvUp;
	#endregion
	
	#region 見えない壁オブジェクト
	[HideInInspector] public GameObject goWallTop;
	[HideInInspector] public GameObject goWallDown;
	public GameObject goWallRight;
	protected GameObject goWallLeft;
	#endregion

	#region 食べ物外見的な変数
	protected float fFoodAppearTimer;
	public float fFoodAppearTime;
	public float fFoodAppearTimeItem;
	[HideInInspector] public float fFoodInterval;
	#endregion
	
	#region 音源系
	[HideInInspector] public AudioSource asBgm;
	[HideInInspector] public AudioSource asOneShot;
	#endregion
	
	#region キャラオブジェクト既定値
	[HideInInspector] public EnumCharaState E_CharaState;//キャラの状態
	[HideInInspector] public ObjCharaType S_ObjChara;
	/// <summary>
	/// Set only by getNextLvExp; holds the experience threshold for reaching the level after the
	/// current one.
	/// </summary>
	[HideInInspector] public int iNeedExpNextLv;		//次レベルに必要な経験値
	/// <summary>
	/// Always half of iNeedExpNextLv, rounded down by integer division, and recomputed whenever
	/// getNextLvExp runs.
	/// </summary>
	[HideInInspector] public int iNeedExpGetStory;		//ストーリーを聞くことで得られる経験値
	[HideInInspector] public AudioSource asCharaVoice;
	#endregion

	#region レベルアップ！
	[HideInInspector] public bool bLvUp;
	[HideInInspector] public GameObject goLvUpBeforeBg;
	[HideInInspector] public GameObject goLvUpBeforeWhite;
	[HideInInspector] public GameObject goLvUpBeforeWhite2;
	[HideInInspector] public GameObject goLvUpEvoChara;
	[HideInInspector] public GameObject goLvUpResult;
	[HideInInspector] public GameObject goLvUpResultGrow;
	#endregion
	
	#region 食べ物の出現必要ポイント
	public int iFoodMaxNum;//食べ物出現の制限数
	public int iFoodMaxNumReview;//食べ物出現の制限数
	[HideInInspector] public int iListFoodNum;
	#endregion

	#region 食べ物スペックレート変数、成長途中食べ物仮実装
	/// <summary>
	/// Built by setFoodSpec as a 4 by 4 table whose row 0 stays all zeros; only rows 1 to 3 carry
	/// data.
	/// </summary>
	protected float[,] fArrFoodSpec;
	public int iFoodNRate;
	public int iFoodRRate;
	public int iFoodSRRate;
	
	public int iFoodNRateItem;
	public int iFoodRRateItem;
	public int iFoodSRRateItem;
	#endregion
	
	#region 所持金位置保存
	[HideInInspector] public Vector3 v3MoneyPos;
	
	#endregion

	#region プログラム側での画面遷移変数
	/// <summary>
	/// Static, so a single value is shared by every instance and survives the object being replaced
	/// within the same run.
	/// </summary>
	public static int iScreenNo;
	#endregion

	#region OP,ED画像オブジェクトを一旦保存していく変数
	protected GameObject goOPEDBg;
	#endregion
	
	#region タイトル側オブジェクト変数
	protected GameObject goOpening;
	protected GameObject goOPTap;
	
	protected BtnMng bmOPTap;
	#endregion

	#region ルーム側オブジェクト変数
	protected GameObject goTmp;

	protected TweenScale twsOPTap;//タイトルタップ表示用

	protected ObjHeaderType S_Header;
	protected ObjFooterType S_Footer;
	[HideInInspector] public GameObject goFoodEffect;
	#endregion

	#region PopUp変数型宣言
	[HideInInspector] public ObjPopUpHelp S_Help;
	[HideInInspector] public ObjPopUpGallery S_Gallery;
	[HideInInspector] public ObjPopUpGalleryPage S_GalleryPage;
	[HideInInspector] public ObjPopUpGalleryDetailBg S_GalleryDetailBg;
	[HideInInspector] public ObjPopUpGalleryDetailChara S_GalleryDetailChara;
	[HideInInspector] public ObjPopUpItemAndShop S_ItemAndShop;
	[HideInInspector] public ObjPopUpItemBuyEnd S_ItemBuyEnd;
	[HideInInspector] public ObjPopUpSetting S_Setting;
	#endregion

	#region アイテム,ヘルプスクリプト移動変数
	[HideInInspector] public GameObject goItemUseBg;
	protected Help gcHelp;
	protected ItemShop gcItem;
	#endregion
	
	#region ED周り変数
	[HideInInspector] public bool bEndingEnd;
	[HideInInspector] public ObjEnding S_Ending;
	[HideInInspector] public ObjReset S_Reset;
	[HideInInspector] public bool bEnding;						//Ending中のフラグ。
	[HideInInspector] public int iEndingType;					//0:ラストATTACK,1:グロ残留,2:Happyらぶん,3:冷え,4:覚醒,5:真エンド

	[HideInInspector] public GameObject goTrueEndTitle;			//真エンド用のタイトルオブジェクト
	[HideInInspector] public GameObject goTrueEndReset;			//真エンド用の最初からはじめるオブジェクト
	public GameObject goAllNoneActive;		//ボタン切りよう
	public GameObject goAllNoneActiveHalf;
	#endregion

	#region 画面遷移演出系オブジェクト
	protected GameObject goFadeInOut;

	[HideInInspector] public GameObject goPopUpBgBlack;	//ポップアップ時の背景黒オブジェクト

	protected TweenAlpha twaFadeInOut;
	#endregion

	#region キャラクター座標保存用クラス座標変数(左上読込)
	/// <summary>
	/// setCharaPosData loops over this array's length, so its 12 slots must line up with the switch
	/// cases 1 to 12 there.
	/// </summary>
	[HideInInspector] public CharaPosDataType[] arrS_CPDT = new CharaPosDataType[12];
	#endregion
	
	
	#region 食べた食べ物名前保存
	[HideInInspector] public List<string> listFoodEat = new List<string>();
	#endregion
	
	#region 出現中食べ物オブジェクト保存用
	[HideInInspector] public List<ObjFoodType> listFoodAppear = new List<ObjFoodType>();
	#endregion

	#region ギャラリーページ保存
	/// <summary>
	/// Both page values start at 1, not 0.
	/// </summary>
	[HideInInspector] public int iGallreyPageNo = 1;
	[HideInInspector] public int iGalleryPageNum = 1;//ギャラリーのページ数チェック用
	#endregion

	#region 進化によるCYPos保存
	private float fCYPosDiff = -25f;
	#endregion
	
	//=========================================================

	#region 各レベルに必要な経験値を取得
	public void getNextLvExp()
	{
		// The switch keys on the level being reached, not the current one. For example, iNowlv 3
		// selects case 4 and sets 220. A current level of 12 or more, or below 1, falls to the
		// default of 3000.
		switch(gcPP.iNowlv+1)
		{
		case 2:
			iNeedExpNextLv = 60;
			break;
		case 3:
			iNeedExpNextLv = 130;
			break;
		case 4:
			iNeedExpNextLv = 220;
			break;
		case 5:
			iNeedExpNextLv = 320;
			break;
		case 6:
			iNeedExpNextLv = 430;
			break;
		case 7:
			iNeedExpNextLv = 550;
			break;
		case 8:
			iNeedExpNextLv = 690;
			break;
		case 9:
			iNeedExpNextLv = 850;
			break;
		case 10:
			iNeedExpNextLv = 1030;
			break;
		case 11:
			iNeedExpNextLv = 1230;
			break;
		case 12:
			iNeedExpNextLv = 1450;
			break;
		default:
			iNeedExpNextLv = 3000;
			break;
		}
		// Must run after the switch, because getNextStoryExp reads the iNeedExpNextLv value just
		// set.
		getNextStoryExp();
	}
	#endregion

	#region ストーリー聞いた時獲得の経験値獲得
	public void getNextStoryExp()
	{
		// Integer division truncates. For example, 1030 gives 515 and the default 3000 gives 1500.
		// Calling this before getNextLvExp halves whatever threshold is left over from before.
		iNeedExpGetStory = iNeedExpNextLv/2;
	}
	#endregion

	#region 食べ物の仕様配列設定
	protected void setFoodSpec()
	{
		// A fresh array replaces any earlier one on each call. Indices 1 to 3 are filled, so index
		// 0 in the first dimension stays zero and must not be treated as a real row.
		fArrFoodSpec = new float[4,4];//初期位置は0がない状態で始める
		
		//添え字が0の項目は使わない。1から3。
		fArrFoodSpec[1,0] = 1f;
		// The three rows differ only in columns 0 and 1. Columns 2 and 3 hold 180 and 1 in every
		// row.
		fArrFoodSpec[1,1] = 1f;
		fArrFoodSpec[1,2] = 180f;
		fArrFoodSpec[1,3] = 1f;
		
		fArrFoodSpec[2,0] = 2f;
		fArrFoodSpec[2,1] = 6f;
		fArrFoodSpec[2,2] = 180f;
		fArrFoodSpec[2,3] = 1f;
		
		fArrFoodSpec[3,0] = 3f;
		fArrFoodSpec[3,1] = 9f;
		fArrFoodSpec[3,2] = 180f;
		fArrFoodSpec[3,3] = 1f;
	}
	#endregion
	
	#region キャラ座標、状態設定
	public void setCharaPosData()
	{
		//全部で12体のキャラ。
		for(int a=0;a<arrS_CPDT.Length;a++)
		{
			// The array index is 0 to 11, while the cases are numbered by form, 1 to 12.
			switch(a+1)
			{
			case 1:
				// Every form's X range is symmetric around 0. Only its half-width changes, from
				// 234 here down to 197 for form 10.
				arrS_CPDT[a].fXposMin = -234.0f;//座標X最小
				arrS_CPDT[a].fXposMax = 234.0f;//座標X最大
				
				arrS_CPDT[a].fXPosEatDiff = 131.0f;//X食べた時分岐座標
				arrS_CPDT[a].fYPosEatDiff = 119.0f;//Y食べた時分岐座標
				arrS_CPDT[a].fYPosPivotDiff = -151.0f;//Y食べる状態判断分岐座標
				arrS_CPDT[a].fYPosDepth = 100.0f;
				
				arrS_CPDT[a].v3LvUpPos = new Vector3(-10.0f, -15.0f, 0.0f);
				break;
				
				
			case 2:
				arrS_CPDT[a].fXposMin = -230.0f;//座標X最小
				arrS_CPDT[a].fXposMax = 230.0f;//座標X最大
				
				arrS_CPDT[a].fXPosEatDiff = 151.7f;//X食べた時分岐座標
				arrS_CPDT[a].fYPosEatDiff = 122.6f;//Y食べた時分岐座標
				arrS_CPDT[a].fYPosPivotDiff = -146.1f;//Y食べる状態判断分岐座標
				arrS_CPDT[a].fYPosDepth = 100.0f;
				arrS_CPDT[a].v3LvUpPos = new Vector3(-10.0f, -15.0f, 0.0f);
				break;
				
				
			case 3:
				arrS_CPDT[a].fXposMin = -230.0f;//座標X最小
				arrS_CPDT[a].fXposMax = 230.0f;//座標X最大
				
				arrS_CPDT[a].fXPosEatDiff = 137.9f;//X食べた時分岐座標
				arrS_CPDT[a].fYPosEatDiff = 149.43f;//Y食べた時分岐座標
				arrS_CPDT[a].fYPosPivotDiff = -143.0f;//Y食べる状態判断分岐座標
				arrS_CPDT[a].fYPosDepth = 100.0f;
				arrS_CPDT[a].v3LvUpPos = new Vector3(4.0f, -7.0f, 0.0f);
				break;
				
				
			case 4:
				arrS_CPDT[a].fXposMin = -200.0f;//座標X最小
				arrS_CPDT[a].fXposMax = 200.0f;//座標X最大
				
				arrS_CPDT[a].fXPosEatDiff = 198.3f;//X食べた時分岐座標
				arrS_CPDT[a].fYPosEatDiff = 156.79f;//Y食べた時分岐座標
				arrS_CPDT[a].fYPosPivotDiff = -121.4f;//Y食べる状態判断分岐座標
				arrS_CPDT[a].fYPosDepth = 115.0f;
				arrS_CPDT[a].v3LvUpPos = new Vector3(1.0f, -40.0f, 0.0f);
				break;
				
				
			case 5:
				arrS_CPDT[a].fXposMin = -200.0f;//座標X最小
				arrS_CPDT[a].fXposMax = 200.0f;//座標X最大
				
				arrS_CPDT[a].fXPosEatDiff = 209.4f;//X食べた時分岐座標
				arrS_CPDT[a].fYPosEatDiff = 99.3f;//Y食べた時分岐座標
				arrS_CPDT[a].fYPosPivotDiff = -190.0f;//Y食べる状態判断分岐座標
				arrS_CPDT[a].fYPosDepth = 122.0f;
				arrS_CPDT[a].v3LvUpPos = new Vector3(0.0f, -52.0f, 0.0f);
				break;
				
				
			case 6:
				arrS_CPDT[a].fXposMin = -212.0f;//座標X最小
				arrS_CPDT[a].fXposMax = 212.0f;//座標X最大
				
				arrS_CPDT[a].fXPosEatDiff = 174.8f;//X食べた時分岐座標
				arrS_CPDT[a].fYPosEatDiff = 120.4f;//Y食べた時分岐座標
				arrS_CPDT[a].fYPosPivotDiff = -127.0f;//Y食べる状態判断分岐座標
				arrS_CPDT[a].fYPosDepth = 126.0f;
				arrS_CPDT[a].v3LvUpPos = new Vector3(4.0f, -40.0f, 0.0f);
				break;
				
				
			case 7:
				arrS_CPDT[a].fXposMin = -200.0f;//座標X最小
				arrS_CPDT[a].fXposMax = 200.0f;//座標X最大
				
				arrS_CPDT[a].fXPosEatDiff = 104.4f;//X食べた時分岐座標
				arrS_CPDT[a].fYPosEatDiff = 122.7f;//Y食べた時分岐座標
				arrS_CPDT[a].fYPosPivotDiff = -127.6f;//Y食べる状態判断分岐座標
				arrS_CPDT[a].fYPosDepth = 118.8f;
				arrS_CPDT[a].v3LvUpPos  = new Vector3(0.0f, -17.0f, 0.0f);
				break;
				
				
			case 8:
				arrS_CPDT[a].fXposMin = -200.0f;//座標X最小
				arrS_CPDT[a].fXposMax = 200.0f;//座標X最大
				
				arrS_CPDT[a].fXPosEatDiff = 159.9f;//X食べた時分岐座標
				arrS_CPDT[a].fYPosEatDiff = 134.7f;//Y食べた時分岐座標
				arrS_CPDT[a].fYPosPivotDiff = -81.5f;//Y食べる状態判断分岐座標
				arrS_CPDT[a].fYPosDepth = 93.54f;
				arrS_CPDT[a].v3LvUpPos = new Vector3(0.0f, -18.14f, 0.0f);
				break;
				
			case 9:			//バスター2
				arrS_CPDT[a].fXposMin = -200.0f;//座標X最小
				arrS_CPDT[a].fXposMax = 200.0f;//座標X最大
				
				arrS_CPDT[a].fXPosEatDiff = 133.2f;//X食べた時分岐座標
				// Forms 9 and 10 use negative Y eat offsets, and forms 11 and 12 use 0. The rest
				// are positive.
				arrS_CPDT[a].fYPosEatDiff = -92.7f;//Y食べた時分岐座標
				arrS_CPDT[a].fYPosPivotDiff = -191.0f;//Y食べる状態判断分岐座標
				arrS_CPDT[a].fYPosDepth = 185.4f;
				arrS_CPDT[a].v3LvUpPos = new Vector3(0.0f, -15.0f, 0.0f);
				break;
				
				
			case 10:		//紅蓮　腐毒　黎絶
				arrS_CPDT[a].fXposMin = -197.0f;//座標X最小
				arrS_CPDT[a].fXposMax = 197.0f;//座標X最大
				
				arrS_CPDT[a].fXPosEatDiff = 24.07f;//X食べた時分岐座標
				arrS_CPDT[a].fYPosEatDiff = -25.4f;//Y食べた時分岐座標
				arrS_CPDT[a].fYPosPivotDiff = -191.0f;//Y食べる状態判断分岐座標
				arrS_CPDT[a].fYPosDepth = 181.0f;
				
				arrS_CPDT[a].v3LvUpPos = new Vector3(-9.0f, -79.2f, 0.0f);
				break;
				
				
			case 11:		//魔導剣士
				arrS_CPDT[a].fXposMin = -219.0f;//座標X最小
				arrS_CPDT[a].fXposMax = 219.0f;//座標X最大
				
				arrS_CPDT[a].fXPosEatDiff = 205.7f;//X食べた時分岐座標
				arrS_CPDT[a].fYPosEatDiff = 0.0f;//Y食べた時分岐座標
				arrS_CPDT[a].fYPosPivotDiff = -232.6f;//Y食べる状態判断分岐座標
				arrS_CPDT[a].fYPosDepth = 248.7f;
				arrS_CPDT[a].v3LvUpPos = new Vector3(0.0f, -21.0f, 0.0f);
				break;
				
				
			case 12:		//WSバスター
				arrS_CPDT[a].fXposMin = -206.0f;//座標X最小
				arrS_CPDT[a].fXposMax = 206.0f;//座標X最大
				
				arrS_CPDT[a].fXPosEatDiff = 100.0f;//X食べた時分岐座標
				arrS_CPDT[a].fYPosEatDiff = 0.0f;//Y食べた時分岐座標
				arrS_CPDT[a].fYPosPivotDiff = -232.6f;//Y食べる状態判断分岐座標
				arrS_CPDT[a].fYPosDepth = 169.0f;
				arrS_CPDT[a].v3LvUpPos = new Vector3(12.1f, -9.64f, 0.0f);
				break;
			}
			//Y座標の範囲は見えない壁の位置から取得
			arrS_CPDT[a].fYposMin = goWallDown.transform.localPosition.y;
			arrS_CPDT[a].fYposMax = goWallTop.transform.localPosition.y;
		}
	}
	#endregion
}
