/*
 * Moves this object from left to right across the screen with its TweenPosition and restarts the
 * move with new values after each pass. Start sets the first path. Each frame, Update checks
 * whether the object has reached X 560. If it has, the tween is rewound and re-enabled, and a new
 * path and duration are picked; Y stays constant within a pass.
 */
using UnityEngine;

public class FogManager : MonoBehaviour {
	private float startPositionX;
	private float startPositionY;
	private float endPositionX = 560;
	private float endPositionY;
	private float fogSpeed;
	private int iFogTurnNo;
	
	// Use this for initialization
	void Start () {
		creatNewtweenPosition();
	}
	
	// Update is called once per frame
	void Update () {
	
		resetTween();
	
	}
	void creatNewtweenPosition() {
		//======================新的Tween位置三項情報を取得
		iFogTurnNo++;
		//霧の位置リセット
		if(iFogTurnNo == 1){
			// With int arguments, the first pass starts anywhere from -500 to 559, and every later
			// pass starts at -500.
			startPositionX = Random.Range(-500,560);
		}else{
			startPositionX = -500;
		}
		startPositionY = Random.Range(-320,320);
		//最後は常に画面外（X=560）とし、速度だけ変える
		endPositionY = startPositionY;
		//======================tweenの位置も変える
		gameObject.GetComponent<TweenPosition>().from.x = startPositionX;
		gameObject.GetComponent<TweenPosition>().from.y = startPositionY;
		gameObject.GetComponent<TweenPosition>().to.x = endPositionX;
		gameObject.GetComponent<TweenPosition>().to.y = endPositionY;
	}
	/// <summary>
	/// With int arguments, durations are whole seconds from 5 to 69; Start sets none, so the first
	/// pass keeps the component's own duration.
	/// </summary>
	void creatNewSpeed() {
		//時間を5~70秒の間でランダム取得
		fogSpeed = Random.Range(5,70);
		//スピードの上書き
		gameObject.GetComponent<TweenPosition>().duration = fogSpeed;
	}
	void resetTween() {
		//------tween終了後、新しいtweenのFrom To と時間を再定義し再開させる
		if(gameObject.transform.localPosition.x == endPositionX){
			//先に初期位置に戻す
			gameObject.GetComponent<TweenPosition>().ResetToBeginning();
			//再度有効にする
			gameObject.GetComponent<TweenPosition>().enabled = true;
			//認識位置とかスピードの入れ替え
			creatNewtweenPosition();
			creatNewSpeed();
		}
	}
}
