/*
 * First ending, built on StoryED. Start shows image 7 with the opening line and records ending 1's
 * completion and the current ending state in PPMng. It also shows the cancel button only for
 * gallery viewing and plays BGM7. Each nextText tap moves through five stages that crossfade image
 * and text. The fifth stage reveals goED1Last and retargets Next.
 */
using UnityEngine;
using System.Collections;

public class StoryED1 : StoryED
{
    public GameObject goWhite;
    public GameObject goED1Last;
    TweenAlpha twaWhite;
    public GameObject goCancelBtn;

    // EDのtextは変える予定はありません変える予定はありません大切なので2回言いました
    string[] texts = new string[5]{
    "向着主人所在的地方……\n我一步一步地前进了\n还差一点……",
    "",
    "",
    "",
    ""
    };
	// Use this for initialization
    protected override void Start()
    {
        base.Start();
        twaWhite = goWhite.GetComponent<TweenAlpha>();
        //イベント用画像に
        goImg.SetActive(true);
        goED1Last.SetActive(false);

        // The texts array is indexed by tap count: entry 0 is shown here, and tap n shows
        // texts[n], so taps 1 to 4 use the other four entries.
        uilText.text = texts[0];
        uisImg.spriteName = "7";

        gcPP.setCompEnd01();

        // PP
        gcPP.setPPEndingState("StoryED1Now");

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


    public void nextText( )
    {
        gcGm.setOneShot("button");

        //その前からタッチしていたからその時の分
    BtnScaling(twsNext);

        // iTapNo starts at 0 and is incremented first, so the first tap reaches case 1.
        iTapNo++;
        switch (iTapNo)
        {
            case 1:
                fadeInImageChange("8");
                fadeInTextChange(texts[1]);
                break;

            case 2://text明るく
                goText.SetActive(true);
                fadeInTextChange(texts[2]);
                break;

            case 3:
                //イベントimg
                fadeInImageChange("9");
                fadeInTextChange(texts[3]);
                break;

            case 4:
                //次img
                fadeInImageChange("10");
                fadeInTextChange(texts[4]);
                break;
            case 5:
                //次img

                //最後のイベント後
                //変えると、前の画像も一緒に変わることが
                //あるので全てsetして対応することに
                goED1Last.SetActive(true);
                goText.SetActive(false);
                
                // Gallery viewing gets the large close sprite and Next's BtnMng function name
                // becomes closeThisObj. Otherwise it gets the reset sprite and gameReset.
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
            // A count beyond 5 matches no stage and changes nothing.
            default:
                break;
        } 
    
    }

    void thunder()
    {

        // ぶれないように
        bcNext.enabled = false;

        StartCoroutine("waitForThunder");
    }

    /// <summary>
    /// After 1 s goWhite is shown and its alpha tween is replayed four times, 1, 0.3 and 0.4 s
    /// apart. Next is re-enabled after a final 0.3 s, about 3 s after thunder was called.
    /// </summary>
    IEnumerator waitForThunder()
    {

        yield return new WaitForSeconds(1f);


        goWhite.SetActive(true);
        twaWhite.ResetToBeginning();
        twaWhite.Play();
         yield return new WaitForSeconds(1f);
         twaWhite.ResetToBeginning();
        twaWhite.Play();
         yield return new WaitForSeconds(0.3f);
         twaWhite.ResetToBeginning();
        twaWhite.Play();
         yield return new WaitForSeconds(0.4f);
         twaWhite.ResetToBeginning();
        twaWhite.Play();
         yield return new WaitForSeconds(0.3f);

        bcNext.enabled = true;
    }
}
