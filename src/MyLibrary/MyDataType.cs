/*
 * Holds the project's shared data shapes as nested types of a MonoBehaviour that has no members of
 * its own. Most are structs that bundle a GameObject with the NGUI sprites, colliders, labels,
 * buttons and tweens of one screen element: a character, a food item, the popups, header, footer,
 * ending, reset or a card. There is also a struct of position limits, plus the enums that pick a
 * button's message target and a character's state. Being value types, an element read from a List
 * or array is a copy, so edits must be written back, as MyMethod.addListLastFood does.
 */
using UnityEngine;

namespace MyLibrary
{
	/// <summary>
	/// MyDataType
	/// 自身で定義した構造体等をおいておくスクリプト
	/// 普遍的な処理を書いたスクリプトのため、特殊仕様プロジェクトでは利用を無理にしなくても大丈夫。
	/// </summary>
	public class MyDataType : MonoBehaviour {
		////////////////////////////////////////
		// Class
		////////////////////////////////////////
		// Chara
		public struct ObjCharaType
		{
			////////////////////////////
			// script
			////////////////////////////
			public CharaCtrl	CharaScript;	// 触れた時に反応するスクリプトが書いてある

			////////////////////////////
			// chara
			////////////////////////////
			public GameObject		goObj;			// パーティクル用GameObject
			public TweenPosition	twpObj;			// 表示位置
			public GameObject		goObjImgChara;	// 画像用GameObject
			public BoxCollider		bcObjImgChara;	// タッチ用
			public TweenPosition	twpObjImgChara;	// 画像の表示位置
			public UISprite			uisObjImgChara;	// 表示するスプライト
			public UISpriteAnimation uisaObjImgChara;	// アニメーション機能
			public GameObject		goObjImgEat;	// 食べてる時の画像用GameObject
			public GameObject		goObjImgSerif;	// チャラセリフ用GameObject
			public UISprite			uisObjImgSerif;	// 表示するスプライト

			////////////////////////////
			// コンストラクタ
			////////////////////////////
			public ObjCharaType
			(
				CharaCtrl	scriptinit = null,
				int			iInit = 0,
				GameObject	goInit = null,
				BoxCollider bcInit = null,
				UIWidget	uiwInit = null,
				UISprite	uisInit = null,
				UISpriteAnimation uisaInit = null,
				UILabel		uilInit = null,
				TweenPosition twpInit = null,
				TweenScale	twsInit = null,
				TweenAlpha	twaInit = null,
				BtnMng		bmInit = null,
				Food		foodscriptInit = null
			)
			{
				// Every GameObject field gets the same goInit, both TweenPosition fields get
				// twpInit and both sprite fields get uisInit. Called with no arguments, it yields
				// a value whose references are all null, and each part must then be assigned on
				// its own.
				CharaScript = scriptinit;
				goObj = goInit;		
				twpObj = twpInit;	
				goObjImgChara = goInit;
				bcObjImgChara = bcInit;
				twpObjImgChara = twpInit;
				uisObjImgChara = uisInit;
				uisaObjImgChara = uisaInit;
				goObjImgEat = goInit;
				goObjImgSerif = goInit;
				uisObjImgSerif = uisInit;
			}
		}

		// Food
		public struct ObjFoodType
		{
			////////////////////////////
			// food
			////////////////////////////
			public int				iNum;			// 通し番号
			/// <summary>
			/// The constructor sets this from the same iInit as iNum, so ObjFoodType(3) gives iNum
			/// 3 and iFoodType 3; addListLastFood sets the two separately.
			/// </summary>
			public int				iFoodType;		// 電池の種類
			public GameObject		goObj;			// 使うゲームオブジェ
			public BtnMng			bmObj;			// BtnMng
			public BoxCollider		bcObj;			// BoxCollider
			public UIWidget			uiwObj;			// UIWidget
			public UISprite			uisObj;			// UISprite
			public UISpriteAnimation uisaObj;		// UISpriteAnimation
			public TweenPosition	twpObj;			// 表示位置
			public TweenColor		twcObj;			// 色変更
			public TweenScale		twsObj;			// サイズ変更
			public Food				foodscriptObj;	// このクラスのスクリプトを変数へ

