/*
 * Starts the title scene. The first tap fades out the opening group and fades in the headset
 * options. Play then applies VR mode, starts the eye animation, destroys the home camera and
 * stores the choice in isVR. On a reload with isVR already set, Awake replays that choice at once
 * and no tap is needed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Home : MonoBehaviour {

    /// <summary>
    /// Nullable so that null can mean no choice yet. It is static, so it outlives scene reloads and
    /// can be read by Credit.
    /// </summary>
    public static bool? isVR = null;
    [SerializeField] Cardboard cardboard;
    [SerializeField] Animator mata;
    [SerializeField] GameObject eventSystem;
    [SerializeField] GameObject camerahome;
    [SerializeField] GameObject[] tutupan;
    [SerializeField] GameObject[] group;
    [SerializeField] TextBehaviour textOpening;

    /// <summary>
    /// Set when the fade starts or a stored choice is replayed, so later clicks do not restart the
    /// fade.
    /// </summary>
    bool tapped;

	// Use this for initialization
	void Awake () {
        if (isVR != null)
        {
            tapped = true;
            Play(isVR.Value);
        }
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0) && !tapped)
        {
            PilihHeadSet();
        }
	}

    public void PlayGame()
    {
        // Ends the opening: stops the eye animation, hands input to the event system, hides every
        // cover object and shows the opening text with isAutoDeactive set.
        mata.enabled = false;
        eventSystem.SetActive(true);
        foreach (GameObject t in tutupan)
        {
            t.SetActive(false);
        }
        textOpening.isAutoDeactive = true;
        textOpening.active();
    }

    public void Play(bool vrMode)
    {
        cardboard.VRModeEnabled = vrMode;
        mata.enabled = true;
        Destroy(camerahome);
        isVR = vrMode;
    }

    public void PilihHeadSet()
    {
        StartCoroutine(fade());
    }

    IEnumerator fade()
    {
        tapped = true;
        group[1].SetActive(true);
        // count steps down from 1 by 0.05 per physics step, taking about 20 steps. group[0]'s
        // sprite (child 0) and text meshes (child 1 onward) take alpha count, while group[1]'s
        // sprites take 1 − count.
        float count = 1;
        while (count > 0.0f)
        {
            Color color = group[0].transform.GetChild(0).GetComponent<SpriteRenderer>().color;
            color.a = count;
            group[0].transform.GetChild(0).GetComponent<SpriteRenderer>().color = color;
            for (int i = 1; i < group[0].transform.childCount; i++)
            {
                color = group[0].transform.GetChild(i).GetComponent<TextMesh>().color;
                color.a = count;
                group[0].transform.GetChild(i).GetComponent<TextMesh>().color = color;
            }
            for (int i = 0; i < group[1].transform.childCount; i++)
            {
                color = group[1].transform.GetChild(i).GetComponent<SpriteRenderer>().color;
                color.a = 1-count;
                group[1].transform.GetChild(i).GetComponent<SpriteRenderer>().color = color;
            }
            yield return new WaitForFixedUpdate();
            count -= 0.05f;
        }
        // The options are made fully opaque and their colliders switched on only after the loop.
        // This lets a choice be made only once the fade is over, and then the old group is hidden.
        for (int i = 0; i < group[1].transform.childCount; i++)
        {
            group[1].transform.GetChild(i).GetComponent<Collider2D>().enabled=true;
            Color color = group[1].transform.GetChild(i).GetComponent<SpriteRenderer>().color;
            color.a = 1f;
            group[1].transform.GetChild(i).GetComponent<SpriteRenderer>().color = color;
        }
        group[0].SetActive(false);
    }
}
