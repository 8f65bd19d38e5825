/*
 * Moves a sprite from a random x at the top (y 650) to the same x at the bottom (y -650), with a
 * random delay, duration and frame rate, and clears its fields and cached references when it is
 * destroyed.
 */
using UnityEngine;
using static MyLibrary.MyDataType;

public class Trump : MonoBehaviour
{
    private float fXPos;
    private float fDelayTime;
    private float fPlayTime;
    private int iFrameRate;

    private MyLibrary.MyDataType.ObjTrumpType S_ObjTrump;

    void Awake()
    {
        S_ObjTrump.goObj = this.gameObject;
        S_ObjTrump.uisObj = S_ObjTrump.goObj.GetComponent<UISprite>();
        S_ObjTrump.uisaObj = S_ObjTrump.goObj.GetComponent<UISpriteAnimation>();
        S_ObjTrump.twpObj = S_ObjTrump.goObj.GetComponent<TweenPosition>();
        S_ObjTrump.twaObj = S_ObjTrump.goObj.GetComponent<TweenAlpha>();
        setTrumpData();
    }

    public void setTrumpData()
    {
        // The int overloads exclude the maximum, so x is a whole number from -320 to 319, the
        // delay 0 to 9 seconds and the frame rate 10 to 19. The float duration lies between 9 and
        // 15 seconds.
        fXPos = Random.Range(-320, 320);
        fDelayTime = Random.Range(0, 10);
        fPlayTime = Random.Range(9, 15f);
        iFrameRate = Random.Range(10, 20);

        // スタートポジション
        transform.localPosition = new Vector3(fXPos, 650, 0);
        // エンドポジション
        S_ObjTrump.twpObj.from = transform.localPosition;
        S_ObjTrump.twpObj.to = new Vector3(transform.localPosition.x, -650, 0);

        // totalの情報
        S_ObjTrump.twpObj.delay = fDelayTime;
        S_ObjTrump.twpObj.duration = fPlayTime;
        // Resetting before Play lets setTrumpData be called again to restart the fall with new
        // values.
        S_ObjTrump.twpObj.ResetToBeginning();
        S_ObjTrump.twpObj.Play();

        // フレーム切り替え
        S_ObjTrump.uisaObj.framesPerSecond = iFrameRate;
    }

    public void initObjTrump()
    {
        S_ObjTrump.goObj = null;
        S_ObjTrump.uisObj = null;
        S_ObjTrump.uisaObj = null;
        S_ObjTrump.twpObj = null;
        S_ObjTrump.twaObj = null;
    }

    void OnDestroy()
    {
        fXPos = 0;
        fDelayTime = 0;
        fPlayTime = 0;
        iFrameRate = 0;

        initObjTrump();
    }
}
