/*
 * FGBase subclass that only holds inspector-hidden references for swipe, tap, double tap, long
 * press and drag objects.
 */
using UnityEngine;

public class FGReceiver : FGBase {
  [HideInInspector] public GameObject swipeObject;
  [HideInInspector] public GameObject tapObject;
  [HideInInspector] public GameObject doubleTapObject;
  [HideInInspector] public GameObject longPressObject;
  [HideInInspector] public GameObject dragObject;
}