			////////////////////////////
			// コンストラクタ
			////////////////////////////
			public ObjFoodType
			(
				int				iInit = 0,				// iNum,iFoodTypeの初期化用
				GameObject		goInit = null,
				BoxCollider		bcInit = null,
				UIWidget		uiwInit = null,
				UISprite		uisInit = null,
				UISpriteAnimation uisaInit = null,
				UILabel			uilInit = null,
				TweenPosition	twpInit = null,
				TweenColor		twcInit = null,
				TweenScale		twsInit = null,
				TweenAlpha		twaInit = null,
				BtnMng			bmInit = null,
				Food			foodscriptInit = null
			 )
			{
				// Here each component field takes its own argument. new ObjFoodType() with no
				// arguments gives iNum 0, iFoodType 0 and all references null, which is how
				// addListLastFood starts an entry before filling it.
				iNum = iInit;
				iFoodType = iInit;
				goObj = goInit;
				bmObj = bmInit;
				bcObj = bcInit;
				uiwObj = uiwInit;
				uisObj = uisInit;
				uisaObj = uisaInit;
				twpObj = twpInit;
				twcObj = twcInit;
				twsObj = twsInit;
				foodscriptObj = foodscriptInit;
			}
		}

		// Popup
		// Gallery
		public struct ObjPopUpGalleryIndex
		{
			////////////////////////////
			// popupGalleryIndex
			////////////////////////////
			public GameObject		goObj;			// よく使うからGameObjectだけ

			////////////////////////////
			// コンストラクタ
			////////////////////////////
			public ObjPopUpGalleryIndex
			(
				GameObject	goInit = null
			)
			{
				// A single-field wrapper; a default value has goObj null.
				goObj = goInit;
			}
		}
		/// <summary>
		/// Groups the gallery popup root with its left and right controls and the page number
		/// display.
		/// </summary>
		public struct ObjPopUpGallery
		{
			////////////////////////////
			// popupGallery
			////////////////////////////
			public GameObject		goObj;				// よく使うからGameObjectだけ
			public GameObject		goObjLeft;			// Left
			public GameObject		goObjRight;			// Right
			public GameObject		goObjPageNum;		// PageNum

			////////////////////////////
			// コンストラクタ
			////////////////////////////
			public ObjPopUpGallery
			(
				GameObject	goInit = null
			)
			{
				// All four fields receive the same goInit, so left, right and page number must be
				// reassigned before they refer to different objects.
				goObj = goInit;
				goObjLeft = goInit;
				goObjRight = goInit;
				goObjPageNum = goInit;
			}
		}
		public struct ObjPopUpGalleryPage
		{
			////////////////////////////
			// popupGalleryPage
			////////////////////////////
			public GameObject		goObj;				// よく使うからGameObjectだけ
			public GameObject		goObjDetail1;		// Detail1
			public GameObject		goObjDetail2;		// Detail2
			public GameObject		goObjDetail3;		// Detail3
			public GameObject		goObjDetail4;		// Detail4

			////////////////////////////
			// コンストラクタ
			////////////////////////////
			public ObjPopUpGalleryPage
			(
				GameObject	goInit = null
			)
			{
				// All five fields receive goInit, so the four detail slots start as the same
				// object or all null.
				goObj = goInit;
				goObjDetail1 = goInit;
				goObjDetail2 = goInit;
				goObjDetail3 = goInit;
				goObjDetail4 = goInit;
			}
		}
		/// <summary>
		/// The gallery's detail background, with its close and voice controls.
		/// </summary>
		public struct ObjPopUpGalleryDetailBg
		{
			////////////////////////////
			// popupGalleryDetailBg
			////////////////////////////
			public GameObject		goObj;				// よく使うからGameObjectだけ
			public GameObject		goClose;			// Close
			public GameObject		goVoice;			// Voice

