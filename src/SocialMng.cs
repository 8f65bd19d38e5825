/*
 * Runs a timed food bonus that is gated by a social-account cooldown. Following the official LINE
 * or Twitter account sets a pending-bonus flag; remainBonusTimeJudge later starts a fresh bonus or
 * resumes one saved by GPMNGPause, and bonusTimeStart writes the next allowed social time to
 * PlayerPrefs as whole seconds. bonusTimeNow must be called repeatedly to count the bonus down
 * and, when it ends, restore the normal food speed, background and music. weCanSocial re-checks
 * itself every second to lock the social button, show its countdown or unlock it. All of this
 * changes shared state on the sibling GameMng component cached in Start.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 社交媒体账号管理
/// </summary>
public class SocialMng : MonoBehaviour {

    /// <summary>
    /// 次社交时间走的间隔
    /// </summary>
    public long lBonusTimeInterval = 3;

    /// <summary>
    /// Sibling GameMng on this object; it holds the bonus flag, food intervals, panels and
    /// first-room button that every method here reads or writes.
    /// </summary>
    private GameMng		gcGm;
    //social bouns time
    private float fBonusInitTime = 15f;
    /// <summary>
    /// Seconds of bonus left; it stays 0 until remainBonusTimeJudge assigns it, and bonusTimeStart
    /// compares it with fBonusInitTime to tell a fresh bonus from a resumed one.
    /// </summary>
    private float fBonusRemainTime;
    /// <summary>
    /// Whole minutes and leftover seconds split from fBonusRemainTime by remainBonusTime, kept for
    /// displayBonusTime.
    /// </summary>
    private int	  iBonusRemainMinutes;
    private int   iBonusRemainSeconds;

    //social UI
    private GameObject	goSocialBtn;
    private TweenScale	twsSocialBtn;
    private GameObject 	goNextTimeLabel;
    [HideInInspector]
    public UILabel		uilNextTimeLabel;
    private GameObject	goPopUpSocial;

    void Start ()
    {
        // Start resolves the button, its tween and the child label once; the other methods assume
        // these lookups succeeded.
        gcGm = gameObject.GetComponent<GameMng>();
        goSocialBtn	= GameObject.FindWithTag("SocialBtn");
        twsSocialBtn = goSocialBtn.GetComponent<TweenScale>();
        goNextTimeLabel = goSocialBtn.transform.FindChild("NextTimeLabel").gameObject;
        uilNextTimeLabel =  goNextTimeLabel.GetComponent<UILabel>();
    }

    // social time functions
    //==========================================================================================
    private void nextBonusTimeSet()
    {

        //得到当前的时间
        long lNowTime = System.DateTime.Now.Ticks;
        // Integer division drops sub-second ticks, so the stored end time is whole seconds since
        // DateTime's epoch.
        long lSeconds = lNowTime / System.TimeSpan.TicksPerSecond;  //刻度转换为单位 秒
        // lBonusTimeInterval counts hours: with the default 3 this adds 10800 seconds to the
        // current time.
        long lNextBonusTimeSeconds =
            lSeconds + 60 * 60 * lBonusTimeInterval; 
      
        PlayerPrefs.SetString("BonusEndTime", lNextBonusTimeSeconds.ToString());
    }

    public void nextBonusTimeDisplay()
    {
        // Reverses nextBonusTimeSet by multiplying the saved seconds back into ticks; it throws if
        // BonusEndTime was never saved, since the empty default cannot be parsed.
        System.DateTime dtNextBonusTime =
                    System.DateTime.FromBinary(
                        (System.Convert.ToInt64(
                            PlayerPrefs.GetString("BonusEndTime")) * System.TimeSpan.TicksPerSecond));
        string sNextBonusTime = dtNextBonusTime.ToString("yyyy/MM/dd HH:mm");

        GameObject.Find("NextTime").GetComponent<UILabel>().text = sNextBonusTime;
    }
   

    public void bonusTimeStart()
    {
        gcGm.bFoodFeaverFlg = true;
        //Item使用中ルームのBGを生成
        gcGm.goItemUseBg = MyLibrary.MyMethod.setInstantiate(gcGm.strGameResPath + "ItemUseBg");
        // The item-use background goes onto goPanel1 and is destroyed in bonusTimeNow when the
        // bonus ends.
        MyLibrary.MyMethod.setParrent(ref gcGm.goItemUseBg, ref gcGm.goPanel1, Vector3.one, Vector3.zero, "Under");

        //如果 是初次，就设alarm
        closeSocialWindow();
        // Only a fresh bonus, whose remaining time was just set to fBonusInitTime, starts a new
        // cooldown; a bonus resumed from a saved remainder keeps the existing end time.
        if (fBonusRemainTime == fBonusInitTime)
            nextBonusTimeSet();

        // Food appears at the item rate until bonusTimeNow restores fFoodAppearTime.
        gcGm.fFoodInterval = gcGm.fFoodAppearTimeItem;

        // Refreshes the buttons at once so they show the "Now" state during the bonus.
        weCanSocial();

     }

    public void bonusTimeNow()
    {
        if (gcGm.bFoodFeaverFlg)
        {
            remainBonusTime();
            // Ending the bonus resets the counter to its initial value and writes 0, so
            // remainBonusTimeJudge does not resume it on the next check.
            if (fBonusRemainTime <= 0)	//終了
            {
                gcGm.bFoodFeaverFlg = false;
                fBonusRemainTime		= fBonusInitTime;

                PlayerPrefs.SetFloat("BonusRemainTime", 0);
                PlayerPrefs.Save();

                gcGm.fFoodInterval = gcGm.fFoodAppearTime;       //食物の出現速度元に戻す

                Destroy(gcGm.goItemUseBg);
                gcGm.goItemUseBg = null;
                // Unloading after Destroy frees the background's assets, which no longer have any
                // references.
                Resources.UnloadUnusedAssets();

                gcGm.setBgm("BGM3");				//BGM入れ替え
            }
        }//if(bFoodFeaverFlg)

    }
    public void remainBonusTime()
    {
        if (gcGm.bFoodFeaverFlg)
        {
            fBonusRemainTime -= Time.deltaTime;  //秒単位に倒す
            // For 125.7 seconds left this gives 2 minutes and 125 - 120 = 5 seconds.
            iBonusRemainMinutes = (int)(fBonusRemainTime / 60);		//残り時間(分)を求める
            iBonusRemainSeconds = (int)fBonusRemainTime - iBonusRemainMinutes * 60;

        }//if(bFoodFeaverFlg)
    }


    /// <summary>
    /// Saves the remainder only while a bonus is part-way through, leaving out the untouched
    /// initial value and exactly zero, so remainBonusTimeJudge can resume it.
    /// </summary>
    public void GPMNGPause()
    {
        //time pause
        if (fBonusRemainTime != fBonusInitTime && fBonusRemainTime != 0)
        {
            PlayerPrefs.SetFloat("BonusRemainTime", fBonusRemainTime);
        }
    }

    /// <summary>
    /// after finishing to use item
    /// </summary>
    public void remainBonusTimeJudge()
    {

        // A saved remainder wins over a pending social bonus; each of the three branches clears
        // the pre-bonus flag through PPMng.
        if (PlayerPrefs.GetFloat("BonusRemainTime") > 0)
        {
            gcGm.bFoodFeaverFlg = true;
            // The remainder is assigned before bonusTimeStart, so its equality check with
            // fBonusInitTime normally fails and no new cooldown is written.
            fBonusRemainTime = PlayerPrefs.GetFloat("BonusRemainTime");

            GetComponent<PPMng>().setPreBonusFlg(false);

            // On screen 1 the scene is advanced before the bonus background and music are set up.
            if (GamePropertyMng.iScreenNo == 1) gcGm.nextScene();

            bonusTimeStart();
            gcGm.setBgm("BGM3_");
        }
        else if (PlayerPrefs.GetInt("PreBonusFlg") == 1)
        {
            // Setting the full initial time here is what makes bonusTimeStart record a new
            // cooldown end time.
            fBonusRemainTime = fBonusInitTime;
            GetComponent<PPMng>().setPreBonusFlg(false);

            if (GamePropertyMng.iScreenNo == 1) gcGm.nextScene();

            bonusTimeStart();
            gcGm.setBgm("BGM3_");                           //BGM入れ替え

        }
        else
        {
            // Nothing to resume or start: the bonus is switched off and the counter reset.
            gcGm.bFoodFeaverFlg = false;
            fBonusRemainTime = fBonusInitTime;

            GetComponent<PPMng>().setPreBonusFlg(false);
        }

    }
    //=========================================================
    //social time functions



    private void popupSocial()
    {
        // The popup is not opened while an item is in use.
        if (!gcGm.bItemUseFlg)
        {
            StartCoroutine("waitForPopupSocial");
        }
    }

    /// <summary>
    /// popup social account window.
    /// and then, open the url.
    /// </summary>
    private IEnumerator waitForPopupSocial()
    {
        twsSocialBtn.ResetToBeginning();   //tween 初始化
        twsSocialBtn.enabled = true;
        twsSocialBtn.Play();

        // goAllNoneActive blocks touches for the 0.5 seconds the button tween runs, and is
        // switched off only after both popup objects exist.
        gcGm.goAllNoneActive.SetActive(true);      // to make can't touch any where.
        yield return new WaitForSeconds(0.5f);          //waiting the button center and enlarge
        AdsManager.instance.ctrlShowIcon(1, false);

        // The popup and its black backdrop both go under goPanel4; closeSocialWindow destroys them
        // together.
        goPopUpSocial = MyLibrary.MyMethod.setInstantiate(gcGm.strGameResPath + "PopUpSocial");
        MyLibrary.MyMethod.setParrent(ref goPopUpSocial, ref gcGm.goPanel4,
            Vector3.one, Vector3.zero, "Under");
        gcGm.goPopUpBgBlack = MyLibrary.MyMethod.setInstantiate(gcGm.strGameResPath + "PopUpBgBlack");
        MyLibrary.MyMethod.setParrent(ref gcGm.goPopUpBgBlack, ref gcGm.goPanel4, Vector3.one,
            Vector3.zero, "None");

        gcGm.goAllNoneActive.SetActive(false);                        //can touch other place

        // Scale and tween are reset afterwards so the button returns to normal size for the next
        // popup.
        goSocialBtn.transform.localScale = Vector3.one;             //original size
        twsSocialBtn.enabled = false;    //tween Off
        twsSocialBtn.ResetToBeginning();   //tween 初始化
    }


    public void weCanSocial()
    {
        // FromBinary of plain ticks gives the same kind of DateTime as the stored end time, so the
        // two can be subtracted directly.
        long lNowTime = System.DateTime.Now.Ticks;
        System.DateTime dtNowTime = System.DateTime.FromBinary(lNowTime);

        if (PlayerPrefs.HasKey("BonusEndTime"))
        {
            System.DateTime dtNextBonusTime =
                System.DateTime.FromBinary(  //得到下次开始的时间(ticks单位：年月日时分秒)
                        (System.Convert.ToInt64(
                            PlayerPrefs.GetString("BonusEndTime")) * System.TimeSpan.TicksPerSecond)); //@1秒 10000000ticks
            
            //1 minutes
            System.TimeSpan tsTimes = System.TimeSpan.FromMinutes(1);

            //差を求める
            System.TimeSpan tsSpan = dtNextBonusTime - dtNowTime + tsTimes;


            // Adding one minute keeps the button locked until a minute after the stored end time.
            // With the end 2h30m ahead, the span is 2:31:00 and the label reads 2 hours 31 minutes
            // 0 seconds; once past, all parts are negative and the test fails.
            if (tsSpan.Seconds > 0 || (int)tsSpan.TotalHours > 0 || tsSpan.Minutes > 0)          //还有Time, 剩余的小时秒
            {
                //食物盛宴中
                if (gcGm.bFoodFeaverFlg)
                {
                    // While the bonus runs, both the social button and the first-room button are
                    // disabled and the room button is greyed.
                    goSocialBtn.GetComponent<BoxCollider>().enabled = false;
                    goSocialBtn.GetComponent<UISprite>().spriteName = "button_bg2_twitter_Now";
                    goNextTimeLabel.SetActive(false);
                    gcGm.bcFirstRoomBtn.enabled = false;
                    gcGm.uisFirstRoomBtn.color = new Color32(70, 70, 70, 255);

                    // Each locked or bonus state schedules another check one second later; only
                    // the unlocked, no-bonus state stops the loop.
                    Invoke("weCanSocial", 1);//晚1秒再来一次
                }
                else
                {
                    gcGm.bcFirstRoomBtn.enabled = true;
                    gcGm.uisFirstRoomBtn.color = new Color32(255, 255, 255, 255);

                    goSocialBtn.GetComponent<BoxCollider>().enabled = false;
                    goSocialBtn.GetComponent<UISprite>().spriteName = "button_bg2_twitter_OFF";
                    goNextTimeLabel.SetActive(true);
                    uilNextTimeLabel.text = "还有" + (int)tsSpan.TotalHours + "小时" +
                                             tsSpan.Minutes + "分" + tsSpan.Seconds + "秒";

                    
                    Invoke("weCanSocial", 1);//晚1秒再来一次
                }

            }
            else
            {//还没有time, 显示红色的
                if (gcGm.bFoodFeaverFlg)
                {//食物盛宴中
                    goSocialBtn.GetComponent<BoxCollider>().enabled = false;
                    goSocialBtn.GetComponent<UISprite>().spriteName = "button_bg2_twitter_Now";
                    goNextTimeLabel.SetActive(false);
                    gcGm.bcFirstRoomBtn.enabled = false;
                    gcGm.uisFirstRoomBtn.color = new Color32(70, 70, 70, 255);
                    Invoke("weCanSocial", 1);//晚1秒再来一次
                }
                else
                {
                    gcGm.bcFirstRoomBtn.enabled = true;
                    gcGm.uisFirstRoomBtn.color = new Color32(255, 255, 255, 255);

                    // Cooldown over and no bonus: the social button can be pressed again and no
                    // further check is scheduled.
                    goSocialBtn.GetComponent<BoxCollider>().enabled = true;
                    goSocialBtn.GetComponent<UISprite>().spriteName = "button_bg2_twitter_ON";
                    goNextTimeLabel.SetActive(false);
                }
            }
        }
        else {

            // With no end time saved yet, the social button starts enabled; the first-room button
            // is left as it is.
            goSocialBtn.GetComponent<BoxCollider>().enabled = true;
            goSocialBtn.GetComponent<UISprite>().spriteName = "button_bg2_twitter_ON";
            goNextTimeLabel.SetActive(false);
        }
    }


    private void displayBonusTime()
    {
        // Minutes are shown only when at least one whole minute is left, otherwise just the
        // seconds.
        if (iBonusRemainMinutes > 0) uilNextTimeLabel.text = "残り" + iBonusRemainMinutes + "分" + iBonusRemainSeconds + "秒";
        else uilNextTimeLabel.text = "残り" + iBonusRemainSeconds + "秒";
    }



    public void closeSocialWindow()
    {
        // Does nothing when no popup is open; otherwise the popup and the black backdrop from
        // waitForPopupSocial are destroyed and their references cleared.
        if (goPopUpSocial)
        {
            Destroy(goPopUpSocial);
            goPopUpSocial = null;
            Destroy(gcGm.goPopUpBgBlack);
            gcGm.goPopUpBgBlack = null;

            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// call official LINE 
    /// </summary>
    public void callLineSocial()
    {
        // The pre-bonus flag is set before the link opens; remainBonusTimeJudge reads the
        // PreBonusFlg preference to start a fresh bonus.
        GetComponent<PPMng>().setPreBonusFlg(true);
        StartCoroutine("waitForURL", "Line");
    }

    /// <summary>
    /// call official Twitter
    /// </summary>
    public void callTwitterSocial()
    {
        GetComponent<PPMng>().setPreBonusFlg(true);
        StartCoroutine("waitForURL", "Twitter");
    }

    /// <summary>
    /// waiting for official account
    /// 
    /// </summary>
    private IEnumerator waitForURL(string SNStype)
    {
        // Waits one second before opening the account; any value other than "Line" goes to
        // Twitter, and the popup is closed afterwards.
        yield return new WaitForSeconds(1);

        if (SNStype == "Line")
        {
            //calling official account through LINE (url)
            GetComponent<AppMng>().callLine();
        }
        else
        {
            //calling official account through Twitter (url)
            GetComponent<AppMng>().callTwitter();
        }

        closeSocialWindow();	//close the popup of official account
    }
}
