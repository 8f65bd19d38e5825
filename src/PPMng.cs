/*
 * Keeps the game's saved progress and settings in Unity PlayerPrefs and mirrors many of them into
 * public fields that other components read. Most values come as a get/set pair: the get loads the
 * key (with a default) into a field or returns it, and the set writes the key, updates the field
 * and usually calls PlayerPrefs.Save. The additive setters for money, food and experience build on
 * the cached field, so the matching get must run first or they add to a stale value. Three reset
 * paths exist: deleteAllPP wipes every key, resetALLPP deletes a fixed list of keys, and
 * setPPResetGameData rewrites a subset to starting values. When the app resumes or quits, the
 * class also calls into the GameMng and SocialMng components on its own GameObject, using review
 * and bonus keys to decide what to trigger.
 */
using UnityEngine;

public class PPMng : MonoBehaviour {
	
	#region 変数
	/// <summary>
	/// Fetched in Awake from this GameObject; used on resume to judge the bonus timer and on quit
	/// by execSaveData.
	/// </summary>
	SocialMng	gcSmng;
	AppMng		gcApp;
	/// <summary>
	/// Fetched in Awake from this GameObject; used on resume to refresh the review icon and swap
	/// the review popups.
	/// </summary>
	GameMng		gmMng;

	/// <summary>
	/// Loaded by getPPAudioSetting, which yields 1 when the "Audio" key has never been written.
	/// </summary>
	public int iAudioSetting;
	public int iReview;

	[HideInInspector] public int iOpeningState;
	[HideInInspector] public int iHelpState;
	[HideInInspector] public int iHelpState2;

	[HideInInspector] public int iHaveItem;
	[HideInInspector] public int iHaveMoney;
	/// <summary>
	/// Starts at 1 so that setPPNowLv compares against level 1 even if getPPNowLv has not run yet.
	/// </summary>
	[HideInInspector] public int iNowlv = 1;
	[HideInInspector] public int iNowExp;
	[HideInInspector] public int iNowEND;
	[HideInInspector] public int iHaveFood;
	[HideInInspector] public int iCompEnd01;
	[HideInInspector] public int iCompEnd02;
	[HideInInspector] public int iCompEnd03;
	[HideInInspector] public int iCompCM;
	
	/// <summary>
	/// Amount that setPPAddMoney adds on each call, e.g. 10 held becomes 12.
	/// </summary>
	[HideInInspector] public int iAddMoney = 2;
	[HideInInspector] public string strEndingState = string.Empty;
	/// <summary>
	/// Amount that setPPAddFood adds on each call.
	/// </summary>
	[HideInInspector] public int iAddFood = 1; //餌追加数
	#endregion

	#region 初期化関連
	/// <summary>
	/// Resolves the sibling components once, so the pause and quit callbacks can use them; both
	/// components must be on this GameObject.
	/// </summary>
	void Awake(){
		gcSmng = this.gameObject.GetComponent<SocialMng>();
		gmMng  = this.gameObject.GetComponent<GameMng>();
	}
	#endregion

	#region 終了データ状態監視
	public void getNowEND(){
		// A missing key reads as 0.
		iNowEND = PlayerPrefs.GetInt("NowEND", 0);
	}
	/// <summary>
	/// Stores the flag as 1 or 0 in both the key and iNowEND, then flushes to disk.
	/// </summary>
	public void setNowEND(bool flg){
		if(flg){
			PlayerPrefs.SetInt("NowEND", 1);
			iNowEND = 1;
		}else{
			PlayerPrefs.SetInt("NowEND", 0);
			iNowEND = 0;
		}
		PlayerPrefs.Save();
	}
	#endregion

