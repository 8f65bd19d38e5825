/*
 * Runs a Unity scene as a single manager that builds the NGUI screens, spawns food and coins,
 * tracks experience and level-ups, and opens and closes every pop-up. Saved progress is read from
 * and written back through the PPMng component (gcPP), whose fields the display code reads
 * directly. Awake loads the dialogue tables and Start picks the opening, game or ending view from
 * saved state. Update then drives food spawning and the item-boost timer. Most transitions are
 * timed coroutines started by name, which destroy and re-instantiate prefabs under goPanel1 to
 * goPanel5. Unused assets are unloaded after most removals.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyLibrary;
using static MyLibrary.MyDataType;
using MyNgui;
using MyLibrary_CSVLoad;

public class GameMng : GamePropertyMng
{
	/// <summary>
	/// Level-up dialogue table, loaded from taTextCSVLvUp in Awake and reloaded whenever the main
	/// table is reloaded.
	/// </summary>
	public static string[,]		sTextLvUp;
	/// <summary>
	/// Main dialogue table for the current lap, filled by textCSVRead; it is static, so other
	/// scripts can read it.
	/// </summary>
	public static string[,]		sText = null;

	/// <summary>
	/// Backing field for the instance property; set only by the first GameMng whose Awake runs.
	/// </summary>
	private static GameMng GameManagerInstance;

	/// <summary>
	/// Set when the app goes to the background, so that the catch-up spawning in OnApplicationPause
	/// runs only on a resume that follows a real pause.
	/// </summary>
	bool	bPauseJudge = false;

	/// <summary>
	/// Holds the voice prefab created after the opening; scOPVoicePlay destroys it once its clip
	/// has finished.
	/// </summary>
	GameObject	goOpeningVoice;
	AudioSource asVoice;

	static Dictionary< string, int > dk;
	static Dictionary< string, int > dl;
	static Dictionary< string, int > dm;
	static Dictionary< string, int > dn;
	static Dictionary< string, int > dp;

	public static GameMng instance {
		get {
			return GameManagerInstance;
		}
	}

	//****************************************************************************
	// メソッド↓
	//****************************************************************************
	//--------------------------------------------------
	// スタート
	//--------------------------------------------------
	private void Awake() {
		// A second copy of the manager destroys its own GameObject and returns before taking over
		// the static instance, so the first instance stays in charge.
		if ( GameManagerInstance != null ) {
			Destroy( this.gameObject );
			return;
		}

		GameManagerInstance = this;

		//キャッシュ取得
		gcPP = this.GetComponent< PPMng >();

		// The lap count chooses which dialogue CSV is loaded, and the level-up table is loaded
		// alongside it. gcPP must be cached on the line above because getGameLaps is read from it
		// here.
		textCSVRead( gcPP.getGameLaps() );
		sTextLvUp = MyCSVLoad.CSVLoad( taTextCSVLvUp, false );
	}

	//--------------------------------------------------
	// スタート
	//--------------------------------------------------
	void Start () {
		// The component and child lookups below must finish before the display branch at the end
		// of Start, since setGameDisplay and setHeader use these cached references.
		goUIRoot = GameObject.Find( "UI Root" );
		gcApp = this.GetComponent< AppMng >();
		gcSm = this.GetComponent< SocialMng >();

		// Returning to the first screen is not possible until nextScene activates this button.
		goFirstRoomBtn	= goPanel3.transform.FindChild( "Btn_FirstRoom" ).gameObject;
		goFirstRoomBtn.SetActive( false );

		bcFirstRoomBtn	= goFirstRoomBtn.GetComponent< BoxCollider >();
		uisFirstRoomBtn	= goFirstRoomBtn.GetComponent< UISprite >();

		goNextRoomBtn = goPanel3.transform.FindChild( "Btn_NextRoom" ).gameObject;

		goTwitterBoostBtn	= goPanel3.transform.FindChild( "BtnTwitterBoost" ).gameObject;
		uisTwitterBoostBtn	= goTwitterBoostBtn.GetComponent< UISprite >();
		bcTwitterBoostBtn	= goTwitterBoostBtn.GetComponent< BoxCollider >();

		psFoodParticle = goFoodParticle.GetComponent< ParticleSystem >();
		psCoinParticle	= goCoinParticle.GetComponent< ParticleSystem >();

		// Screen 1 is the main room and screen 2 is the second room opened by nextScene; Update
		// and OnApplicationPause spawn food only on screen 2.
		iScreenNo = 1;

		gcPP.getPPAudioSetting();
		// Setting 1 means sound on and any other value mutes everything through the global
		// AudioListener volume. setAudio flips the setting between 1 and 2.
		if ( gcPP.iAudioSetting == 1 ) {
			AudioListener.volume = 1.0f;
		} else {
			AudioListener.volume = 0.0f;
		}

		gcNGUIScalable = goUIRoot.GetComponent< NGUIUtilScalableUIRoot >();

		// These getters load saved values into gcPP fields such as iNowlv, iOpeningState and
		// iHelpState, which the branches below and the rest of the class read.
		gcPP.getPPNowLv();
		gcPP.getPPOpeningState();
		gcPP.getPPHelpState();
		gcPP.getPPHelp2State();
		gcPP.getPPHaveMoney();
		gcPP.getPPHaveItem();
		gcPP.getPPEndingState();
		gcPP.getPPReview();
		gcPP.getNowEND();
		gcPP.getPPCompCMState();
		gcPP.getCompEnd01();
		gcPP.getCompEnd02();
		gcPP.getCompEnd03();

		goWallTop	= GameObject.Find( "WallTop" );
		goWallDown	= GameObject.Find( "WallDown" );
		goWallRight = GameObject.Find( "WallRight" );
		goWallLeft	= GameObject.Find( "WallLeft" );

		asUIRoot = goUIRoot.GetComponent< AudioSource >();

		// Priority order: a saved "StoryEDnNow" state with iNowEND 1 reopens that ending story; an
		// empty ending state with iNowEND 1 goes straight to the game; a finished opening (state
		// 1) also goes to the game; otherwise the opening sequence starts.
		if ( gcPP.strEndingState == "StoryED1Now" && gcPP.iNowEND == 1 ) {
			ctrlPopUpEDStory( new string[] { "1" } );
		} else if ( gcPP.strEndingState == "StoryED2Now" && gcPP.iNowEND == 1 ) {
			ctrlPopUpEDStory( new string[] { "2" } );
		} else if ( gcPP.strEndingState == "StoryED3Now" && gcPP.iNowEND == 1 ) {
			ctrlPopUpEDStory( new string[] { "3" } );
		} else if ( gcPP.strEndingState == string.Empty && gcPP.iNowEND == 1 ) {
			setGameDisplay();
		} else if ( gcPP.iOpeningState == 1 ) {
			setGameDisplay();
		} else {
			setBgm();
			setOpeningDisplay();
		}

		// A story ball that was on screen when the app was last closed is shown again at a new
		// random spot.
		if ( gcPP.getPPScreenStoryBallNow() ) {
			screenStryBall();
		}

		// The bonus timer is checked only when a bonus was pending or time was left on it, as read
		// from the stored PlayerPrefs keys.
		if ( PlayerPrefs.GetInt( "PreBonusFlg" ) == 1 ||
			PlayerPrefs.GetFloat( "BonusRemainTime" ) > 0.0f ) {
			gcSm.remainBonusTimeJudge();
		}

		// Players who have left a review get the larger food cap iFoodMaxNumReview; callReview
		// makes the same change during a session.
		if ( gcPP.iReview == 1 ) {
			iFoodMaxNum = iFoodMaxNumReview;
		}

		// callReview sets JustReview to 1 before it opens the store link. On the next launch the
		// thanks pop-up is shown once and the flag is cleared.
		if ( PlayerPrefs.GetInt( "JustReview" ) == 1 ) {
			gcPP.setJustReview( 0 );
			ctrlPopUpReviewGet( true );
		}

		// The button to the second room stays hidden until the first help page has been seen
		// (iHelpState 1).
		if ( gcPP.iHelpState != 1 ) {
			goNextRoomBtn.SetActive( false );
		} else {
			goNextRoomBtn.SetActive( true );
		}
	}

	//--------------------------------------------------
	// 更新
	//--------------------------------------------------
	void Update() {
		//アイテム使用中
		if ( bItemUseFlg ) {
			// The boost timer counts up each frame and the boost ends on the first frame it goes
			// past fItemUseTime. setItemUseOnMidway seeds it from the saved value.
			fItemUseTimer += Time.deltaTime;

			if ( fItemUseTimer <= fItemUseTime ) {
			} else {
				setItemUseEnd();
			}
		} else {
		}

		//CMボーナスアイテム使用中
		gcSm.bonusTimeNow();

		//餌発生
		if ( gcPP.iOpeningState == 1 &&
			 listFoodAppear.Count < iFoodMaxNum &&
			 iScreenNo == 2 ) {
			// Spawning happens only when the opening is done, fewer than iFoodMaxNum foods are on
			// screen and screen 2 is shown. In every other case the timer is zeroed, so a new
			// interval starts each time spawning resumes.
			fFoodAppearTimer += Time.deltaTime;

			// The timer restarts at zero rather than carrying over the remainder, so a long frame
			// never produces two foods.
			if ( fFoodInterval <= fFoodAppearTimer ) {
				fFoodAppearTimer = 0;
				setAppearFood();
			}
		} else {
			fFoodAppearTimer = 0.0f;
		}
	}

	//--------------------------------------------------
	// ゲームのセリフファイル
	//--------------------------------------------------
	void textCSVRead( int LapNo ) {
		// Any lap other than 1, 2 or 3 falls back to the first table; for example, lap 4 loads
		// taTextCSV1.
		if ( LapNo == 1 ) {
			sText = MyCSVLoad.CSVLoad( taTextCSV1, false );
		} else if ( LapNo == 2 ) {
			sText = MyCSVLoad.CSVLoad( taTextCSV2, false );
		} else if ( LapNo == 3 ) {
			sText = MyCSVLoad.CSVLoad( taTextCSV3, false );
		} else {
			sText = MyCSVLoad.CSVLoad( taTextCSV1, false );
		}
	}

	//--------------------------------------------------
	// OnApplicationPause
	//--------------------------------------------------
	void OnApplicationPause( bool isPause ) {
		// Only the resume side does work, and only when the game is on screen 2. The component
		// references are fetched again before they are used.
		if ( isPause ) {
			// バックグラウンドへ移行した時に呼ばれます
			bPauseJudge = true;
		} else if ( bPauseJudge && iScreenNo == 2 ) {
			bPauseJudge = false;
			gcApp = this.GetComponent< AppMng >();
			gcPP = this.GetComponent< PPMng >();

			int iAppearNum = 0;
			string strTmp = gcPP.getPPELastFoorAppearTime();

			// No catch-up happens without a saved spawn time or at the maximum level. The saved
			// value is the tick count string that setAppearFood writes on each spawn.
			if ( strTmp != null &&
				strTmp != string.Empty &&
				gcPP.iNowlv < iMaxLv ) {
				long tmp	= System.Convert.ToInt64( strTmp );
				long tmpS	= System.DateTime.Now.Ticks;
				// The tick difference divided by TicksPerSecond gives whole seconds spent away.
				// Dividing by fFoodAppearTime and truncating gives the number of spawns missed;
				// for example, 95 s away with a 30 s interval gives 3.
				long timeC	= ( tmpS - tmp ) / System.TimeSpan.TicksPerSecond;

				int CeCoNum	= ( int )( timeC / fFoodAppearTime );

				// The count is trimmed so that the total does not exceed the cap. With a cap of
				// 10, 4 foods on screen and 9 missed, 9 - (4 + 9 - 10) = 6 are added. A negative
				// count, from a clock set back, is clamped to 0.
				if ( iFoodMaxNum < CeCoNum + listFoodAppear.Count ) {
					CeCoNum -= listFoodAppear.Count + CeCoNum - iFoodMaxNum;
				} else if ( CeCoNum < 0 ) {
					CeCoNum = 0;
				}

				for ( int i = 0; i < CeCoNum; i++ ) {
					setAppearFood();
				}
			}
		}
	}

	//--------------------------------------------------
	// ゲーム画面へ遷移
	//--------------------------------------------------
	public void nextScene() {
		goPanel3.GetComponent< UIPanel >().alpha = 1;

		// iScreenNo must be 2 before startScreen2ApperFood runs, because that method does nothing
		// on any other screen.
		iScreenNo = 2;

		//背景
		createBg( 2 );

		//ゲーム内のキャラ出現
		startScreen2ApperFood();

		//初回チュートリアル
		if ( goTutoArrow ) {
			// Entering the room for the first time removes the tutorial arrow from endOPStory and
			// the half-transparent input blocker.
			Destroy( goTutoArrow );
			goTutoArrow = null;
			Resources.UnloadUnusedAssets();

			goAllNoneActiveHalf.SetActive( false );
		}

		if ( gcPP.iHelpState2 == 0 ) {
			openPopUp( new string[] { "Help" } );
		}

		// チュートリアル
		if ( gcPP.iNowlv == 1 && gcPP.iNowExp == 0 && gcPP.getPPFoodAppearNum( 1 ) <= 0 ) {
			for ( int i = 0; i < 10; i++ ) {
				setAppearFood();
			}
		}

		// The screen-1 header and footer are destroyed and the structs replaced with empty ones,
		// so no stale references remain. Only a header is rebuilt for screen 2.
		Destroy( S_Header.goObj );
		S_Header = new ObjHeaderType();
		Destroy( S_Footer.goObj );
		S_Footer = new ObjFooterType();

		setHeader( 2 );

		//持ってるフード数を取得
		gcPP.getPPHaveFood();
		// Must follow setHeader(2), because uilStockMobNo is assigned only when the type-2 header
		// is built.
		updateFoodtext();

		goFirstRoomBtn.SetActive( true );

		// Coins stay in the scene between screens and are only hidden or shown, so they reappear
		// here above other widgets at depth 10000.
		changeMoney( true );

		gcSm.weCanSocial();

		// The character exists only on screen 1, so it is destroyed here and rebuilt by firstScene
		// through createChara.
		if ( S_ObjChara.goObj ) {
			Destroy( S_ObjChara.goObj );
			S_ObjChara = new ObjCharaType();
		}

		//ストーリーアイテム
		if ( gcPP.getPPScreenStoryBallNow() ) {
			// The story ball object is kept but hidden and made untouchable while in the second
			// room; firstScene turns it back on.
			goStoryBall.GetComponent< UISprite >().enabled = false;
			goStoryBall.GetComponent< BoxCollider >().enabled = false;
		}

		//CMボール
		if ( goCMBall ) {
			destroyCMBall();
		}

		//戻るボタンを使えなくする
		goNextRoomBtn.SetActive( false );

		reviewIconScreen();
	}

	//　評価リンク用
	public void reviewIconScreen() {
		// The review icon stays visible only after a review has been left (iReview 1).
		if ( gcPP.iReview == 1 ) {
			AdsManager.instance.ctrlShowIcon( ( int )AdsManager.IconNum.REVIEW, true );
		} else {
			AdsManager.instance.ctrlShowIcon( ( int )AdsManager.IconNum.REVIEW, false );
		}
	}

	//--------------------------------------------------
	// ネクストルーム（最初のゲーム画面）へ
	//--------------------------------------------------
	void firstScene() {
		goPanel3.GetComponent< UIPanel >().alpha = 1;

		iScreenNo = 1;

		goFirstRoomBtn.SetActive( false );

		// Food objects are destroyed, but the per-type spawn counts kept in gcPP are not reset, so
		// startScreen2ApperFood rebuilds the same number of foods when the room is entered again.
		clearFood();

		Destroy( S_Header.goObj );
		S_Header = new ObjHeaderType();
		Destroy( S_Footer.goObj );
		S_Footer = new ObjFooterType();

		AdsManager.instance.ctrlShowIcon( ( int )AdsManager.IconNum.REVIEW, true );

		setBgm( "BGM1" );

		createBg();

		setHeader( 1 );

		// The experience needed for the next level must be fetched before setExpGuage divides by
		// it.
		getNextLvExp();

		gcPP.getPPExp();
		setExpGuage();

		// Restarts any boost that was still running when the player left, without charging again.
		setItemUseOnMidway();

		changeMoney( false );

		// Character position data must be set before createChara places the sprite.
		setCharaPosData();
		createChara();

		if ( gcPP.getPPScreenStoryBallNow() ) {
			goStoryBall.GetComponent< UISprite >().enabled = true;
			goStoryBall.GetComponent< BoxCollider >().enabled = true;
		}

		goNextRoomBtn.SetActive( true );
		AdsManager.instance.ctrlShowIcon( ( int )AdsManager.IconNum.REVIEW, true );

		// The boost button collider stays off on screen 1; setHeader(1) already hides its sprite.
		bcTwitterBoostBtn.enabled = false;
	}

	//--------------------------------------------------
	// 餌をクリア
	//--------------------------------------------------
	void clearFood() {
		GameObject[] goClear;

		// Food is found by its "Food" tag rather than through listFoodAppear, so objects missing
		// from the list are removed too. The list is then replaced with an empty one.
		goClear = GameObject.FindGameObjectsWithTag( "Food" );
		foreach ( GameObject goTmp in goClear ) {
			Destroy( goTmp );
		}
		goClear = null;

		listFoodAppear = new List< ObjFoodType >();

		Resources.UnloadUnusedAssets();
	}

	void clearMoney() {
		GameObject[] goClear;

		goClear = GameObject.FindGameObjectsWithTag( "Money" );
		foreach ( GameObject goTmp in goClear ) {
			Destroy( goTmp );
		}
		goClear = null;

		Resources.UnloadUnusedAssets();
	}

	void changeMoney( bool flg ) {
		GameObject[] goMoneyArr;

		goMoneyArr = GameObject.FindGameObjectsWithTag( "Money" );

		// FindGameObjectsWithTag returns an empty array when nothing matches, so with no coins the
		// loop simply does nothing.
		if ( goMoneyArr != null ) {
			foreach( GameObject goTmp in goMoneyArr ) {
				if ( flg ) {
					// true shows the coins above other widgets; false sends them to depth -1 and
					// disables the sprites, so they stay in place but cannot be seen.
					goTmp.GetComponent< UISprite >().depth = 10000;
					goTmp.GetComponent< UISprite >().enabled = true;
				} else {
					goTmp.GetComponent< UISprite >().depth = -1;
					goTmp.GetComponent< UISprite >().enabled = false;
				}
			}
		}

		goMoneyArr = null;
	}

	//--------------------------------------------------
	// チュートリアル用の矢印を表示
	//--------------------------------------------------
	public void screenArrow( int tmpNo ) {
		// The arrow prefab is chosen by number; for example, 1 loads "tutorialArrow1".
		goTutoArrow = MyMethod.setInstantiate( strGameResPath + "tutorialArrow" + tmpNo.ToString() );

		Vector3 v3tmp;

		switch ( tmpNo ) {
			case 1:
				// Arrow 1 is placed 101 units below the next-room button it is parented to; other
				// numbers sit on the button itself.
				v3tmp = new Vector3( 0.0f, -101.0f, 0.0f );
				break;
			default:
				v3tmp = Vector3.zero;
				break;
		}

		MyMethod.setParrent( ref goTutoArrow, ref goNextRoomBtn, Vector3.one, v3tmp, "Under" );
	}

	//--------------------------------------------------
	// 2画面目のゲーム開始時にデータより、食べ物生成
	//--------------------------------------------------
	public void startScreen2ApperFood() {
		if ( iScreenNo == 2 ) {
			int iAppearNum = 0;

			// Rebuilds the foods saved for each of the three types at fresh random positions: x is
			// an integer from -248 to 247 (the int overload of Range excludes the top value) and y
			// lies between the bottom and top walls.
			for ( int i = 1; i <= 3; i++ ) {
				iAppearNum = gcPP.getPPFoodAppearNum( i );
				if ( 0 < iAppearNum ) {
					for ( int j = 0; j < iAppearNum; j++ ) {
						// Food ids wrap back to 1 instead of overflowing, so every id stays
						// positive; setAppearFood uses the same rule.
						if ( iListFoodNum < int.MaxValue ) {
							iListFoodNum++;
						} else {
							iListFoodNum = 1;
						}
						MyMethod.addListLastFood( ref( listFoodAppear ), iListFoodNum, i, strGameResPath + "Food/Food" + i.ToString() );

						float fPosX = UnityEngine.Random.Range( -248, 248 );
						float fPosY = UnityEngine.Random.Range( goWallDown.transform.localPosition.y, goWallTop.transform.localPosition.y );

						MyMethod.setParrent( ref( listFoodAppear ), ref( goPanel2 ), Vector3.one, new Vector3( fPosX, fPosY, 0.0f ), "Under" );
					}
				}
			}

			// After the saved foods, the same catch-up calculation as OnApplicationPause adds the
			// spawns missed while the room was closed, capped at iFoodMaxNum.
			iAppearNum = 0;
			string strTmp = gcPP.getPPELastFoorAppearTime();

			if ( strTmp != null &&
				strTmp != string.Empty &&
				gcPP.iNowlv < iMaxLv &&
				iScreenNo == 2 ) {

				long tmp	= System.Convert.ToInt64( strTmp );
				long tmpS	= System.DateTime.Now.Ticks;
				long timeC	= ( tmpS - tmp ) / System.TimeSpan.TicksPerSecond;

				int CeCoNum	= ( int )( timeC / fFoodAppearTime );

				if ( iFoodMaxNum < CeCoNum + listFoodAppear.Count ) {
					CeCoNum -= listFoodAppear.Count + CeCoNum - iFoodMaxNum;
				} else if ( CeCoNum < 0 ) {
					CeCoNum = 0;
				}

				for ( int i = 0; i < CeCoNum; i++ ) {
					setAppearFood();
				}
			}
		}
	}

	//--------------------------------------------------
	// ストーリーアイテム画面生成
	//--------------------------------------------------
	public void screenStryBall() {
		// A story ball appears at most once per level; addExp checks getPPNowLvScreenBall before
		// calling this.
		goStoryBall = MyMethod.setInstantiate( strGameResPath + "StoryBall" );

		float fPosX = UnityEngine.Random.Range( -270.0f, 270.0f );
		float fPosY = UnityEngine.Random.Range( -260.0f, 100.0f );

		MyMethod.setParrent( ref( goStoryBall ), ref( goPanel2 ), Vector3.one, new Vector3( fPosX, fPosY, 0.0f ), "Under" );
		// Depth is the negated local y, so lower objects draw in front; y = -200 gives depth 200
		// and y = 50 gives depth -50.
		goStoryBall.GetComponent< UISprite >().depth = Mathf.RoundToInt( goStoryBall.transform.localPosition.y * -1.0f );
		// The button carries level and lap, which getStoryBall receives back as its two arguments.
		goStoryBall.GetComponent< BtnMng >().strArrArg = new string[] { gcPP.iNowlv.ToString(), gcPP.getGameLaps().ToString() };

		// Both flags are saved: one stops a second ball this level, the other lets Start and
		// firstScene restore the ball.
		gcPP.setPPNowLvScreenBall( true );
		gcPP.setPPScreenStoryBallNow( true );

		// The dialogue tables are reloaded at this point; ctrlPopUpStory may have loaded another
		// lap's table while browsing the gallery.
		textCSVRead( gcPP.getGameLaps() );
		sTextLvUp = MyCSVLoad.CSVLoad( taTextCSVLvUp, false );
	}

	//--------------------------------------------------
	// ストーリーアイテム取得
	//--------------------------------------------------
	public void getStoryBall( string[] str ) {
		setOneShot( "shine" );

		// str[0] is the level and str[1] is the lap, as stored in the ball's button by
		// screenStryBall.
		int Lv = int.Parse( str[0] );
		int No = int.Parse( str[1] );

		// Records the ball as collected and clears the on-screen flag, so a restart does not bring
		// it back.
		gcPP.setPPGetStoryBall( Lv, No );
		gcPP.setPPScreenStoryBallNow( false );

		ctrlPopUpItemGet( Lv, No );

		// ctrlPopUpItemGet creates no backdrop, so one is added on goPanel4 here.
		goPopUpBgBlack = MyMethod.setInstantiate( strGameResPath + "PopUpBgBlack" );
		MyMethod.setParrent( ref( goPopUpBgBlack ), ref( goPanel4 ), Vector3.one, Vector3.zero, "None" );

		Destroy( goStoryBall );
		goStoryBall = null;
		Resources.UnloadUnusedAssets();
	}

	//--------------------------------------------------
	// ストーリーアイテム取得（訪問時）
	//--------------------------------------------------
	public void getStoryBall2( string[] str ) {
		// Same as getStoryBall but with no sound, save or cleanup; only the pop-up is shown.
		int Lv = int.Parse( str[0] );
		int No = int.Parse( str[1] );

		ctrlPopUpItemGet( Lv, No );
	}

	//--------------------------------------------------
	// CMボール画面生成
	//--------------------------------------------------
	public void screenCMBall() {
		// Only one CM ball can exist; a second call while one is shown does nothing.
		if ( !goCMBall ) {
			goCMBall = MyMethod.setInstantiate( strGameResPath + "CMBall" );

			float fPosX = UnityEngine.Random.Range( -270.0f, 270.0f );
			float fPosY = UnityEngine.Random.Range( -260.0f, 100.0f );

			MyMethod.setParrent( ref( goCMBall ), ref( goPanel2 ), Vector3.one, new Vector3( fPosX, fPosY, 0.0f ), "Under" );

			// Uses the same depth-by-height rule as the story ball.
			goCMBall.GetComponent< UISprite >().depth = Mathf.RoundToInt( goCMBall.transform.localPosition.y * -1.0f );
		}
	}

	//--------------------------------------------------
	// CMボール取得
	//--------------------------------------------------
	public void getCMBall() {
		setOneShot( "shine" );

		ctrlPopUpCMBallGet( true );
		destroyCMBall();
	}

	//--------------------------------------------------
	// CMボール画面消去
	//--------------------------------------------------
	private void destroyCMBall() {
		Destroy( goCMBall );
		goCMBall = null;
		Resources.UnloadUnusedAssets();
	}

	//--------------------------------------------------
	// BGMの再生
	//--------------------------------------------------
	public void setBgm( string strBgmName = "" ) {
		// An existing BGM source is destroyed first. Called with no name it stops there, which is
		// how setEndingStart silences the music.
		if ( asBgm ) {
			Destroy( asBgm );
			asBgm = null;
			Resources.UnloadUnusedAssets();

			if ( strBgmName == string.Empty ) {
				return;
			}
		}

		goTmp = GameObject.Find( "BGM" );
		// Each track gets a new AudioSource on the "BGM" object, loaded from Resources
		// "Sounds/<name>" and looped at full volume.
		asBgm = goTmp.AddComponent< AudioSource >();
		goTmp = null;

		asBgm.clip = Resources.Load( "Sounds/" + strBgmName ) as AudioClip;
		asBgm.loop = true;
		asBgm.volume = 1.0f;
		asBgm.Play();
	}

	//--------------------------------------------------
	// SEの再生
	//--------------------------------------------------
	public void setOneShot( string strSEName ) {
		goTmp = GameObject.Find( "Sound" );

		// Finished sources on the "Sound" object are removed before a new one is added, so sources
		// do not pile up. Effects that are still playing are left alone and can overlap.
		AudioSource[] UsArr = goTmp.GetComponents< AudioSource >();

		for ( int i = 0; i < UsArr.Length; i++ ) {
			if ( !UsArr[i].isPlaying ) {
				Destroy( UsArr[i] );
				UsArr[i] = null;
			}
		}

		Resources.UnloadUnusedAssets();

		asOneShot = goTmp.AddComponent< AudioSource >();
		goTmp = null;

		asOneShot.clip = Resources.Load( "Sounds/" + strSEName ) as AudioClip;
		asOneShot.PlayOneShot( asOneShot.clip );
	}

	//--------------------------------------------------
	// オープニング表示
	//--------------------------------------------------
	public void setOpeningDisplay() {
		AdsManager.instance.ctrlShowIcon( ( int )AdsManager.IconNum.REVIEW, false );

		goPanel3.SetActive( true );
		goPanel4.SetActive( true );

		setBgm( "BGM1" );

		// The opening starts from the "OPening" prefab on goPanel5; later pages come from
		// setObjOpening as "OP<n>".
		goOpening = MyMethod.setInstantiate( strOpeningResPath + "OPening" );
		MyMethod.setParrent( ref( goOpening ), ref( goPanel5 ), Vector3.one, Vector3.zero, "Under" );
	}

	//--------------------------------------------------
	// オープニングオブジェ
	//--------------------------------------------------
	public void setObjOpening( string strNum ) {
		goOpening = MyMethod.setInstantiate( strOpeningResPath + "OP" + strNum );
		MyMethod.setParrent( ref( goOpening ), ref( goPanel5 ), Vector3.one, Vector3.zero, "Under" );
	}

	//--------------------------------------------------
	// オープニング進行
	//--------------------------------------------------
	public void setOpNext( string[] strArrArg ) {
		// The tap sound plays and the button tween restarts at once; the page change waits inside
		// scOpNext.
		goOPTap.GetComponent< AudioSource >().PlayOneShot( goOPTap.GetComponent< AudioSource >().clip );

		twsOPTap.ResetToBeginning();
		twsOPTap.Play();

		startFadeInOut();

		StartCoroutine( "scOpNext", strArrArg[0] );
	}
	private IEnumerator scOpNext( string strNextNum ) {
		// The 1.1 s wait matches the other calls that follow startFadeInOut, so the page changes
		// while the fade covers the screen.
		yield return new WaitForSeconds( 1.1f );

		Destroy( goOpening );
		goOpening = null;

		// Pages continue until the number requested passes iOpeningNum. With iOpeningNum 3, a tap
		// carrying "3" loads OP3 and sets the next argument to "4"; the following tap sees 4 > 3,
		// tears the opening down and starts the game.
		if ( iOpeningNum < int.Parse( strNextNum ) ) {
			Destroy( goOPEDBg );
			Destroy( goOPTap );
			goOPEDBg = null;
			goOPTap = null;
			bmOPTap = null;
			twsOPTap = null;

			Resources.UnloadUnusedAssets();

			setGameDisplay();
		} else {
			Resources.UnloadUnusedAssets();
			setObjOpening( strNextNum );

			bmOPTap.strArrArg[0] = ( int.Parse( strNextNum ) + 1 ).ToString();

			// The tap button's scale and tween are reset so it animates again on the next tap.
			MyMethod.setLocalScale( ref( goOPTap ), Vector3.one );
			twsOPTap.enabled = false;
			twsOPTap.ResetToBeginning();
		}
	}

	// オープニング終了
	public void endOPStory() {
		Resources.UnloadUnusedAssets();

		// Builds the game screen before the speech bubble, since popUpAfterOPText uses goLvUpText,
		// which the header creates.
		setGameDisplay();

		popUpAfterOPText();

		AdsManager.instance.ctrlShowBanner( ( int )AdsManager.BannerNum.AD_PLACEMENT1, true );

		AdsManager.instance.ctrlShowIcon( ( int )AdsManager.IconNum.REVIEW, true );	//　広告アイコン出力

		// Points the new player at the next-room button; nextScene removes the arrow.
		screenArrow( 1 );
	}

	//--------------------------------------------------
	// ゲーム画面表示
	//--------------------------------------------------
	public void setGameDisplay() {
		AdsManager.instance.ctrlShowIcon( ( int )AdsManager.IconNum.REVIEW, true );

		// Saves the opening as finished, so Start skips it on later launches.
		gcPP.setPPOpeningState();

		setCharaPosData();

		createBg();
		createChara();
		setHeader( 1 );

		getNextLvExp();

		gcPP.getPPExp();
		setExpGuage();

		// Loads food specs, which addExp reads as fArrFoodSpec[type, 1].
		setFoodSpec();

		// The spawn interval returns to the normal fFoodAppearTime; setItemUseEnd and
		// setFoodFeaverEnd reset it the same way.
		fFoodInterval = fFoodAppearTime;
		setItemUseOnMidway();

		//Lv1始まり用（仮）
		if ( gcPP.iNowlv == 1 && gcPP.iNowExp == 0 && gcPP.getPPFoodAppearNum( 1 ) <= 0 ) {
			// Same new-save test as the tutorial in nextScene: a fresh player gets 200 money once.
			gcPP.setPPAddMoneyPlus( 200 );
			updateMoneytext();
		}
	}

	//--------------------------------------------------
	// アイテム使用中に購入後に行ったとき
	//--------------------------------------------------
	public void setItemUseOnMidway() {
		// A saved value above zero means a boost was running, so it is resumed with argument "0",
		// which skips the charge and the shop close in setItemUse.
		fItemUseTimer = gcPP.getPPItemRestTime();

		if ( 0.0f < fItemUseTimer ) {
			string[] strArrTmp = { "0" };
			setItemUse( strArrTmp );
		}
	}

	//--------------------------------------------------
	// 経験値バー
	//--------------------------------------------------
	public void setExpGuage() {
		// Below the last level the label shows current/needed and the bar shows the ratio; 30 of
		// 120 gives 0.25. At the maximum level both are shown full.
		if ( ( gcPP.iNowlv + 1 ) <= iMaxLv ) {
			S_Header.S_Status.uilExpText.text	= gcPP.iNowExp.ToString() + "/" + iNeedExpNextLv.ToString();

			float fNowExp = ( float )( gcPP.iNowExp ) / ( float )( iNeedExpNextLv );

			S_Header.S_Status.uisExp.fillAmount	= fNowExp;
		} else {
			S_Header.S_Status.uilExpText.text	= iNeedExpNextLv.ToString() + "/" + iNeedExpNextLv.ToString();
			S_Header.S_Status.uisExp.fillAmount	= 1;
		}
	}

	//--------------------------------------------------
	// ヘッダー、フッター生成
	//--------------------------------------------------
	public void setHeader( int iHeaderType ) {
		// Type 1 builds the screen-1 header and footer and caches their parts. Any other value
		// builds only the smaller next-room header with money and stock labels.
		if ( iHeaderType == 1 ) {
			S_Header.goObj = MyMethod.setInstantiate( strGameResPath + "Header" );
			MyMethod.setParrent( ref( S_Header.goObj ), ref( goPanel3 ), "Top" );

			S_Header.S_Help.goObj = S_Header.goObj.transform.FindChild( "Help" ).gameObject;

			S_Header.S_Status.goObj				= S_Header.goObj.transform.FindChild( "Status" ).gameObject;

			S_Footer.goObj = MyMethod.setInstantiate( strGameResPath + "Footer" );
			MyMethod.setParrent( ref( S_Footer.goObj ), ref( goPanel3 ), "Under" );

			S_Footer.S_Item.goObj			= S_Footer.goObj.transform.FindChild( "Item" ).gameObject;
			S_Footer.S_Gallery.goObj		= S_Footer.goObj.transform.FindChild( "Gallery" ).gameObject;
			S_Footer.S_Setting.goObj		= S_Footer.goObj.transform.FindChild( "Setting" ).gameObject;
			S_Footer.S_Food.goObj			= S_Footer.goObj.transform.FindChild( "Food" ).gameObject;
			S_Footer.S_HaveFoodNo.goObj		= S_Footer.goObj.transform.FindChild( "Food/HaveFoodNo" ).gameObject;

			goLvUpText						= S_Footer.goObj.transform.FindChild( "PopUPText" ).gameObject;
	        uilLvUpText						= goLvUpText.transform.FindChild( "textLabel" ).gameObject.GetComponent< UILabel >();
			goLvUpText.SetActive( false );

			goFoodEffect	= S_Footer.S_Food.goObj.transform.FindChild( "TwnFood" ).gameObject;

			//持ってるフード数を取得
			gcPP.getPPHaveFood();
			S_Footer.S_HaveFoodNo.goObj.GetComponent< UILabel >().text = gcPP.iHaveFood.ToString();

			//持ってるエサの数が0だったら
			if ( gcPP.iHaveFood <= 0 ) {
				// With no food in stock the food button is greyed to RGB 70.
				S_Footer.S_Food.goObj.GetComponent< UISprite >().color = new Color32( 70, 70, 70, 255 );
			}

			//ボタンのプロパティ格納
			getFooterBtnProperty( ref S_Footer.S_Item );
			getFooterBtnProperty( ref S_Footer.S_Gallery );
		
			getHeaderBtnProperty( ref S_Header.S_Help );
			getFooterBtnProperty( ref S_Footer.S_Setting );
			getHeaderStatusProperty( ref S_Header.S_Status );

			setStatusLvImg();

			//ED時ゲーム開始させたくないので
			if ( bEndingEnd ) {
				// After the ending has been played, the item button collider is turned off so a
				// boost cannot be started.
				S_Footer.S_Item.goObj.GetComponent< BoxCollider >().enabled = false;
			}

			// The boost button and the bonus timer label are visible only in the second room; the
			// else branch turns them back on.
			uisTwitterBoostBtn.enabled = false;
			gcSm.uilNextTimeLabel.enabled = false;
		} else {
			/****************************************************
			 * 次ページ
			 ****************************************************/
			S_Header.goObj = MyMethod.setInstantiate( strGameResPath + "HeaderNextScene" );
			MyMethod.setParrent( ref( S_Header.goObj ), ref( goPanel3 ), "Top" );

			uisTwitterBoostBtn.enabled = true;
			gcSm.uilNextTimeLabel.enabled = true;

			S_Header.S_Status.goObj				= S_Header.goObj.transform.FindChild( "Status" ).gameObject;
			S_Header.S_Status.goMoneyText		= S_Header.S_Status.goObj.transform.FindChild( "NextMoneyNo" ).gameObject;
			S_Header.S_Status.goStockMobNo		= S_Header.S_Status.goObj.transform.FindChild( "NextStockMobNo" ).gameObject;

			S_Header.S_Status.uilMoneyText		= S_Header.S_Status.goMoneyText.GetComponent< UILabel >();
			S_Header.S_Status.uilMoneyText.text	= gcPP.iHaveMoney.ToString();
			S_Header.S_Status.uilStockMobNo		= S_Header.S_Status.goStockMobNo.GetComponent< UILabel >();
			S_Header.S_Status.uilStockMobNo.text	= gcPP.iHaveFood.ToString();

			S_Header.S_Review.goObj = S_Header.goObj.transform.FindChild( "reviewBtn" ).gameObject;

			goFoodIcon	= S_Header.S_Status.goObj.transform.FindChild( "Stock" ).gameObject;
			goCoinIcon	= S_Header.S_Status.goObj.transform.FindChild( "Money" ).gameObject;
			twsFoodIcon	= goFoodIcon.GetComponent< TweenScale >();
			twsCoinIcon	= goCoinIcon.GetComponent< TweenScale >();
			uisFoodIcon	= goFoodIcon.GetComponent< UISprite >();
			uisCoinIcon	= goCoinIcon.GetComponent< UISprite >();

			getHeaderBtnProperty( ref S_Header.S_Review );

			// The review button is hidden for players who have already left a review.
			if ( gcPP.iReview == 1 ) {
				S_Header.S_Review.goObj.SetActive( false );
			} else {
				S_Header.S_Review.goObj.SetActive( true );
			}

			// Greys the boost button if a boost is already running.
			changeTwitterBtn();
		}
	}

	//--------------------------------------------------
	// 食べたら出るエフェクト
	//--------------------------------------------------
	public void foodEffect() {
		// goFoodEffect is the hidden "TwnFood" child found in setHeader(1); each call clones it
		// under the food button and activates the copy.
		GameObject goTmp = ( GameObject )Instantiate( goFoodEffect );

		MyMethod.setParrent( ref( goTmp ), ref( S_Footer.S_Food.goObj ), "Under" );

		goTmp.SetActive( true );

		goTmp = null;
	}

	//--------------------------------------------------
	// アイテム使用中の色変更
	//--------------------------------------------------
	private void changeTwitterBtn() {
		if ( bItemUseFlg ) {
			// Greyed to RGB 100 while a boost is running, white otherwise.
			uisTwitterBoostBtn.color = new Color32( 100, 100, 100, 255 );
		} else {
			uisTwitterBoostBtn.color = new Color32( 255, 255, 255, 255 );
		}
	}

	//--------------------------------------------------
	// ボタンのプロパティ格納
	//--------------------------------------------------
	public void getHeaderBtnProperty( ref ObjHeaderBtn S_HBtn ) {
		S_HBtn.bmObj	= S_HBtn.goObj.GetComponent< BtnMng >();
		S_HBtn.twsObj	= S_HBtn.goObj.GetComponent< TweenScale >();
	}
	public void getHeaderStatusProperty( ref ObjHeaderStatus S_HStatus ) {
		// Fills every status child and label used by setExpGuage, setStatusLvImg and
		// updateMoneytext; the money label is set at once from gcPP.
		S_HStatus.goExp			= S_HStatus.goObj.transform.FindChild( "Exp" ).gameObject;
		S_HStatus.goExpText		= S_HStatus.goObj.transform.FindChild( "ExpTxt" ).gameObject;
		S_HStatus.goLv			= S_HStatus.goObj.transform.FindChild( "Lv" ).gameObject;
		S_HStatus.goMoneyText	= S_HStatus.goObj.transform.FindChild( "MoneyTxt" ).gameObject;
		S_HStatus.uisExp		= S_HStatus.goExp.GetComponent< UISprite >();
		S_HStatus.uilExpText	= S_HStatus.goExpText.GetComponent< UILabel >();
		S_HStatus.uisLv			= S_HStatus.goLv.GetComponent< UISprite >();
		S_HStatus.uilMoneyText	= S_HStatus.goMoneyText.GetComponent< UILabel >();
		S_HStatus.uilMoneyText.text = gcPP.iHaveMoney.ToString();
	}
	public void getFooterBtnProperty( ref ObjFooterBtn S_FBtn ) {
		S_FBtn.bmObj	= S_FBtn.goObj.GetComponent< BtnMng >();
		S_FBtn.twsObj	= S_FBtn.goObj.GetComponent< TweenScale >();
	}

	//--------------------------------------------------
	// レベルのスプライト変更
	//--------------------------------------------------
	public void setStatusLvImg() {
		// The level is padded to two digits, so level 3 selects "levelnumber03".
		S_Header.S_Status.uisLv.spriteName	= "levelnumber" + gcPP.iNowlv.ToString( "00" );
	}

	//--------------------------------------------------
	// 持ってる所持金変更
	//--------------------------------------------------
	public void updateHaveMoney( int iMoney ) {
		// Saves the new total first, then refreshes the label from the saved value.
		gcPP.setPPHaveMoney( iMoney );
		updateMoneytext();
	}

	//--------------------------------------------------
	// 所持金の表示更新
	//--------------------------------------------------
	public void updateMoneytext() {
		// Both header types assign uilMoneyText, so this works on either screen.
		S_Header.S_Status.uilMoneyText.text = gcPP.iHaveMoney.ToString();
	}

	public void getCoinSound() {
		setOneShot( "coin" );
		updateMoneytext();
	}

	//--------------------------------------------------
	// フード数の表示更新
	//--------------------------------------------------
	public void updateFoodtext() {
		// Only the type-2 header assigns uilStockMobNo, so this label exists only in the second
		// room.
		S_Header.S_Status.uilStockMobNo.text = gcPP.iHaveFood.ToString();
	}

	//--------------------------------------------------
	// 背景生成
	//--------------------------------------------------
	public void createBg( int iBgNo = 0 ) {
		// Any current background is removed first, so only one exists at a time. The music is
		// changed along with it.
		if ( goBg ) {
			Destroy( goBg );
			goBg = null;
			Resources.UnloadUnusedAssets();
		}

		if ( goNextBg ) {
			Destroy( goNextBg );
			goNextBg = null;
			Resources.UnloadUnusedAssets();
		}

		// Background 2 is the second room with BGM3. Every other value is the main room, whose
		// music depends on whether a boost is running.
		if ( iBgNo == 2 ) {
			setBgm( "BGM3" );

			goNextBg = MyMethod.setInstantiate( strGameResPath + "Bg/BgSecond" );
			MyMethod.setParrent( ref( goNextBg ), ref( goPanel1 ), Vector3.one, Vector3.zero, "Middle" );
		} else {
			//アイテム使用してる最中なら
			if ( bItemUseFlg ) {
				setBgm( "BGM2_" );
			} else {
				setBgm( "BGM2" );
			}

			goBg = MyMethod.setInstantiate( strGameResPath + "Bg/BgFirst" );
			MyMethod.setParrent( ref( goBg ), ref( goPanel1 ), Vector3.one, Vector3.zero, "Middle" );
		}
	}

	//--------------------------------------------------
	// キャラクターの表示
	//--------------------------------------------------
	public void createChara() {
		// Any previous character is destroyed and its struct and controller reset before the
		// sprite for the current level is created.
		if ( S_ObjChara.goObj ) {
			//現在いるキャラを全て消す
			Destroy( S_ObjChara.goObj );
			S_ObjChara.goObj = null;
			S_ObjChara = new ObjCharaType();
			gcChara = null;
			Resources.UnloadUnusedAssets();
		}

		//次の画像生成
		S_ObjChara.goObj = MyMethod.setInstantiate( strGameResPath + "Chara/Chara" + gcPP.iNowlv.ToString() );
		MyMethod.setParrent( ref( S_ObjChara.goObj ), ref( goPanel2 ), Vector3.one, Vector3.zero, "Under" );

		gcChara = S_ObjChara.goObj.GetComponent< CharaCtrl >();
	}

	//--------------------------------------------------
	// キャラ削除
	//--------------------------------------------------
	public void testDestroy() {
		Destroy( S_ObjChara.goObj );
		S_ObjChara.goObj = null;
		S_ObjChara = new ObjCharaType();
		Resources.UnloadUnusedAssets();
	}

	//--------------------------------------------------
	// キャラの各プロパティを各変数から取得
	//--------------------------------------------------
	public void setCharaProperty( ref ObjCharaType S_ObjChara ) {
		// The parameter has the same name as the field, so whichever struct is passed is the one
		// filled; the caller's copy is updated through ref.
		S_ObjChara.CharaScript	= S_ObjChara.goObj.GetComponent< CharaCtrl >();
		S_ObjChara.twpObj		= S_ObjChara.goObj.GetComponent< TweenPosition >();

		S_ObjChara.goObjImgChara	= S_ObjChara.goObj.transform.FindChild( "ImgChara" ).gameObject;
		S_ObjChara.bcObjImgChara	= S_ObjChara.goObjImgChara.GetComponent< BoxCollider >();
		S_ObjChara.twpObjImgChara	= S_ObjChara.goObjImgChara.GetComponent< TweenPosition >();
		S_ObjChara.uisObjImgChara	= S_ObjChara.goObjImgChara.GetComponent< UISprite >();
		S_ObjChara.uisaObjImgChara	= S_ObjChara.goObjImgChara.GetComponent< UISpriteAnimation >();

		S_ObjChara.goObjImgEat		= S_ObjChara.goObj.transform.FindChild( "ImgEat" ).gameObject;

		S_ObjChara.goObjImgSerif	= S_ObjChara.goObj.transform.FindChild( "ImgSerif" ).gameObject;
		S_ObjChara.uisObjImgSerif	= S_ObjChara.goObjImgSerif.GetComponent< UISprite >();
	}

	//--------------------------------------------------
	// 餌生成
	//--------------------------------------------------
	public void setAppearFood() {
		int iRateN;
		int iRateR;
		int iRateSR;
		int iRateSum;
		int iRateRan;

		// During a food fever the item rate table replaces the normal one, which changes the odds
		// of the rarer foods.
		if ( bFoodFeaverFlg ) {
			iRateN	= iFoodNRateItem;
			iRateR	= iFoodRRateItem;
			iRateSR	= iFoodSRRateItem;
		} else {
			iRateN	= iFoodNRate;
			iRateR	= iFoodRRate;
			iRateSR	= iFoodSRRate;
		}

		iRateSum	= iRateN + iRateR + iRateSR;
		// Range with int arguments excludes the top value, so the roll is 1..sum. With N 70, R 25
		// and SR 5, rolls 1-5 give type 3, 6-30 give type 2 and 31-100 give type 1.
		iRateRan	= UnityEngine.Random.Range( 1, iRateSum + 1 );

		if ( iListFoodNum < int.MaxValue ) {
			iListFoodNum++;
		} else {
			iListFoodNum = 1;
		}

		if ( iRateRan <= iRateSR ) {
			MyMethod.addListLastFood( ref( listFoodAppear ), iListFoodNum, 3, strGameResPath + "Food/Food3" );
			// Each spawn adds to the saved count for its type, which startScreen2ApperFood uses to
			// rebuild the room.
			gcPP.setPPAddFoodAppearNum( 3 );
		} else if ( iRateRan <= iRateSR + iRateR ) {
			MyMethod.addListLastFood( ref( listFoodAppear ), iListFoodNum, 2, strGameResPath + "Food/Food2" );
			gcPP.setPPAddFoodAppearNum( 2 );
		} else {
			MyMethod.addListLastFood( ref( listFoodAppear ), iListFoodNum, 1, strGameResPath + "Food/Food1" );
			gcPP.setPPAddFoodAppearNum( 1 );
		}

		float fPosX = UnityEngine.Random.Range( -248, 248 );
		float fPosY = UnityEngine.Random.Range( goWallDown.transform.localPosition.y, goWallTop.transform.localPosition.y );

		// The overload that takes the list places the newest entry, the one just added.
		MyMethod.setParrent( ref( listFoodAppear ), ref( goPanel2 ), Vector3.one, new Vector3( fPosX, fPosY, 0.0f ), "Under" );

		// The spawn time is saved as a tick string; OnApplicationPause and startScreen2ApperFood
		// compare it with the current time to count missed spawns.
		long tmp = System.DateTime.Now.Ticks;
		gcPP.setPPLastFoorAppearTime( tmp.ToString() );
	}

	//--------------------------------------------------
	// 餌を食べさせる
	//--------------------------------------------------
	public void setFoodEat( string[] strArrArg ) {
		// strArrArg[0] is a food id, not a list index, so getFoodTargetNum finds its current
		// position before the food is told it was tapped.
		listFoodAppear[MyMethod.getFoodTargetNum( ref( listFoodAppear ), int.Parse( strArrArg[0] ) )].goObj.SendMessage( "setTapStart" );

		S_ObjChara.goObj.SendMessage( "setFoodEatMove", strArrArg );
	}

	//--------------------------------------------------
	// フードのタイプによってお金の排出数が変わる
	//--------------------------------------------------
	public void createMoney( int iFoodType, Vector3 v3Pos ) {
		// The position is kept in a field for genCon, so coins still pending from an earlier call
		// appear at the newest position.
		v3MoneyPos = v3Pos;

		string[] strArr = new string[2];

		// Coin count depends on food type: 1, 3 or 5 coins, 0.1 s apart.
		switch ( iFoodType ) {
			case 1:
				strArr[0] = "1";
				strArr[1] = "0.1";
				break;
			case 2:
				strArr[0] = "3";
				strArr[1] = "0.1";
				break;
			case 3:
				strArr[0] = "5";
				strArr[1] = "0.1";
				break;
		}

		StartCoroutine( "scCreateMoney", strArr );
	}
	private IEnumerator scCreateMoney( string[] strArrArg ) {
		yield return new WaitForSeconds( 0.0f );

		// The count and interval arrive as strings because StartCoroutine by name takes one
		// argument.
		int iMoneyNum = int.Parse( strArrArg[0] );

		float fInterval = float.Parse( strArrArg[1] );

		//とりあえず1枚目表示
		genCon();

		//2枚目以降
		if ( 1 < iMoneyNum ) {
			// The first coin appears at once and the rest follow at the interval; 5 coins take 0.4
			// s.
			for( int i = 0; i < iMoneyNum - 1; i++ ) {
				yield return new WaitForSeconds( fInterval );

				genCon();
			}
		}
	}
	public void genCon() {
		goTmp = MyMethod.setInstantiate( strGameResPath + "Money" );
		// Coins are instantiated at half scale at the stored position.
		MyMethod.setParrent( ref( goTmp ), ref( goPanel2 ), new Vector3( 0.5f, 0.5f, 0.5f ), v3MoneyPos, "Under" );
		goTmp = null;
	}

	//--------------------------------------------------
	// 餌食べたらexpゲット
	//--------------------------------------------------
	public void addExp( int iFoodType ) {
		// Column 1 of the spec table is the experience value, truncated to int; a running boost
		// doubles it, so 15 becomes 30.
		int	iResultExp = ( int )fArrFoodSpec[iFoodType, 1];

		//アイテムを使ってる時
		if ( bItemUseFlg ) {
			iResultExp *= 2;
		}

		gcPP.setPPAddExp( iResultExp );
		setExpGuage();

		// The story ball appears once per level, when experience reaches iNeedExpGetStory, and
		// only for the first three laps.
		if( iNeedExpGetStory <= gcPP.iNowExp &&
			!gcPP.getPPNowLvScreenBall() &&
			gcPP.getGameLaps() <= 3 ) {
			screenStryBall();
		}

		//レベルアップ
		if ( iNeedExpNextLv <= gcPP.iNowExp ) {
			//レベルアップ時操作不能
			goAllNoneActive.SetActive( true );

			bLvUp = true;

			gcPP.setPPNowLvScreenBall( false );

			// Every pop-up is closed so that none sits over the level-up sequence.
			closePopUp( new string[] { "Review" } );
			closePopUp( new string[] { "Item" } );
			closePopUp( new string[] { "Help" } );
			closePopUp( new string[] { "Gallery" } );
			closePopUp( new string[] { "Setting" } );
			closePopUp( new string[] { "GalleryIndex" } );

			AdsManager.instance.ctrlShowIcon( ( int )AdsManager.IconNum.REVIEW, false );

			//ポップアップしないよう
			for ( int i = 0; i < listFoodEat.Count; i++ ) {
				listFoodAppear[MyMethod.getFoodTargetNum( ref( listFoodAppear ), int.Parse( listFoodEat[i] ) )].goObj.SendMessage( "setTapReset" );
			}

			listFoodEat = new List< string >();

			//エンディングストーリー
			if ( !bEndingEnd && gcPP.iNowlv == iMaxLv - 1 ) {
				bEnding = true;

				goLvUpBeforeBg = MyMethod.setInstantiate( strGameResPath + "LvUpBeforeBg" );
				MyMethod.setParrent( ref( goLvUpBeforeBg ), ref( goPanel2 ), Vector3.one, Vector3.zero, "Under" );

				S_ObjChara.twpObj.enabled							= false;
				S_ObjChara.twpObjImgChara.enabled					= false;
				S_ObjChara.uisaObjImgChara.enabled					= false;
				S_ObjChara.bcObjImgChara.enabled					= false;
				S_ObjChara.goObjImgEat.SetActive( false );
				S_ObjChara.goObjImgSerif.SetActive( false );
				S_ObjChara.uisObjImgChara.spriteName				= "chara" + gcPP.iNowlv.ToString( "00" ) + "_0";
				S_ObjChara.uisObjImgChara.depth						= 20002;

				goPanel3.SetActive( false );
				goPanel4.SetActive( false );

				// The character tweens from where it stands to this level's stored position over 1
				// s. The list is zero-based, so iNowlv - 1 is the entry for the current level; the
				// y offset is applied only when Scalable reports a positive difference.
				S_ObjChara.twpObj.from								= S_ObjChara.goObj.transform.localPosition;

				//固定ピクセルサイズ
				if ( 0.0f < Scalable.fScalableDiffPos ) {
					S_ObjChara.twpObj.to							= new Vector3( arrS_CPDT[gcPP.iNowlv - 1].v3LvUpPos.x,
																					arrS_CPDT[gcPP.iNowlv - 1].v3LvUpPos.y - Scalable.fScalableDiffPos,
																					arrS_CPDT[gcPP.iNowlv - 1].v3LvUpPos.z );
				} else {
					S_ObjChara.twpObj.to							= arrS_CPDT[gcPP.iNowlv - 1].v3LvUpPos;
				}

				MyMethod.setLocalRotate( ref( S_ObjChara.goObjImgChara ), Vector3.zero );
				S_ObjChara.twpObj.duration							= 1.0f;
				S_ObjChara.twpObj.ResetToBeginning();
				S_ObjChara.twpObj.Play();

				if ( goStoryBall ) {
					Destroy( goStoryBall );
					goStoryBall = null;
					Resources.UnloadUnusedAssets();

					// A story ball left on screen is recorded as collected, so it is not lost.
					gcPP.setPPGetStoryBall( gcPP.iNowlv, gcPP.getGameLaps() );
					gcPP.setPPScreenStoryBallNow( false );
				}

				if ( goCMBall ) {
					Destroy( goCMBall );
					goCMBall = null;
					Resources.UnloadUnusedAssets();
				}

				// A running boost is ended so its timer and background do not continue into the
				// ending.
				if ( bItemUseFlg ) {
					setItemUseEnd();
				}
			} else {
				//次のLvに移行
				gcPP.setPPNowLv( gcPP.iNowlv + 1 );
				//現在のLvをUIに反映
				setStatusLvImg();

				//持ってる経験値 - 次のレベルに上がるのに必要な経験値を算出
				int iExpTmp = gcPP.iNowExp - iNeedExpNextLv;

				//次のレベルに送る
				gcPP.setPPExp( iExpTmp );

				// The next threshold is fetched before the gauge is redrawn, because setExpGuage
				// divides by it.
				getNextLvExp();

				setExpGuage();

				if ( goStoryBall ) {
					Destroy( goStoryBall );
					goStoryBall = null;
					Resources.UnloadUnusedAssets();

					// The ball left on screen counts as collected for the level just finished.
					preStoryBallGet();
				}

				//CMボール
				if ( goCMBall ) {
					Destroy( goCMBall );
					goCMBall = null;
					Resources.UnloadUnusedAssets();
				}

				//レベルアップ演出
				if ( !bEndingEnd ) {
					goLvUpBeforeBg = MyMethod.setInstantiate( strGameResPath + "LvUpBeforeBg" );
					MyMethod.setParrent( ref( goLvUpBeforeBg ), ref( goPanel2 ), Vector3.one, Vector3.zero, "Under" );
				}

				goLvUpBeforeWhite = MyMethod.setInstantiate( strGameResPath + "LvUpBeforeWhiteFade" );
				MyMethod.setParrent( ref( goLvUpBeforeWhite ), ref( goPanel2 ), Vector3.one, Vector3.zero, "None" );

				// The evolved form for the new level is placed at that level's stored position,
				// ready for the flashing in scLvUpEffect.
				goLvUpEvoChara = MyMethod.setInstantiate( strGameResPath + "Chara/LvUp/LvUpEvoChara" + gcPP.iNowlv.ToString() );
				MyMethod.setParrent( ref( goLvUpEvoChara ), ref( goPanel2 ), Vector3.one, arrS_CPDT[gcPP.iNowlv - 1].v3LvUpPos, "Under" );

				// On a first playthrough the old character tweens into place first. After the
				// ending has been played the flashing starts at once.
				if ( !bEndingEnd ) {
					S_ObjChara.twpObj.enabled							= false;
					S_ObjChara.twpObjImgChara.enabled					= false;
					S_ObjChara.uisaObjImgChara.enabled					= false;
					S_ObjChara.bcObjImgChara.enabled					= false;
					S_ObjChara.goObjImgEat.SetActive( false );
					S_ObjChara.goObjImgSerif.SetActive( false );
					// iNowlv has already been raised, so iNowlv - 1 names the sprite of the form
					// being left and iNowlv - 2 is that level's zero-based position entry.
					S_ObjChara.uisObjImgChara.spriteName				= "chara" + ( gcPP.iNowlv - 1 ).ToString( "00" ) + "_0";
					S_ObjChara.uisObjImgChara.depth						= 20002;

					goPanel3.SetActive( false );
					goPanel4.SetActive( false );

					S_ObjChara.twpObj.from								= S_ObjChara.goObj.transform.localPosition;

					//固定ピクセルサイズ
					if ( 0.0f < Scalable.fScalableDiffPos ) {
						S_ObjChara.twpObj.to							= new Vector3( arrS_CPDT[gcPP.iNowlv - 2].v3LvUpPos.x,
																						arrS_CPDT[gcPP.iNowlv - 2].v3LvUpPos.y + Scalable.fScalableDiffPos,
																						arrS_CPDT[gcPP.iNowlv - 2].v3LvUpPos.z );
					} else {
						S_ObjChara.twpObj.to							= arrS_CPDT[gcPP.iNowlv - 2].v3LvUpPos;
					}

					MyMethod.setLocalRotate( ref( S_ObjChara.goObjImgChara ), Vector3.zero );
					S_ObjChara.twpObj.duration							= 1.0f;
					S_ObjChara.twpObj.ResetToBeginning();
					S_ObjChara.twpObj.Play();
				} else {
					setLvUpEffect();
				}
			}
		}
	}

	//--------------------------------------------------
	// レベルアップ時点滅
	//--------------------------------------------------
	public void setLvUpEffect() {
		// The ending flag set in addExp sends the sequence to the ending instead of the flash.
		if ( bEnding ) {
			setEndingStart();
		} else {
			StartCoroutine( "scLvUpEffect" );
		}
	}
	private IEnumerator scLvUpEffect() {
		yield return new WaitForSeconds( 0.0f );

		float fFlashSlowTime		= 0.4f;
		float fFlashFastTime		= 0.1f;
		float fFlashVeryFastTime	= 0.1f;

		//キャラのみ
		setlvUpCharaFlash( 2 );
		yield return new WaitForSeconds( fFlashSlowTime );

		//スプライト
		setlvUpCharaFlash( 1 );
		yield return new WaitForSeconds( fFlashSlowTime );

		//キャラのみ
		setlvUpCharaFlash( 2 );
		yield return new WaitForSeconds( fFlashSlowTime );

		//スプライト
		setlvUpCharaFlash( 1 );
		yield return new WaitForSeconds( fFlashFastTime );

		//キャラのみ
		setlvUpCharaFlash( 2 );
		yield return new WaitForSeconds( fFlashFastTime );

		//スプライト
		setlvUpCharaFlash( 1 );
		yield return new WaitForSeconds( fFlashFastTime );

		setlvUpCharaFlash( 2 );
		yield return new WaitForSeconds( fFlashFastTime );

		setlvUpCharaFlash( 1 );
		yield return new WaitForSeconds( fFlashFastTime );

		setlvUpCharaFlash( 2 );
		yield return new WaitForSeconds( fFlashFastTime );

		setlvUpCharaFlash( 1 );

		//白フェード開始
		StartCoroutine( "scWhiteFade" );
		yield return new WaitForSeconds( fFlashFastTime );

		//明るく点滅
		setlvUpCharaFlash( 2 );
		yield return new WaitForSeconds( fFlashFastTime );

		setlvUpCharaFlash( 1 );
		yield return new WaitForSeconds( fFlashFastTime );

		setlvUpCharaFlash( 2 );
		yield return new WaitForSeconds( fFlashFastTime );

		setlvUpCharaFlash( 1 );
	}

	//--------------------------------------------------
	// レベルアップ時のキャラのフラッシュ
	//--------------------------------------------------
	public void setlvUpCharaFlash( int iType ) {
		// Exactly one of the two forms is active after each call.
		if ( iType == 1 ) {
			S_ObjChara.goObjImgChara.SetActive( true );
			goLvUpEvoChara.SetActive( false );
		} else {
			S_ObjChara.goObjImgChara.SetActive( false );
			goLvUpEvoChara.SetActive( true );
		}
	}
	private IEnumerator scWhiteFade() {
		yield return new WaitForSeconds( 0.5f );

		// The first white overlay starts fading 0.5 s after this coroutine begins.
		goLvUpBeforeWhite.GetComponent< TweenAlpha >().enabled = true;

		yield return new WaitForSeconds( 1.1f );

		//点滅を止める
		StopCoroutine( "scLvUpEffect" );

		//BGの削除
		Destroy( goLvUpBeforeBg );
		goLvUpBeforeBg = null;

		//進化キャラ削除（必ず白フェードより早くやる）
		Destroy( goLvUpEvoChara );
		goLvUpEvoChara = null;

		//キャラの進化
		createChara();

		//グレーの現画面を写真に収める
		goLvUpBeforeWhite2 = MyMethod.setInstantiate( strGameResPath + "LvUpBeforeWhiteFade" );
		MyMethod.setParrent( ref( goLvUpBeforeWhite2 ), ref( goPanel4 ), Vector3.one, Vector3.zero, "None" );
			// The second overlay on goPanel4 starts fully white and fades to clear, so the swap
			// underneath is hidden until it is done.
			goLvUpBeforeWhite2.GetComponent< TweenAlpha >().from		= 1.0f;
			goLvUpBeforeWhite2.GetComponent< TweenAlpha >().to			= 0.0f;
			goLvUpBeforeWhite2.GetComponent< TweenAlpha >().ResetToBeginning();
			goLvUpBeforeWhite2.GetComponent< UISprite >().color			= new Color32( 255, 255, 255, 255 );

		//写真パネル表示
		goPanel4.SetActive( true );
		yield return new WaitForSeconds( 0.2f );

		//写真表示中に次のゲーム画面をセット
		createBg();

		goPanel3.SetActive( true );

		//フェード消去用
		Destroy( goLvUpBeforeWhite );
		goLvUpBeforeWhite = null;
		Resources.UnloadUnusedAssets();

		//進化キャラを表示
		goLvUpEvoChara = MyMethod.setInstantiate( strGameResPath + "Chara/LvUp/LvUpEvoChara" + gcPP.iNowlv.ToString() );

		//最終進化はサイズ小さいのでここで設定
		if ( gcPP.iNowlv == iMaxLv ) {
			MyMethod.setParrent( ref ( goLvUpEvoChara ), ref ( goPanel4 ), new Vector3( 0.9f, 0.9f, 0.9f ), new Vector3( 7.1f, 8.56f, 0f ), "Under" );
		} else {
			MyMethod.setParrent( ref( goLvUpEvoChara ), ref( goPanel4 ), Vector3.one, arrS_CPDT[gcPP.iNowlv - 1].v3LvUpPos, "Under" );
		}

		goLvUpEvoChara.GetComponent< UISprite >().depth				= 5;
		goLvUpEvoChara.SetActive( true );

		//リザルト表示
		goLvUpResult			= MyMethod.setInstantiate( strGameResPath + "LvUpResult" );
		MyMethod.setParrent( ref( goLvUpResult ), ref( goPanel4 ), Vector3.one, Vector3.zero, "Under" );
		goLvUpResultGrow		= goLvUpResult.transform.FindChild( "GrowMongon" ).gameObject;
		// The result sprite name uses the new level in two digits, such as "levelup_05".
		goLvUpResultGrow.GetComponent< UISprite >().spriteName		= "levelup_" + gcPP.iNowlv.ToString( "00" );

		goLvUpBeforeWhite2.GetComponent< TweenAlpha >().Play();

		setOneShot( "shine" );

		yield return new WaitForSeconds( 1.0f );

		// Input is unblocked 1 s after the result appears.
		goAllNoneActive.SetActive( false );
	}

	//--------------------------------------------------
	// レベルアップリザルトを削除
	//--------------------------------------------------
	public void closeLvUpResult() {
		Destroy( goLvUpEvoChara );
		goLvUpEvoChara = null;

		Destroy( goLvUpBeforeWhite2 );
		goLvUpBeforeWhite2 = null;

		Destroy( goLvUpResultGrow );
		Destroy( goLvUpResult );
		goLvUpResultGrow = null;
		goLvUpResult = null;
		Resources.UnloadUnusedAssets();

		bLvUp = false;

		// Play resumes here, after the player closes the result.
		gcChara.setHaveFoodNo();

		//最後に食べた物を食べさせる
		if ( 0 < listFoodEat.Count && listFoodEat[0] != string.Empty && listFoodEat[0] != null ) {
			S_ObjChara.CharaScript.execFoodEatMove( new string[] { listFoodEat[0] } );
		} else {
			S_ObjChara.CharaScript.bEat = false;
			S_ObjChara.CharaScript.setCharaAutoMove();
		}

		S_ObjChara.CharaScript.getFoodBtn();

		AdsManager.instance.ctrlShowIcon( ( int )AdsManager.IconNum.REVIEW, true );

		popUpLvUpText();

		goPanel3.GetComponent< UIPanel >().alpha = 1;
	}

	//--------------------------------------------------
	// ストーリーボール取得
	//--------------------------------------------------
	private void preStoryBallGet() {
		// Called after the level was raised, so iNowlv - 1 is the level that just ended; its ball
		// is recorded only if not already collected.
		if ( !gcPP.getPPGetStoryBall( gcPP.iNowlv - 1, gcPP.getGameLaps() ) ) {
			//ストーリーアイテムを取得セット
			gcPP.setPPGetStoryBall( gcPP.iNowlv - 1, gcPP.getGameLaps() );
			gcPP.setPPScreenStoryBallNow( false );
		}
	}

	//--------------------------------------------------
	// レベルアップ後吹き出し表示
	//--------------------------------------------------
	private void popUpLvUpText() {
		goLvUpText.SetActive( true );

		// The bubble's text is chosen by level number; popUpAfterOPText passes "1".
		TextChange.Instance.awakeSerif( gcPP.iNowlv.ToString() );

		gcChara.lvUpCharaVoice();
	}

	//--------------------------------------------------
	//　オープニング終了時吹き出し表示
	//--------------------------------------------------
	public void popUpAfterOPText() {
		goLvUpText.SetActive( true );

		TextChange.Instance.awakeSerif( "1" );

		goOpeningVoice = MyMethod.setInstantiate( strGameResPath + "AfterOpeningVoice" );
		MyMethod.setParrent( ref( goOpeningVoice ), ref( goPanel4 ), "Under" );

		asVoice = goOpeningVoice.GetComponent< AudioSource >();

		StartCoroutine( "scOPVoicePlay" );
	}
	private IEnumerator scOPVoicePlay() {
		// The voice object is destroyed after exactly the clip's length.
		yield return new WaitForSeconds( asVoice.clip.length );

		Destroy( goOpeningVoice );
		goOpeningVoice = null;
		Resources.UnloadUnusedAssets();
	}

	//--------------------------------------------------
	// AD
	//--------------------------------------------------
	public void wallOpen( string[] wallAdNo ) {
		AdsManager.instance.ctrlShowWall();
	}

	//--------------------------------------------------
	//　最後のBGM
	//--------------------------------------------------
	public void playBGM2() {
		setBgm( "BGM2" );
	}

	//--------------------------------------------------
	// ポップアップを開く
	//--------------------------------------------------
	public void openPopUp( string[] strArrArg ) {
		// The pop-up name in strArrArg[0] is handed to the coroutine.
		StartCoroutine( "scOpenPopUp", strArrArg[0] );
	}
	private IEnumerator scOpenPopUp( string strPopUp ) {
		// The zero-second wait delays the rest until a later frame.
		yield return new WaitForSeconds( 0.0f );

		ObjHeaderBtn	S_HBtn = new ObjHeaderBtn();
		ObjFooterBtn	S_FBtn = new ObjFooterBtn();

		// Each case picks which header or footer button to animate. Gallery and GalleryIndex also
		// show an interstitial, and GalleryIndex switches to BGM4 and sets bGalleryOn.
		switch( strPopUp ) {
			case "Review":
				S_HBtn = S_Header.S_Review;
				break;
			case "Item":
				S_FBtn = S_Footer.S_Item;
				break;
			case "Gallery":
				//adfurikunでのAdsTest実施のため
				AdsManager.instance.ctrlShowInters( true, 9999.0f );
				break;
			case "GalleryIndex":
				setBgm( "BGM4" );
				bGalleryOn = true;

				S_FBtn = S_Footer.S_Gallery;

				//adfurikunでのAdsTest実施のため
				AdsManager.instance.ctrlShowInters( true, 9999.0f );
				break;
			case "Help":
				S_HBtn = S_Header.S_Help;
				break;
			case "Setting":
				S_FBtn = S_Footer.S_Setting;
				break;
		}

		if ( strPopUp == "Help" || strPopUp == "Review" ) {
			// Help and Review buttons animate only when both iHelpState and iOpeningState differ
			// from 1; footer buttons always animate.
			if ( gcPP.iHelpState != 1 && gcPP.iOpeningState != 1 ) {
				S_HBtn.twsObj.ResetToBeginning();
				S_HBtn.twsObj.Play();
			}
		} else {
			S_FBtn.twsObj.ResetToBeginning();
			S_FBtn.twsObj.Play();
		}

		// Input is blocked while the button animates for 0.5 s, then the pop-up is built.
		goAllNoneActive.SetActive( true );

		yield return new WaitForSeconds( 0.5f );

		AdsManager.instance.ctrlShowIcon( ( int )AdsManager.IconNum.REVIEW, false );

		createPopUp( strPopUp );

		goAllNoneActive.SetActive( false );

		// The footer button, or the Review header button, is returned to normal scale with its
		// tween reset for next time.
		if ( strPopUp != "Help" && strPopUp != "Review" ) {
			S_FBtn.goObj.transform.localScale	= Vector3.one;
			S_FBtn.twsObj.enabled				= false;
			S_FBtn.twsObj.ResetToBeginning();
		} else if ( strPopUp == "Review" ) {
			S_HBtn.goObj.transform.localScale	= Vector3.one;
			S_HBtn.twsObj.enabled				= false;
			S_HBtn.twsObj.ResetToBeginning();
		}
	}

	//--------------------------------------------------
	// ポップアップ生成
	//--------------------------------------------------
	public void createPopUp( string[] strArrPopUp ) {
		// Takes the pop-up name from the first array element, as sent by button handlers.
		createPopUp( strArrPopUp[0] );
	}
	public void createPopUp( string strPopUp ) {
		// Each case builds its pop-up and creates a backdrop: black for most, the gallery
		// background for gallery screens. The backdrop is put on goPanel4 after the switch.
		switch( strPopUp ) {
			case "Review":
				ctrlPopUpReviewIndex( true );
				goPopUpBgBlack = MyMethod.setInstantiate( strGameResPath + "PopUpBgBlack" );
				break;
			case "Item":
				ctrlPopUpItem( true );
				goPopUpBgBlack = MyMethod.setInstantiate( strGameResPath + "PopUpBgBlack" );
				break;
			case "Gallery":
				ctrlPopUpGallery( true );
				goPopUpBgBlack = MyMethod.setInstantiate( strGameResPath + "PopUpBgGallery" );
				break;
			case "GalleryStory":
				ctrlPopUpGalleryStory( true );
				goPopUpBgBlack = MyMethod.setInstantiate( strGameResPath + "PopUpBgGallery" );
				break;
			case "GalleryIndex":
				ctrlPopUpGalleryIndex( true );
				goPopUpBgBlack = MyMethod.setInstantiate( strGameResPath + "PopUpBgGallery" );
				break;
			case "GalleryEDIndex":
				ctrlPopUpGalleryEDIndex( true );
				goPopUpBgBlack = MyMethod.setInstantiate( strGameResPath + "PopUpBgGallery" );
				break;
			case "EDStart":
				ctrPopUpEDStart( true );
				goPopUpBgBlack = MyMethod.setInstantiate( strGameResPath + "PopUpBgBlack" );
				break;
			case "Help":
				ctrlPopUpHelp( true );
				goPopUpBgBlack = MyMethod.setInstantiate( strGameResPath + "PopUpBgBlack" );
				break;
			case "Setting":
				ctrlPopUpSetting( true );
				goPopUpBgBlack = MyMethod.setInstantiate( strGameResPath + "PopUpBgBlack" );
				break;
		}

		if ( goPopUpBgBlack ) {
			MyMethod.setParrent( ref( goPopUpBgBlack ), ref( goPanel4 ), Vector3.one, Vector3.zero, "None" );
		}
	}

	//--------------------------------------------------
	// アイテムを作ったり消したり
	//--------------------------------------------------
	public void ctrlPopUpItem( bool bCreate ) {
		if ( bCreate ) {
			S_ItemAndShop.goObj		= MyMethod.setInstantiate( strGameResPath + "Shop" );
			MyMethod.setParrent( ref( S_ItemAndShop.goObj ), ref( goPanel4 ), Vector3.one, Vector3.zero, "Under" );

			S_ItemAndShop.goCancel	= S_ItemAndShop.goObj.transform.FindChild( "Cancel" ).gameObject;
			S_ItemAndShop.bmCancel	= S_ItemAndShop.goCancel.GetComponent< BtnMng >();

			S_ItemAndShop.goUse		= S_ItemAndShop.goObj.transform.FindChild( "Use" ).gameObject;
			S_ItemAndShop.bmUse		= S_ItemAndShop.goUse.GetComponent< BtnMng >();
			S_ItemAndShop.bcUse		= S_ItemAndShop.goUse.GetComponent< BoxCollider >();
			S_ItemAndShop.uiwUse	= S_ItemAndShop.goUse.GetComponent< UIWidget >();
			S_ItemAndShop.uisUse	= S_ItemAndShop.goUse.GetComponent< UISprite >();

			goTmp = S_ItemAndShop.goObj.transform.FindChild( "HaveMoneyTxt" ).gameObject;
			S_ItemAndShop.uilHaveMoneyTxt	= goTmp.GetComponent< UILabel >();
			goTmp = null;

			// The shop logic is an ItemShop component added to goPanel4; when closing, it is
			// released and destroyed before the shop object.
			goPanel4.AddComponent( typeof( ItemShop ) );
			gcItem = goPanel4.GetComponent< ItemShop >();
		} else {
			if ( gcItem ) {
				gcItem.releaseMemory();

				Destroy( gcItem );
				gcItem = null;
			}
			if ( S_ItemAndShop.goObj ) {
				Destroy( S_ItemAndShop.goObj );
				S_ItemAndShop = new ObjPopUpItemAndShop();
			}
		}
	}

	//--------------------------------------------------
	//　ED見るかどうか
	//--------------------------------------------------
	public void ctrPopUpEDStart( bool bCreate ) {
		if ( bCreate ) {
			// The last level's story ball is recorded before the ending starts, so it is not
			// missed.
			preStoryBallGet();

			goPopUpEDStart	= MyMethod.setInstantiate( strGameResPath + "Ending/PreEnd" );
			MyMethod.setParrent( ref( goPopUpEDStart ), ref( goPanel5 ), Vector3.one, Vector3.zero, "Under" );
		} else {
			Destroy( goPopUpEDStart );
			goPopUpEDStart = null;
			Resources.UnloadUnusedAssets();
		}
	}

	//--------------------------------------------------
	//　評価リンク生成
	//--------------------------------------------------
	public void ctrlPopUpReviewIndex( bool bCreate ) {
		if ( bCreate ) {
			goPopUpReviewIndex	= MyMethod.setInstantiate( strGameResPath + "PopUpReviewBefore" );
			MyMethod.setParrent( ref( goPopUpReviewIndex ), ref( goPanel4 ), Vector3.one, Vector3.zero, "Under" );
		} else {
			Destroy( goPopUpReviewIndex );
			goPopUpReviewIndex = null;
			Resources.UnloadUnusedAssets();
		}
	}

	//--------------------------------------------------
	//　CMコインPopUp閉じる
	//--------------------------------------------------
	public void closePopUpCMBall() {
		ctrlPopUpCMBallGet( false );
	}

	//--------------------------------------------------
	//　評価リンク完了PopUp閉じる
	//--------------------------------------------------
	public void closePopUpReviewComp() {
		ctrlPopUpReviewGet( false );
	}

	//--------------------------------------------------
	//　CMボールPopUp表示
	//--------------------------------------------------
	private void ctrlPopUpCMBallGet( bool bCreate ) {
		if ( bCreate ) {
			goCMBallPopUp = MyMethod.setInstantiate( strGameResPath + "CMPopUp" );
			MyMethod.setParrent( ref( goCMBallPopUp ), ref( goPanel4 ), Vector3.one, Vector3.zero, "Under" );

			goPopUpBgBlack = MyMethod.setInstantiate( strGameResPath + "PopUpBgBlack" );
			MyMethod.setParrent( ref( goPopUpBgBlack ), ref( goPanel4 ), Vector3.one, Vector3.zero, "None" );
		} else {
			Destroy( goCMBallPopUp );
			goCMBallPopUp = null;

			Destroy( goPopUpBgBlack );
			goPopUpBgBlack = null;

			Resources.UnloadUnusedAssets();
		}
	}

	//--------------------------------------------------
	//　評価リンク完了PopUp表示
	//--------------------------------------------------
	public void ctrlPopUpReviewGet( bool bCreate ) {
		if ( bCreate ) {
			goReviewCompPopUp	= MyMethod.setInstantiate( strGameResPath + "ReviewCompPopUp" );
			MyMethod.setParrent( ref( goReviewCompPopUp ), ref( goPanel4 ), Vector3.one, Vector3.zero, "Under" );

			goPopUpBgBlack = MyMethod.setInstantiate( strGameResPath + "PopUpBgBlack" );
			MyMethod.setParrent( ref( goPopUpBgBlack ), ref( goPanel4 ), Vector3.one, Vector3.zero, "None" );
		} else {
			Destroy( goReviewCompPopUp );
			goReviewCompPopUp = null;

			Destroy( goPopUpBgBlack );
			goPopUpBgBlack = null;

			Resources.UnloadUnusedAssets();
		}
	}

	//--------------------------------------------------
	//　CM再生
	//--------------------------------------------------
	public void showVideoCM() {
		AdsManager.instance.ctrlShowVideo( 0 );
	}

	//--------------------------------------------------
	//　CM視聴完了PopUp閉じる
	//--------------------------------------------------
	public void closePopUpCMComp() {
		ctrlPopUpCMComp( false );
	}

	//--------------------------------------------------
	//　CM視聴完了PopUp表示
	//--------------------------------------------------
	private void ctrlPopUpCMComp( bool bCreate ) {
		if ( bCreate ) {
			textCSVRead( gcPP.getGameLaps() );
			sTextLvUp = MyCSVLoad.CSVLoad( taTextCSVLvUp, false );

			goCMCompPopUp = MyMethod.setInstantiate( strGameResPath + "CMCompPopUp" );
			MyMethod.setParrent( ref( goCMCompPopUp ), ref( goPanel4 ), Vector3.one, Vector3.zero, "Under" );

			goPopUpBgBlack = MyMethod.setInstantiate( strGameResPath + "PopUpBgBlack" );
			MyMethod.setParrent( ref( goPopUpBgBlack ), ref( goPanel4 ), Vector3.one, Vector3.zero, "None" );

			// Adds the CM reward to the current money. The save and the label refresh both happen
			// in updateHaveMoney.
			int iMoneyResult = gcPP.iHaveMoney + iGetCMCoin;
			updateHaveMoney( iMoneyResult );
		} else {
			if ( goCMCompPopUp != null ) {
				Destroy( goCMCompPopUp );
			}
			if ( goPopUpBgBlack != null ) {
				Destroy( goPopUpBgBlack );
			}

			//　unityRewardでのバグのため
			if ( GameObject.FindWithTag( "BgBlack" ) ) {
				Destroy( GameObject.FindWithTag( "BgBlack" ) );
			}

			goPopUpBgBlack	= null;
			goCMCompPopUp	= null;
			Resources.UnloadUnusedAssets();
		}
	}

	//--------------------------------------------------
	//　図鑑Index画面削除
	//--------------------------------------------------
	public void ctrlPopUpGalleryIndex() {
		// The no-argument close also restores BGM2, which the bool version does not do.
		bGalleryOn = false;

		setBgm( "BGM2" );

		Destroy( goPopUpGalleryIndex );
		goPopUpGalleryIndex = null;

		//　unityRewardでのバグのため
		if ( GameObject.FindWithTag( "BgBlack" ) ) {
			Destroy( GameObject.FindWithTag( "BgBlack" ) );
		}

		Resources.UnloadUnusedAssets();
	}

	//--------------------------------------------------
	//図鑑Index画面
	//--------------------------------------------------
	public void ctrlPopUpGalleryIndex( bool bCreate ) {
		if ( bCreate ) {
			goPopUpGalleryIndex = MyMethod.setInstantiate( strGameResPath + "Gallery/GalleryIndex" );
			MyMethod.setParrent( ref( goPopUpGalleryIndex ), ref( goPanel4 ), Vector3.one, Vector3.zero, "Under" );
		} else {
			// Closing the index clears the gallery flag and shows the review icon again.
			bGalleryOn = false;

			Destroy( goPopUpGalleryIndex );
			goPopUpGalleryIndex = null;

			//　unityRewardでのバグのため
			if ( GameObject.FindWithTag( "BgBlack" ) ) {
				Destroy( GameObject.FindWithTag( "BgBlack" ) );
			}

			Resources.UnloadUnusedAssets();

			AdsManager.instance.ctrlShowIcon( ( int )AdsManager.IconNum.REVIEW, true );
		}
	}

	//--------------------------------------------------
	//エンディング図鑑Index画面
	//--------------------------------------------------
	public void ctrlPopUpGalleryEDIndex( bool bCreate ) {
		if ( bCreate ) {
			// Opening an ending list or story from the index closes the index but sets bGalleryOn
			// back to true, since closing it had cleared the flag.
			if ( goPopUpGalleryIndex ) {
				closePopUp( new string[] { "GalleryIndex" } );
				bGalleryOn = true;
			}

			goPopUpGalleryEDIndex = MyMethod.setInstantiate( strGameResPath + "Gallery/GalleryEDIndex" );
			MyMethod.setParrent( ref( goPopUpGalleryEDIndex ), ref( goPanel4 ), Vector3.one, Vector3.zero, "Under" );
		} else {
			// Closing returns to the index unless an ending story is open on top.
			if ( !goPopUpEDStory ) {
				ctrlPopUpGalleryIndex( true );
			}

			Destroy( goPopUpGalleryEDIndex );
			goPopUpGalleryEDIndex = null;
			Resources.UnloadUnusedAssets();
		}
	}

	//--------------------------------------------------
	//図鑑ストーリー画面
	//--------------------------------------------------
	public void ctrlPopUpGalleryStory( bool bCreate ) {
		if ( bCreate ) {
			if ( goPopUpGalleryIndex ) {
				closePopUp( new string[] { "GalleryIndex" } );
				bGalleryOn = true;
			}

			goPopUpGalleryStory = MyMethod.setInstantiate( strGameResPath + "Gallery/GalleryStory" );
			MyMethod.setParrent( ref( goPopUpGalleryStory ), ref( goPanel4 ), Vector3.one, Vector3.zero, "Under" );
		} else {
			// Closing resets the return page to 1 and returns to the index unless a story is open.
			iGallreyPageNo = 1;

			if ( !goPopUpStory ) {
				ctrlPopUpGalleryIndex( true );
			}

			Destroy( goPopUpGalleryStory );
			goPopUpGalleryStory = null;
			Resources.UnloadUnusedAssets();
		}
	}

	//--------------------------------------------------
	//図鑑画面
	//--------------------------------------------------
	public void ctrlPopUpGallery( bool bCreate ) {
		if ( bCreate ) {
			S_Gallery.goObj = MyMethod.setInstantiate( strGameResPath + "Gallery/Gallery" );
			MyMethod.setParrent( ref( S_Gallery.goObj ), ref( goPanel4 ), Vector3.one, Vector3.zero, "Under" );

			S_Gallery.goObjLeft		= S_Gallery.goObj.transform.FindChild( "Left" ).gameObject;
			S_Gallery.goObjRight	= S_Gallery.goObj.transform.FindChild( "Right" ).gameObject;

			S_Gallery.goObjPageNum	= S_Gallery.goObj.transform.FindChild( "PageNum" ).gameObject;

			// The gallery always opens on page 1.
			iGalleryPageNum = 1;
			setGalleryPageNum( iGalleryPageNum );

			if ( goPopUpGalleryIndex ) {
				closePopUp( new string[] { "GalleryIndex" } );
				bGalleryOn = true;
			}
		} else {
			// Closing removes the gallery and its current page, then returns to the index.
			if ( S_Gallery.goObj ) {
				Destroy( S_Gallery.goObj );
				S_Gallery = new ObjPopUpGallery();
				Destroy( S_GalleryPage.goObj );
				S_GalleryPage = new ObjPopUpGalleryPage();
			}

			if ( S_GalleryPage.goObj ) {
				Destroy( S_GalleryPage.goObj );
				S_GalleryPage = new ObjPopUpGalleryPage();
			}

			ctrlPopUpGalleryIndex( true );
		}
	}

	//--------------------------------------------------
	// 図鑑の現在のページ番号表示
	//--------------------------------------------------
	public void setGalleryPageNum( int iPageNum ) {
		// The label shows "n / 3". The left arrow is disabled and greyed on page 1 and the right
		// arrow on page 3; in between both are active.
		S_Gallery.goObjPageNum.GetComponent< UILabel >().text = iPageNum.ToString() + " / " + "3";

		switch ( iPageNum ) {
			case 1:
				S_Gallery.goObjLeft.GetComponent< BoxCollider >().enabled	= false;
				S_Gallery.goObjLeft.GetComponent< UISprite >().color		= new Color32( 140, 140, 140, 255 );

				S_Gallery.goObjRight.GetComponent< BoxCollider >().enabled	= true;
				S_Gallery.goObjRight.GetComponent< UISprite >().color		= new Color32( 255, 255, 255, 255 );
				break;
			case 2:
				S_Gallery.goObjLeft.GetComponent< BoxCollider >().enabled	= true;
				S_Gallery.goObjLeft.GetComponent< UISprite >().color		= new Color32( 255, 255, 255, 255 );

				S_Gallery.goObjRight.GetComponent< BoxCollider >().enabled	= true;
				S_Gallery.goObjRight.GetComponent< UISprite >().color		= new Color32( 255, 255, 255, 255 );
				break;
			case 3:
				S_Gallery.goObjLeft.GetComponent< BoxCollider >().enabled	= true;
				S_Gallery.goObjLeft.GetComponent< UISprite >().color		= new Color32( 255, 255, 255, 255 );

				S_Gallery.goObjRight.GetComponent< BoxCollider >().enabled	= false;
				S_Gallery.goObjRight.GetComponent< UISprite >().color		= new Color32( 140, 140, 140, 255 );
				break;
		}

		setGalleryPageContents( iPageNum );
	}

	//--------------------------------------------------
	// 図鑑の左右の矢印押したときの処理　actionに「1」でnextページへ
	//--------------------------------------------------
	public void setGalleryPageMove( string[] strArrArg ) {
		// "1" moves forward and any other value moves back; page limits come from the arrows being
		// disabled at each end.
		if ( strArrArg[0] == "1" ) {
			iGalleryPageNum++;
		} else {
			iGalleryPageNum--;
		}

		setGalleryPageNum( iGalleryPageNum );
	}

	//--------------------------------------------------
	//　図鑑ページごとの画像
	//--------------------------------------------------
	public void setGalleryPageContents( int iPageNum ) {
		// Only one page object exists at a time; the old one is destroyed before the next is
		// instantiated.
		if ( S_GalleryPage.goObj ) {
			Destroy( S_GalleryPage.goObj );
			S_GalleryPage = new ObjPopUpGalleryPage();
			Resources.UnloadUnusedAssets();
		}

		S_GalleryPage.goObj = MyMethod.setInstantiate( strGameResPath + "Gallery/GalleryP" + iPageNum.ToString() );
		MyMethod.setParrent( ref( S_GalleryPage.goObj ), ref( goPanel4 ), Vector3.one, Vector3.zero, "Under" );

		int iLvTmp = 0;

		// Page 1 covers levels 1-4, page 2 levels 5-8 and page 3 levels 9-11.
		switch ( iPageNum ) {
			case 2:
				iLvTmp = 4;
				break;
			case 3:
				iLvTmp = 8;
				break;
		}

		//Lvに対して日記の作成(ただし1ページ4枚)
		bool bNowLvUnlockFlg = false;
		for ( int i = 1; i <= 4; i++ ) {
			// An entry unlocks when the player has reached its level. At level 6 on page 2,
			// Detail5 and Detail6 get "diary05_1" and "diary06_1" and can be tapped; Detail7 and
			// Detail8 stay as built.
			if ( iLvTmp + i <= gcPP.iNowlv ) {
				bNowLvUnlockFlg = true;
			}

			switch ( i ) {
				case 1:
					S_GalleryPage.goObjDetail1 = S_GalleryPage.goObj.transform.FindChild( "Detail" + ( iLvTmp + i ).ToString() ).gameObject;
					if ( bNowLvUnlockFlg ) {
						S_GalleryPage.goObjDetail1.GetComponent< UISprite >().spriteName = "diary" + ( iLvTmp + i ).ToString( "00" ) + "_1";
						S_GalleryPage.goObjDetail1.GetComponent< BoxCollider >().enabled = true;
					}
					break;
				case 2:
					S_GalleryPage.goObjDetail2 = S_GalleryPage.goObj.transform.FindChild( "Detail" + ( iLvTmp + i ).ToString() ).gameObject;
					if ( bNowLvUnlockFlg ) {
						S_GalleryPage.goObjDetail2.GetComponent< UISprite >().spriteName = "diary" + ( iLvTmp + i ).ToString( "00" ) + "_1";
						S_GalleryPage.goObjDetail2.GetComponent< BoxCollider >().enabled = true;
					}
					break;
				case 3:
					S_GalleryPage.goObjDetail3 = S_GalleryPage.goObj.transform.FindChild( "Detail" + ( iLvTmp + i ).ToString() ).gameObject;
					if ( bNowLvUnlockFlg ) {
						S_GalleryPage.goObjDetail3.GetComponent< UISprite >().spriteName = "diary" + ( iLvTmp + i ).ToString( "00" ) + "_1";
						S_GalleryPage.goObjDetail3.GetComponent< BoxCollider >().enabled = true;
					}
					break;
				case 4:
					//3ページ目は3つのみ
					if ( iPageNum != 3 ) {
						S_GalleryPage.goObjDetail4 = S_GalleryPage.goObj.transform.FindChild( "Detail" + ( iLvTmp + i ).ToString() ).gameObject;
						if ( bNowLvUnlockFlg ) {
							S_GalleryPage.goObjDetail4.GetComponent< UISprite >().spriteName = "diary" + ( iLvTmp + i ).ToString( "00" ) + "_1";
							S_GalleryPage.goObjDetail4.GetComponent< BoxCollider >().enabled = true;
						}
					}
					break;
			}

			// The flag is cleared each time so that each entry is judged on its own level.
			bNowLvUnlockFlg = false;
		}
	}

	public void setGalleryDetailChara( string[] strArrArg ) {
		// The backdrop is lifted to depth 99 to cover the gallery page behind the detail view;
		// closeGalleryDetail sends it back to -1000.
		goPopUpBgBlack.GetComponent< UISprite >().depth = 99;

		S_GalleryDetailBg.goObj = MyMethod.setInstantiate( strGameResPath + "Gallery/GalleryDetailBg" );
		MyMethod.setParrent( ref( S_GalleryDetailBg.goObj ), ref( goPanel4 ), Vector3.one, Vector3.zero, "Under" );
		S_GalleryDetailBg.goClose	= S_GalleryDetailBg.goObj.transform.FindChild( "Close" ).gameObject;
		S_GalleryDetailBg.goVoice	= S_GalleryDetailBg.goObj.transform.FindChild( "Voice" ).gameObject;
		// The voice button receives the same arguments, so setGalleryVoice knows which character
		// to play.
		S_GalleryDetailBg.goVoice.GetComponent< BtnMng >().strArrArg = strArrArg;

		S_GalleryDetailChara.goObj = MyMethod.setInstantiate( strGameResPath + "Gallery/GalleryDetailChara" + strArrArg[0] );
		MyMethod.setParrent( ref( S_GalleryDetailChara.goObj ), ref( goPanel4 ), Vector3.one, Vector3.zero, "Under" );
		S_GalleryDetailChara.goChara	= S_GalleryDetailChara.goObj.transform.FindChild( "Chara" ).gameObject;
		S_GalleryDetailChara.goSerif	= S_GalleryDetailChara.goObj.transform.FindChild( "Serif" ).gameObject;

		int iTmp = int.Parse( strArrArg[0] );
		// strArrArg[0] is the character number and also picks the detail prefab.
		lvUpCharaVoice( iTmp );
	}

	//--------------------------------------------------
	// 図鑑キャラ拡大削除
	//--------------------------------------------------
	public void closeGalleryDetail() {
		// A voice still playing is stopped and the character's animation restored before the
		// detail view is removed.
		if ( asCharaVoice ) {
			StopCoroutine( "scGalleryVoice" );
			Destroy( asCharaVoice );
			asCharaVoice = null;
			Resources.UnloadUnusedAssets();

			S_GalleryDetailChara.goChara.GetComponent< UISpriteAnimation >().enabled = true;
			S_GalleryDetailChara.goSerif.SetActive( false );
		}

		goPopUpBgBlack.GetComponent< UISprite >().depth = -1000;

		Destroy( S_GalleryDetailBg.goObj );
		S_GalleryDetailBg = new ObjPopUpGalleryDetailBg();

		Destroy( S_GalleryDetailChara.goObj );
		S_GalleryDetailChara = new ObjPopUpGalleryDetailChara();

		Resources.UnloadUnusedAssets();
	}

	public void setGalleryVoice( string[] strArrArg ) {
		//再生途中に音声止める、声消す, 色戻す、止める
		if ( asCharaVoice ) {
			StopCoroutine( "scGalleryVoice" );
			StopCoroutine( "scCharaLvUpVoicePlay" );
			Destroy( asCharaVoice );
			asCharaVoice = null;
			Resources.UnloadUnusedAssets();

			S_GalleryDetailChara.goChara.GetComponent< UISpriteAnimation >().enabled = true;
			S_GalleryDetailChara.goSerif.SetActive( false );

			S_GalleryDetailBg.goVoice.GetComponent< UISprite >().color = new Color32( 255, 255, 255, 255 );

			return;
		}

		//音声ファイルコンポーネント生成
		if ( !asCharaVoice ) {
			goTmp = GameObject.Find( "CharaVoice" );
			goTmp.AddComponent( typeof( AudioSource ) );
			asCharaVoice = goTmp.GetComponent< AudioSource >();
			goTmp = null;
		}

		S_GalleryDetailChara.goChara.GetComponent< UISpriteAnimation >().enabled = false;
		S_GalleryDetailChara.goChara.GetComponent< UISprite >().spriteName = "chara" + int.Parse( strArrArg[0] ).ToString( "00" ) + "_00";

		//声カテゴリからランダムで再生(iMaxVoice += 1;・・・ランダムに再生するのでiMaxVoiceに＋1をつける)
		int iNoTmp = UnityEngine.Random.Range( 1, iMaxVoice + 1 );
		asCharaVoice.clip = Resources.Load( "Voice/Chara" + strArrArg[0] + "/Chara" + int.Parse( strArrArg[0] ).ToString( "00" ) + "_serif" + iNoTmp.ToString( "00" ) ) as AudioClip;
		asCharaVoice.PlayOneShot( asCharaVoice.clip );

		S_GalleryDetailChara.goSerif.GetComponent< UISprite >().spriteName = "Chara" + int.Parse( strArrArg[0] ).ToString( "00" ) + "_serif" + iNoTmp.ToString( "00" );
		S_GalleryDetailChara.goSerif.SetActive( true );

		StartCoroutine( "scGalleryVoice" );
	}
	private IEnumerator scGalleryVoice() {
		// The voice button stays greyed to RGB 70 while the clip plays, then is restored along
		// with the animation.
		S_GalleryDetailBg.goVoice.GetComponent< UISprite >().color			= new Color32( 70, 70, 70, 255 );

		yield return new WaitForSeconds( asCharaVoice.clip.length );

		Destroy( asCharaVoice );
		asCharaVoice = null;
		Resources.UnloadUnusedAssets();

		S_GalleryDetailChara.goChara.GetComponent< UISpriteAnimation >().enabled = true;
		S_GalleryDetailChara.goSerif.SetActive( false );

		S_GalleryDetailBg.goVoice.GetComponent< BoxCollider >().enabled		= true;
		S_GalleryDetailBg.goVoice.GetComponent< UISprite >().color			= new Color32( 255, 255, 255, 255 );
	}

	public void lvUpCharaVoice( int iLv ) {
		//音声ファイルコンポーネント生成
		if ( !asCharaVoice ) {
			goTmp = GameObject.Find( "CharaVoice" );
			goTmp.AddComponent( typeof( AudioSource ) );
			asCharaVoice = goTmp.GetComponent< AudioSource >();
			goTmp = null;
		}

		// Level voices always use clip "serif00" from the folder for that level.
		asCharaVoice.clip = Resources.Load( "Voice/Chara" + iLv.ToString() + "/chara" + iLv.ToString( "00" ) + "_serif00" ) as AudioClip;
		asCharaVoice.PlayOneShot( asCharaVoice.clip );

		StartCoroutine( "scCharaLvUpVoicePlay" );
	}
	private IEnumerator scCharaLvUpVoicePlay() {
		S_GalleryDetailBg.goVoice.GetComponent< UISprite >().color			= new Color32( 70, 70, 70, 255 );

		yield return new WaitForSeconds( asCharaVoice.clip.length );

		stopLvUpVoice();
	}

	public void stopLvUpVoice() {
		// The gallery voice button exists only in the detail view; the level-up voice from
		// CharaCtrl also ends here, where there is no button.
		if ( S_GalleryDetailBg.goVoice != null ) {
			S_GalleryDetailBg.goVoice.GetComponent< UISprite >().color	= new Color32( 255, 255, 255, 255 );
		}

		Destroy( asCharaVoice );
		asCharaVoice = null;
		Resources.UnloadUnusedAssets();
	}

	//--------------------------------------------------
	// ヘルプを作ったり消したり
	//--------------------------------------------------
	public void ctrlPopUpHelp( bool bCreate ) {
		if ( bCreate ) {
			S_Help.goObj = MyMethod.setInstantiate( strGameResPath + "Help" );
			// The help panel is created 1000 units below center.
			Vector3 v3Tmp = new Vector3( 0f, -1000f, 0f );
			MyMethod.setParrent( ref( S_Help.goObj ), ref( goPanel4 ), Vector3.one, v3Tmp, "Under" );

			S_Help.goContents	= S_Help.goObj.transform.FindChild( "Contents" ).gameObject;
			S_Help.uisContents	= S_Help.goContents.GetComponent< UISprite >();
			S_Help.goNext		= S_Help.goObj.transform.FindChild( "Next" ).gameObject;
			S_Help.bmNext		= S_Help.goNext.GetComponent< BtnMng >();
			S_Help.twsNext		= S_Help.goNext.GetComponent< TweenScale >();

			//途中でゲーム起動したとき
			if ( gcPP.iHelpState2 == 0 && gcPP.iHelpState == 1 ) {
				S_Help.uisContents.spriteName = "help2";
				S_Help.bmNext.strArrArg = new string[] { "2" };
				gcPP.setPPHelp2State();
			} else {
				goNextRoomBtn.SetActive( true );
				gcPP.setPPHelpState();
			}

			// Paging logic runs in a Help component added to goPanel4, released and destroyed when
			// the help closes.
			goPanel4.AddComponent( typeof( Help ) );
			gcHelp = goPanel4.GetComponent< Help >();
		} else {
			if ( gcPP.iHelpState2 == 0 && gcPP.iHelpState == 1 ) {
			}

			if ( gcHelp ) {
				gcHelp.releaseMemory();

				Destroy( gcHelp );
				gcHelp = null;
				Destroy( S_Help.goObj );
				S_Help = new ObjPopUpHelp();
			}
		}
	}

	//--------------------------------------------------
	// 設定を作ったり消したり
	//--------------------------------------------------
	public void ctrlPopUpSetting( bool bCreate ) {
		if ( bCreate ) {
			S_Setting.goObj = MyMethod.setInstantiate( strGameResPath + "Setting" );
			MyMethod.setParrent( ref( S_Setting.goObj ), ref( goPanel4 ), Vector3.one, Vector3.zero, "Under" );

			S_Setting.goObjSetting			= S_Setting.goObj.transform.FindChild( "SettingContents" ).gameObject;
			S_Setting.goObjSettingSound		= S_Setting.goObjSetting.transform.FindChild( "SoundOnOff" ).gameObject;
			S_Setting.goObjSettingStaff		= S_Setting.goObjSetting.transform.FindChild( "SettingStaff" ).gameObject;
			S_Setting.goObjStaff			= S_Setting.goObj.transform.FindChild( "Staff" ).gameObject;
			S_Setting.goObjStaffBack		= S_Setting.goObjStaff.transform.FindChild( "StaffBack" ).gameObject;

			if ( gcPP.iAudioSetting == 1 ) {
				S_Setting.goObjSettingSound.GetComponent< UISprite >().spriteName = "sound_on";
			} else {
				S_Setting.goObjSettingSound.GetComponent< UISprite >().spriteName = "sound_off";
			}

		} else if ( S_Setting.goObj ) {
			Destroy( S_Setting.goObj );
			S_Setting = new ObjPopUpSetting();
		}
	}

	//--------------------------------------------------
	//操作用吹き出しストーリー　
	//--------------------------------------------------
	public void ctrlPopUpStory( string[] str ) {
		// Names are built from the level padded to two digits and the lap; level "3", lap "2"
		// loads "StoryLv03" with sprites "story03_2" and "story_title03_2".
		goPopUpStory	= MyMethod.setInstantiate( strGameResPath + "Story/StoryLv" + str[0].PadLeft( 2, '0' ) );
		MyMethod.setParrent( ref( goPopUpStory ), ref( goPanel4 ), Vector3.one, Vector3.zero, "Under" );

		//下層はLv、上層はLap（例．1〜3週目までLv01 = story01_1, story01_2, story01_3）
		goPopUpStory.transform.FindChild( "Image" ).gameObject.GetComponent<UISprite>().spriteName = "story" + str[0].PadLeft( 2, '0' ) + "_" + str[1];
		goPopUpStory.transform.FindChild( "Title" ).gameObject.GetComponent<UISprite>().spriteName = "story_title" + str[0].PadLeft( 2, '0' ) + "_" + str[1];

		// When opened over the item-get bubble, that bubble is replaced and a backdrop added for
		// the story view.
		if ( GameObject.FindWithTag( "ItemGet" ) != null ) {
			Destroy( goPopUpItemGet );
			goPopUpItemGet = null;
			Resources.UnloadUnusedAssets();

			goPopUpBgBlack = MyMethod.setInstantiate( strGameResPath + "PopUpBgBlack" );
			MyMethod.setParrent( ref( goPopUpBgBlack ), ref( goPanel4 ), Vector3.one, Vector3.zero, "None" );
		}

		// When opened from the gallery list, the list is closed, the close button is set to return
		// to the matching gallery page, and that lap's dialogue table is loaded so the text fits
		// the story.
		if ( goPopUpGalleryStory ) {
			setOneShot( "button" );
			closePopUp( new string[] { "GalleryStory" } );

			changePopUpGalleryPage( str[0] );
			if ( str[1] == "1" ) {
				textCSVRead( 1 );
			} else if ( str[1] == "2" ) {
				textCSVRead( 2 );
			} else if ( str[1] == "3" ) {
				textCSVRead( 3 );
			} else {
				textCSVRead( 1 );
			}
		}

		TextChange.Instance.awakeSerif( str[0] );
	}

	//--------------------------------------------------
	// クリア後左下図鑑の各ページに表示されるようにする
	//--------------------------------------------------
	public void changePopUpGalleryPage( string str ) {
		int iNo = int.Parse( str );
		// Levels 1-4 return to page "1", 5-8 to "2" and all others to "3"; closeStoryItemPopUp
		// reads the third element.
		if ( 1 <= iNo && iNo <= 4 ) {
			goPopUpStory.transform.FindChild( "Close" ).gameObject.GetComponent< BtnMng >().strArrArg	= new string[] { "Story", "GalleryStoryClose", "1" };
		} else if ( 5 <= iNo && iNo <= 8 ) {
			goPopUpStory.transform.FindChild( "Close" ).gameObject.GetComponent< BtnMng >().strArrArg	= new string[] { "Story", "GalleryStoryClose", "2" };
		} else {
			goPopUpStory.transform.FindChild( "Close" ).gameObject.GetComponent< BtnMng >().strArrArg	= new string[] { "Story", "GalleryStoryClose", "3" };
		}
	}

	//--------------------------------------------------
	//　エンディングストーリー
	//--------------------------------------------------
	public void ctrlPopUpEDStory( string[] str ) {
		goPopUpEDStory	= MyMethod.setInstantiate( strGameResPath + "Ending/StoryED" + str[0].PadLeft( 2, '0' ) );
		MyMethod.setParrent( ref( goPopUpEDStory ), ref( goPanel5 ), Vector3.one, Vector3.zero, "Under" );

		// Records whether the ending story came from the gallery list, where it returns on close,
		// or from the ending prompt.
		if ( goPopUpGalleryEDIndex ) {
			closePopUp( new string[] { "GalleryEDIndex" } );
			bEDinGallery = true;
		}

		if ( goPopUpEDStart ) {
			closePopUp( new string[] { "EDStart" } );
			bEDinGallery = false;
		}
	}

	//--------------------------------------------------
	// ボール獲得時動く吹き出し
	//--------------------------------------------------
	public void ctrlPopUpItemGet( int Lv, int No ) {
		goPopUpItemGet	= MyMethod.setInstantiate( strGameResPath + "Story/StoryLv" + Lv.ToString().PadLeft( 2, '0' ) );
		goPopUpItemGet.transform.FindChild( "Image" ).gameObject.GetComponent< UISprite >().spriteName		= "story" + Lv.ToString().PadLeft( 2, '0' ) + "_" + No.ToString();
		goPopUpItemGet.transform.FindChild( "Title" ).gameObject.GetComponent< UISprite >().spriteName		= "story_title" + Lv.ToString().PadLeft( 2, '0' ) + "_" + No.ToString();

		MyMethod.setParrent( ref( goPopUpItemGet ), ref( goPanel4 ), Vector3.one, Vector3.zero, "Under" );
		// The Get button carries level and number, which reach getStoryBall as its two arguments.
		goPopUpItemGet.transform.FindChild( "Get" ).gameObject.GetComponent< BtnMng >().strArrArg		= new string[] { Lv.ToString(), No.ToString() };

		TextChange.Instance.awakeSerif( Lv.ToString() );
	}

	//--------------------------------------------------
	// ストーリーアイテムPopUpを閉じる
	//--------------------------------------------------
	public void closeStoryItemPopUp( string[] objArry ) {
		setOneShot( "cancel" );

		// "Story" with page data returns to the gallery story screen on the stored page; without
		// it, it closes the item-get bubble. "EDStory" returns to the ending list, and "ItemGet"
		// removes only the bubble.
		switch ( objArry[0] ) {
			case "Story":
				if ( 2 <= objArry.Length ) {
					//必要なstr[0]... Story, [1]... 呼び出し方法, [2]... Lap
					Destroy( goPopUpStory );
					Destroy( goPopUpBgBlack );
					Resources.UnloadUnusedAssets();

					iGallreyPageNo = 1;
					switch ( objArry[2] ) {
						case "2":
							iGallreyPageNo = 2;
							break;
						case "3":
							iGallreyPageNo = 3;
							break;
						default:
							iGallreyPageNo = 1;
							break;
					}

					createPopUp( new string[] { "GalleryStory" } );
				} else {
					Destroy( goPopUpItemGet );
					Destroy( goPopUpBgBlack );
				}

				Resources.UnloadUnusedAssets();
				break;
			case "EDStory":
				Destroy( goPopUpEDStory );
				Destroy( goPopUpBgBlack );
				Resources.UnloadUnusedAssets();

				bEDinGallery = false;
				createPopUp( new string[] { "GalleryEDIndex" } );
				break;
			case "ItemGet":
				Destroy( goPopUpItemGet );
				Resources.UnloadUnusedAssets();
				break;
		}
	}

	//--------------------------------------------------
	//
	// 設定系
	//
	//--------------------------------------------------
	//--------------------------------------------------
	// オーディオ変更
	//--------------------------------------------------
	public void setAudio() {
		// 1 is on and 2 is off; the saved setting, global volume and button sprite change
		// together.
		if ( gcPP.iAudioSetting == 1 ) {
			gcPP.setPPAudioSetting( 2 );
			AudioListener.volume				= 0.0f;
			S_Setting.goObjSettingSound.GetComponent< UISprite >().spriteName = "sound_off";
		} else {
			gcPP.setPPAudioSetting( 1 );
			AudioListener.volume				= 1.0f;
			S_Setting.goObjSettingSound.GetComponent< UISprite >().spriteName = "sound_on";
		}
	}

	//--------------------------------------------------
	// ゲームスタッフ表示
	//--------------------------------------------------
	public void openGameStaff() {
		S_Setting.goObjSettingStaff.GetComponent< TweenScale >().ResetToBeginning();
		S_Setting.goObjSettingStaff.GetComponent< TweenScale >().Play();

		StartCoroutine( "scOpenGameStaff" );
	}
	private IEnumerator scOpenGameStaff() {
		// The staff page replaces the settings page after the 0.5 s button tween; closeGameStaff
		// does the reverse.
		yield return new WaitForSeconds( 0.5f );

		S_Setting.goObjSettingStaff.GetComponent< TweenScale >().enabled = false;
		S_Setting.goObjSettingStaff.GetComponent< TweenScale >().ResetToBeginning();

		S_Setting.goObjSetting.SetActive( false );
		S_Setting.goObjStaff.SetActive( true );
	}

	//--------------------------------------------------
	// ゲームスタッフ非表示
	//--------------------------------------------------
	public void closeGameStaff() {
		S_Setting.goObjStaffBack.GetComponent< TweenScale >().ResetToBeginning();
		S_Setting.goObjStaffBack.GetComponent< TweenScale >().Play();

		StartCoroutine( "scCloseGameStaff" );
	}
	private IEnumerator scCloseGameStaff() {
		yield return new WaitForSeconds( 0.5f );

		S_Setting.goObjStaffBack.GetComponent< TweenScale >().enabled = false;
		S_Setting.goObjStaffBack.GetComponent< TweenScale >().ResetToBeginning();

		S_Setting.goObjStaff.SetActive( false );
		S_Setting.goObjSetting.SetActive( true );
	}

	//--------------------------------------------------
	// ポップアップを閉じる
	//--------------------------------------------------
	public void closePopUp( string[] strArrArg ) {
		// Each case tears its pop-up down; most also bring back the review icon.
		switch( strArrArg[0] ) {
			case "Review":
				ctrlPopUpReviewIndex( false );
				reviewIconScreen();
				break;
			case "Item":
				ctrlPopUpItem( false );
				AdsManager.instance.ctrlShowIcon( ( int )AdsManager.IconNum.REVIEW, true );
				break;
			case "Gallery":
				ctrlPopUpGallery( false );
				break;
			case "GalleryStory":
				ctrlPopUpGalleryStory( false );
				break;
			case "GalleryIndex":
				ctrlPopUpGalleryIndex( false );
				break;
			case "GalleryEDIndex":
				ctrlPopUpGalleryEDIndex( false );
				break;
			case "EDStart":
				ctrPopUpEDStart( false );
				break;
			case "Help":
				ctrlPopUpHelp( false );
				AdsManager.instance.ctrlShowIcon( ( int )AdsManager.IconNum.REVIEW, true );
				break;
			case "Setting":
				ctrlPopUpSetting( false );
				AdsManager.instance.ctrlShowIcon( ( int )AdsManager.IconNum.REVIEW, true );
				break;
			case "ItemBuy":
				break;
		}

		// The backdrop is kept for gallery pop-ups: it stays behind the gallery screen shown next.
		if ( strArrArg[0] != "Gallery" && strArrArg[0] != "GalleryStory" && strArrArg[0] != "GalleryEDIndex" ) {
			Destroy( goPopUpBgBlack );
			goPopUpBgBlack = null;
			Resources.UnloadUnusedAssets();
		}
	}

	//--------------------------------------------------
	// アイテム使用
	//--------------------------------------------------
	public void setItemUse( string[] strArrArg ) {
		setOneShot( "shine" );

		//フラグ用
		bItemUseFlg = true;

		//背景演出
		setBgm( "BGM2_" );
		goItemUseBg	= MyMethod.setInstantiate( strGameResPath + "ItemUseBg" );
		MyMethod.setParrent( ref( goItemUseBg ), ref( goPanel1 ), Vector3.one, Vector3.zero, "Under" );

		// Any argument other than "0" is a purchase from the shop, so the shop is closed.
		if ( strArrArg[0] != "0" ) {
			string[] strArrTmp = { "Item" };
			closePopUp( strArrTmp );
		}

		//お金減らすところもここで
		int iMoneyTmp;
		// Money is charged only for a purchase: a boost resumed with "0" was paid for already.
		if ( strArrArg[0] != "0" ) {
			// The price is taken from current money and saved; 500 with a price of 300 leaves 200.
			iMoneyTmp = gcPP.iHaveMoney - iItemPrice;
			updateHaveMoney( iMoneyTmp );
		}
	}

	public void setItemUseEnd() {
		// Clears the boost, zeroes the saved time and timer so nothing resumes, and removes the
		// boost background.
		bItemUseFlg = false;

		//10分経過したら0分に戻す
		gcPP.setPPItemRestTime( 0.0f );

		//食べ物出現タイマーをリセットする処理も追加
		fItemUseTimer	= 0.0f;
		fFoodInterval	= fFoodAppearTime;

		Destroy( goItemUseBg );
		goItemUseBg = null;

		Resources.UnloadUnusedAssets();

		// Music is not restarted during the ending. Otherwise it returns to BGM3 in the second
		// room or BGM2 in the first.
		if ( !bEnding ) {
			if ( iScreenNo == 2 ) {
				changeTwitterBtn();

				setBgm( "BGM3" );
			} else {
				setBgm( "BGM2" );
			}
		}
	}

	//--------------------------------------------------
	// FoodFeaver
	//--------------------------------------------------
	public void setFoodFeaver( string[] strArrArg ) {
		setOneShot( "shine" );

		//フラグ用
		bFoodFeaverFlg = true;

		//背景演出
		setBgm( "BGM3_" );
		// Uses the same background field as the item boost.
		goItemUseBg	= MyMethod.setInstantiate( strGameResPath + "ItemUseBg" );
		MyMethod.setParrent( ref( goItemUseBg ), ref( goPanel1 ), Vector3.one, Vector3.zero, "Under" );

		if ( strArrArg[0] != "0" ) {
			string[] strArrTmp = { "Item" };
			closePopUp( strArrTmp );
		}
	}
	public void setFoodFeaverEnd() {
		bFoodFeaverFlg = false;

		//10分経過したら0分に戻す
		gcPP.setPPItemRestTime( 0.0f );

		setBgm( "BGM3" );

		//食べ物出現タイマーをリセットする処理も追加
		fItemUseTimer	= 0.0f;
		fFoodInterval	= fFoodAppearTime;

		Destroy( goItemUseBg );
		goItemUseBg = null;

		Resources.UnloadUnusedAssets();
	}

	//--------------------------------------------------
	// 食べ物が発生するたびに拡大、縮小
	//--------------------------------------------------
	public void changeIconScale( string IconType ) {
		StartCoroutine( "waitForChangeIconScale", IconType );	//コルーチンへ
	}
	private IEnumerator waitForChangeIconScale( string IconType ) {
		UISprite	uisTmp;
		TweenScale	twsTmp;

		// "Food" pops the stock icon; any other value pops the coin icon.
		if ( IconType == "Food" ) {
			uisTmp	= uisFoodIcon;
			twsTmp	= twsFoodIcon;
		} else {	//Money
			uisTmp	= uisCoinIcon;
			twsTmp	= twsCoinIcon;
		}

		// The icon is raised to depth 20 for the 0.2 s pop, then returned to 14 and its tween
		// reset.
		uisTmp.depth	= 20;

		twsTmp.ResetToBeginning();
		twsTmp.enabled	= true;
		twsTmp.Play();

		yield return new WaitForSeconds( 0.2f );

		uisTmp.depth	= 14;
		twsTmp.ResetToBeginning();
	}

	//--------------------------------------------------
	// エンディング開始
	//--------------------------------------------------
	public void setEndingStart() {
		// The UI root's audio source is silenced for the ending.
		asUIRoot.volume = 0.0f;

		startFadeInOut();

		StartCoroutine( "scEndingStart" );
	}
	private IEnumerator scEndingStart() {
		// The 1.1 s wait lets the fade cover the screen before the game is torn down.
		yield return new WaitForSeconds( 1.1f );

		//キャラ画面削除
		Destroy( S_ObjChara.goObj );
		S_ObjChara = new ObjCharaType();

		Destroy( goBg );
		goBg = null;
		Destroy( goLvUpBeforeBg );
		goLvUpBeforeBg = null;

		goPanel3.SetActive( true );

		Destroy( S_Header.goObj );
		S_Header = new ObjHeaderType();

		goPanel3.SetActive( false );

		//餌もすべて削除
		GameObject[] goArr = null;

		// Food objects, the food list, the saved spawn counts and all coins are cleared, so
		// nothing carries past the ending.
		goArr = GameObject.FindGameObjectsWithTag( "Food" );
		foreach ( GameObject goFoodTmp in goArr ) {
			Destroy( goFoodTmp );
		}
		goArr = null;

		listFoodAppear = new List< ObjFoodType >();

		//食べ物関連
		gcPP.setPPInitFoodAppearNum( 1 );
		gcPP.setPPInitFoodAppearNum( 2 );
		gcPP.setPPInitFoodAppearNum( 3 );
		clearMoney();

		//エピローグへ
		createPopUp( new string[] { "EDStart" } );

		// With a BGM source present, this call stops the music without starting another.
		setBgm();

		yield return new WaitForSeconds( 1.3f );

		// Input is unblocked 1.3 s after the ending prompt appears.
		goAllNoneActive.SetActive( false );
	}

	//--------------------------------------------------
	// リセットウィンドウ表示
	//--------------------------------------------------
	public void resetGameData() {
		// Input stays blocked until the confirm window appears 0.5 s later.
		goAllNoneActive.SetActive( true );

		StartCoroutine( "scResetgameData" );
	}
	public void resetWindowScreen() {
		// Second entry point, from the ending story's ResetConfirm button: its tween plays, then
		// the same confirm window opens.
		goPopUpEDStory.transform.FindChild( "ResetConfirm" ).gameObject.GetComponent< TweenScale >().enabled = true;

		StartCoroutine( "scResetgameData2" );
	}
	private IEnumerator scResetgameData() {
		yield return new WaitForSeconds( 0.5f );

		S_Reset.goObj		= MyMethod.setInstantiate( strGameResPath + "ResetWindow" );
		MyMethod.setParrent( ref( S_Reset.goObj ), ref( goPanel5 ), Vector3.one, Vector3.zero, "Under" );
		S_Reset.goObjNo		= S_Reset.goObj.transform.FindChild( "No" ).gameObject;
		S_Reset.goObjYes	= S_Reset.goObj.transform.FindChild( "Yes" ).gameObject;

		goAllNoneActive.SetActive( false );
	}
	private IEnumerator scResetgameData2() {
		yield return new WaitForSeconds( 0.5f );

		goPopUpEDStory.transform.FindChild( "ResetConfirm" ).gameObject.GetComponent< TweenScale >().enabled = false;

		S_Reset.goObj		= MyMethod.setInstantiate( strGameResPath + "ResetWindow" );
		MyMethod.setParrent( ref( S_Reset.goObj ), ref( goPanel5 ), Vector3.one, Vector3.zero, "Under" );
		S_Reset.goObjNo		= S_Reset.goObj.transform.FindChild( "No" ).gameObject;
		S_Reset.goObjYes	= S_Reset.goObj.transform.FindChild( "Yes" ).gameObject;

		goAllNoneActive.SetActive( false );
	}

	//--------------------------------------------------
	// リセットウィンドウ閉じる
	//--------------------------------------------------
	public void closeResetGameData() {
		goAllNoneActive.SetActive( true );

		//ウィンドウ閉じる
		S_Reset.goObjNo.GetComponent< TweenScale >().ResetToBeginning();
		S_Reset.goObjNo.GetComponent< TweenScale >().Play();

		StartCoroutine( "scCloseResetGameData" );
	}
	private IEnumerator scCloseResetGameData() {
		yield return new WaitForSeconds( 0.5f );

		execCloseReseGameWindow();

		goAllNoneActive.SetActive( false );
	}

	//--------------------------------------------------
	// リセットウィンドウ閉じる
	//--------------------------------------------------
	public void execCloseReseGameWindow() {
		Destroy( S_Reset.goObj );
		S_Reset.goObj = null;
		S_Reset = new ObjReset();

		Resources.UnloadUnusedAssets();
	}

	//--------------------------------------------------
	// ゲームに存在するユーザーデータリセットかけるよ
	//--------------------------------------------------
	public void execResetGameData() {
		goAllNoneActive.SetActive( true );

		//ウィンドウ閉じる
		S_Reset.goObjYes.GetComponent< TweenScale >().ResetToBeginning();
		S_Reset.goObjYes.GetComponent< TweenScale >().Play();

		//１週したしるし
		gcPP.setGameLaps( gcPP.getGameLaps() + 1 );

		StartCoroutine( "scExecResetGameData" );
	}
	private IEnumerator scExecResetGameData() {
		yield return new WaitForSeconds( 0.5f );

		// The rest of the reset runs under the fade, 1.1 s after it starts.
		startFadeInOut();

		yield return new WaitForSeconds( 1.1f );

		bEndNowFlg = false;

		goAllNoneActive.SetActive( false );

		execCloseReseGameWindow();

		//エンディングでしか使わないもの削除
		Destroy( S_Ending.goObj );
		S_Ending.goObj = null;
		Destroy( S_Ending.goEpilogue );
		S_Ending.goEpilogue = null;
		S_Ending = new ObjEnding();

		//リセット
		gcPP.setPPResetGameData();

		//エンディングに関するフラグ
		bEnding		= false;
		bEndingEnd	= false;

		//ゲーム画面ごと削除
		if ( goBg ) {
			Destroy( goBg );
			goBg = null;
		}

		if ( S_Header.goObj ) {
			Destroy( S_Header.goObj );
			S_Header = new ObjHeaderType();
		}

		if ( S_Footer.goObj ) {
			Destroy( S_Footer.goObj );
			S_Footer = new ObjFooterType();
		}

		if ( S_ObjChara.goObj ) {
			Destroy( S_ObjChara.goObj );
			S_ObjChara = new ObjCharaType();
		}

		if ( goTrueEndReset ) {
			Destroy( goTrueEndReset );
			goTrueEndReset = null;
		}

		if ( goTrueEndTitle ) {
			Destroy( goTrueEndTitle );
			goTrueEndTitle = null;
		}

		if ( goPopUpEDStory ) {
			Destroy( goPopUpEDStory );
			bEDinGallery = false;
		}

		//食べ物削除
		GameObject[] goArr = GameObject.FindGameObjectsWithTag( "Food" );
		foreach ( GameObject goFoodTmp in goArr ) {
			Destroy( goFoodTmp );
		}
		goArr = null;
		listFoodAppear = new List< ObjFoodType >();

		//食べ物関連
		gcPP.setPPInitFoodAppearNum( 1 );
		gcPP.setPPInitFoodAppearNum( 2 );
		gcPP.setPPInitFoodAppearNum( 3 );
		Resources.UnloadUnusedAssets();

		bEnding		= false;
		bLvUp		= false;

		gcPP.getPPNowLv();
		gcPP.getPPOpeningState();
		gcPP.getPPHaveMoney();
		gcPP.getPPHaveItem();
		// The ending state is saved empty and iNowEND cleared, so Start shows the opening again
		// instead of the ending story.
		gcPP.setPPEndingState( string.Empty );
		gcPP.getPPEndingState();
		gcPP.setNowEND( false );

		//初期状態に戻す
		textCSVRead( gcPP.getGameLaps() );
		sTextLvUp = MyCSVLoad.CSVLoad( taTextCSVLvUp, false );

		setOpeningDisplay();
	}

	//--------------------------------------------------
	//
	// フェードインアウト
	//
	//--------------------------------------------------
	//--------------------------------------------------
	// フェードインアウト開始
	//--------------------------------------------------
	public void startFadeInOut() {
		goFadeInOut = MyMethod.setInstantiate( strCommonResPath + "FadeInOut" );
		MyMethod.setParrent( ref( goFadeInOut ), ref( goPanel5 ), Vector3.one, Vector3.zero, "None" );

		twaFadeInOut = goFadeInOut.GetComponent< TweenAlpha >();

		// The overlay removes itself through endFadeInOut when its alpha tween finishes; callers
		// just wait about 1.1 s.
		EventDelegate.Set( twaFadeInOut.onFinished, endFadeInOut );
	}

	//--------------------------------------------------
	// フェードインアウト終了
	//--------------------------------------------------
	public void endFadeInOut() {
		Destroy( goFadeInOut );
		goFadeInOut = null;
		twaFadeInOut = null;

		Resources.UnloadUnusedAssets();
	}

	//--------------------------------------------------
	//
	// 任意表示
	//
	//--------------------------------------------------
	//--------------------------------------------------
	//  評価リンク
	//--------------------------------------------------
	public void callReview() {
		// Works only once: it records the review, raises the food cap and sets JustReview, which
		// Start uses to show the thanks pop-up on the next launch.
		if ( gcPP.iReview == 0 ) {
			gcPP.setPPeview();
			iFoodMaxNum	= iFoodMaxNumReview;
			Application.OpenURL( gcApp.AndroidReviewUrl );
			gcPP.setJustReview( 1 );

			ctrlPopUpReviewIndex( false );
		}
	}

	//--------------------------------------------------
	// 念のため
	//--------------------------------------------------
	public void releaseMemory() {
		// Destroys the background and all five panels and clears the references.
		Destroy( goBg );
		goBg = null;

		Destroy( goPanel1 );
		Destroy( goPanel2 );
		Destroy( goPanel3 );
		Destroy( goPanel4 );
		Destroy( goPanel5 );

		goPanel1 = null;
		goPanel2 = null;
		goPanel3 = null;
		goPanel4 = null;	//ここらの削除は念のため、Inspectorで入れ替わることを考慮して
		goPanel5 = null;

		Resources.UnloadUnusedAssets();
	}

	//--------------------------------------------------
	// CMボール出現判定
	//--------------------------------------------------
	public void jadgeCMBallScreen() {
		// Range with int arguments gives 0..iCMBallDrop, and both 0 and iCMBallDrop pass the
		// modulo test. With iCMBallDrop 10 the ball has 2 chances in 11 to appear.
		int iTmp = Random.Range( 0, iCMBallDrop + 1 );

		if ( iTmp % iCMBallDrop == 0 ) {
			//　video広告在庫の有無検知
			if ( AdsManager.instance.chkShowVideo() ) {
				screenCMBall();
			}
		} else {
			return;
		}
	}

	//--------------------------------------------------
	//　実際の視聴後に呼ぶ処理
	//--------------------------------------------------
	public void cMLooked() {
		// Shows the completion pop-up, which also grants the CM coin reward.
		ctrlPopUpCMComp( true );
	}
}
