/*
 * Drifts a smog sprite across the screen forever through its TweenPosition. After a one-time
 * random delay of 0 to 10 s, each pass picks a random height between -416 and 447 and a duration
 * of 8 to 13 s, then tweens x from -541 to 629 and waits out that duration.
 */
using UnityEngine;
using System.Collections;

public class SmogScroll : MonoBehaviour {

    TweenPosition twpObj;
    float fPosY;
    float fFromPosX = -541;
    float fToPosX = 629;
    bool firstFlg = true;

	// Use this for initialization
    void Awake()
    {
        twpObj = gameObject.GetComponent<TweenPosition>();
    }
	void Start () {
        change();
	}

    void change()
    {
        StartCoroutine("waitForChange");
    }

    IEnumerator waitForChange() {

        if (firstFlg)
        {
            // 秒単位で0~10がランダムに返ってくる
            float fInterval = Random.Range(0f, 10f);
            yield return new WaitForSeconds(fInterval);
            firstFlg = false;
        }

        fPosY = Random.Range(-416f, 447f);
        twpObj.from = new Vector3(fFromPosX, fPosY, 0);
        twpObj.to = new Vector3(fToPosX, fPosY, 0);
        twpObj.ResetToBeginning();
        twpObj.PlayForward();
        twpObj.duration = Random.Range(8f, 13f);

        yield return new WaitForSeconds(twpObj.duration);

        // Calling change again starts a fresh coroutine for the next pass, so the cycle never ends
        // on its own.
        change();
    }
}
