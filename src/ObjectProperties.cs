using UnityEngine;

/// <summary>
/// Only holds a flag for other scripts to read; this component does nothing itself.
/// </summary>
public class ObjectProperties : MonoBehaviour {
    public bool isGeser = false;

    void Start() {
    }
	
	// Update is called once per frame
	void Update () {
	}
}
