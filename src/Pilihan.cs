using UnityEngine;

public class Pilihan : MonoBehaviour {

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update()
    {
        Vector3 currentPosition = Camera.main.WorldToViewportPoint(transform.position);

        // True when the panel is off screen; it hides itself once the player looks away.
        bool outOfView = currentPosition.x < 0 || currentPosition.x > 1 || currentPosition.y < 0 || currentPosition.y > 1;

        if (outOfView) {
            gameObject.SetActive(false);
        }
    }
}
