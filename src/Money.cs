/*
 * Coin pickup: Awake takes GameMng and PPMng from the object tagged Manager and loads the
 * falling-coin clip. An uncollected coin destroys itself 12.4 s after Start, and each wall hit
 * replays the clip and pushes it sideways. getMoney spawns the effect, notifies both managers and
 * destroys the coin.
 */
using UnityEngine;
using MyLibrary;

public class Money : MonoBehaviour
{
    //-----------------------------------------------------------
    //ゲームにあるオブジェクト
    private GameObject goManager;
    /// <summary>
    /// gcGame supplies the particle prefab, the parent panel and the icon and sound hooks used on
    /// collection, while gcPP records the money gained.
    /// </summary>
    private GameMng gcGame;
    private PPMng gcPP;

    private Vector3 dir;

    //-----------------------------------------------------------
    // - 壁に当たる音を出して、ランダムな方向に跳ね返る処理
    //-----------------------------------------------------------
    private void Awake()
    {
        // ゲームにあるオブジェクト
        goManager = GameObject.FindGameObjectWithTag("Manager");
        gcGame = goManager.GetComponent<GameMng>();
        gcPP = goManager.GetComponent<PPMng>();

        // The AudioSource starts with the falling sound so that wall hits play it, and getMoney
        // later swaps in the pickup sound.
        gameObject.GetComponent<AudioSource>().clip = Resources.Load("Sounds/coin_fall") as AudioClip;
    }
	// Use this for initialization
	void Start ()
    {
        // The coin disappears 12.4 seconds after Start unless getMoney destroys it first.
        Destroy(gameObject, 12.4f);
        Resources.UnloadUnusedAssets();
    }

    void OnCollisionEnter(Collision collision)
    {
        //壁にあたると、コイン音を出して、
        //ランダムな方向に跳ね返る
        if (collision.gameObject.tag == "Wall")
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(gameObject.GetComponent<AudioSource>().clip);

            // Integer Random.Range excludes its max, so this yields 1 or 2: a 2 pushes right and a
            // 1 pushes left, each about half the time.
            if (Random.Range(1, 3) % 2 == 0)
            {
                dir = Vector3.right;
            }
            else
            {
                dir = Vector3.left;
            }
            // The impulse strength is 0.3 to 0.5, because normalizing a unit axis leaves it
            // unchanged.
            gameObject.GetComponent<Rigidbody>().AddForce(
                dir.normalized * Random.Range(0.3f, 0.5f),
                ForceMode.Impulse
                );

        }

    }

    // - コインを回収したときに呼ばれる
    public void getMoney()
    {
        //パーティクルの生成
        generateParticle();

        // アイコンの拡大
        gcGame.changeIconScale("Coin");

        // 効果音の変更
        gameObject.GetComponent<AudioSource>().clip = Resources.Load("Sounds/coin") as AudioClip;

        // コイン音
        gameObject.GetComponent<AudioSource>().PlayOneShot(gameObject.GetComponent<AudioSource>().clip);

        // colliderをなくす
        GetComponent<BoxCollider>().enabled = false;

        gcPP.setPPAddMoney();

        // コインを取ったときの音(聞いてみるキャラの心拍バージョン)
        gcGame.getCoinSound();

        // オブジェクトの破壊
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
    }

    //- コインを回収したときのParticleの生成   
    private void generateParticle()
    {
        //コインを取ったときのエフェクト
        GameObject goCoinGetEffect = (GameObject)Instantiate(
            gcGame.goCoinParticle
            );
        
        //親の設定
        MyMethod.setParrent(
            ref goCoinGetEffect,
            ref gcGame.goPanel2,
            Vector3.one,
            gameObject.transform.localPosition,
            "Under"
            );

        // The effect is activated only after setParrent has been given goPanel2 and the coin's
        // local position.
        goCoinGetEffect.SetActive(true);

        ParticleSystem particle = goCoinGetEffect.GetComponent<ParticleSystem>();

        // A looping system would play forever, so the CFX auto-stop and auto-destruct components
        // are added to it, while one-shot systems are left as they are.
        if (particle != null && particle.loop)
        {
            particle.gameObject.AddComponent<CFX_AutoStopLoopedEffect>();
            particle.gameObject.AddComponent<CFX_AutoDestructShuriken>();
        }


    }

}
