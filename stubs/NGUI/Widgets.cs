// Small working replacement for the NGUI UI kit (not the real NGUI): widgets hold what is drawn,
// with only the members src/ calls. Nothing is rendered.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

public class UIRoot : MonoBehaviour
{
	public enum Scaling { PixelPerfect, FixedSize, FixedSizeOnMobiles }
	public Scaling scalingStyle = Scaling.PixelPerfect;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;
}

// Nothing is drawn, so there are no frames to step: it holds its speed and can be reset.
public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public void Reset() { }
}

// Shows its label's text at once and runs onFinished when it has been shown.
public class TypewriterEffect : MonoBehaviour
{
	public bool mActive;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public void ResetToBeginning() { mActive = true; }
	void Update()
	{
		if (!mActive) return;
		mActive = false;
		EventDelegate.Execute(onFinished);
	}
}

// A callback: a target script and the name of its method.
public class EventDelegate
{
	public delegate void Callback();
	public MonoBehaviour target;
	public string methodName;
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }
	public EventDelegate(Callback call) : this(call.Target as MonoBehaviour, call.Method.Name) { }
	public static void Set(List<EventDelegate> list, Callback call) { list.Clear(); list.Add(new EventDelegate(call)); }
	public static void Execute(List<EventDelegate> list)
	{
		foreach (var d in list.ToArray()) if (d.target) Player.Message(d.target, d.methodName);
	}
}
