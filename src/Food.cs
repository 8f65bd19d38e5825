/*
 * Moves one food item around the play area and handles it being eaten. Its state is split between
 * this component and an entry of gcGame.listFoodAppear; each use finds that entry by passing
 * iFoodNum to MyMethod.getFoodTargetNum. Update sends the item to a random point whenever bMove is
 * false, and stopMove clears it again. setTapStart and setTapReset freeze and release the item.
 * scFoodEat removes the list entry, spawns effects and money, and destroys the object after a
 * short delay.
 */
using UnityEngine;
using System.Collections;
using MyLibrary;

public class Food : MonoBehaviour {
	private GameObject goManager;
	private GameMng gcGame;
	private PPMng gcPP;

    [HideInInspector]
    public int iFoodNum;
	private int iListNum;
	private bool bTapFlg;
	private bool bMovingFlg;
	/// <summary>
	/// Passed with the start and target coordinates to MyMethod.getTwpDurationTime to obtain the
	/// tween duration.
	/// </summary>
	private float fMoveSpeed = 0.01f;
    //インスタンス生成した場合、depth値をUpdateで変更する
    [HideInInspector]
    public bool bDepth = true;

	[SerializeField] private float fXPosMin;
	[SerializeField] private float fXPosMax;
	private float fYPosMin;
	private float fYPosMax;

	private bool bMove;			//当初はTweenPositionではなくUniRxを使うためbMove
	public UISpriteAnimation uisaFood;
	public TweenPosition twpFood;
	private TweenScale twsFood;
	private TweenColor twcFood;
	private BoxCollider bcFood;

	void Awake() {
		// The "AtkEffect" child's scale tween stays off until scFoodEat enables it; without that
		// child, Awake throws.
		twsFood = gameObject.transform.FindChild("AtkEffect").gameObject.GetComponent<TweenScale>();
		twsFood.enabled = false;
		twcFood = gameObject.GetComponent<TweenColor>();
		bcFood = gameObject.GetComponent<BoxCollider>();
	}

	void OnApplicationPause(bool bPause) {
		if(bPause) {
			uisaFood.enabled = false;
			twpFood.enabled = false;
		}else {
			uisaFood.enabled = true;
			twpFood.enabled = true;
		}
	}

	// Use this for initialization
	void Start () {
		goManager = GameObject.FindGameObjectWithTag("Manager");
		gcGame = goManager.GetComponent<GameMng>();
		gcPP = goManager.GetComponent<PPMng>();

		// Once the ending has finished, this item's collider in the list entry is switched off as
		// soon as the item starts.
		if(gcGame.bEndingEnd) {
			gcGame.listFoodAppear[MyMethod.getFoodTargetNum(ref gcGame.listFoodAppear,iFoodNum)].bcObj.enabled = false;
		}
	}

	// Update is called once per frame
	void Update () {
		// Set by scFoodEat, which also removes the list entry, so Update must stop before looking
		// it up again.
		if(bTapFlg)	return;

		if(!bMove){
			bMove = true;

			// Target X is random within the serialized range. Target Y lies between 100 above the
			// bottom wall and the top wall, both read each time a new target is chosen.
			float fXTwp = Random.Range(fXPosMin, fXPosMax);
//			上下の位置を取得し、Min+100と水面の範囲内でランダム位置を取得
			fYPosMin = gcGame.goWallDown.transform.localPosition.y + 100;
			fYPosMax = gcGame.goWallTop.transform.localPosition.y;
			float fYTwp = Random.Range(fYPosMin, fYPosMax);
			
			//符号ディクショナリの検索した位置のデータを取得。
			iListNum = MyMethod.getFoodTargetNum(ref gcGame.listFoodAppear,iFoodNum);
			
			//Tweenの終了状態を保存しない
			gcGame.listFoodAppear[iListNum].twpObj.style = UITweener.Style.Once;
			
			gcGame.listFoodAppear[iListNum].twpObj.from = new Vector3(gcGame.listFoodAppear[iListNum].goObj.transform.localPosition.x,gcGame.listFoodAppear[iListNum].goObj.transform.localPosition.y,0);
			gcGame.listFoodAppear[iListNum].twpObj.to = new Vector3(fXTwp, fYTwp, 0);

			
			// Moving right rotates the item 180 degrees around Y to mirror it; moving left, or not
			// at all horizontally, restores zero rotation.
			if(gcGame.listFoodAppear[iListNum].goObj.transform.localPosition.x < fXTwp) {
				gcGame.listFoodAppear[iListNum].goObj.transform.rotation = Quaternion.Euler(0,180,0);
			}else {
				gcGame.listFoodAppear[iListNum].goObj.transform.rotation = Quaternion.Euler(0,0,0);
			}
			//移動の時間は、固定スピードで試算し、タップ不可にならないようにする。訳したいける
			gcGame.listFoodAppear[iListNum].twpObj.duration = MyMethod.getTwpDurationTime(
															 gcGame.listFoodAppear[iListNum].goObj.transform.localPosition.x, 
															 fXTwp, 
															 gcGame.listFoodAppear[iListNum].goObj.transform.localPosition.y,
															 fYTwp,
															 fMoveSpeed);
			
			//TweenライブラリResetしてから再生（これで、初期位置固定が実装できた）
			gcGame.listFoodAppear[iListNum].twpObj.ResetToBeginning();
			gcGame.listFoodAppear[iListNum].twpObj.Play();

		}
		//餌がランダムのため、生成後1回だけ行う様にする
    if (bDepth) {
      iListNum = MyMethod.getFoodTargetNum(ref gcGame.listFoodAppear, iFoodNum);
      // While bDepth is true, depth is recomputed every frame as the negated, rounded Y, so lower
      // items get higher depth: Y -120.4 gives 120 and Y 80 gives -80.
      gcGame.listFoodAppear[iListNum].uisObj.depth = Mathf.RoundToInt(gcGame.listFoodAppear[iListNum].goObj.transform.localPosition.y * (-1));
    }
  }
  //ずっと動くのでランダムは新しく作られたものだけにするようにbMove = true のタイミングを明示する
  public void stopMove() {
    // The next Update then chooses a new random target and restarts the tween.
    bMove = false;
  }

