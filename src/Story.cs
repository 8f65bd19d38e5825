/*
 * Base for in-game story popups. Awake caches the Next button's sprite and BtnMng, the label at
 * TextBox/Text, GameMng, and the Close child except on the StoryEDStart(Clone) object. Subclasses
 * count taps in iTapNo to change the text, then call changeCloseBtn or changeCloseEDBtn. Those
 * calls retarget Next's BtnMng to GameMng's closeStoryItemPopUp.
 */
using UnityEngine;
using static MyLibrary.MyDataType;

public class Story : MonoBehaviour
{
    //サムネ用　「Next」ボタン
    protected GameObject goNext;
    protected UISprite uisNext;

    // text
    protected GameObject goText;
    protected UILabel uilText;


    //text変更タップ用
    protected BtnMng bm;
    protected int iTapNo;
    
    //サムネ用 「Close」ボタン
    protected GameObject goClose;
    protected GameMng gcGm;

	void Awake ()
    {
        getObj();
	}

    protected void getObj()
    {
        //ED以外はcloseボタンがある

        if (gameObject.name != "StoryEDStart(Clone)")
        {
            // The Close child is looked up only when the object name differs from
            // StoryEDStart(Clone), so on that object goClose stays unset.
            goClose = gameObject.transform.FindChild("Close").gameObject;
        }

        // 「Next」ボタンの初期化
        goNext = gameObject.transform.FindChild("Next").gameObject;
        uisNext = goNext.GetComponent<UISprite>();

        // text情報
        goText = gameObject.transform.FindChild("TextBox/Text").gameObject;
        uilText = goText.GetComponent<UILabel>();

        bm = goNext.GetComponent<BtnMng>();

        // ゲームマネージャーからの変数を取ってくる
        gcGm = GameObject.FindWithTag("Manager").GetComponent<GameMng>();
    }


    //次はキャラ画像はないよ…。の時
    protected void changeCloseBtn()
    {
        //画像(hand画像)が消えた時に値を戻さないのと同じく、
        //いちどCloseボタンになったらずっとCloseボタンだよ
        uisNext.spriteName = "Button_No";
        bm.BtnTarget = EnumBtnTarget.Manager;
        bm.strFuncName ="closeStoryItemPopUp";

        // ギャラリーから読みに来た時
        if (goClose.GetComponent<BtnMng>().strArrArg.Length >= 2)
        {
            // Two or more arguments on the Close button mean the story was opened from the
            // gallery, so Next reuses those same arguments and closes the same way Close would.
            bm.strArrArg = goClose.GetComponent<BtnMng>().strArrArg;
        }
        // ゲーム中に読んでいる時
        else
        {
            // A shorter argument list means in-game reading, and "Story" alone is passed.
            bm.strArrArg = new string[]{
                "Story"
            };
        }

    }


    protected void changeCloseEDBtn()
    {
        //画像(hand画像)が消えた時に値を戻さないのと同じく、
        //いちどCloseボタンになったらずっとCloseボタンだよ
        uisNext.spriteName = "Button_No";
        bm.BtnTarget = EnumBtnTarget.Manager;
        bm.strFuncName = "closeStoryItemPopUp";
        // ギャラリーから読みに来た時
        if (goClose.GetComponent<BtnMng>().strArrArg.Length == 2)
        {
            // In the ED variant, exactly two Close arguments select a fixed gallery pair rather
            // than a copy of them.
            bm.strArrArg = new string[]{
                "EDStory",
                "GalleryEDStoryClose"
            };
        }
        // ゲーム中に読んでいる時
        else
        {
            bm.strArrArg = new string[]{
                "EDStory"
            };
        }


    }
}
