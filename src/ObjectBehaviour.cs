using UnityEngine.EventSystems;

/// <summary>
/// Gaze target that answers only while the player stands at the checkpoint named by pointerID.
/// </summary>
public class ObjectBehaviour : PointerBehaviour {

    public override void OnPointerEnter(PointerEventData eventData) {
        if (GameManager.currentCheckPoint == pointerID) {
            base.OnPointerEnter(eventData);
        }
    }
}