			////////////////////////////
			// コンストラクタ
			////////////////////////////
			public ObjPopUpGalleryDetailBg
			(
				GameObject	goInit = null
			)
			{
				goObj = goInit;
				goClose = goInit;
				goVoice = goInit;
			}
		}
		/// <summary>
		/// The character view inside the gallery detail, holding the character and its line (Serif)
		/// objects.
		/// </summary>
		public struct ObjPopUpGalleryDetailChara
		{
			////////////////////////////
			// popupGalleryDetailChara
			////////////////////////////
			public GameObject		goObj;				// よく使うからGameObjectだけ
			public GameObject		goChara;			// Chara
			public GameObject		goSerif;			// Serif
			////////////////////////////
			// コンストラクタ
			////////////////////////////
			public ObjPopUpGalleryDetailChara
			(
				GameObject	goInit = null
			)
			{
				goObj = goInit;
				goChara = goInit;
				goSerif = goInit;
			}
		}
		// Setting
		public struct ObjPopUpSetting
		{
			////////////////////////////
			// popupSetting
			////////////////////////////
			public GameObject		goObj;					// よく使うからGameObjectだけ
			public GameObject		goObjSetting;			// Setting
			public GameObject		goObjSettingSound;		// SettingSound
			public GameObject		goObjSettingStaff;		// SettingStaff
			public GameObject		goObjStaff;				// Staff
			public GameObject		goObjStaffBack;			// StaffBack

			////////////////////////////
			// コンストラクタ
			////////////////////////////
			public ObjPopUpSetting
			(
				GameObject	goInit = null
			)
			{
				// Every field, from the root down to the staff back control, is set to goInit.
				goObj = goInit;
				goObjSetting = goInit;
				goObjSettingSound = goInit;
				goObjSettingStaff = goInit;
				goObjStaff = goInit;
				goObjStaffBack = goInit;
			}
		}
		// Help
		public struct ObjPopUpHelp
		{
			////////////////////////////
			// popupHelp
			////////////////////////////
			public GameObject		goObj;				// よく使うからGameObjectだけ
			public GameObject		goContents;			// Contents
			public UISprite			uisContents;		// Contentsのスプライト
			public GameObject		goNext;				// Next
			public BtnMng			bmNext;				// Nextボタン
			public TweenScale		twsNext;			// twsNext

