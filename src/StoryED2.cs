/*
 * Second ending on StoryED, following the first one's pattern over three stages. Start builds the
 * opening scene, records ending 2 and the current state in PPMng, shows the cancel button only for
 * gallery viewing and plays BGM7. Tap 1 crossfades the text and tap 2 crossfades image 12 with new
 * text. Tap 3 reveals goED2Last and retargets Next.
 */
using UnityEngine;

public class StoryED2 : StoryED
{
    public GameObject goWhite;
    public GameObject goED2Last;
    TweenAlpha twaWhite;
    public GameObject goCancelBtn;
    /// <summary>
    /// The index follows the tap count: texts[0] appears in firstScene, and texts[1] and texts[2]
    /// on taps 1 and 2.
    /// </summary>
    string[] texts = new string[3]{
        "",
        "",
        "这副身躯……一定会\n伤到主人吧\n\n如此想到的我\n放开了一切 静静地横躺下来"

    };
	// Use this for initialization
    protected override void Start()
    {
        base.Start();
        twaWhite = goWhite.GetComponent<TweenAlpha>();
        //イベント用画像に

        firstScene();

        gcPP.setCompEnd02();
        // PP
        gcPP.setPPEndingState("StoryED2Now");
        // ギャラリーから来てたら「Close」ボタンをつける
        if (gcGm.bEDinGallery)
        {
            goCancelBtn.SetActive(true);
        }
        else
        {
            goCancelBtn.SetActive(false);
        }

        gcGm.setBgm("BGM7");
    }

    private void firstScene()
    {
        goImg.SetActive(true);
        uisImg.spriteName = "11";
        goText.SetActive(true);
        uilText.text = texts[0];

        // The final object starts hidden and appears only on tap 3.
        goED2Last.SetActive(false);
    }

    public void nextText()
    {
        gcGm.setOneShot("button");

        //その前からタッチしていたからその時の分
        BtnScaling(twsNext);

        iTapNo++;
        switch (iTapNo)
        {
            case 1://text明るく
                fadeInTextChange(texts[1]);
                break;

            case 2:
                //イベントimg
                fadeInImageChange("12");
                fadeInTextChange(texts[2]);
                break;
            case 3:
                //img　
                //最後のイベント後
                //変えると、前の画像も一緒に変わることが
                //あるので全てsetして対応することに
                goED2Last.SetActive(true);
                // The final screen hides the text box.
                goText.SetActive(false);
                
                    // Gallery viewing gets the large close sprite and closeThisObj as Next's
                    // function name. Otherwise it gets the reset sprite and gameReset.
                    if (gcGm.bEDinGallery)
                    {
                        //オブジェクト生成の止め
                        uisNext.spriteName = "button_Close_Large";
                    //やっていることはCloseボタンを押した時と同じこと
                goNext.GetComponent<BtnMng>().strFuncName = ("closeThisObj");
                
                    }
                    else
                    {
                        uisNext.spriteName = "button_reset";
                        //CloseButton用
                goNext.GetComponent<BtnMng>().strFuncName = ("gameReset");
                       
                    }

                    //保存しない

                break;
            default:
                break;
        }
    
    }
}
