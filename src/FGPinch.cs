/*
 * Stores a pinch target, a private pinching flag and a scale factor, with no behavior of its own.
 */
using UnityEngine;

public class FGPinch : MonoBehaviour {
  public Transform target;

  private bool pinching = false;
  private bool Pinching {
    get { return pinching; }
    set {
      if (pinching != value) {
        pinching = value;
      }
    }
  }

  public float pinchScaleFactor = 0.02f;
}
