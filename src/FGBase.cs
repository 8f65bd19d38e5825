/*
 * Base class with one static helper that maps a screen point onto the world plane z = 0 through
 * the main camera.
 */
using UnityEngine;

public class FGBase : MonoBehaviour {

public static Vector3 GetWorldPos(Vector2 screenPos) {
  Ray ray = Camera.main.ScreenPointToRay(screenPos);
  // Solves origin.z + t * direction.z = 0 for t; origin z = -10 and direction z = 1 give 10.
  float distance = -ray.origin.z / ray.direction.z;
  return ray.GetPoint(distance);
}
}
