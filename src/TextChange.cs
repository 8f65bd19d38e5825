/*
 * Shows scripted dialogue lines in a label, taking rows from GameMng's sText table or, for objects
 * tagged LvUpText, from sTextLvUp. awakeSerif finds the row whose first column matches a key and
 * displays that row's second column. The click handlers then step to the next row until they reach
 * a row keyed End, where they close the dialogue through GameMng. The row index is kept in
 * iTextIndex between calls, so the click handlers assume awakeSerif has already found a row.
 */
using UnityEngine;
using MyLibrary_CSVLoad;

public class TextChange : MonoBehaviour
{
    public UILabel uilObj;
    BtnMng Bm;
    GameMng gcGm;
    PPMng gcPP;

    GameObject goClose;

    // テキスト番号系統
    int iTextIndex = -1;

    // 他スクリプトから参照
    private static TextChange myInstance;
    /// <summary>
    /// Returns the instance set in Awake, where the most recently awakened object wins, or searches
    /// the scene when none is stored.
    /// </summary>
    public static TextChange Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(TextChange)) as TextChange;
            }
            return myInstance;
        }
    }


    void Awake()
    {
        myInstance = this;
    }

    // Use this for initialization
    void Start()
    {
        Bm = gameObject.GetComponent<BtnMng>();
        gcGm = GameObject.FindWithTag("Manager").GetComponent<GameMng>();
        gcPP = GameObject.FindWithTag("Manager").GetComponent<PPMng>();
    }

    /// <summary>
    /// Resetting the index first means a key with no match leaves it at -1, and ViewSerif then
    /// leaves the label unchanged. Only the first matching row is used.
    /// </summary>
    public void awakeSerif(string targetText)
    {
        iTextIndex = -1;// 初期化
        if (gameObject.tag == "LvUpText")
        {
            for (int i = 0; i < GameMng.sTextLvUp.GetLength(0); i++)
            {
                if (targetText == GameMng.sTextLvUp[i, 0])
                {
                    iTextIndex = i;
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < GameMng.sText.GetLength(0); i++)
            {
                if (targetText == GameMng.sText[i, 0])
                {
                    iTextIndex = i;
                    break;
                }
            }
        }
        ViewSerif(iTextIndex);
    }

    void ViewSerif(int TextIndex)
    {
        if (TextIndex != -1)
        {
            // A typewriter effect, when present, is reset before the text changes.
            if (uilObj.GetComponent<TypewriterEffect>())
            {
                uilObj.GetComponent<TypewriterEffect>().ResetToBeginning();
            }

            if (gameObject.tag == "LvUpText")
            {
                // Indexes with the field rather than the parameter; each caller here passes the
                // field's own value.
                uilObj.text = MyLibrary_CSVLoad.MyCSVLoad._TextReplacement(GameMng.sTextLvUp[iTextIndex, 1], '@');
            }
            else
            {
                uilObj.text = MyLibrary_CSVLoad.MyCSVLoad._TextReplacement(GameMng.sText[iTextIndex, 1], '@');
            }
        }
    }

    // 会話イベント処理
    void clickText()
    {
        // 会話が最後なら
        if ("End" == GameMng.sText[iTextIndex, 0])
        {
            gcGm.setOneShot("cancel");

            // Story１とかGalleryからの遷移、图鉴libro剧情１
            uilObj.text = "End";
            if (gameObject.name.Substring(0, 7) == "StoryLv" && gcGm.bGalleryOn)
            {
                Debug.Log("Lasttttttt");
                goClose = gameObject.transform.FindChild("Close").gameObject;
                string strArg3 = goClose.GetComponent<BtnMng>().strArrArg[2];
                // Passes the Close button's third argument along only when it is set; otherwise
                // the call carries two entries.
                if (strArg3 != null)
                {
                    gcGm.closeStoryItemPopUp(new string[] { "Story", "GalleryStoryClose", strArg3 });
                }
                else
                {
                    gcGm.closeStoryItemPopUp(new string[] { "Story", "GalleryStoryClose" });
                }
            }
            else
            {
                gcGm.closeStoryItemPopUp(new string[] { "Story" });
            }
        }
        // 最後じゃないとき
        else
        {
            gcGm.setOneShot("book");
            // Talkテキストを増やす
            ViewSerif(iTextIndex += 1);
        }
    }

    // 会話イベント処理
    void clickTextLvUp()
    {
        // LvUp時用の(ずーっとヘルプ中ではないとき)
        // RCH参照
        if (gcPP.iHelpState == 1 && gcPP.iHelpState2 == 0)
        {
            gcGm.setOneShot("button");
            gcGm.goLvUpText.SetActive(false);
            gcGm.screenArrow(1);
            gcGm.goAllNoneActiveHalf.SetActive(true);
        }
        // 会話が最後なら
        else if ("End" == GameMng.sTextLvUp[iTextIndex, 0])
        {
            gcGm.setOneShot("cancel");
            if (gcPP.iHelpState == 0)
            {
                gcGm.openPopUp(new string[] { "Help" });
            }
            gcGm.goLvUpText.SetActive(false);
        }
        // 最後じゃないとき
        else
        {
            gcGm.setOneShot("button");
            // Talkテキストを増やす
            ViewSerif(iTextIndex += 1);
        }
    }


    public void finishTextTypeEffect()
    {
        // Unlike ViewSerif, this assumes the label carries a TypewriterEffect.
        uilObj.GetComponent<TypewriterEffect>().mActive = false;
    }
}