			////////////////////////////
			// コンストラクタ
			////////////////////////////
			public ObjPopUpHelp
			(
				GameObject		goInit = null,
				UISprite		uisInit = null,
				BtnMng			bmInit = null,
				TweenScale		twsInit = null
			)
			{
				// goObj, goContents and goNext all receive goInit, while the sprite, the button
				// and the scale tween each take their own argument.
				goObj = goInit;
				goContents = goInit;
				uisContents = uisInit;
				goNext = goInit;
				bmNext = bmInit;
				twsNext = twsInit;
			}
		}
		// Item
		public struct ObjPopUpItemAndShop
		{
			////////////////////////////
			// popupItemAndShop
			////////////////////////////
			public GameObject goObj;					// popupItemAndShop
			/// <summary>
			/// The field comments name the scene object each reference belongs to; several buttons
			/// are kept as a GameObject plus its BtnMng, collider and widget.
			/// </summary>
			public GameObject goCancel;					// popupItemAndShopCloseBtn
			public BtnMng bmCancel;						// popupItemAndShopCloseBtn
			public GameObject goItem;					// popupItemAndShopItemBtn
			public BtnMng bmItem;						// popupItemAndShopItemBtn
			public UISprite uisItem;					// popupItemAndShopItemBtn
			public BoxCollider bcItem;					// popupItemAndShopItemBtn
			public GameObject goItemBuy;				// popupItemAndShopItemBuy
			public GameObject goUse;					// popupItemAndShopUserBtn
			public BtnMng bmUse;						// popupItemAndShopUserBtn
			public BoxCollider bcUse;					// popupItemAndShopUserBtn
			public UIWidget uiwUse;						// popupItemAndShopUserBtn
			public UISprite uisUse;						// popupItemAndShopUserBtn
			public UIWidget uiwUseItemHave;				// popupItemAndShopUserBtnItemHave
			public UILabel uilUseHaveNumTxt;			// popupItemAndShopUserHaveNum
			public UIWidget uiwUseHaveNumTxt;			// popupItemAndShopUserBtnItemHaveNumText
			public GameObject goShop;					// popupItemAndShopShopBtn
			public BoxCollider bcShop;					// popupItemAndShopShopBtn
			public BtnMng bmShop;						// popupItemAndShopShopBtn
			public UIWidget uiwShop;					// popupItemAndShopShopBtn
			public GameObject goShopDetail;				// popupItemAndShopShopDetail
			public BtnMng bmShopDetail;					// popupItemAndShopShopDetail
			public BoxCollider bcShopDetail;			// popupItemAndShopShopDetail
			public UIWidget uiwShopDetail;				// popupItemAndShopShopDetail
			public GameObject goShopBuy;				// popupItemAndShopShopDetailBuy
			public BtnMng bmShopBuyCancel;				// popupItemAndShopShopDetailBuyCancel
			public BtnMng bmShopBuyOk;					// popupItemAndShopShopDetailBuyOk
			public BoxCollider bcShopBuyOk;				// popupItemAndShopShopDetailBuyOk
			public UISprite uisShopBuyOk;				// popupItemAndShopShopDetailBuyOk
			public UILabel uilBuyNumTxt;				// popupItemAndShopShopDetailBuyNumText
			public UILabel uilHaveMoneyTxt;				// popupItemAndShopShopDetailBuyHaveMoney
			public UILabel uilHaveItemTxt;				// popupItemAndShopShopDetailBuyHaveItem
			public BtnMng bmShopBuyNumUp;				// popupItemAndShopShopDetailBuyNumUp
			public BtnMng bmShopBuyNumDown;				// popupItemAndShopShopDetailBuyNumDown

			////////////////////////////
			// コンストラクタ
			////////////////////////////
			public ObjPopUpItemAndShop
			(
				GameObject goInit = null,
				UISprite uisInit = null,
				BtnMng bmInit = null,
				BoxCollider bcInit = null,
				UILabel uilInit = null,
				UIWidget uiwInit = null
			)
			{
				// Fills each field from the argument of its declared type, so one call can point
				// every button's components at the same object but never at distinct ones.
				goObj = goInit;					// よく使うからGameObjectだけ
				goCancel = goInit;
				bmCancel = bmInit;
				goItem = goInit;
				bmItem = bmInit;
				uisItem = uisInit;
				bcItem = bcInit;
				goItemBuy = goInit;
				goUse = goInit;
				bmUse = bmInit;
				bcUse = bcInit;
				uiwUse = uiwInit;
				uisUse = uisInit;
				uiwUseItemHave = uisInit;
				uilUseHaveNumTxt = uilInit;
				uiwUseHaveNumTxt = uiwInit;
				goShop = goInit;
				bcShop = bcInit;
				bmShop = bmInit;
				uiwShop = uiwInit;
				goShopDetail = goInit;
				bmShopDetail = bmInit;
				bcShopDetail = bcInit;
				uiwShopDetail = uiwInit;
				goShopBuy = goInit;
				bmShopBuyCancel = bmInit;
				bmShopBuyOk = bmInit;
				bcShopBuyOk = bcInit;		
				uisShopBuyOk = uisInit;		
				uilBuyNumTxt = uilInit;		
				uilHaveMoneyTxt = uilInit;	
				uilHaveItemTxt = uilInit;	
				bmShopBuyNumUp = bmInit;	
				bmShopBuyNumDown = bmInit;	
			}		
		}
		public struct ObjPopUpItemBuyEnd
		{
			////////////////////////////
			// popupItemAndShop
			////////////////////////////
			public GameObject goObj;					// popupItemBuyEnd
			public UILabel uilBuyNumTxt;				// popupItemBuyEndBuyNumText

