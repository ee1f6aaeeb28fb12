// Stand-in for the Cardboard VR SDK: Cardboard holds the VR mode, and GazeInputModule stands in for
// the head and the gaze raycast, turning the main camera and sending the pointer events to what it sees.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class Cardboard : MonoBehaviour
{
    /// <summary>The last one awoken.</summary>
    public static Cardboard SDK;

    public bool VRModeEnabled { get; set; }

    void Awake() => SDK = this;
}

public class GazeInputModule : MonoBehaviour
{
    GameObject gazed;

    /// <summary>
    /// Turns the main camera to look at target, or 60° round the vertical when it is null. The target
    /// counts only when it is active with an enabled 3D collider; pointer exit goes to the object
    /// left and pointer enter to the one now seen. Does nothing while this object is inactive.
    /// </summary>
    public void Gaze(GameObject target)
    {
        if (!gameObject.activeInHierarchy) return;
        Transform head = Camera.main.transform;
        if (target == null) head.Rotate(new Vector3(0, 60, 0));
        else head.LookAt(target.transform);
        if (target != null && !(target.activeInHierarchy && target.GetComponents<Collider>().Any(c => c.enabled))) target = null;
        if (target == gazed) return;
        Send<IPointerExitHandler>(h => h.OnPointerExit(new PointerEventData()));
        gazed = target;
        Send<IPointerEnterHandler>(h => h.OnPointerEnter(new PointerEventData()));
    }

    /// <summary>The trigger pressed: pointer down to the gazed object.</summary>
    public void Press() => Send<IPointerDownHandler>(h => h.OnPointerDown(new PointerEventData()));

    /// <summary>The trigger released: pointer up, then click, to the gazed object.</summary>
    public void Release()
    {
        Send<IPointerUpHandler>(h => h.OnPointerUp(new PointerEventData()));
        Send<IPointerClickHandler>(h => h.OnPointerClick(new PointerEventData()));
    }

    void Send<T>(Action<T> handle)
    {
        if (gazed == null) return;
        foreach (T handler in gazed.GetComponents<T>()) handle(handler);
    }
}
