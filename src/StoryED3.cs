/*
 * Third ending on StoryED, running fourteen taps. Start shows image 13 with the empty first line
 * and records ending 3 and the current state in PPMng. It shows the cancel button only for gallery
 * viewing, passes an empty name to setBgm and activates goBGM8. nextText crossfades images and
 * text on each tap and plays one-shot effects on taps 5 and 8. Taps 10 and 11 cross-fade goBGM8
 * out and goBGM9 in, and tap 14 shows goED3Last and retargets Next. thunder flashes goWhite with
 * its own sound.
 */
using UnityEngine;
using System.Collections;

public class StoryED3 : StoryED
{
    public GameObject goWhite;
    public GameObject goED3Last;
    TweenAlpha twaWhite;
    public GameObject goBGM8;
    public GameObject goBGM9;
    public GameObject goCancelBtn;
    //今は写真無し
     string[] texts = new string[14]{
       "",
      "我这样下去的话\n甚至会杀掉最喜欢的主人……\n\n变得感觉自己很恐怖\n已经不能再这样下去了吧……",
        "",
        "",
        //上から見た
         //真ん中にあるやつ
        "如此思考的我翻过身，\n从窗户跳了出去\n主人 请您一定要幸福……\n\n「等下！」",
        "",
        
        "",
        //上から見た
        //窓あきっぱくんなし
        "「请听我说话……诶，\n不断变重……哇……哇呜哇！」",
        "咚！",
         //上から見た（証拠写真）
        //窓あきっぱくんあり
        "",
        //止まっていた

        "「还以为心脏要停止住了呢……」\n主人如此说完后笑了\n\n「但是……这次成功了真是太好了」",
        //少し遠目でたまたま出てる
      "「你是那个人偶吧？」\n「我……不……」\n「我知道的，毕竟曾经\n一直都在一起啊」",
       "",
      "就这样我和主人两个人\n在宅子内\n直到永远都幸福地生活着"
     };
    /// <summary>
    /// Each field holds one waitForUpDownSE run, so the two volume fades are separate coroutines
    /// that can run together.
    /// </summary>
    private IEnumerator m_Coroutine;
    private IEnumerator n_Coroutine;

	// Use this for initialization
    protected override void Start()
    {
        base.Start();
        twaWhite = goWhite.GetComponent<TweenAlpha>();
        //イベント用画像に
        firstScene();

        gcPP.setCompEnd03();

        // PP
        gcPP.setPPEndingState("StoryED3Now");

        // ギャラリーから来てたら「Close」ボタンをつける
        if (gcGm.bEDinGallery)
        {
            goCancelBtn.SetActive(true);
        }
        else
        {
            goCancelBtn.SetActive(false);
        }

        gcGm.setBgm("");
        goBGM8.SetActive(true);

    }

    private void firstScene()
    {
        goImg.SetActive(true);
        uisImg.spriteName = "13";
        goText.SetActive(true);
        uilText.text = texts[0];

        goED3Last.SetActive(false);
    }

    public void nextText()
    {
        gcGm.setOneShot("button");

        //その前からタッチしていたからその時の分
        BtnScaling(twsNext);

        // iTapNo starts at 0, so tap n runs case n and shows texts[n], and case 13 uses the last
        // of the fourteen entries.
        iTapNo++;
        switch (iTapNo)
        {
            case 1://text明るく
                fadeInTextChange(texts[1]);
                break;

            case 2:
                
                fadeInTextChange(texts[2]);
            
                break;
            case 3:
                //イベントimg
                fadeInImageChange("14");
                fadeInTextChange(texts[3]);
                break;
            case 4:
                //イベントimg
                fadeInImageChange("15");
                fadeInTextChange(texts[4]);
                break;
            case 5:
                //イベントimg
                gcGm.setOneShot("ga");
                fadeInImageChange("16");
                fadeInTextChange(texts[5]);
                break;
            case 6:
                
                fadeInTextChange(texts[6]);
            
                break;
            case 7:
                //イベントimg
                fadeInImageChange("17");
                fadeInTextChange(texts[7]);
                break;
            case 8:
                //イベントimg
         
                //真っ黒くしときます
                fadeInImageChange("common_black");
                gcGm.setOneShot("doshin");
                fadeInTextChange(texts[8]);
                break;
            case 9:
                //イベントimg
                fadeInImageChange("18");
                fadeInTextChange(texts[9]);
                break;
            case 10:
               //下に落ちる音が大きくなる　止まったバージョンからスタート
                m_Coroutine = waitForUpDownSE("DOWN",goBGM8);
                // goBGM8 is set to volume 1, fades to 0 over 5 s and is then deactivated. Next is
                // locked for only 0.8 s per tap, so tap 11 can start 0.8 s later while about 4.2 s
                // of this fade remain. goBGM9's 3 s fade-in then overlaps it.
                StartCoroutine(m_Coroutine);

                fadeInTextChange(texts[10]);
                break;
            case 11:
                //上がる音が大きくなる　
                //以下省略
              n_Coroutine = waitForUpDownSE("UP",goBGM9);
              // goBGM9 starts at volume 0 and rises to 1 over 3 s, and it stays active afterwards.
              StartCoroutine(n_Coroutine);
              fadeInImageChange("19");//真っ白くしときます
              fadeInTextChange(texts[11]);
                break;
            case 12:
                //イベントimg
                fadeInImageChange("20");
                fadeInTextChange(texts[12]);
                break;
            case 13:
                fadeInImageChange("21");
                fadeInTextChange(texts[13]);
                break;  
            
            case 14:
                //最後のイベント後
                //変えると、前の画像も一緒に変わることが
                //あるので全てsetして対応することに
                goED3Last.SetActive(true);
                goText.SetActive(false);
                uisNext.spriteName = "button_reset";
                
                // For gallery viewing Next gets the large close sprite and closeThisObj as its
                // function name. Otherwise it keeps the reset sprite and gets gameReset.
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

    void thunder()
    {
        // goWhite's sound plays at once, then Next is locked and greyed until waitForThunder
        // finishes. That happens after 1 + 1 + 0.3 + 0.4 + 0.3 = 3 s.
        goWhite.GetComponent<AudioSource>().Play();
        bcNext.enabled = false;
        colorChange(uisNext, false);

        StartCoroutine("waitForThunder");
    }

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

        colorChange(uisNext, true);
    }

    /// <summary>
    /// "UP" fades seObj in from 0 to 1 over 3 s, while "DOWN" fades it out from 1 to 0 over 5 s and
    /// then deactivates it. Any other value does nothing. iTween.AudioTo takes target, volume,
    /// pitch and time, so the pitch is held at 1.
    /// </summary>
    IEnumerator waitForUpDownSE(string vol,GameObject seObj)
    {
        AudioSource asObj = seObj.GetComponent<AudioSource>();
        if (vol == "UP")
        {
            // 初期音量
            asObj.volume = 0f;

            seObj.SetActive(true);
            iTween.AudioTo(seObj, 1f, 1f, 3f);
            yield return new WaitForSeconds(3f);
        }
        else if (vol == "DOWN")
        {
            asObj.volume = 1f;
            iTween.AudioTo(seObj, 0f, 1f, 5f);
            yield return new WaitForSeconds(5f);
            // Deactivation waits the full 5 s so the fade can reach silence first.
            seObj.SetActive(false);
        }
        
        
    }
}
