/*
 * Shared base for the ending sequences. Awake caches the Next, Text and Img children with their
 * tweens and collider, plus GameMng and PPMng, so subclasses can use them from Start. Start hides
 * the ad banner and icon, and closeThisObj shows them again. Subclasses step through the story per
 * tap with iTapNo. They swap text and image with the fade helpers and call BtnScaling to lock Next
 * while it animates.
 */
using UnityEngine;
using System.Collections;

public class StoryED : MonoBehaviour
{
    //サムネ用　「next」ボタン
    protected GameObject goNext;
    protected UISprite uisNext;
    protected TweenScale twsNext;
    protected BoxCollider bcNext;

    //text
    protected GameObject goText;
    protected TweenAlpha twaText;
    protected UILabel uilText;

    //image
    protected GameObject goImg;
    protected UISprite uisImg;
    protected TweenAlpha twaImg;

    //text変更タップ用
    protected BtnMng bm;
    protected int iTapNo;

    // prefab
    protected GameMng gcGm;
    protected PPMng gcPP;

	void Awake ()
    {

        getObj();
	}

    /// <summary>
    /// It is virtual so that each ending's Start calls it first, hiding the ads before it builds
    /// its scene.
    /// </summary>
    protected virtual void Start()
    {
        //バナー系を消す
        AdsManager.instance.ctrlShowBanner(1, false);
        AdsManager.instance.ctrlShowIcon(1, false);
    }
    protected void getObj()
    {
        // 「Next」ボタンの初期化
        goNext = gameObject.transform.FindChild("Next").gameObject;
        uisNext = goNext.GetComponent<UISprite>();
        twsNext = goNext.GetComponent<TweenScale>();
        bcNext = goNext.GetComponent<BoxCollider>();

        // text情報
        goText = gameObject.transform.FindChild("Text").gameObject;
        twaText = goText.GetComponent<TweenAlpha>();
        uilText = goText.GetComponent<UILabel>();

        // image
        goImg = gameObject.transform.FindChild("Img").gameObject;
        uisImg = goImg.GetComponent<UISprite>();
        twaImg = goImg.GetComponent<TweenAlpha>();

        bm = goNext.GetComponent<BtnMng>();

        // ゲームマネージャーからの変数を取ってくる
        gcGm = GameObject.FindWithTag("Manager").GetComponent<GameMng>();

        // pp
        gcPP = GameObject.FindWithTag("Manager").GetComponent<PPMng>();
    }

    //拡大し終わってから勝手にcomponentを消す
    protected void BtnScaling(TweenScale twsObj)
    {
        // For the 0.8 s the scale tween runs, taps are blocked and the button is greyed, and
        // waitForBtnScaling undoes both.
        bcNext.enabled = false;

        colorChange(uisNext, false);
        StartCoroutine(waitForBtnScaling(twsObj));

    }

    IEnumerator waitForBtnScaling(TweenScale twsObj) 
    {
        twsObj.ResetToBeginning();
        twsObj.enabled = true;

        yield return new WaitForSeconds(0.8f);

        twsObj.enabled = false;
        // Rewinding after disabling leaves the tween at its start, so the next tap plays it from
        // the beginning.
        twsObj.ResetToBeginning();

        colorChange(uisNext, true);
        bcNext.enabled = true;
    }

    // 画像を変える
    protected void fadeInImageChange(string spriteName)
    {
        StartCoroutine(waitForfadeInImageChange(spriteName));
    }

    /// <summary>
    /// The image fades out over 1 s, its sprite changes while invisible, and it fades back in over
    /// 0.8 s, so one change takes 1.8 s. The text helper uses the same timing, so both swap
    /// together when one tap starts them.
    /// </summary>
    IEnumerator waitForfadeInImageChange(string spriteName)
    {
        // 消えて
        twaImg.from = 1;
        twaImg.to = 0;
        twaImg.duration = 1;
        twaImg.ResetToBeginning();
        twaImg.enabled = true;

        yield return new WaitForSeconds(1f);

        // 画像を切り替える
        uisImg.spriteName = spriteName;
          
        // 戻る
        twaImg.from = 0;
        twaImg.to = 1;
        twaImg.duration = 0.8f;
        twaImg.enabled = true;
        twaImg.ResetToBeginning();
    }

    protected void fadeInTextChange(string changeText)
    {
        StartCoroutine(waitForfadeInTextChange(changeText));
    }

    IEnumerator waitForfadeInTextChange(string changeText)
    {
        // 消えて
        twaText.from = 1;
        twaText.to = 0;
        twaText.duration = 1;
        twaText.ResetToBeginning();
        twaText.enabled = true;

        yield return new WaitForSeconds(1f);

        // 台詞を変える
        uilText.text = changeText;

        // 戻る
        twaText.from = 0;
        twaText.to = 1;
        twaText.duration = 0.8f;
        twaText.ResetToBeginning();
        twaText.enabled = true;
    }

    protected void shakeImage()
    {
        // ぶれないように
        bcNext.enabled = false;

        StartCoroutine("waitForShakeImage");
    }

    /// <summary>
    /// The shake waits the same 1 s as a fade-out before moving goImg sideways, and it re-enables
    /// Next as soon as the shake starts.
    /// </summary>
    IEnumerator waitForShakeImage()
    {
        yield return new WaitForSeconds(1f);

        iTween.ShakePosition(goImg, iTween.Hash(
            "x",-0.02f
            ));

        bcNext.enabled = true;
    }

    /// <summary>
    /// A true value restores full white, while false tints the button dark grey to show it cannot
    /// be used.
    /// </summary>
    protected void colorChange(UISprite uiSprite, bool type)
    {
        if (type)
        {
            uiSprite.color = new Color32(255, 255, 255, 255);
        }
        else
        {
            uiSprite.color = new Color32(70, 70, 70, 255);
        }
    }

    //最後のEDでなく
    protected void closeThisObj()
    {
        // Endings opened from the gallery use this: it switches to BGM4, restores the ads hidden
        // in Start and asks GameMng to close the EDStory popup.
        gcGm.setBgm("BGM4");
        //Startで消したバナー系を戻す
        AdsManager.instance.ctrlShowBanner(1, true);
        AdsManager.instance.ctrlShowIcon(1, true);
        gcGm.closeStoryItemPopUp(new string[] { "EDStory" });
    }


    //最後のEDだけ
    protected void gameReset()
    {
        // Outside the gallery the final tap comes here: it plays the click, locks Next for its 0.8
        // s animation and has GameMng reset the game data.
        gcGm.setOneShot("button");
        BtnScaling(twsNext);
        gcGm.resetGameData();
    }

    
}
