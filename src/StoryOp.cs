/*
 * Plays the opening story as a run of image and caption pages advanced by a tap button. Awake
 * caches child objects and starts a two-second fade from white, and Start shows page one. Each tap
 * disables the button, bumps iTapNo and starts fadeInOut, which swaps the page through changeStory
 * halfway through an overlay and re-enables the button at the end. The ninth tap instead runs
 * fadeIn, which ends the opening through GameMng and destroys this object. The button collider is
 * what keeps transitions from overlapping.
 */
using UnityEngine;
using System.Collections;
using MyLibrary;
using MyLibrary_CSVLoad;

public class StoryOp : MonoBehaviour
{
    private int iTapNo;

    private GameObject goImages;
    private GameObject goImage1;
    private GameObject goFadeInOut;
    private GameObject goFade;
    private GameObject goText;
    private GameObject goNextBtn;
    private BoxCollider bcNextBtn;

    private GameMng Gm;
    private UISprite uisImage1;
    private TweenAlpha twaImage1;
    private UILabel uilText;

    private float fFadeHalfTime = 0.6f;

    void Awake()
    {
        Gm = GameObject.FindWithTag("Manager").GetComponent<GameMng>();

        goImages = gameObject.transform.FindChild("Images").gameObject;
        goText = gameObject.transform.FindChild("TextLabel").gameObject;
        goImage1 = goImages.transform.FindChild("Img1").gameObject;
        goNextBtn = gameObject.transform.FindChild("NextBtn").gameObject;

        bcNextBtn = goNextBtn.GetComponent<BoxCollider>();

        uisImage1 = goImage1.GetComponent<UISprite>();
        twaImage1 = goImage1.GetComponent<TweenAlpha>();
        uilText = goText.GetComponent<UILabel>();

        // Coroutines here are started by name string, so renaming fadeOut, fadeIn or fadeInOut
        // breaks these calls without any compile error.
        StartCoroutine("fadeOut");
    }

    void Start()
    {
        AdsManager.instance.ctrlShowBanner(1, false);
        AdsManager.instance.ctrlShowIcon(1, false);

        Gm.setBgm("BGM1");

        goImages.SetActive(true);
        goText.SetActive(true);
        uisImage1.spriteName = "1";
        uilText.text = "在森林深处的古旧豪宅\n我被从城镇中购买\n来到了这个宅子里";
    }

    public void nextText()
    {
        // The collider stays off until fadeInOut finishes. After tap 9 nothing turns it back on,
        // so no tenth tap can arrive.
        bcNextBtn.enabled = false;
        iTapNo++;

        if (iTapNo == 9)
        {
            StartCoroutine("fadeIn");
        }

        else
        {
            StartCoroutine("fadeInOut", iTapNo);
        }
    }

    private void changeStory(int TapNo)
    {
        // Cases 1, 4 and 7 only clear the caption and keep the current sprite; these are the same
        // taps for which fadeInOut places its overlay lower. Case 9 is never reached from
        // nextText, which routes tap 9 to fadeIn.
        switch (TapNo)
        {
            case 1:
                uilText.text = "";
                break;
            case 2:
                uisImage1.spriteName = "2";
                uilText.text = "";
                break;
            case 3:
                uisImage1.spriteName = "3";
                uilText.text = "";
                break;
            case 4:
                uilText.text = "";
                break;
            case 5:
                uisImage1.spriteName = "4";
                uilText.text = "可是……\n我对出色地成长成\n豪宅的所有人的主人\n……产生了恋爱之情\uFFFF\uFFFF\uFFFF\uFFFF\uFFFF\uFFFF\uFFFF";
                break;
            case 6:
                uisImage1.spriteName = "5";
                uilText.text = "就算如何喜欢主人\n我也只是一个人偶……\n\n想要得到他的注视……\n想要得到他的笑容……\uFFFF\uFFFF\uFFFF\uFFFF\uFFFF\uFFFF\uFFFF\uFFFF\uFFFF\uFFFF\uFFFF\uFFFF";
                break;
            case 7:
                uilText.text = "我……想成为人类\uFFFF\uFFFF";
                break;
            case 8:
                uisImage1.spriteName = "6";
                Gm.setOneShot("heart");
                uilText.text = "有流淌在生物中\n那个红色的液体……\n有那个心的话……\uFFFF\uFFFF\uFFFF\uFFFF\uFFFF";
                break;
            case 9:
                break;
            default:
                break;
        }
    }

    private IEnumerator fadeInOut(int TapNo)
    {
        goFadeInOut = MyMethod.setInstantiate(Gm.strGameResPath + "FadeInOut");
        // For the caption-only taps the overlay sits 814 units lower than for taps that also
        // change the image.
        if (TapNo == 1 || TapNo == 4 || TapNo == 7)
            MyMethod.setParrent(ref goFadeInOut, ref Gm.goPanel5, Vector3.one, new Vector3(0f, -814f, 0f), "Under");
        else
            MyMethod.setParrent(ref goFadeInOut, ref Gm.goPanel5, Vector3.one, Vector3.zero, "Under");
        // The tween spans both waits: with fFadeHalfTime at 0.6 it runs 1.2 seconds, and the page
        // swap happens at its midpoint, 0.6 seconds in.
        goFadeInOut.GetComponent<TweenAlpha>().duration = fFadeHalfTime * 2;
        yield return new WaitForSeconds(fFadeHalfTime);
        changeStory(TapNo);
        yield return new WaitForSeconds(fFadeHalfTime);
        bcNextBtn.enabled = true;
        Destroy(goFadeInOut);
        goFadeInOut = null;
        Resources.UnloadUnusedAssets();
    }

    private IEnumerator fadeIn()
    {
        goFade = MyMethod.setInstantiate(Gm.strGameResPath + "Fade");
        // The tween length, the wait and the call to endOPStory all follow the same 3 seconds.
        // Changing one without the others ends the opening before or after the fade completes.
        goFade.GetComponent<TweenAlpha>().duration = 3f;
        MyMethod.setParrent(ref goFade, ref Gm.goPanel5, Vector3.one, Vector3.zero, "Under");
        yield return new WaitForSeconds(3f);
        Destroy(goFade); // ここのfadeは勝手に消えてくれなかったから消した！
        goFade = null;
        Gm.endOPStory();
        Destroy(gameObject);
    }

    private IEnumerator fadeOut()
    {
        goFade = MyMethod.setInstantiate(Gm.strGameResPath + "Fade");
        goFade.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255); // 最初255からはじめているからここだけ必要。
        TweenAlpha twaTmp = goFade.GetComponent<TweenAlpha>();
        // Runs from opaque to transparent over 2 seconds, matching the wait that follows.
        twaTmp.from = 1f;
        twaTmp.to = 0f;
        twaTmp.duration = 2f;
        MyMethod.setParrent(ref goFade, ref Gm.goPanel5, Vector3.one, Vector3.zero, "Under");
        yield return new WaitForSeconds(2f);
        Destroy(goFade); // ここのFadeは自然にきえてくれたから消した！
        goFade = null;
        twaTmp = null;
        Resources.UnloadUnusedAssets();
    }
}
