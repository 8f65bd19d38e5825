/*
 * Runs the character: it wanders to random points inside per-level bounds, idles with a small bob,
 * speaks a random voice line with a speech balloon, and walks to and eats queued food. Every move
 * uses the shared tween gcGame.S_ObjChara.twpObj, whose onFinished is pointed at execFoodEat while
 * heading to food and back at setCharaObjTwpEnd after a bite, so that delegate plus gcGame's
 * E_CharaState, bLvUp and bEndingEnd decide what follows each tween. Timed steps run as coroutines
 * started and stopped by name. Start must run first, as the other methods read gcGame and gcPP
 * found there.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class CharaCtrl : MonoBehaviour {

	private GameObject  		goManager;
	private GameMng     		gcGame;
	private PPMng       		gcPP;
	private GameObject  		goHaveFoodNo;
	private UILabel     		uilHaveFoodNo;
	private TweenScale  		twsFoodBtn;
	/// <summary>
	/// True from the first food request until the queue runs out; while set, further requests are
	/// only queued and setCharaAutoMove refuses to start wandering.
	/// </summary>
	[HideInInspector] public bool       bEat = false;
	/// <summary>
	/// Index into gcGame.listFoodAppear of the food currently being approached.
	/// </summary>
	[HideInInspector] public int        iFoodListNum = 0;
	private FoodBtnCtr  		fbCtr;
	private UISprite			uisBoodBtn = null;
	
	/// <summary>
	/// Speed values passed to getTwpDurationTime; the fast one replaces fMoveSpeed when more than
	/// one food is queued, and the item one replaces that when gcGame.bItemUseFlg is set.
	/// </summary>
	private float   		fMoveSpeed = 0.0075f;
	private float   		fMoveSpeedFast = 0.001f;
	private float   		fMoveSpeedFastItem = 0.0005f;
	/// <summary>
	/// execFoodEat sets both waits to 0.2 s before each scFoodEat, which reads them as the pause
	/// before the bite and the time the eat image shows.
	/// </summary>
	private float   		fEatActWaitTime1 = 0.5f;
	private float   		fEatActWaitTime2 = 1f;

	/// <summary>
	/// Scratch reference used only while adding the voice AudioSource, cleared right after.
	/// </summary>
	private GameObject  		goTmp;
	private bool isPlayAnimation           = true;
	private GameObject goCharaImg;

	void OnDestroy() {
		stopCharaCoroutine ();
		goManager = null;
		gcGame = null;
		gcPP = null;
		fbCtr = null;
		uisBoodBtn = null;
		fMoveSpeed = 0f;
		fMoveSpeedFast = 0f;
		bEat = false;
		iFoodListNum = 0;
		fEatActWaitTime1 = 0f;
		fEatActWaitTime2 = 0f;
		goTmp = null;
	}

	/// <summary>
	/// Manager lookups come first because the calls below read gcGame or gcPP. During the ending
	/// the character idles in place instead of wandering.
	/// </summary>
	void Start () {
		goManager   = GameObject.FindGameObjectWithTag ("Manager");
		gcGame      = goManager.GetComponent <GameMng> ();
		gcPP        = goManager.GetComponent <PPMng> ();

		goCharaImg = transform.FindChild("ImgChara").gameObject;
		
		setHaveFoodNo ();

		gcGame.setCharaProperty(ref gcGame.S_ObjChara);

		if (gcGame.bEndingEnd) {
			setCharaIdol ();
		} else {
			setCharaAutoMove ();
		}
		getFoodBtn ();
	}

	void Update() {
		// During a level up the named coroutines are stopped on every frame.
		if (!gcGame.bEndingEnd) {
			if (gcGame.bLvUp) {
				stopCharaCoroutine ();
			} else if (gcGame.E_CharaState != MyLibrary.MyDataType.EnumCharaState.Eat &&
			           gcGame.E_CharaState != MyLibrary.MyDataType.EnumCharaState.MoveEat) {
				// Sets draw depth from height so lower characters draw in front: depth = round(-(y
				// - fYPosDepth)), e.g. y = -200 and fYPosDepth = 100 give 300. Skipped while
				// eating so the depth stays put. The table index is iNowlv - 1, so levels start at
				// 1.
				gcGame.S_ObjChara.uisObjImgChara.depth = Mathf.RoundToInt((gcGame.S_ObjChara.goObj.transform.localPosition.y - gcGame.arrS_CPDT[gcPP.iNowlv - 1].fYPosDepth)*-1);
			}
		}
	}

	public void getFoodBtn() {
		// Leaves fbCtr and uisBoodBtn unchanged when no object has the FoodBtn tag.
		if (GameObject.FindWithTag ("FoodBtn")) {
			fbCtr       = GameObject.FindWithTag ("FoodBtn").GetComponent <FoodBtnCtr> ();
			uisBoodBtn  = GameObject.FindWithTag ("FoodBtn").GetComponent <UISprite> ();
		}
	}

	public void setHaveFoodNo() {
		// The label is not looked up during a level up, so uilHaveFoodNo keeps its previous value.
		if (!gcGame.bLvUp) {
			goHaveFoodNo = GameObject.FindGameObjectWithTag ("HaveFoodNo");
			uilHaveFoodNo = goHaveFoodNo.GetComponent <UILabel> ();
		}
	}

	public void setCharaAutoMove() {
		// Does nothing during the ending, a level up or an eat chain, which is why stopVoice,
		// called from execFoodEatMove, does not restart wandering mid-meal.
		if (gcGame.bEndingEnd || gcGame.bLvUp || bEat) return;
		stopCharaIdol ();

		gcGame.E_CharaState = MyLibrary.MyDataType.EnumCharaState.Move;
		
		float  fXPos = UnityEngine.Random.Range (gcGame.arrS_CPDT[gcPP.iNowlv - 1].fXposMin, gcGame.arrS_CPDT[gcPP.iNowlv - 1].fXposMax);
		// The lower y bound is pulled down by fYPosPivotDiff; Random.Range with floats can return
		// either bound.
		float  fYPosMin = gcGame.arrS_CPDT[gcPP.iNowlv - 1].fYposMin - gcGame.arrS_CPDT[gcPP.iNowlv - 1].fYPosPivotDiff;
		float  fYPosMax = gcGame.arrS_CPDT[gcPP.iNowlv - 1].fYposMax;
		float  fYPos = UnityEngine.Random.Range (fYPosMin, fYPosMax);

		gcGame.S_ObjChara.twpObj.style = UITweener.Style.Once;
		gcGame.S_ObjChara.twpObj.from  = new Vector3 (gcGame.S_ObjChara.goObj.transform.localPosition.x, gcGame.S_ObjChara.goObj.transform.localPosition.y, 0f);
		gcGame.S_ObjChara.twpObj.to    = new Vector3 (fXPos, fYPos, 0f);
		
		// Mirrors the image about y when the target lies to the right, otherwise shows the default
		// facing.
		if (gcGame.S_ObjChara.goObj.transform.localPosition.x < fXPos) {
			MyLibrary.MyMethod.setLocalRotate (ref gcGame.S_ObjChara.goObjImgChara, new Vector3 (0f, -180f, 0f));
		} else {
			MyLibrary.MyMethod.setLocalRotate (ref gcGame.S_ObjChara.goObjImgChara, Vector3.zero);
		}

		gcGame.S_ObjChara.twpObj.duration = MyLibrary.MyMethod.getTwpDurationTime (gcGame.S_ObjChara.goObj.transform.localPosition.x, fXPos, gcGame.S_ObjChara.goObj.transform.localPosition.y, fYPos, fMoveSpeed);
		
		// Rewinding makes the tween start from the freshly set from position rather than where it
		// last stopped.
		gcGame.S_ObjChara.twpObj.ResetToBeginning ();

		if (gcGame.S_ObjChara.uisaObjImgChara) gcGame.S_ObjChara.uisaObjImgChara.enabled = true;
		gcGame.S_ObjChara.twpObj.Play ();
	}

	public void setCharaObjTwpEnd() {
		if (gcGame.bEndingEnd) return;

		// 成長の時は適用しない
		if (!gcGame.bLvUp) {
			// Arrival starts a two-second idle that then calls setCharaAutoMove, looping wander
			// and rest; the state check keeps a repeated finish from starting a second timer.
			if (gcGame.E_CharaState != MyLibrary.MyDataType.EnumCharaState.Idoling &&
			    gcGame.E_CharaState != MyLibrary.MyDataType.EnumCharaState.Idol &&
			    gcGame.E_CharaState != MyLibrary.MyDataType.EnumCharaState.Serif) {
				setCharaIdol ();
				StartCoroutine ("scSetCharaIdolingEnd");
			}
		} else {
			// During a level up the finished tween triggers the level-up effect instead.
			gcGame.setLvUpEffect();
		}
	}

	private IEnumerator scSetCharaIdolingEnd() {
		yield return new WaitForSeconds (2f);
		gcGame.E_CharaState = MyLibrary.MyDataType.EnumCharaState.Idol;
		setCharaAutoMove ();
	}

	public void setCharaIdol() {
		// Runs outside level ups, and always during the ending. It stops the frame animation and
		// shows a fixed frame, e.g. level 3 gives sprite chara03_0.
		if (!gcGame.bLvUp || gcGame.bEndingEnd) {
			if (gcGame.S_ObjChara.uisaObjImgChara) gcGame.S_ObjChara.uisaObjImgChara.enabled = false;
			
			gcGame.S_ObjChara.uisObjImgChara.spriteName = "chara" + gcPP.iNowlv.ToString ("00") + "_0";
			
			gcGame.E_CharaState = MyLibrary.MyDataType.EnumCharaState.Idoling;
			
			setUpDownAct ();
		}
	}

	public void setUpDownAct() {
		if (!gcGame.bLvUp) {
			// Bobs the image from its rest offset up 10 units using whatever style twpObjImgChara
			// was set up with.
			gcGame.S_ObjChara.twpObjImgChara.from = Vector3.zero;
			gcGame.S_ObjChara.twpObjImgChara.to = new Vector3(0f, 10f, 0f);
			gcGame.S_ObjChara.twpObjImgChara.PlayForward();
		}
	}

	public void stopCharaIdol() {
		// エンディング時は移動を止めないため
		if (gcGame.bEndingEnd) return;
		if (!gcGame.bLvUp) {
			// Turns the bob off and snaps the image back to zero offset so movement starts from
			// the rest pose.
			gcGame.S_ObjChara.twpObjImgChara.enabled = false;
			gcGame.S_ObjChara.goObjImgChara.transform.localPosition = Vector3.zero; 
		}
	}

	public void ctrlCharaVoice() {
		if (!gcGame.bLvUp) {
			// stopVoice destroys the AudioSource after each line, so one is added again on the
			// CharaVoice object when missing.
			if (!gcGame.asCharaVoice) {
				goTmp = GameObject.Find("CharaVoice");
				goTmp.AddComponent<AudioSource>();
				gcGame.asCharaVoice = goTmp.GetComponent<AudioSource>();
				goTmp = null;
			}
			
			// パネル透明度を変更し時間を止める
			gcGame.goPanel3.GetComponent<UIPanel>().alpha = 0.3f;
			
			// Stops pending timers and the move tween so the character holds still while talking.
			stopCharaCoroutine ();
			gcGame.S_ObjChara.twpObj.enabled = false;
			
			// キャラクター集中状態にする
			gcGame.E_CharaState = MyLibrary.MyDataType.EnumCharaState.Serif;
			
			gcGame.S_ObjChara.uisaObjImgChara.enabled = false;
			
			gcGame.S_ObjChara.uisObjImgChara.spriteName = "chara" + gcPP.iNowlv.ToString ("00") + "_00";
			setUpDownAct();
			
			// セリフのボイスランダム
			int iVoiceRand = UnityEngine.Random.Range (1, gcGame.iMaxVoice + 1);
			// Random.Range with ints excludes the upper bound, hence the + 1, so the index runs 1
			// to iMaxVoice. Example: level 3 with index 2 loads Voice/Chara3/Chara03_serif02; the
			// balloon sprite below uses the same index so text matches voice.
			gcGame.asCharaVoice.clip = Resources.Load ("Voice/Chara" + gcPP.iNowlv.ToString () + "/Chara" + gcPP.iNowlv.ToString ("00" ) + "_serif" + iVoiceRand.ToString ("00")) as AudioClip;
			gcGame.asCharaVoice.PlayOneShot (gcGame.asCharaVoice.clip);
			
			// The character's collider stays off until stopVoice, so it cannot be tapped again
			// mid-line.
			gcGame.S_ObjChara.bcObjImgChara.enabled = false;
			
			// セリフ
			gcGame.S_ObjChara.uisObjImgSerif.spriteName = "Chara" + gcPP.iNowlv.ToString ("00") + "_serif" + iVoiceRand.ToString ("00");
			gcGame.S_ObjChara.goObjImgSerif.SetActive (true);
			StartCoroutine ("scCharaVoicePlay");
		}
	}

	public void lvUpCharaVoice() {
		if (!gcGame.asCharaVoice) {
			goTmp = GameObject.Find("CharaVoice");
			goTmp.AddComponent<AudioSource>();
			gcGame.asCharaVoice = goTmp.GetComponent<AudioSource>();
			goTmp = null;
		}
		
		// The level-up line always uses clip index 00 and leaves state and panel alpha alone;
		// scCharaVoicePlay still ends it through stopVoice.
		gcGame.asCharaVoice.clip = Resources.Load ("Voice/Chara" + gcPP.iNowlv.ToString () + "/chara" + gcPP.iNowlv.ToString ("00") + "_serif00") as AudioClip;
		gcGame.asCharaVoice.PlayOneShot (gcGame.asCharaVoice.clip);
		StartCoroutine ("scCharaVoicePlay");
	}

	private IEnumerator scCharaVoicePlay() {
		// Waits out the clip length before restoring the panel and resuming behavior.
		yield return new WaitForSeconds (gcGame.asCharaVoice.clip.length);
		gcGame.goPanel3.GetComponent<UIPanel>().alpha = 1f;
		stopVoice ();
	}

	public void stopVoice() {
		gcGame.goPanel3.GetComponent<UIPanel>().alpha = 1f;
		// Removes the AudioSource component and unloads unused assets so the loaded clip can be
		// released; ctrlCharaVoice and lvUpCharaVoice add a new one.
		Destroy (gcGame.asCharaVoice);
		gcGame.asCharaVoice = null;
		Resources.UnloadUnusedAssets ();
		gcGame.S_ObjChara.bcObjImgChara.enabled = true;
		gcGame.S_ObjChara.goObjImgSerif.SetActive (false);
		
		// Resumes idling in the ending, otherwise wandering, which setCharaAutoMove itself skips
		// while bEat is set.
		if (gcGame.bEndingEnd) {
			setCharaIdol ();
		} else {
			setCharaAutoMove ();
		}
	}

	public void setFoodEatMove(string[] strArrArg) {
		if (gcGame.bEndingEnd) return;

		if (!gcGame.bLvUp) {
			// strArrArg[0] is a numeric food id; every request is queued, but only the first
			// starts a move and later ones wait for scFoodEat.
			gcGame.listFoodEat.Add(strArrArg[0]);

			if (bEat) {
				return;
			}
			bEat = true;
			execFoodEatMove (strArrArg);
		}
	}

	public void execFoodEatMove(string[] strArrArg) {
		if (gcGame.bEndingEnd) {
			return;
		}

		if (!gcGame.bLvUp) {

			// 食事中にボイスセリフがあった場合には、それを消す
			stopVoice ();
			// Collider off during the meal; scFoodEat turns it back on.
			gcGame.S_ObjChara.bcObjImgChara.enabled = false;

			// Leaves scFoodEat running because scFoodEat calls this method from inside itself.
			stopCharaCoroutineEat ();
			
			stopCharaIdol ();
		
			gcGame.E_CharaState = MyLibrary.MyDataType.EnumCharaState.MoveEat;

			// int.Parse throws on a non-numeric id.
			iFoodListNum = MyLibrary.MyMethod.getFoodTargetNum (ref gcGame.listFoodAppear, int.Parse (strArrArg [0]));
			
			// 食べ物の場所に移動(X)
			float  fXPos = gcGame.listFoodAppear [iFoodListNum].goObj.transform.localPosition.x;
			// The stop point sits fXPosEatDiff closer to the center than the food: food at x = 150
			// with a diff of 40 gives 110, at x = -150 gives -110.
			if (0f < fXPos) {
				fXPos -= gcGame.arrS_CPDT[gcPP.iNowlv - 1].fXPosEatDiff;
			} else {
				fXPos += gcGame.arrS_CPDT[gcPP.iNowlv - 1].fXPosEatDiff;
			}
			
			// 食べ物の場所に移動(Y)
			float  fYPos = gcGame.listFoodAppear [iFoodListNum].goObj.transform.localPosition.y;
			fYPos += gcGame.arrS_CPDT[gcPP.iNowlv - 1].fYPosEatDiff;
			
			// 食べようとしている食べ物の方向に向く
			if (gcGame.S_ObjChara.goObj.transform.localPosition.x < fXPos) {
				MyLibrary.MyMethod.setLocalRotate (ref gcGame.S_ObjChara.goObjImgChara, new Vector3 (0f, 180f, 0f));
			} else {
				MyLibrary.MyMethod.setLocalRotate (ref gcGame.S_ObjChara.goObjImgChara, Vector3.zero);
			}
			float moveSpeed = fMoveSpeed;
			if (1 < gcGame.listFoodEat.Count) {
				// 連続して食事の場所に移動
				moveSpeed = fMoveSpeedFast;
				if (gcGame.bItemUseFlg) {
					//アイテム使用
					moveSpeed = fMoveSpeedFastItem;
				}
			}
			
			// 食事場所へ移動
			gcGame.S_ObjChara.twpObj.style = UITweener.Style.Once;
			gcGame.S_ObjChara.twpObj.from  = new Vector3 (gcGame.S_ObjChara.goObj.transform.localPosition.x, gcGame.S_ObjChara.goObj.transform.localPosition.y, 0f);
			gcGame.S_ObjChara.twpObj.to    = new Vector3 (fXPos, fYPos, 0f);				
						
			gcGame.S_ObjChara.twpObj.duration = MyLibrary.MyMethod.getTwpDurationTime (gcGame.S_ObjChara.goObj.transform.localPosition.x, fXPos, gcGame.S_ObjChara.goObj.transform.localPosition.y, fYPos, moveSpeed);
									
			// Disabling around reset and play restarts the tween from its from position even if it
			// was mid-run.
			gcGame.S_ObjChara.twpObj.enabled = false;
			gcGame.S_ObjChara.twpObj.ResetToBeginning ();
			gcGame.S_ObjChara.twpObj.Play ();
			gcGame.S_ObjChara.twpObj.enabled = true;
			
			gcGame.S_ObjChara.uisaObjImgChara.Reset ();
			gcGame.S_ObjChara.uisaObjImgChara.enabled = true;
			// Arrival now calls execFoodEat instead of setCharaObjTwpEnd; scFoodEat switches it
			// back.
			EventDelegate.Set (gcGame.S_ObjChara.twpObj.onFinished, execFoodEat);
		}
	}

	/// <summary>
	/// Picks the bite sound key by level; levels outside 1 to 11 play none.
	/// </summary>
	private void setEatSE(int iLv) {
		switch (iLv) {
		case 1:
			gcGame.setOneShot ("gutya");
			break;
		case 2:
			gcGame.setOneShot ("eat");
			break;
		case 3:
			gcGame.setOneShot ("drink");
			break;
		case 4:
			gcGame.setOneShot ("gutya");
			break;
		case 5:
			gcGame.setOneShot ("pan");
			break;
		case 6:
			gcGame.setOneShot ("wind");
			break;
		case 7:
			gcGame.setOneShot ("pan");
			break;
		case 8:
			gcGame.setOneShot ("fire");
			break;
		case 9:
			gcGame.setOneShot ("gutya");
			break;
		case 10:
			gcGame.setOneShot ("wind");
			break;
		case 11:
			gcGame.setOneShot ("pan");
			break;
		}
	}

	public void execFoodEat() {
		// Does nothing in the ending or when no food is held.
		if (gcGame.bEndingEnd || gcPP.iHaveFood <= 0) return;

		if (!gcGame.bLvUp && gcPP.iHaveFood > 0) {
			gcGame.foodEffect ();
			gcGame.jadgeCMBallScreen ();
			setEatSE (gcPP.iNowlv);

			fbCtr.BtnScaling ();
			gcGame.S_ObjChara.twpObj.enabled = false;
			gcGame.E_CharaState = MyLibrary.MyDataType.EnumCharaState.Eat;
			gcGame.S_ObjChara.uisaObjImgChara.enabled = false;
			// Shows the bite frame with animation off, e.g. level 3 gives chara03_3.
			gcGame.S_ObjChara.uisObjImgChara.spriteName = "chara" + gcPP.iNowlv.ToString ("00") + "_3";
			
			// 食事アクション時間設定
			fEatActWaitTime1 = 0.2f;
			fEatActWaitTime2 = 0.2f;

			// Spends one food, stores the new count through setPPHaveFood and updates the label;
			// reaching zero greys the food button to RGB 70, 70, 70.
			gcPP.iHaveFood--;
			gcPP.setPPHaveFood (gcPP.iHaveFood);
			uilHaveFoodNo.text = gcPP.iHaveFood.ToString ();
			if (gcPP.iHaveFood <= 0) {
				uisBoodBtn.color = new Color32 (70, 70, 70, 255);
			}

			StartCoroutine ("scFoodEat");
		}
	}

	private IEnumerator scFoodEat() {
		// After the first wait the chew sound plays from the character object's own AudioSource
		// and the frame switches to _4 while the eat image shows for the second wait.
		yield return new WaitForSeconds (fEatActWaitTime1);
		
		gcGame.S_ObjChara.goObj.GetComponent<AudioSource>().PlayOneShot(gcGame.S_ObjChara.goObj.GetComponent<AudioSource>().clip);

		gcGame.S_ObjChara.uisObjImgChara.spriteName = "chara" + gcPP.iNowlv.ToString ("00") + "_4";
		
		gcGame.S_ObjChara.goObjImgEat.SetActive (true);
		yield return new WaitForSeconds (fEatActWaitTime2);

		gcGame.S_ObjChara.goObjImgEat.SetActive (false);

		// Restores the normal finish handler and calls it directly, since the move tween was
		// disabled on arrival and will not finish by itself; this starts the idle timer.
		EventDelegate.Set (gcGame.S_ObjChara.twpObj.onFinished, setCharaObjTwpEnd);
		if (!gcGame.bLvUp) {
			setCharaObjTwpEnd ();
		}

		gcGame.S_ObjChara.bcObjImgChara.enabled = true;

		// 食事で成長
		gcGame.addExp (1);
		
		// addExp may start a level up, so the flag is read again; otherwise the food at index 0 is
		// approached next, and its execFoodEatMove stops the idle timer just started, or bEat
		// clears when none is left.
		if (!gcGame.bLvUp) {
			if (0 < gcGame.listFoodEat.Count && gcGame.listFoodEat [0] != string.Empty && gcGame.listFoodEat [0] != null) {
				execFoodEatMove (new string[] { gcGame.listFoodEat [0] });
			} else {
				bEat = false;
			}
		}
	}

	/// <summary>
	/// StopCoroutine with a string only stops coroutines started by that name, which is how all
	/// three are started here.
	/// </summary>
	public void stopCharaCoroutine() {
		StopCoroutine ("scSetCharaIdolingEnd");
		StopCoroutine ("scCharaVoicePlay");
		StopCoroutine ("scFoodEat");
	}

	public void stopCharaCoroutineEat() {
		StopCoroutine ("scSetCharaIdolingEnd");
		StopCoroutine ("scCharaVoicePlay");
	}
}
