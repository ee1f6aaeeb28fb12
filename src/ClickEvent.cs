using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The action GameManager runs when a gaze on an object tagged "audris" completes.
/// </summary>
public class ClickEvent : MonoBehaviour {

    public UnityEvent eventX = new UnityEvent();
}