	#region プレイヤープリファレンスデータ削除
	/// <summary>
	/// Removes every PlayerPrefs key, including ones resetALLPP leaves alone such as "Food1" to
	/// "Food3" and "ApplicationQuitTime"; the cached fields keep their current values until their
	/// getters run again.
	/// </summary>
	public void deleteAllPP(){
		Debug.Log( "All PP Delete!!!!!!!" );
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Deletes a fixed list of keys so that each getter falls back to its default afterwards, e.g.
	/// getGameLaps returns 1 and getPPAudioSetting yields 1. There is no Save call and no field
	/// reset here, and keys not named below, such as "Food1" to "Food3", "ApplicationQuitTime" and
	/// "BonusFlg"-style keys beyond the three listed, survive.
	/// </summary>
	public void resetALLPP(){
		PlayerPrefs.DeleteKey("GameLaps");
		
		PlayerPrefs.DeleteKey("NowLv");		// ゲーム中の現在Lv //
		PlayerPrefs.DeleteKey("NowEND");
		PlayerPrefs.DeleteKey("CompCM");
		
		PlayerPrefs.DeleteKey("Opening");	// チュートリアル用
		
		PlayerPrefs.DeleteKey("Help");		// ゲーム中のヘルプ表示確認
		PlayerPrefs.DeleteKey("Help2");		// ゲーム中のヘルプ2表示確認
		
		PlayerPrefs.DeleteKey("Item");		// 魚雷アイテム状況
		
		PlayerPrefs.DeleteKey("StoryBall");	// ドロップストーリーボールシーンを見たか
		
		PlayerPrefs.DeleteKey("StoryBallScreen");	// ストーリー画面を見たか
		
		PlayerPrefs.DeleteKey("DropBallLv");		// ドロップボールのLv情報
		PlayerPrefs.DeleteKey("DropBallNo");		// ドロップボールのNO情報
		
		PlayerPrefs.DeleteKey("Lv1Ball1");			// Lv1でゲットしたボール情報
		PlayerPrefs.DeleteKey("Lv1Ball2");			// Lv1でゲットしたボール情報
		PlayerPrefs.DeleteKey("Lv1Ball3");			// Lv1でゲットしたボール情報
		
		PlayerPrefs.DeleteKey("Lv2Ball1");			// Lv2でゲットしたボール情報
		PlayerPrefs.DeleteKey("Lv2Ball2");			// Lv2でゲットしたボール情報
		PlayerPrefs.DeleteKey("Lv2Ball3");			// Lv2でゲットしたボール情報
		
		PlayerPrefs.DeleteKey("Lv3Ball1");			// Lv3でゲットしたボール情報
		PlayerPrefs.DeleteKey("Lv3Ball2");			// Lv3でゲットしたボール情報
		PlayerPrefs.DeleteKey("Lv3Ball3");			// Lv3でゲットしたボール情報
		
		PlayerPrefs.DeleteKey("Lv4Ball1");			// Lv4でゲットしたボール情報
		PlayerPrefs.DeleteKey("Lv4Ball2");			// Lv4でゲットしたボール情報
		PlayerPrefs.DeleteKey("Lv4Ball3");			// Lv4でゲットしたボール情報
		
		PlayerPrefs.DeleteKey("Lv5Ball1");			// Lv5でゲットしたボール情報
		PlayerPrefs.DeleteKey("Lv5Ball2");			// Lv5でゲットしたボール情報
		PlayerPrefs.DeleteKey("Lv5Ball3");			// Lv5でゲットしたボール情報
		
		PlayerPrefs.DeleteKey("Lv6Ball1");			// Lv6でゲットしたボール情報
		PlayerPrefs.DeleteKey("Lv6Ball2");			// Lv6でゲットしたボール情報
		PlayerPrefs.DeleteKey("Lv6Ball3");			// Lv6でゲットしたボール情報
		
		PlayerPrefs.DeleteKey("Lv7Ball1");			// Lv7でゲットしたボール情報
		PlayerPrefs.DeleteKey("Lv7Ball2");			// Lv7でゲットしたボール情報
		PlayerPrefs.DeleteKey("Lv7Ball3");			// Lv7でゲットしたボール情報
		
		PlayerPrefs.DeleteKey("Lv8Ball1");			// Lv8でゲットしたボール情報
		PlayerPrefs.DeleteKey("Lv8Ball2");			// Lv8でゲットしたボール情報
		PlayerPrefs.DeleteKey("Lv8Ball3");			// Lv8でゲットしたボール情報
		
		PlayerPrefs.DeleteKey("Lv9Ball1");			// Lv9でゲットしたボール情報
		PlayerPrefs.DeleteKey("Lv9Ball2");			// Lv9でゲットしたボール情報
		PlayerPrefs.DeleteKey("Lv9Ball3");			// Lv9でゲットしたボール情報
		
		PlayerPrefs.DeleteKey("Lv10Ball1");			// Lv10でゲットしたボール情報
		PlayerPrefs.DeleteKey("Lv10Ball2");			// Lv10でゲットしたボール情報
		PlayerPrefs.DeleteKey("Lv10Ball3");			// Lv10でゲットしたボール情報
		
		PlayerPrefs.DeleteKey("Lv11Ball1");			// Lv11でゲットしたボール情報
		PlayerPrefs.DeleteKey("Lv11Ball2");			// Lv11でゲットしたボール情報
		PlayerPrefs.DeleteKey("Lv11Ball3");			// Lv11でゲットしたボール情報
		
		
		PlayerPrefs.DeleteKey("Money");				// フィッシュ状況
		PlayerPrefs.DeleteKey("Food");				// 餌数状況
		
		PlayerPrefs.DeleteKey("TwitterLv");			// ツイッター呟き状況
		PlayerPrefs.DeleteKey("LineLv");				// ライン呟き状況
		PlayerPrefs.DeleteKey("Exp");					// 現在経験値
		PlayerPrefs.DeleteKey("LastFoorAppearTime");	// 足場最終出現時間
		PlayerPrefs.DeleteKey("ItemRestTime");		// 魚雷アイテム残り時間
		PlayerPrefs.DeleteKey("Audio");
		PlayerPrefs.DeleteKey("EndingState");		// エンディング状態取得
		PlayerPrefs.DeleteKey("EndingCmp01");		// エンディング１クリア
		PlayerPrefs.DeleteKey("EndingCmp02");		// エンディング２クリア
		PlayerPrefs.DeleteKey("EndingCmp03");		// エンディング３クリア
		PlayerPrefs.DeleteKey("Review");
		
		PlayerPrefs.DeleteKey("CompEnd01");
		PlayerPrefs.DeleteKey("CompEnd02");
		PlayerPrefs.DeleteKey("CompEnd03");

		PlayerPrefs.DeleteKey("JustReview");
		
		//ログインボーナス用のキー削除
		PlayerPrefs.DeleteKey("BonusRemainTime");
		// Together with "BonusRemainTime" and "PreBonusFlg", these are the keys the resume handler
		// and SocialMng use for the bonus timer.
		PlayerPrefs.DeleteKey("BonusEndTime");
		PlayerPrefs.DeleteKey("PreBonusFlg");
	}
	#endregion
	
	#region ゲーム進行度の設定
	/// <summary>
	/// With no argument, stores lap 1.
	/// </summary>
	public void setGameLaps( int LapNo = 1 ){
		PlayerPrefs.SetInt("GameLaps", LapNo);
		PlayerPrefs.Save();
	}
	public int getGameLaps(){
		// Returns 1 when no lap has been stored.
		return PlayerPrefs.GetInt( "GameLaps", 1 );
	}
	#endregion
	
	#region 現在レベル
	public void getPPNowLv(){
		iNowlv = PlayerPrefs.GetInt("NowLv", 1);
		// Clamps a stored value of 0 or below back to 1, so the level is always at least 1.
		if(iNowlv<=0){
			iNowlv = 1;
		}
	}
	public void setPPNowLv(int iLv){
		// Only ever raises the level: with iNowlv 3, setPPNowLv(2) does nothing while
		// setPPNowLv(5) stores 5. Lowering the level goes through setPPResetGameData instead.
		if(iNowlv < iLv){
			iNowlv = iLv;
			PlayerPrefs.SetInt("NowLv", iLv);
			PlayerPrefs.Save();
		}
	}
	#endregion
	
	
	#region ★状態フラグ関連
	// CM状態処理
	public void getPPCompCMState(){
		iCompCM = PlayerPrefs.GetInt("CompCM", 0);
	}
	/// <summary>
	/// Stores the flag as 1 or 0 in both the key and iCompCM.
	/// </summary>
	public void setPPCompCMState(bool flg){
		if(flg){
			PlayerPrefs.SetInt("CompCM", 1);
			iCompCM = 1;
		}else{
			PlayerPrefs.SetInt("CompCM", 0);
			iCompCM = 0;
		}
		PlayerPrefs.Save();
	}
	
	// オープニング確認
	public void getPPOpeningState(){
		iOpeningState = PlayerPrefs.GetInt("Opening", 0);
	}
	/// <summary>
	/// One-way setter: marks the opening as seen; only setPPResetGameData or a delete clears it
	/// again.
	/// </summary>
	public void setPPOpeningState(){
		PlayerPrefs.SetInt("Opening", 1);
		iOpeningState = 1;
		PlayerPrefs.Save();
	}
	
	// ヘルプステートを確認
	public void getPPHelpState(){
		iHelpState = PlayerPrefs.GetInt("Help", 0);
	}
	public void setPPHelpState(){
		PlayerPrefs.SetInt("Help", 1);
		iHelpState = 1;
		PlayerPrefs.Save();
	}
	// ヘルプステート2を確認
	public void getPPHelp2State(){
		iHelpState2 = PlayerPrefs.GetInt("Help2", 0);
	}
	/// <summary>
	/// Besides storing "Help2", also sets iHelpState to 1 in memory, but it does not write the
	/// "Help" key.
	/// </summary>
	public void setPPHelp2State(){
		PlayerPrefs.SetInt("Help2", 1);
		iHelpState2 = 1;
		iHelpState = 1;
		PlayerPrefs.Save();
	}
	
	// 所持アイテムを呼出
	public void getPPHaveItem(){
		iHaveItem = PlayerPrefs.GetInt("Item", 0);
	}
	/// <summary>
	/// Overwrites the stored item state with the given value rather than adding to it.
	/// </summary>
	public void setPPHaveItem(int iItem){
		
		PlayerPrefs.SetInt("Item", iItem);
		iHaveItem = iItem;
		PlayerPrefs.Save();
	}

	#endregion
	
	#region ドロップストーリボール用Player Prefs
	// ゲーム最初にボール獲得シーンを見たか //
	public void setPPScreenStoryBallNow(bool flg){
		// Stores the flag as 1 or 0; no field mirrors this key, so readers always go through
		// getPPScreenStoryBallNow.
		if(flg){
			PlayerPrefs.SetInt("StoryBall", 1);
		}else{
			PlayerPrefs.SetInt("StoryBall", 0);
		}
		
		PlayerPrefs.Save();
	}
	public bool getPPScreenStoryBallNow(){
		// GetInt without a default returns 0 for a missing key, so an unset flag reads as false.
		if(PlayerPrefs.GetInt("StoryBall") == 1){
			return true;
		}else{
			return false;
		}
	}
	
	// 現在のレベルのストーリボール獲得シーンを見たか
	public void setPPNowLvScreenBall(bool flg){
		if(flg){
			PlayerPrefs.SetInt("StoryBallScreen", 1);
		}else{
			PlayerPrefs.SetInt("StoryBallScreen", 0);
		}
		
		PlayerPrefs.Save();
	}
	public bool getPPNowLvScreenBall(){
		// Same rule as the StoryBall check: only a stored 1 counts as true.
		if(PlayerPrefs.GetInt("StoryBallScreen") == 1){
			return true;
		}else{
			return false;
		}
	}
	
	// ドロップストーリーボール詳細セット
	public void setDropBallDetail(int Lv, int No){
		// Neither value is flushed with Save here; they reach disk on a later Save or when Unity
		// saves on quit.
		PlayerPrefs.SetInt("DropBallLv", Lv);
		PlayerPrefs.SetInt("DropBallNo", No);
	}
	public int getDropBallLv(){
		// Returns 0 when nothing has been stored.
		return PlayerPrefs.GetInt("DropBallLv");
	}
	public int getDropBallNo(){
		return PlayerPrefs.GetInt("DropBallNo");
	}
	
	// ゲットしたストーリボール情報をプリファレンスにセット
	public void setPPGetStoryBall(int Lv, int No){
		// Maps (Lv, No) to the key "Lv{Lv}Ball{No}" and sets it to 1, e.g. (4, 2) writes
		// "Lv4Ball2". Only Lv 1 to 11 and No 1 to 3 are handled; other pairs write nothing, and
		// there is no Save call.
		switch(Lv){
			case 1:
				switch(No){
					case 1: PlayerPrefs.SetInt("Lv1Ball1", 1); break;
					case 2: PlayerPrefs.SetInt("Lv1Ball2", 1); break;
					case 3: PlayerPrefs.SetInt("Lv1Ball3", 1); break;
				}
				break;
			case 2:
				switch(No){
					case 1: PlayerPrefs.SetInt("Lv2Ball1", 1); break;
					case 2: PlayerPrefs.SetInt("Lv2Ball2", 1); break;
					case 3: PlayerPrefs.SetInt("Lv2Ball3", 1); break;
				}
				break;
			case 3:
				switch(No){
					case 1: PlayerPrefs.SetInt("Lv3Ball1", 1); break;
					case 2: PlayerPrefs.SetInt("Lv3Ball2", 1); break;
					case 3: PlayerPrefs.SetInt("Lv3Ball3", 1); break;
				}
				break;
			case 4:
				switch(No){
					case 1: PlayerPrefs.SetInt("Lv4Ball1", 1); break;
					case 2: PlayerPrefs.SetInt("Lv4Ball2", 1); break;
					case 3: PlayerPrefs.SetInt("Lv4Ball3", 1); break;
				}
				break;
			case 5:
				switch(No){
					case 1: PlayerPrefs.SetInt("Lv5Ball1", 1); break;
					case 2: PlayerPrefs.SetInt("Lv5Ball2", 1); break;
					case 3: PlayerPrefs.SetInt("Lv5Ball3", 1); break;
				}
				break;
			case 6:
				switch(No){
					case 1: PlayerPrefs.SetInt("Lv6Ball1", 1); break;
					case 2: PlayerPrefs.SetInt("Lv6Ball2", 1); break;
					case 3: PlayerPrefs.SetInt("Lv6Ball3", 1); break;
				}
				break;
			case 7:
				switch(No){
					case 1: PlayerPrefs.SetInt("Lv7Ball1", 1); break;
					case 2: PlayerPrefs.SetInt("Lv7Ball2", 1); break;
					case 3: PlayerPrefs.SetInt("Lv7Ball3", 1); break;
				}
				break;
			case 8:
				switch(No){
					case 1: PlayerPrefs.SetInt("Lv8Ball1", 1); break;
					case 2: PlayerPrefs.SetInt("Lv8Ball2", 1); break;
					case 3: PlayerPrefs.SetInt("Lv8Ball3", 1); break;
				}
				break;
			case 9:
				switch(No){
					case 1: PlayerPrefs.SetInt("Lv9Ball1", 1); break;
					case 2: PlayerPrefs.SetInt("Lv9Ball2", 1); break;
					case 3: PlayerPrefs.SetInt("Lv9Ball3", 1); break;
				}
				break;
			case 10:
				switch(No){
					case 1: PlayerPrefs.SetInt("Lv10Ball1", 1); break;
					case 2: PlayerPrefs.SetInt("Lv10Ball2", 1); break;
					case 3: PlayerPrefs.SetInt("Lv10Ball3", 1); break;
				}
				break;
			case 11:
				switch(No){
					case 1: PlayerPrefs.SetInt("Lv11Ball1", 1); break;
					case 2: PlayerPrefs.SetInt("Lv11Ball2", 1); break;
					case 3: PlayerPrefs.SetInt("Lv11Ball3", 1); break;
				}
				break;
		}
	}
	
	// ゲットしたストーリボール情報をプリファレンスからゲット
	public bool getPPGetStoryBall(int Lv, int No){
		// Reads the same "Lv{Lv}Ball{No}" keys as setPPGetStoryBall and returns true only for a
		// stored 1. A missing key or a No outside 1 to 3 gives false.
		switch(Lv){
			case 1:
				switch(No){
					case 1: if(PlayerPrefs.GetInt("Lv1Ball1")==1){ return true; }else{ return false;}
					case 2: if(PlayerPrefs.GetInt("Lv1Ball2")==1){ return true; }else{ return false;}
					case 3: if(PlayerPrefs.GetInt("Lv1Ball3")==1){ return true; }else{ return false;}
					default: return false;
				}
			case 2:
				switch(No){
					case 1: if(PlayerPrefs.GetInt("Lv2Ball1")==1){ return true; }else{ return false;}
					case 2: if(PlayerPrefs.GetInt("Lv2Ball2")==1){ return true; }else{ return false;}
					case 3: if(PlayerPrefs.GetInt("Lv2Ball3")==1){ return true; }else{ return false;}
					default: return false;
				}
			case 3:
				switch(No){
					case 1: if(PlayerPrefs.GetInt("Lv3Ball1")==1){ return true; }else{ return false;}
					case 2: if(PlayerPrefs.GetInt("Lv3Ball2")==1){ return true; }else{ return false;}
					case 3: if(PlayerPrefs.GetInt("Lv3Ball3")==1){ return true; }else{ return false;}
					default: return false;
				}
			case 4:
				switch(No){
					case 1: if(PlayerPrefs.GetInt("Lv4Ball1")==1){ return true; }else{ return false;}
					case 2: if(PlayerPrefs.GetInt("Lv4Ball2")==1){ return true; }else{ return false;}
					case 3: if(PlayerPrefs.GetInt("Lv4Ball3")==1){ return true; }else{ return false;}
					default: return false;
				}
			case 5:
				switch(No){
					case 1: if(PlayerPrefs.GetInt("Lv5Ball1")==1){ return true; }else{ return false;}
					case 2: if(PlayerPrefs.GetInt("Lv5Ball2")==1){ return true; }else{ return false;}
					case 3: if(PlayerPrefs.GetInt("Lv5Ball3")==1){ return true; }else{ return false;}
					default: return false;
				}
			case 6:
				switch(No){
					case 1: if(PlayerPrefs.GetInt("Lv6Ball1")==1){ return true; }else{ return false;}
					case 2: if(PlayerPrefs.GetInt("Lv6Ball2")==1){ return true; }else{ return false;}
					case 3: if(PlayerPrefs.GetInt("Lv6Ball3")==1){ return true; }else{ return false;}
					default: return false;
				}
			case 7:
				switch(No){
					case 1: if(PlayerPrefs.GetInt("Lv7Ball1")==1){ return true; }else{ return false;}
					case 2: if(PlayerPrefs.GetInt("Lv7Ball2")==1){ return true; }else{ return false;}
					case 3: if(PlayerPrefs.GetInt("Lv7Ball3")==1){ return true; }else{ return false;}
					default: return false;
				}
			case 8:
				switch(No){
					case 1: if(PlayerPrefs.GetInt("Lv8Ball1")==1){ return true; }else{ return false;}
					case 2: if(PlayerPrefs.GetInt("Lv8Ball2")==1){ return true; }else{ return false;}
					case 3: if(PlayerPrefs.GetInt("Lv8Ball3")==1){ return true; }else{ return false;}
					default: return false;
				}
			case 9:
				switch(No){
					case 1: if(PlayerPrefs.GetInt("Lv9Ball1")==1){ return true; }else{ return false;}
					case 2: if(PlayerPrefs.GetInt("Lv9Ball2")==1){ return true; }else{ return false;}
					case 3: if(PlayerPrefs.GetInt("Lv9Ball3")==1){ return true; }else{ return false;}
					default: return false;
				}
			case 10:
				switch(No){
					case 1: if(PlayerPrefs.GetInt("Lv10Ball1")==1){ return true; }else{ return false;}
					case 2: if(PlayerPrefs.GetInt("Lv10Ball2")==1){ return true; }else{ return false;}
					case 3: if(PlayerPrefs.GetInt("Lv10Ball3")==1){ return true; }else{ return false;}
					default: return false;
				}
			case 11:
				switch(No){
					case 1: if(PlayerPrefs.GetInt("Lv11Ball1")==1){ return true; }else{ return false;}
					case 2: if(PlayerPrefs.GetInt("Lv11Ball2")==1){ return true; }else{ return false;}
					case 3: if(PlayerPrefs.GetInt("Lv11Ball3")==1){ return true; }else{ return false;}
					default: return false;
				}
		}
		
		// Reached only when Lv is outside 1 to 11.
		return false;
	}
	#endregion
	
	#region 現在所持フィッシュ
	public void getPPHaveMoney(){
		// A missing key reads as 0.
		iHaveMoney = PlayerPrefs.GetInt("Money", 0);
	}
	/// <summary>
	/// Replaces the stored amount with iMoney, unlike the two adders below.
	/// </summary>
	public void setPPHaveMoney(int iMoney){
		PlayerPrefs.SetInt("Money", iMoney);
		iHaveMoney = iMoney;
		PlayerPrefs.Save();
	}
	
	// フィッシュにお金追加する
	public void setPPAddMoney(){
		// Adds to the cached iHaveMoney, not to the stored value, so getPPHaveMoney must have run
		// first, e.g. 10 cached plus iAddMoney 2 stores 12.
		PlayerPrefs.SetInt("Money", iHaveMoney + iAddMoney);
		iHaveMoney = iHaveMoney + iAddMoney;
		PlayerPrefs.Save();
	}
	public void setPPAddMoneyPlus(int iPlus){
		// Same as setPPAddMoney but with a caller-given step; a negative iPlus lowers the amount,
		// and there is no lower bound.
		PlayerPrefs.SetInt("Money", iHaveMoney + iPlus);
		iHaveMoney = iHaveMoney + iPlus;
		PlayerPrefs.Save();
	}
	#endregion	
	
	#region 現在保有餌数
	public void getPPHaveFood(){
		iHaveFood = PlayerPrefs.GetInt("Food", 0);
	}
	// 餌数をセット・追加する
	public void setPPHaveFood(int iFood){
		// Replaces the stored count with iFood.
		PlayerPrefs.SetInt("Food", iFood);
		iHaveFood = iFood;
		PlayerPrefs.Save();
	}
	public void setPPAddFood(){
		// Builds on the cached iHaveFood, so getPPHaveFood must have run first.
		PlayerPrefs.SetInt("Food", iHaveFood + iAddFood);
		iHaveFood = iHaveFood + iAddFood;
		PlayerPrefs.Save();
	}
	public void setPPAddFoodPlus(int iPlus){
		// A negative iPlus lowers the count, and there is no lower bound.
		PlayerPrefs.SetInt("Food", iHaveFood + iPlus);
		iHaveFood = iHaveFood + iPlus;
		PlayerPrefs.Save();
	}
	#endregion
	
	#region ツイッター呟き状態取得
	public int getTwitterLv(){
		// A missing key reads as 0.
		return PlayerPrefs.GetInt("TwitterLv", 0);
	}
	public void setTwitterLv(int iLv){
		PlayerPrefs.SetInt("TwitterLv", iLv);
		PlayerPrefs.Save();
	}
	#endregion
	
	#region ライン呟き状態取得
	public int getLineLv(){
		// A missing key reads as 0.
		return PlayerPrefs.GetInt("LineLv", 0);
	}
	public void setLineLv(int iLv){
		PlayerPrefs.SetInt("LineLv", iLv);
		PlayerPrefs.Save();
	}
	#endregion
	
	#region 現在経験値管理
	public void getPPExp(){
		// A missing key reads as 0.
		iNowExp = PlayerPrefs.GetInt("Exp", 0);
	}
	public void setPPExp(int iExp){
		PlayerPrefs.SetInt("Exp", iExp);
		PlayerPrefs.Save();
		// Reloads iNowExp from the key it just wrote instead of assigning it directly, so the
		// field and the stored value match.
		getPPExp();
	}
	public void setPPAddExp(int iExp){
		// Builds on the cached iNowExp, e.g. 40 cached plus iExp 15 stores 55, so getPPExp must
		// have run first.
		PlayerPrefs.SetInt("Exp", iNowExp + iExp);
		PlayerPrefs.Save();
		getPPExp();
	}
	
	#endregion
	
	#region 足場出現管理
	public string getPPELastFoorAppearTime(){
		// Returns null when the key has never been set, so callers must handle null before
		// parsing.
		return PlayerPrefs.GetString("LastFoorAppearTime", null); 
	}
	public void setPPLastFoorAppearTime(string strTick){
		// No Save call, so the value stays in memory until a later Save or app quit.
		PlayerPrefs.SetString("LastFoorAppearTime", strTick);
	}
	public int getPPFoodAppearNum(int iFoodType){
		// Each food type has its own counter key: type 2 reads "Food2", which is separate from the
		// "Food" count used above.
		return PlayerPrefs.GetInt("Food" + iFoodType.ToString(), 0);
	}
	public void setPPAddFoodAppearNum(int iFoodType){
		// Reads the current count, then stores it plus 1, e.g. 2 becomes 3.
		PlayerPrefs.SetInt("Food" + iFoodType.ToString(), getPPFoodAppearNum(iFoodType) + 1);
		PlayerPrefs.Save();
	}
	public void setPPDelFoodAppearNum(int iFoodType){
		// Subtracts 1 with no floor, so a count of 0 becomes -1.
		PlayerPrefs.SetInt("Food" + iFoodType.ToString(), getPPFoodAppearNum(iFoodType) - 1);
		PlayerPrefs.Save();
	}
	public void setPPInitFoodAppearNum(int iFoodType){
		// Sets the given type's counter back to 0; setPPResetGameData does the same for types 1 to
		// 3.
		PlayerPrefs.SetInt("Food" + iFoodType.ToString(), 0);
		PlayerPrefs.Save();
	}
	#endregion
	
	#region 魚雷アイテム残り時間
	public float getPPItemRestTime(){
		// Returns 0 when no time has been stored.
		return PlayerPrefs.GetFloat("ItemRestTime", 0f);
	}
	public void setPPItemRestTime(float fItemRestTime){
		PlayerPrefs.SetFloat("ItemRestTime", fItemRestTime);
		PlayerPrefs.Save();
	}
	#endregion	
	
	#region 音設定
	public void getPPAudioSetting(){
		// Returns 1 when the key is missing, so a fresh install starts with setting 1.
		iAudioSetting = PlayerPrefs.GetInt("Audio", 1);
	}
	public void setPPAudioSetting(int iSetting){
		PlayerPrefs.SetInt("Audio", iSetting);
		iAudioSetting = iSetting;
		PlayerPrefs.Save();
	}
	
	
	
	#endregion
	
	#region エンディング状態管理
	public void getPPEndingState(){
		// A missing key reads as an empty string.
		strEndingState = PlayerPrefs.GetString("EndingState");
	}
	public void setPPEndingState(string strState){
		PlayerPrefs.SetString("EndingState", strState);
		strEndingState = strState;
		PlayerPrefs.Save();	
	}
	//---------------------------------------------------------------------
	/** エンディング最終クリア状態保存 */
	public void setPPEndingType(int endingNo) {
		// Values 1 to 3 set only that ending's flag and leave the other two as they are. Any other
		// number clears all three, which gives callers a way to reset them.
		switch( endingNo ) {
		case 1:
			PlayerPrefs.SetInt("EndingCmp01", 1);
			break;
		case 2:
			PlayerPrefs.SetInt("EndingCmp02", 1);
			break;
		case 3:
			PlayerPrefs.SetInt("EndingCmp03", 1);
			break;
		default:
			PlayerPrefs.SetInt("EndingCmp01", 0);
			PlayerPrefs.SetInt("EndingCmp02", 0);
			PlayerPrefs.SetInt("EndingCmp03", 0);
			break;
		}
		PlayerPrefs.Save();
	}
	
	/** エンディング最終クリア取得 */
	public bool getPPEndingType(int endingNo) {
		// Numbers outside 1 to 3 fall through to false.
		switch( endingNo ) {
		case 1:
			if (PlayerPrefs.GetInt("EndingCmp01") == 1) return true;
			break;
		case 2:
			if (PlayerPrefs.GetInt("EndingCmp02") == 1) return true;
			break;
		case 3:
			if (PlayerPrefs.GetInt("EndingCmp03") == 1) return true;
			break;
		}
		return false;
	}

	/// <summary>
	/// Writes starting values instead of deleting keys, so the getters read these numbers
	/// afterwards. Money, food, items, story balls, game laps and the CompEnd flags are untouched.
	/// Only iNowlv, iOpeningState and iNowExp are reset in memory; other cached fields, such as
	/// strEndingState, keep their old values until reloaded.
	/// </summary>
	public void setPPResetGameData(){
		PlayerPrefs.SetInt("NowLv", 1);			// ゲーム中の現在Lv //
		PlayerPrefs.SetInt("Opening", 0);	// チュートリアル用
		PlayerPrefs.SetInt("Exp", 0);				// 現在経験値
		
		PlayerPrefs.SetFloat("ItemRestTime", 0f);	// 魚雷アイテム残り時間
		PlayerPrefs.SetInt("Food1", 0);				// 餌出現数
		PlayerPrefs.SetInt("Food2", 0);				// 餌出現数
		PlayerPrefs.SetInt("Food3", 0);				// 餌出現数
		PlayerPrefs.SetString("EndingState", string.Empty );		// エンディング状態取得
		
		PlayerPrefs.SetInt("TwitterLv", 0);			// ツイッター呟き状況
		PlayerPrefs.SetInt("LineLv", 0);			// ライン呟き状況
		
		PlayerPrefs.Save();
		
		this.iNowlv = 1;
		this.iOpeningState = 0;
		this.iNowExp = 0;
	}
	#endregion
	
	#region レビュー受け取り済みチェック
	public void getPPReview(){
		iReview = PlayerPrefs.GetInt("Review", 0);
	}
	/// <summary>
	/// One-way setter: marks the review as received in both the key and iReview.
	/// </summary>
	public void setPPeview(){
		PlayerPrefs.SetInt("Review", 1);
		iReview = 1;
		PlayerPrefs.Save();
	}
	#endregion

	#region ボーナス用準備OKフラグ
	/// <summary>
	/// Stores 1 or 0 without calling Save. The resume handler reads this key to decide whether to
	/// run the bonus timer check.
	/// </summary>
	public void setPreBonusFlg( bool flg ){
		if(flg){
			PlayerPrefs.SetInt("PreBonusFlg", 1);
		}
		else{
			PlayerPrefs.SetInt("PreBonusFlg", 0);
		}
	}
	#endregion

	#region アプリケーション破棄処理
	/// <summary>
	/// Runs when the application quits, and hands the work to execSaveData.
	/// </summary>
	void OnApplicationQuit(){
		execSaveData();
	}
	
	// アプリケーションポーズ処理 //
	void OnApplicationPause(bool isPause){
		
		// Only the resume branch (isPause false) does any work.
		if(isPause){
		}else{
			
			// ボーナス関連処理 //
			
			if(GamePropertyMng.iScreenNo == 2){
				// GamePropertyMng.iScreenNo is a static, read directly; the review icon is
				// refreshed only when it equals 2.
				gmMng.reviewIconScreen();
			}
			
			// The flag is cleared before the popups are swapped, so later resumes do not reopen
			// the review-get popup.
			if(PlayerPrefs.GetInt("JustReview") == 1){
				setJustReview( 0 );
				gmMng.closePopUpReviewComp();
				gmMng.ctrlPopUpReviewGet( true );
			}
			
			// The bonus judgment runs when either the ready flag is set or some bonus time is
			// left.
			if( (PlayerPrefs.GetInt("PreBonusFlg") == 1) || ( PlayerPrefs.GetFloat("BonusRemainTime") > 0f ) ) {
				gcSmng.remainBonusTimeJudge();
			}
		}
		
	}

	// Save用処理
	private void execSaveData(){
		// Stores the current DateTime ticks as a decimal string under "ApplicationQuitTime"; no
		// Save call appears here.
		long lTick = System.DateTime.Now.Ticks;
		PlayerPrefs.SetString("ApplicationQuitTime", lTick.ToString() );
		gcSmng.GPMNGPause();
	}
	#endregion
	
	#region コンプリート通常処理
	// エンディング１コンプリート確認
	public void getCompEnd01(){
		// A missing key reads as 0.
		iCompEnd01 = PlayerPrefs.GetInt("CompEnd01", 0);
	}
	public void setCompEnd01(){
		// One-way setter: marks ending 1 as complete in both the key and iCompEnd01.
		PlayerPrefs.SetInt("CompEnd01", 1);
		iCompEnd01 = 1;
		PlayerPrefs.Save();
	}
	
	// エンディング２コンプリート確認
	public void getCompEnd02(){
		iCompEnd02 = PlayerPrefs.GetInt("CompEnd02", 0);
	}
	public void setCompEnd02(){
		// One-way setter for ending 2; it works the same way as setCompEnd01.
		PlayerPrefs.SetInt("CompEnd02", 1);
		iCompEnd02 = 1;
		PlayerPrefs.Save();
	}
	
	// エンディング３コンプリート確認
	public void getCompEnd03(){
		iCompEnd03 = PlayerPrefs.GetInt("CompEnd03", 0);
	}
	public void setCompEnd03(){
		// One-way setter for ending 3; it works the same way as setCompEnd01.
		PlayerPrefs.SetInt("CompEnd03", 1);
		iCompEnd03 = 1;
		PlayerPrefs.Save();
	}
	
	// アプリケーション非アクティブ、アクティブ時にコンプリート処置を戻す //
	// ReviewCompポップアップを閉じて、ReviewGetを開く //
	public void setJustReview(int no){
		// Writes and flushes the flag. When it holds 1 at resume, OnApplicationPause resets it to
		// 0 and swaps the review popups.
		PlayerPrefs.SetInt("JustReview", no);
		PlayerPrefs.Save();
	}
	#endregion
	
	
}
