using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Gaze target: looking at the object starts GameManager's gaze timer on it, and looking away clears
/// the timer. pointerID names the checkpoint, or the checkpoint an ObjectBehaviour answers from.
/// </summary>
public class PointerBehaviour : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

    public string pointerID;

    public virtual void OnPointerEnter(PointerEventData eventData) {
        GameManager.catchedObject = gameObject;
        GameManager.hitungWaktu = true;

        // Shows the object's hint while its TextBehaviour is still enabled.
        TextBehaviour hint = GetComponent<TextBehaviour>();
        if (hint != null && hint.enabled) {
            hint.active();
        }
    }

    public void OnPointerExit(PointerEventData eventData) {
        GameManager.hitungWaktu = false;
        GameManager.time = 0;
    }
}
