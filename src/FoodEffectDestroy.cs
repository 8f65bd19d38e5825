/*
 * Removes the GameObject carrying this component whenever destroyThis is called.
 */
using UnityEngine;

public class FoodEffectDestroy : MonoBehaviour {
	
	public void destroyThis() {
		Destroy(gameObject);
	}
}
