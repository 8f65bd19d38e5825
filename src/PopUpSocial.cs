/*
 * A popup whose closeThisObj destroys its own object and then unloads unused assets.
 */
using UnityEngine;
using MyLibrary;

public class PopUpSocial : MonoBehaviour
{
    private GameMng gcGm;

	// Use this for initialization
	void Start ()
    {
        
	}

    //popupがほかのpopupと被らないようにする
    void closeThisObj()
    {
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
    }
}