			////////////////////////////
			// コンストラクタ
			////////////////////////////
			public ObjPopUpItemBuyEnd
			(
				GameObject goInit = null,
				UISprite uisInit = null,
				BtnMng bmInit = null,
				BoxCollider bcInit = null,
				UILabel uilInit = null,
				UIWidget uiwInit = null
			)
			{
				// Only goInit and uilInit are stored; the parameter list is the same as the
				// item-and-shop constructor's.
				goObj = goInit;					// よく使うからGameObjectだけ
				uilBuyNumTxt = uilInit;
			}
		}
		public struct ObjEnding
		{
			////////////////////////////
			// ending
			////////////////////////////
			public GameObject goObj;						// よく使うからGameObjectだけ
			public GameObject goObjYes;						// Yesボタン
			public GameObject goObjNo;						// Noボタン
			public GameObject goObjNext;					// Nextボタン
			public GameObject goObjReset;					// Resetボタン
			public GameObject goEndStartText;				// EndStartText
			public GameObject goEpilogue;					// エピローグ

			////////////////////////////
			// コンストラクタ
			////////////////////////////
			public ObjEnding
			(
				GameObject goInit = null
			)
			{
				// All seven fields get goInit, goObjReset being set last.
				goObj = goInit;
				goObjYes = goInit;
				goObjNo = goInit;
				goObjNext = goInit;
				goEndStartText = goInit;
				goEpilogue = goInit;
				goObjReset = goInit;
			}
		}
		/// <summary>
		/// The reset confirmation: its root with yes and no buttons, all set to goInit by the
		/// constructor.
		/// </summary>
		public struct ObjReset
		{
			////////////////////////////
			// Reset
			////////////////////////////
			public GameObject goObj;						// よく使うからGameObjectだけ
			public GameObject goObjYes;						// Yesボタン
			public GameObject goObjNo;						// Noボタン

