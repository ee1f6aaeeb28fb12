/*
 * A nine-digit colour lock. Holding a digit steps its colour through the first three entries of
 * color, and releasing it checks all digits against answerColor. A full match slides kotak open,
 * then moves the checkpoint to pathBefore and makes clue collectable. show() hands GameManager the
 * caught checkpoint and reveals the clues already found, and Update hides them again once the
 * checkpoint leaves "Lemari". click must come before stopClick, because stopClick stops the
 * coroutine that click stored.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CodeBreaker2 : MonoBehaviour {

    [SerializeField]
    GameObject kotak;
    [SerializeField]
    GameObject[] clues;
    [SerializeField]
    GameObject clue;
    [SerializeField]
    Color[] color;

    [SerializeField]
    GameObject[] digit;

    [SerializeField]
    GameObject player;

    [SerializeField]
    GameObject[] locked;

    [SerializeField]
    GameObject pathBefore;

    [SerializeField]
    GameObject selider;

    bool showed = false;

    float time = 0;
    bool timeTrig = false;

    /// <summary>
    /// Target colour index per digit. check compares it element by element with digitColor, so both
    /// arrays need nine entries with values 0 to 2.
    /// </summary>
    int[]answerColor = new int[]{1,1,2,0,2,2,0,1,2};

    Coroutine activeCorotine;

    /// <summary>
    /// Every digit starts at colour index 0. The modulo in clicking keeps each value in the range 0
    /// to 2.
    /// </summary>
    int[] digitColor = new int[9];
    public void show() {
        // The old checkpoint is saved before currentCheckPoint is overwritten from the caught
        // object's PointerBehaviour.
        GameManager.lastCheckPoint = GameManager.currentCheckPoint;

        GameManager.currentCheckPoint = GameManager.catchedObject.GetComponent<PointerBehaviour>().pointerID;

        print(GameManager.currentCheckPoint);

        // The current point's collider is turned off and the previous point's is turned back on,
        // so only the current one can't be picked again.
        GameManager.catchedObject.GetComponent<BoxCollider>().enabled = false;

        if (GameManager.lastCatchedObject != null) {
            GameManager.lastCatchedObject.GetComponent<BoxCollider>().enabled = true;
        }
        GameManager.tempos = GameManager.catchedObject.transform.GetChild(0).position;

        GameManager.isMove = true;

        GameManager.lastCatchedObject = GameManager.catchedObject;

        bool[] clue2Stat = Inventory.instance.clue2Stat;

        // The loop runs to clue2Stat.Length, so clues needs at least that many entries.
        for (int i = 0; i < clue2Stat.Length; i++) {
            clues[i].SetActive(clue2Stat[i]);
        }

        // The digits answer only while the box is still locked.
        for (int i = 0; i < digit.Length; i++) {
            digit[i].GetComponent<Collider>().enabled = kotak.GetComponent<Collider>().enabled;
        }
        
        showed = true;
    }

    // Update is called once per frame
    void Update()
    {
        // showed makes this cleanup run once after each show().
        if (showed && GameManager.currentCheckPoint != "Lemari") {
            for (int i = 0; i < clues.Length; i++) {
                clues[i].SetActive(false);
            }
            showed = false;
        }

        if (timeTrig) {
            selider.SetActive(true);

            time += Time.deltaTime;
        }

        // The slider shows seconds since the last colour step; reset each second by the hold loop
        // and on release.
        selider.GetComponent<Slider>().value = time;
    }

    public void click(int i) {

        // Only the latest coroutine is kept here, and that is the one stopClick stops.
        activeCorotine = StartCoroutine(clicking(i));
    }

    public void stopClick() {
        timeTrig = false;
        time = 0;

        selider.SetActive(false);

        StopCoroutine(activeCorotine);
        // check runs on every release, including a tap too short to change any colour.
        check();
    }

    IEnumerator clicking(int i) {
        // The first step comes 0.5 s after the press, then one per second. A 1.7 s hold steps at
        // 0.5 s and 1.5 s, so a digit at 0 ends at 2.
        yield return new WaitForSeconds(0.5f);
        while (true) {
            digitColor[i] =(digitColor[i]+1) % 3;
            digit[i].GetComponent<Renderer>().material.color = color[digitColor[i]];
            // Starting at the first step, Update shows selider and counts time. Resetting time
            // after each 1 s wait keeps the slider between 0 and 1.
            timeTrig = true;
            SfxManager.PlaySfxS(6);
            yield return new WaitForSeconds(1f);
            time = 0;
        }
    }

    void check() {
        
        for (int i = 0; i < digitColor.Length; i++) {
            // The first mismatch ends the check, so nothing opens until all nine match.
            if (digitColor[i]!=answerColor[i]) {
                print("masih salah-"+digitColor[i]+"-"+answerColor[i]+"-"+i);
                return;
            }
        }

        // The slide takes 2 seconds, and selesaiBukaLemari runs when it finishes.
        kotak.transform.DOLocalMoveX(-3.386f, 2).OnComplete(selesaiBukaLemari);

        SfxManager.PlaySfxS(8);

        // With kotak's collider off, a later show() also leaves the digit colliders disabled.
        kotak.GetComponent<Collider>().enabled = false;

        for (int i=0;i<clues.Length;i++) {
            clues[i].SetActive(false);
        }

        for (int i=0;i<digit.Length;i++) {
            digit[i].GetComponent<Collider>().enabled = false;
        }

        // locked needs at least two entries.
        locked[0].SetActive(true);
        locked[1].SetActive(false);
    }

    /// <summary>
    /// Repeats show's checkpoint handoff with pathBefore as the caught object, then enables clue so
    /// ambilClue can be triggered.
    /// </summary>
    void selesaiBukaLemari() {
        kotak.GetComponent<TextBehaviour>().enabled = false;

        GameManager.catchedObject = pathBefore;

        GameManager.lastCheckPoint = GameManager.currentCheckPoint;

        GameManager.currentCheckPoint = GameManager.catchedObject.GetComponent<PointerBehaviour>().pointerID;

        print(GameManager.currentCheckPoint);

        GameManager.catchedObject.GetComponent<BoxCollider>().enabled = false;

        if (GameManager.lastCatchedObject != null) {
            GameManager.lastCatchedObject.GetComponent<BoxCollider>().enabled = true;
        }
        GameManager.tempos = GameManager.catchedObject.transform.GetChild(0).position;

        GameManager.isMove = true;

        GameManager.lastCatchedObject = GameManager.catchedObject;

        clue.GetComponent<Collider>().enabled = true;
    }

    public void ambilClue() {
        // clue flies to the player's position over 1 s. It is then hidden and the inventory
        // receives dapatClue1(0).
        clue.transform.DOMove(player.transform.position, 1.0f).OnComplete(selesaiAmbil);
    }

    void selesaiAmbil() {
        clue.SetActive(false);
        Inventory.instance.dapatClue1(0);
    }
}
