/*
 * In Awake, copies its inspector choices into the static MyNgui.Scalable settings, sets the design
 * size along the chosen direction from E_WidthSize, and when scaling is on adapts the attached
 * UIRoot and has MyNgui.Scalable shift the listed objects toward their screen edge. Only the
 * vertical branch changes the UIRoot; the horizontal branch only moves objects.
 */
using UnityEngine;

public class NGUIUtilScalableUIRoot : MonoBehaviour {

	public bool bScalable;
	public MyNgui.Scalable.enumDirection E_Direction;
	public MyNgui.Scalable.enumWidthSize E_WidthSize;

	private UIRoot  gcUiRoot;

	public  int     manualWidth  = 640;
	public  int     manualHeight = 1;
	private Transform  mTrans;

	public  GameObject[] goArrTopAdjust   = new GameObject[0] { };
	public  GameObject[] goArrUnderAdjust = new GameObject[0] { };
	public  GameObject[] goArrLeftAdjust  = new GameObject[0] { };
	public  GameObject[] goArrRightAdjust = new GameObject[0] { };
	
	void Awake() {
		MyNgui.Scalable.bScalable  = bScalable;
		MyNgui.Scalable.E_Direction = E_Direction;
		MyNgui.Scalable.E_WidthSize = E_WidthSize;
		gcUiRoot = GetComponent<UIRoot>();

		// Fixing the other side to 1 makes the chosen side the only reference size.
		if (E_Direction == MyNgui.Scalable.enumDirection.Vertical) {
			manualHeight = 1;
			setSize (ref manualWidth);
		} else {
			manualWidth = 1;
			setSize (ref manualHeight);
		}

		if(MyNgui.Scalable.bScalable) {
			if (E_Direction == MyNgui.Scalable.enumDirection.Vertical) {


				if (!gcUiRoot || manualWidth <= 0 || manualHeight <= 0) return;

				int  height = this.manualHeight;
				// Height grows with screen aspect so the design width spans the screen: with
				// manualWidth 640, manualHeight 1 and a 1080 x 1920 screen, ratio = 1920 * 640 /
				// 1080 ≈ 1137.8 and the UIRoot height becomes 1137.
				float ratio = (float) (Screen.height * this.manualWidth) / (float) (Screen.width * this.manualHeight);

				if (ratio > 1f) {
					height = (int) (height * ratio);
				}

				// FixedSize plus a widened minimum and maximum keeps NGUI from clamping the
				// computed height.
				if (gcUiRoot.scalingStyle != UIRoot.Scaling.FixedSize) gcUiRoot.scalingStyle = UIRoot.Scaling.FixedSize;
				if (gcUiRoot.manualHeight != height) gcUiRoot.manualHeight = height;
				if (gcUiRoot.minimumHeight > 1) gcUiRoot.minimumHeight = 1;
				if (gcUiRoot.maximumHeight < int.MaxValue) gcUiRoot.maximumHeight = int.MaxValue;

				MyNgui.Scalable.getDiffPos ();

				// Null entries are skipped; each object gets the edge name matching its array.
				if (goArrTopAdjust.Length != 0) {
					for (int iIndex=0 ; iIndex<goArrTopAdjust.Length ; iIndex++) {
						if(goArrTopAdjust [iIndex] != null) {
							MyNgui.Scalable.execAdjustPos (goArrTopAdjust [iIndex], "Top");
						}
					}
				}

				if (goArrUnderAdjust.Length != 0) {
					for (int iIndex=0 ; iIndex<goArrUnderAdjust.Length ; iIndex++) {
						if(goArrUnderAdjust [iIndex] != null) {
							MyNgui.Scalable.execAdjustPos (goArrUnderAdjust [iIndex], "Under");
						}
					}
				}
			} else if (E_Direction == MyNgui.Scalable.enumDirection.Horizontal) {
				MyNgui.Scalable.getDiffPos ();

				if (goArrLeftAdjust.Length != 0) {
					for (int iIndex=0 ; iIndex<goArrLeftAdjust.Length ; iIndex++) {
						if(goArrLeftAdjust [iIndex] != null) {
							MyNgui.Scalable.execAdjustPos (goArrLeftAdjust [iIndex], "Left");
						}
					}
				}
				
				if (goArrRightAdjust.Length != 0) {
					for (int iIndex=0 ; iIndex<goArrRightAdjust.Length ; iIndex++) {
						if(goArrRightAdjust [iIndex] != null) {
							MyNgui.Scalable.execAdjustPos (goArrRightAdjust [iIndex], "Right");
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Values not matched by a case leave iTarget as it was.
	/// </summary>
	private void setSize(ref int iTarget) {
		switch (E_WidthSize) {
		case MyNgui.Scalable.enumWidthSize.Size640:
			iTarget = 640;
			break;
		case MyNgui.Scalable.enumWidthSize.Size1080:
			iTarget = 1080;
			break;
		case MyNgui.Scalable.enumWidthSize.Size1136:
			iTarget = 1136;
			break;
		case MyNgui.Scalable.enumWidthSize.Size1920:
			iTarget = 1920;
			break;
		}
	}
}
