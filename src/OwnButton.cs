using UnityEngine;
using UnityEngine.Events;

public class OwnButton : MonoBehaviour {
    [SerializeField]
    UnityEvent test;
    void Start() {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Fires the inspector-wired event on mouse release over this object's collider, so it needs a
    /// collider.
    /// </summary>
    private void OnMouseUp() {
        test.Invoke();
    }
}
