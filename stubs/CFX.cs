// Small working replacements for the two Cartoon FX helper scripts (not the real ones) that Food
// and Money add to their particle effects.
using UnityEngine;

// Stops a looping effect after effectDuration seconds.
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
	public float effectDuration = 2.5f;
	float elapsed;
	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed >= effectDuration) GetComponent<ParticleSystem>().Stop();
	}
}

// Destroys the effect's object once its particles have died out.
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	void Update()
	{
		if (!GetComponent<ParticleSystem>().IsAlive()) Destroy(gameObject);
	}
}
