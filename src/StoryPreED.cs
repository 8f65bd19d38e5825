/*
 * Drives the short scene before the ending choice, built on StoryED. Start shows the first caption
 * and image, hides the choice buttons, and records any story ball held by GameMng for the current
 * level and lap. The first tap fades to the second caption. The second tap starts a screen fade
 * and waitForBtnScreen, which hides the caption at once, then after 1.2 seconds dims the image and
 * shows the choice buttons. ED3 appears only when allComp finds every story ball collected. Later
 * taps fall into the default case and do nothing.
 */
using UnityEngine;
using System.Collections;

public class StoryPreED : StoryED
{
    PPMng gcPPMng;

    public GameObject goChoiceBtn; // StoryPre専用
    GameObject goED1;
    GameObject goED2;
    GameObject goED3;
    public GameObject goWhite;
    TweenAlpha twaWhite;


    string[] texts = new string[]{
"白色的肌肤 红色的血液\n这一天总算是到来了\uFFFF\uFFFF\uFFFF\uFFFF\uFFFF",
"去主人所在的地方吗？\uFFFF\uFFFF\uFFFF"
};


    protected override void Start()
    {
        // Runs the StoryED setup before this class reads the inherited members below.
        base.Start();
        gcPPMng = GameObject.FindWithTag("Manager").GetComponent<PPMng>();

        goED1 = goChoiceBtn.transform.FindChild("ED1").gameObject;
        goED2 = goChoiceBtn.transform.FindChild("ED2").gameObject;
        goED3 = goChoiceBtn.transform.FindChild("ED3").gameObject;

        twaWhite = goWhite.GetComponent<TweenAlpha>();

        uisImg.spriteName = "22";
        uilText.text = texts[0];
        goChoiceBtn.SetActive(false);
        gcPP.setNowEND(true);
        gcGm.setBgm("heart");

        // ここで終了ストーリーで獲得したストーリーボールを獲得済みに変更
        if (gcGm.goStoryBall)
        {
            // ストーリーボールゲットならば。
            if (!gcPP.getPPGetStoryBall(gcPP.iNowlv, gcPP.getGameLaps()))
            {
                // The flag is written only once per level and lap; the object is destroyed below
                // whether or not the ball was new.
                gcPP.setPPGetStoryBall(gcPP.iNowlv, gcPP.getGameLaps());
                gcPP.setPPScreenStoryBallNow(false);
            }

            Destroy(gcGm.goStoryBall);
            gcGm.goStoryBall = null;

            Resources.UnloadUnusedAssets();
        }
    }

    public void nextText()
    {
        gcGm.setOneShot("button");
        BtnScaling(twsNext);
        iTapNo++;

        switch (iTapNo)
        {
            case 1:
                fadeInTextChange(texts[1]);
                break;
            case 2:
                gcGm.setOneShot("moya");
                gcGm.startFadeInOut();
                StartCoroutine("waitForBtnScreen");
                break;
            default:
                break;
        }
    }

    private IEnumerator waitForBtnScreen()
    {
        goText.SetActive(false);
        goNext.SetActive(false);
        yield return new WaitForSeconds(1.2f);
        // Dims the image to about 39 percent brightness (100 of 255) behind the choice buttons.
        uisImg.color = new Color32(100, 100, 100, 255);
        changeEDBtn();

        goChoiceBtn.SetActive(true);
    }

    /// <summary>
    /// Restarts the white tween four times, at 1, 2, 2.3 and 2.7 seconds, then re-enables bcNext at
    /// 3.0 seconds.
    /// </summary>
    private IEnumerator waitForThunder()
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

    /// <summary>
    /// Turns the caption red after one second and enables its scale tween. waitForReturnTexColor
    /// restores white and sets the x and y scale back to 1.
    /// </summary>
    private IEnumerator waitForChangeTexColor()
    {
        yield return new WaitForSeconds(1f);
        uilText.color = new Color32(255, 0, 0, 255);
        goText.GetComponent<TweenScale>().enabled = true;
    }

    private IEnumerator waitForReturnTexColor()
    {
        yield return new WaitForSeconds(1f);
        uilText.color = new Color32(255, 255, 255, 255);
        goText.transform.localScale = new Vector3(1, 1, 0);
    }

    private void changeEDBtn()
    {
        if (allComp())
        {
            goED3.SetActive(true);
        }
        else
        {
            goED3.SetActive(false);
        }
    }

    /// <summary>
    /// Requires the story ball for every level from 1 to 11 and every lap from 1 to 3, which is 33
    /// flags, and the &amp;&amp; chain stops at the first missing one. Example: with only level 11
    /// lap 3 missing, 32 checks pass and the result is false, so ED3 stays hidden.
    /// </summary>
    private bool allComp()
    {
        if (gcPPMng.getPPGetStoryBall(1, 1) && gcPPMng.getPPGetStoryBall(1, 2) && gcPPMng.getPPGetStoryBall(1, 3) &&
            gcPPMng.getPPGetStoryBall(2, 1) && gcPPMng.getPPGetStoryBall(2, 2) && gcPPMng.getPPGetStoryBall(2, 3) &&
            gcPPMng.getPPGetStoryBall(3, 1) && gcPPMng.getPPGetStoryBall(3, 2) && gcPPMng.getPPGetStoryBall(3, 3) &&
            gcPPMng.getPPGetStoryBall(4, 1) && gcPPMng.getPPGetStoryBall(4, 2) && gcPPMng.getPPGetStoryBall(4, 3) &&
            gcPPMng.getPPGetStoryBall(5, 1) && gcPPMng.getPPGetStoryBall(5, 2) && gcPPMng.getPPGetStoryBall(5, 3) &&
            gcPPMng.getPPGetStoryBall(6, 1) && gcPPMng.getPPGetStoryBall(6, 2) && gcPPMng.getPPGetStoryBall(6, 3) &&
            gcPPMng.getPPGetStoryBall(7, 1) && gcPPMng.getPPGetStoryBall(7, 2) && gcPPMng.getPPGetStoryBall(7, 3) &&
            gcPPMng.getPPGetStoryBall(8, 1) && gcPPMng.getPPGetStoryBall(8, 2) && gcPPMng.getPPGetStoryBall(8, 3) &&
            gcPPMng.getPPGetStoryBall(9, 1) && gcPPMng.getPPGetStoryBall(9, 2) && gcPPMng.getPPGetStoryBall(9, 3) &&
            gcPPMng.getPPGetStoryBall(10, 1) && gcPPMng.getPPGetStoryBall(10, 2) && gcPPMng.getPPGetStoryBall(10, 3) &&
            gcPPMng.getPPGetStoryBall(11, 1) && gcPPMng.getPPGetStoryBall(11, 2) && gcPPMng.getPPGetStoryBall(11, 3))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Marks all 33 level and lap pairs as collected through gcPPMng, which makes allComp return
    /// true on its next check.
    /// </summary>
    public void testSet()
    {
        for (int a = 1; a <= 11; a++)
        {
            for (int b = 1; b <= 3; b++)
            {
                gcPPMng.setPPGetStoryBall(a, b);
            }
        }
    }
}
