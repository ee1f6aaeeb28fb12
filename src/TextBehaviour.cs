/*
 * Fades a TextMesh line in and out. active() writes this component's text into its own textUI,
 * then runs the fade on the static instance. Fade-in and fade-out share activeCoro, so each one
 * stops the other, and auto-hide is a named Invoke that a new fade-in cancels.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TextBehaviour : MonoBehaviour {
    [SerializeField]
    string text;
    [SerializeField]
    TextMesh textUI;
    [SerializeField]
    float time;

    public bool isAutoDeactive = false;
    public bool isText = false;

    static TextBehaviour instance;

    Coroutine activeCoro = null;
	// Use this for initialization
	void Start () {
        // Each "*" in the serialized text becomes a line break.
        text = text.Replace("*", "\n");
        if (isText) {
            // The last component started with isText becomes the instance whose activeText every
            // active() call runs.
            instance = this;
        }
        textUI.text = string.Empty;

        Color col = textUI.color;
        col.a = 0;
        textUI.color = col;
	}

    public void active() {
        textUI.text = text;
        instance.activeText();
    }

    public void activeText() {
        // Stops a running fade and a pending auto-hide, so fade-in and fade-out never fight over
        // alpha.
        CancelInvoke("deactive");
        if (activeCoro != null) {
            StopCoroutine(activeCoro);
        }
        activeCoro = StartCoroutine(activeNumerator());
    }

	IEnumerator activeNumerator() {

        Color col = textUI.color;

        float alpha = col.a;
        // Alpha rises by 0.2 every 0.1 s, so from 0 the text shows at about 0.8 after roughly 0.5
        // s and is then forced to 1.
        while (alpha < 1) {
            col.a = alpha;
            textUI.color = col;
            alpha += 0.2f;
            yield return new WaitForSeconds(0.1f);
        }
        col.a = 1;
        textUI.color = col;
        activeCoro = null;
        if (isAutoDeactive) {
            // The auto-hide fires time seconds after the fade-in ends.
            Invoke("deactive", time);
        }
        
	}


    public void deactive() {

        if (activeCoro != null) {
            StopCoroutine(activeCoro);
        }
        activeCoro = StartCoroutine(deactiveNumerator());
    }

    IEnumerator deactiveNumerator() {
        Color col = textUI.color;

        float alpha = col.a;
        // Alpha falls by 0.05 every 0.1 s, so from 1 the fade takes about 2 s before alpha is
        // forced to 0.
        while (alpha > 0) {
            col.a = alpha;
            textUI.color = col;
            alpha -= 0.05f;
            yield return new WaitForSeconds(0.1f);
        }
        col.a = 0;
        textUI.color = col;
        activeCoro = null;
        
    }
}
