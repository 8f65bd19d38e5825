// Small working replacement for the iTween plug-in (not the real iTween): only ShakePosition and
// AudioTo, the two calls src/ makes.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	// Shakes the object by up to the given amount for "time" seconds (1 by default), then puts it back.
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		var t = target.AddComponent<iTween>();
		t.amount = new Vector3(Get(args, "x"), Get(args, "y"), Get(args, "z"));
		t.time = args.ContainsKey("time") ? Get(args, "time") : 1f;
		t.home = target.transform.localPosition;
		t.shake = true;
	}

	// Ramps the object's AudioSource volume to `volume` over `time` seconds.
	public static void AudioTo(GameObject target, float volume, float pitch, float time)
	{
		var t = target.AddComponent<iTween>();
		t.source = target.GetComponent<AudioSource>();
		t.startVolume = t.source.volume;
		t.endVolume = volume;
		t.time = time;
	}

	static float Get(Hashtable h, string key) { return h.ContainsKey(key) ? System.Convert.ToSingle(h[key]) : 0f; }

	Vector3 amount, home;
	float time, elapsed, startVolume, endVolume;
	bool shake;
	AudioSource source;

	void Update()
	{
		elapsed += Time.deltaTime;
		bool done = elapsed >= time;
		if (shake)
		{
			var k = done ? 0f : 1f - elapsed / time;
			transform.localPosition = done ? home : home + new Vector3(Random.Range(-1f, 1f) * amount.x, Random.Range(-1f, 1f) * amount.y, Random.Range(-1f, 1f) * amount.z) * k;
		}
		else if (source)
			source.volume = done ? endVolume : startVolume + (endVolume - startVolume) * elapsed / time;
		if (done) Destroy(this);
	}
}