	/// <summary>
	/// Plays the item's own clip once, restarts its scale tween, stops its movement tween and turns
	/// off its collider; each step repeats the list lookup by iFoodNum.
	/// </summary>
	public void setTapStart() {
		gcGame.listFoodAppear[MyMethod.getFoodTargetNum(ref gcGame.listFoodAppear, iFoodNum)].goObj.GetComponent<AudioSource>().PlayOneShot(
										gcGame.listFoodAppear[MyMethod.getFoodTargetNum(ref gcGame.listFoodAppear, iFoodNum)].goObj.GetComponent<AudioSource>().clip);
		
		gcGame.listFoodAppear[MyMethod.getFoodTargetNum(ref gcGame.listFoodAppear, iFoodNum)].twsObj.ResetToBeginning();
		gcGame.listFoodAppear[MyMethod.getFoodTargetNum(ref gcGame.listFoodAppear, iFoodNum)].twsObj.Play();
		//移動を止める
		gcGame.listFoodAppear[MyMethod.getFoodTargetNum(ref gcGame.listFoodAppear, iFoodNum)].twpObj.enabled = false;
		//モデルのタップ判定をオフにする
		gcGame.listFoodAppear[MyMethod.getFoodTargetNum(ref gcGame.listFoodAppear, iFoodNum)].bcObj.enabled = false;
	}

	/// <summary>
	/// Reverses setTapStart: the scale tween is rewound and disabled, and movement and the collider
	/// are switched back on.
	/// </summary>
	public void setTapReset() {
		gcGame.listFoodAppear[MyMethod.getFoodTargetNum(ref gcGame.listFoodAppear, iFoodNum)].twsObj.ResetToBeginning();
		gcGame.listFoodAppear[MyMethod.getFoodTargetNum(ref gcGame.listFoodAppear, iFoodNum)].twsObj.enabled = false;
			
		//移動を出来るようにする
		gcGame.listFoodAppear[MyMethod.getFoodTargetNum(ref gcGame.listFoodAppear, iFoodNum)].twpObj.enabled = true;
		//モデルのタップ判定をオンに戻す
		gcGame.listFoodAppear[MyMethod.getFoodTargetNum(ref gcGame.listFoodAppear, iFoodNum)].bcObj.enabled = true;

	}

	public void endTapScale() {
	}

	void scFoodEat(string[] strAry) {
		//餌の削除
		//タップされた位置の餌配列番号取得
		iListNum = MyMethod.getFoodTargetNum(ref gcGame.listFoodAppear, iFoodNum);
		//リスト管理の残りＵＩがアップされたため、ＵＩいくつ？の確認
		if(iListNum > gcGame.listFoodAppear.Count) {
			return;
		}
		
		// Stops Update from running before the list entry is removed further down.
		bTapFlg = true;
		bcFood.enabled = false;
		gcGame.setOneShot("food");

		twsFood.enabled = true;
		twcFood.enabled = true;
		//パーティクル生成
		generateParticle();
		gcGame.listFoodAppear[iListNum].twpObj.enabled = false;
		gcGame.listFoodAppear[iListNum].twsObj.enabled = true;
		// strAry[0] must parse as an int; the same value sets the money amount here and the food
		// bonus in waitForDestroy.
		gcGame.createMoney(int.Parse(strAry[0]), gameObject.transform.localPosition);
		//餌の残数を少なくする
		gcGame.changeIconScale("Food");
		gcPP.setPPDelFoodAppearNum(gcGame.listFoodAppear[iListNum].iFoodType);
		// From here on this item has no entry, so later lookups by iFoodNum will not find it.
		gcGame.listFoodAppear.RemoveAt(iListNum);
		StartCoroutine("waitForDestroy", int.Parse(strAry[0]));
	}

	/// <summary>
	/// After 0.3 s, a value of 1, 2 or 3 adds that many through setPPAddFoodPlus, and any other
	/// value calls setPPAddFood. The food text is refreshed before this object is destroyed.
	/// </summary>
	IEnumerator waitForDestroy(int iFoodNo) {
		yield return new WaitForSeconds(0.3f);
		switch(iFoodNo) {
		case 1:
			gcPP.setPPAddFoodPlus(1);
			break;
		case 2:
			gcPP.setPPAddFoodPlus(2);
			break;
		case 3:
			gcPP.setPPAddFoodPlus(3);
			break;
		default:
			gcPP.setPPAddFood();
			break;
		}
		gcGame.updateFoodtext();
		Destroy(gameObject);
		
		//メモリー開放
		Resources.UnloadUnusedAssets();
	}

	void generateParticle() {
		GameObject goEffect = (GameObject)Instantiate(gcGame.goFoodParticle);
		MyMethod.setParrent(
				ref goEffect,
				ref gcGame.goPanel2,
				Vector3.one,
				gameObject.transform.localPosition,
				"Under"
			);
		goEffect.SetActive(true);
		ParticleSystem system = goEffect.GetComponent<ParticleSystem> ();
		// Only a looping particle system gets the auto-stop and auto-destruct components; a
		// missing or non-looping system gets neither here.
		if (system != null && system.loop) {
			goEffect.gameObject.AddComponent<CFX_AutoStopLoopedEffect> ();
			goEffect.gameObject.AddComponent<CFX_AutoDestructShuriken> ();
		}
	}
}
