/*
 * A candle-and-paper sequence. Opening lemari makes korek collectable, and taking it grants item
 * 2. In "kamar", nyala spends item 2 to light api, and bakarKertas spends item 3 while api is
 * active to place kertas and fade in its hidden text. Picking kertas up yields item 3 while the
 * text is invisible and clue 2 after it has been revealed. showInvent places pilihan in front of
 * the player.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class NyalaLilin : MonoBehaviour {

    [SerializeField]
    GameObject korek;
    [SerializeField]
    Transform player;
    [SerializeField]
    GameObject api;

    [SerializeField]
    GameObject lilin;
    [SerializeField]
    GameObject kertas;
    [SerializeField]
    Transform tempatBakarkertas;

    [SerializeField]
    GameObject pilihan;
    [SerializeField]
    GameObject lemari;

    // Use this for initialization
    void Start () {
        // The text child starts fully transparent, and selesaiAmbilKertas reads that alpha to
        // decide which pickup this is.
        Color colors = kertas.transform.GetChild(0).GetComponent<Renderer>().material.color;
        colors.a = 0;
        kertas.transform.GetChild(0).GetComponent<Renderer>().material.color = colors;
    }

    public void bukaLemari() {
        lemari.transform.DOLocalMoveX(-3.386f, 0.5f).OnComplete(selesaiBukaLemari);

        // The collider turns off as the tween starts, so the door can't be triggered again
        // mid-slide.
        lemari.GetComponent<Collider>().enabled = false;
    }

    void selesaiBukaLemari() {
        korek.GetComponent<Collider>().enabled = true;
    }

    public void ambilKorek() {
        korek.transform.DOMove(player.position, 1).OnComplete(selesaiAmbilKorek);

        korek.GetComponent<Collider>().enabled = false;
    }

    void selesaiAmbilKorek() {
        korek.SetActive(false);
        Inventory.instance.dapat(2);
    }

    public void showInvent() {
        pilihan.SetActive(true);

        // The panel goes 2 units ahead along the forward axis of the player's first child. LookAt
        // aims it at the player and the 180° turn about Y reverses that.
        Vector3 position = player.GetChild(0).position + player.GetChild(0).forward * 2;

        pilihan.transform.position = position;

        pilihan.transform.LookAt(player);

        pilihan.transform.Rotate(new Vector3(0, 180, 0));

        bool[] inventStat = Inventory.instance.inventStat;

        // Child i of the panel's first child follows inventStat[i], so inventStat needs at least
        // as many entries as there are children.
        for (int i=0;i<pilihan.transform.GetChild(0).childCount;i++) {
            pilihan.transform.GetChild(0).GetChild(i).gameObject.SetActive(inventStat[i]);
        }
    }

    public void nyala() {
        bool canLight = Inventory.instance.inventStat[2] && GameManager.currentCheckPoint == "kamar";
        if (canLight) {
            lilin.GetComponent<TextBehaviour>().enabled = false;

            api.SetActive(true);

            Inventory.instance.pakai(2);
        }
    }

    public void ambilKertas() {
        kertas.transform.DOMove(player.position, 1).OnComplete(selesaiAmbilKertas);

        kertas.GetComponent<Collider>().enabled = false;
    }

    void selesaiAmbilKertas() {

        // Alpha passes 0.9 only after bakar has set it to 1. The first pickup therefore gives item
        // 3, and the pickup after burning gives clue 2.
        bool dapatClue = kertas.transform.GetChild(0).GetComponent<Renderer>().material.color.a > 0.9f;

        if (dapatClue) {
            Inventory.instance.dapatClue2(2);
            print("dapat clue");
        } else {
            kertas.GetComponent<TextBehaviour>().enabled = false;

            Inventory.instance.dapat(3);
            print("dapat barang");
        }


        kertas.SetActive(false);
    }

    public void bakarKertas() {
        bool canBurn = Inventory.instance.inventStat[3] && api.activeSelf &&
                       GameManager.currentCheckPoint == "kamar";
        
        if (canBurn) {

            Inventory.instance.pakai(3);

            kertas.transform.position = tempatBakarkertas.position;

            kertas.transform.LookAt(player);

            kertas.SetActive(true);

            // The candle's collider is turned off once the paper is placed.
            lilin.GetComponent<Collider>().enabled = false;

            StartCoroutine(bakar());

        }
    }

    IEnumerator bakar() {
        

        Renderer text = kertas.transform.GetChild(0).GetComponent<Renderer>();

        Color color = text.material.color;

        // Alpha rises by 0.01 per yield, so from 0 it takes about 90 steps. Setting it to exactly
        // 1 afterwards makes the 0.9 test in selesaiAmbilKertas pass.
        while (color.a < 0.9f) {
            color.a += 0.01f;

            text.material.color = color;

            yield return new WaitForSeconds(0);
        }

        color.a = 1;
        text.material.color = color;

        // kertas becomes collectable again only once its text is fully shown.
        kertas.GetComponent<Collider>().enabled = true;
        kertas.GetComponent<ObjectBehaviour>().pointerID = "kamar";

    }
}
