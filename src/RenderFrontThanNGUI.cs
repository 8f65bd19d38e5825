/*
 * Raises the render queue of this object's material and of each direct child's material so they
 * draw after anything on a lower queue.
 */
using UnityEngine;

public class RenderFrontThanNGUI : MonoBehaviour
{
	[SerializeField] private int _RenderQueue = 4000;    // NGUIのマテリアルのRenderQueue値	

	void Start ()
	{
		// Reading material gives each renderer its own instance; grandchildren and deeper objects
		// are not changed.
		GetComponent<Renderer> ().material.renderQueue = _RenderQueue;
		Transform TmpTran = transform;
		for (int iIndex=0 ; iIndex<TmpTran.childCount ; iIndex++) {
			TmpTran.GetChild(iIndex).gameObject.GetComponent<Renderer> ().material.renderQueue = _RenderQueue;
		}
	}
}
