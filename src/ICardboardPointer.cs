/*
 * Callbacks that a gaze pointer backend receives: gaze turned on and off, gaze starting, staying
 * on and leaving a target (with the camera and the hit point), and trigger press and release.
 */
using UnityEngine;

/// <summary>
/// API for pointer backends
/// </summary>
public interface ICardboardPointer {
  void OnGazeEnabled();
  void OnGazeDisabled();
  void OnGazeStart(Camera camera, GameObject targetObject, Vector3 intersectionPosition);
  void OnGazeStay(Camera camera, GameObject targetObject, Vector3 intersectionPosition);
  void OnGazeExit(Camera camera, GameObject targetObject);
  void OnGazeTriggerStart(Camera camera);
  void OnGazeTriggerEnd(Camera camera);
}
