/*
 * Runs the credits screen. It applies the VR choice stored in Home.isVR to the Cardboard rig and
 * sends the player back to scene 1. It also turns a gaze hover into a button click after a
 * two-second slider fill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

public class Credit : MonoBehaviour {

    [SerializeField] Cardboard cardboard;
    [SerializeField] private Animator animator;
    [SerializeField] private Slider loadingClick;
    // Use this for initialization
    void Start () {

        // A null Home.isVR means no headset choice has been made, so the view falls back to
        // non-VR.
        if (Home.isVR == null)
            cardboard.VRModeEnabled = false;
        else
            cardboard.VRModeEnabled = Home.isVR.Value;

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Replay()
    {
        Application.LoadLevel(1);
    }
    public void Keluar()
    {
        // Clearing the stored choice before reloading makes Home.Awake skip its automatic Play and
        // wait for a new tap.
        Home.isVR = null;
        Replay();
    }

    public void StopANim()
    {
        animator.enabled = false;
    }

    /// <summary>
    /// Holds only the most recent hover's coroutine, and outHover stops that one.
    /// </summary>
    Coroutine activeCorotine;
    public void hover(Button button)
    {
        activeCorotine = StartCoroutine(HoverClick(button));
    }

    public void outHover()
    {
        StopCoroutine(activeCorotine);
        loadingClick.value = 0;
    }

    /// <summary>
    /// count rises by 0.02 after each 0.02 s wait, so the slider goes from 0 to 1 in about 100
    /// steps (roughly two seconds) before the button fires. The slider is cleared 0.1 s later.
    /// </summary>
    IEnumerator HoverClick(Button button)
    {
        float count = 0;
        while (count < 2)
        {
            loadingClick.value = count / 2;
            yield return new WaitForSeconds(0.02f);
            count += 0.02f;
        }
        loadingClick.value = count / 2;
        button.onClick.Invoke();
        yield return new WaitForSeconds(0.1f);
        loadingClick.value = 0;
    }
}
