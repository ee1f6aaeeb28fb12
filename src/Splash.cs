/*
 * Fades sp[0] in, holds it 2 s, fades it out, waits 0.5 s, repeats the fade for sp[1], then loads
 * scene index 1.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {

    [SerializeField]
    SpriteRenderer[] sp;
    // Use this for initialization
    void Start () {
        StartCoroutine(Fading());
    }

    IEnumerator Fading() {

        Color col = sp[0].color;

        while (col.a < 1) {
            // Alpha moves 0.01 per fixed step and is clamped to 0 to 1, so each loop stops exactly
            // at the limit. Going from 0 to 1 takes 100 steps, which is 2 s at a 0.02 s fixed
            // step.
            col.a = Mathf.Clamp(col.a + 0.01f, 0, 1);
            sp[0].color = col;
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(2);

        col = sp[0].color;

        // The fade-out starts from the alpha the fade-in left behind.
        while (col.a > 0) {
            col.a = Mathf.Clamp(col.a - 0.01f, 0, 1);
            sp[0].color = col;
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(0.5f);

        col = sp[1].color;

        while (col.a < 1) {
            col.a = Mathf.Clamp(col.a + 0.01f, 0, 1);
            sp[1].color = col;
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(2);

        col = sp[1].color;

        while (col.a > 0) {
            col.a = Mathf.Clamp(col.a - 0.01f, 0, 1);
            sp[1].color = col;
            yield return new WaitForFixedUpdate();
        }


        Application.LoadLevel(1);

        
    }
}