			////////////////////////////
			// コンストラクタ
			////////////////////////////
			public ObjReset
			(
				GameObject goInit = null
			)
			{
				goObj = goInit;
				goObjYes = goInit;
				goObjNo = goInit;
			}
		}
		////////////////////////////////////////
		// Enum
		////////////////////////////////////////
		// Menu回帰先設定
		public enum EnumBtnTarget
		{
			/// <summary>
			/// BtnMng.OnClick maps each value to a lookup. The first three use the tags Manager,
			/// Chara and MainPanel, Other uses GameObject.Find on strTOName, Self uses the button's
			/// own object and Parrent uses its parent. Unity saves serialized enum fields by their
			/// number, so renumbering would re-point buttons already set in the inspector.
			/// </summary>
			Manager		= 0,
			Chara		= 1,
			MainPanel	= 2,
			Other		= 3,
			Self		= 4, 
			Parrent		= 5, 
		}
		// Charaの状態
		public enum EnumCharaState
		{
			/// <summary>
			/// Numbered explicitly from 0 to 6. Where a state is saved as a serialized field it is
			/// stored by this number, so inserting a value in the middle would shift saved states.
			/// </summary>
			Idol		= 0,		// 待機
			Idoling		= 1,		// 通常アニメーション再生中
			Move		= 2,		// 移動中
			MoveEat		= 3,		// 餌へ向かう
			Eat			= 4,		// 食べてる中
			Serif		= 5,		// セリフ
			LvUp		= 6,		// Lvup時の演出
		}
		// ReDeclar
		// 座標等
		public struct CharaPosDataType
		{
			/// <summary>
			/// There is no constructor, so new CharaPosDataType() has every float at 0 and
			/// v3LvUpPos at Vector3.zero until assigned. The Min and Max pairs bound an area in X
			/// and Y.
			/// </summary>
			public float fXposMin;				// 左上
			public float fXposMax;				// 右下
			public float fYposMin;				// 左上
			public float fYposMax;				// 右下
			public float fXPosEatDiff;			// 餌上に表示される場合、少しX座標をずらす
			public float fYPosEatDiff;			// 餌上に表示される場合、少しY座標をずらす
			public float fYPosPivotDiff;		// Pivot調整
			public float fYPosDepth;			// 奥行表示のための判定用Y座標
			public Vector3 v3LvUpPos;			// Lv上った時の移動先
		}
		// Footer
		public struct ObjFooterBtn		// Object type
		{
			/// <summary>
			/// Footer and header buttons share one shape, the object with its BtnMng and
			/// TweenScale, kept as separate struct types per area.
			/// </summary>
			public GameObject		goObj;		// GameObject用
			public BtnMng			bmObj;		// Button用
			public TweenScale		twsObj;		// TweenScale
		}
		public struct ObjFooterStatus		// Object type
		{
			public GameObject		goObj;					// Status用
			public GameObject		goStockMobNo;			// Status用
			public UILabel			uilStockMobNo;			// Status用
		}
		/// <summary>
		/// Groups the footer root with five button structs, S_HaveFoodNo among them, while the
		/// stock count display lives in ObjFooterStatus.
		/// </summary>
		public struct ObjFooterType			// Enum type
		{
			public GameObject		goObj;						// Footer用
			public ObjFooterBtn		S_Food;						// Food用
			public ObjFooterBtn		S_HaveFoodNo;				// HaveFoodNo用
			public ObjFooterBtn		S_Gallery;					// Gallery用
			public ObjFooterBtn		S_Item;						// Item用
			public ObjFooterBtn		S_Setting;					// Setting用
		}
		// Header
		public struct ObjHeaderBtn			// Object type
		{
			public GameObject		goObj;		// GameObject用
			public BtnMng			bmObj;		// Button用
			public TweenScale		twsObj;		// TweenScale
		}
		public struct ObjHeaderStatus		// Object type
		{
			public GameObject		goObj;					// Status用

			/// <summary>
			/// Each status display is kept as a GameObject plus the component that draws it: a
			/// sprite for exp and level, and a label for the text values.
			/// </summary>
			public GameObject		goExp;					// Status用
			public UISprite			uisExp;					// Status用
			public GameObject		goExpText;				// Status用
			public UILabel			uilExpText;				// Status用
			public GameObject		goLv;					// Status用
			public UISprite			uisLv;					// Status用
			public GameObject		goMoneyText;			// Status用
			public UILabel			uilMoneyText;			// Status用
			public GameObject		goStockMobNo;			// Status用
			public UILabel			uilStockMobNo;			// Status用

			/// <summary>
			/// Only the object is kept for the review button, with no component references.
			/// </summary>
			public GameObject		goReviewBtn;		// Status用

		}
		/// <summary>
		/// S_Status is a nested struct, so copying it into a local and changing a label reference
		/// there leaves the header value unchanged until it is assigned back.
		/// </summary>
		public struct ObjHeaderType			// Enum type
		{
			public GameObject		goObj;						// Header用
			public ObjHeaderBtn		S_Help;						// Help用
			public ObjHeaderBtn		S_Review;					// Review用
			public ObjHeaderStatus	S_Status;					// Status用
		}
		/// <summary>
		/// OBJ trump.
		/// </summary>
		public struct ObjTrumpType
		{
			/// <summary>
			/// A card element with no constructor, so a new value has every reference null; twaObj
			/// fades alpha.
			/// </summary>
			public GameObject goObj;
			public UISprite	uisObj;			// UISprite
			public UISpriteAnimation uisaObj;		// UISpriteAnimation
			public TweenPosition	twpObj;			// 表示位置
			public TweenAlpha		twaObj;			// 色変更
		}
	}
}
