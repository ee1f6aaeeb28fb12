/*
 * Runs the gaze-interaction loop. While hitungWaktu is set, time builds up each frame and fills
 * loadingClick. After 1.5 seconds the object in catchedObject is handled by its tag: it is picked
 * up into Inventory, opens a panel, slides or toggles, fires an event, or becomes a checkpoint to
 * walk to. Each frame the player then steps toward tempos with a footstep sound, and a pending
 * inventory panel appears only once the player has stopped. Public static fields hold this state
 * between frames.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static bool triggerAction;
    public static bool hitungWaktu;
    public static bool triggerPanel;
    public static float time;
    public static GameObject catchedObject;
    public static string currentCheckPoint;
    public static string lastCheckPoint;

    public GameObject inventoryPanel;
    public GameObject iputCodePanel;
    public GameObject player;
    public GameObject clue1;
    public GameObject kipas;
    public GameObject imputMain;
    public GameObject saklar;
    public GameObject saklar2;
    public Slider loadingClick;
    public AudioSource walk;
    public static GameObject[] inventori = new GameObject[10];
    public static GameObject lastCatchedObject;
    public static bool isMove;
    public static Vector3 tempos;
    void Awake()
    {
        // Clears only the three first-clue flags in the Inventory singleton, then puts the walk
        // target at a fixed start point with movement off.
        for (int i = 0; i < 3; i++)
        {

            Inventory.instance.clue1Stat[i]=false;
        }
        isMove = false;
        tempos = new Vector3(8.64f,5,.98f);
    }

    // Update is called once per frame
    void Update()
    {

        if (hitungWaktu)
        {
            time += Time.deltaTime;
        }
        // The action fires once more than 1.5 s of dwell has built up. The slider shows time /
        // 1.5, so 0.75 s reads as half full.
        if (time > 1.5f)
        {
            triggerAction = true;
        }
        loadingClick.value = time / 1.5f;

        if (triggerAction)
        {
            // Stopping the timer and zeroing time here keeps the action from firing again on the
            // next frame.
            hitungWaktu = false;
            time = 0;
            if (catchedObject.tag == "inventori")
            {
                SaveInventory(catchedObject);

            }
            else if (catchedObject.tag=="interact"){
                // Only a flag is set here; the panel opens further down, once the player is not
                // moving.
                triggerPanel = true;
            }
            else if (catchedObject.tag=="brankas")
            {
                ShowInventoryPanel(iputCodePanel);
            }else if(catchedObject.tag=="object")
            {
                doObjectAction();
            }else if(catchedObject.tag=="audris")
            {
                catchedObject.GetComponent<ClickEvent>().eventX.Invoke();
            }
            else if (catchedObject.tag == "point")
            {
                // The chosen checkpoint disables its own collider and re-enables the previous
                // one's. The walk target is the position of its first child.
                lastCheckPoint = currentCheckPoint;
                currentCheckPoint= catchedObject.GetComponent<PointerBehaviour>().pointerID;
                catchedObject.GetComponent<BoxCollider>().enabled = false;
                if (lastCatchedObject!=null)
                {
                    lastCatchedObject.GetComponent<BoxCollider>().enabled = true;
                }             
                tempos = catchedObject.transform.GetChild(0).position;
                isMove = true;
                lastCatchedObject = catchedObject;
            }

            triggerAction = false;
        }
        // MoveTowards lands exactly on tempos when it is within one step. The != test then fails,
        // and the else branch stops the footsteps and clears isMove.
        if (isMove && player.transform.position!=tempos)
        {
            float speed = 2f;
            // Moves to or from "kursi" run at 5 units/s instead of 2; lastCheckPoint is where the walk
            // began.
            if (currentCheckPoint=="kursi"||lastCheckPoint =="kursi")
            {
                speed = 5f;
            }
            // imputMain is shown only while walking to "pencetan utama". Each of its three clue
            // slots (children of its second child) follows clue1Stat, and any other walk hides it.
            if(currentCheckPoint=="pencetan utama")
            {
                imputMain.SetActive(true);
                for (int i = 0; i < 3; i++)
                {
                    imputMain.transform.GetChild(1).GetChild(i).gameObject.SetActive(Inventory.instance.clue1Stat[i]);
                }
            }
            else
            {
                imputMain.SetActive(false);
            }                   
            player.transform.position = Vector3.MoveTowards(player.transform.position, tempos, speed*Time.deltaTime);
            if (!walk.isPlaying)
                walk.Play();
        }else
        {
            walk.Stop();
            isMove = false;
        }
        //buka panel inventori
        if (triggerPanel && !isMove)
        {
            print("panel");
            ShowInventoryPanel(inventoryPanel);
            bool[] iv = Inventory.instance.inventStat;
            // Child i of the panel's first child is shown or hidden by inventStat[i], which has
            // four entries.
            for (int i = 0; i < inventoryPanel.transform.GetChild(0).childCount; i++)
            {
                inventoryPanel.transform.GetChild(0).GetChild(i).gameObject.SetActive(iv[i]);
            }
            triggerPanel = false;
        }

    }

    void ShowInventoryPanel(GameObject paneli)
    {
        paneli.SetActive(true);
        // Places the panel 2 units ahead along the forward axis of the player's first child and
        // turns it toward the player. It then rotates it 180° about Y so its forward axis points
        // away from the player.
        Vector3 pos = player.transform.GetChild(0).position + player.transform.GetChild(0).forward * 2;
        paneli.transform.position = pos;
        paneli.transform.LookAt(player.transform);
        paneli.transform.Rotate(new Vector3(0, 180, 0));
    }
    void doObjectAction()
    {
        // At "lukisan" the object slides +1.9 on z, or −1.9 if isGeser is already set. At "pintu"
        // a sound plays and the fan's animator and audio flip together.
        if (currentCheckPoint == "lukisan")
        {
            if (!catchedObject.GetComponent<ObjectProperties>().isGeser)
                geserKanan(catchedObject, 1.9f);
            else
                geserKanan(catchedObject, -1.9f);
        }
        if(currentCheckPoint== "pintu")
        {
            SfxManager.PlaySfxS(5);
            kipas.GetComponent<Animator>().enabled =!kipas.GetComponent<Animator>().enabled;
            kipas.GetComponent<AudioSource>().enabled=!kipas.GetComponent<AudioSource>().enabled;
        }
    }

    void geserKanan(GameObject target,float panjangGeser)
    {
        Vector3 pos = target.transform.position;
        pos.z += panjangGeser;
        target.transform.DOMove(pos, 0.4f);
        // Each slide flips clue1's collider and the object's isGeser flag, so a second slide
        // restores both.
        clue1.GetComponent<BoxCollider>().enabled = !clue1.GetComponent<BoxCollider>().enabled;
        catchedObject.GetComponent<ObjectProperties>().isGeser = !catchedObject.GetComponent<ObjectProperties>().isGeser;
    }
    public void SaveInventory(GameObject inven)
    {
        // The item flies to the player over one second and is deactivated on arrival. Its flag is
        // set at once by name: lampuUV sets barang[1], "kunci peti" barang[0], angka1 clue1[2] and
        // angka2 clue1[1]. Any other name records nothing.
        inven.transform.DOMove(player.transform.position, 1f).OnComplete(()=>selesaiAmbil(inven));
        if(inven.name == "lampuUV")
        {
            Inventory.instance.dapat(1);
        }else if(inven.name == "kunci peti")
        {
            Inventory.instance.dapat(0);
        }else if(inven.name== "angka1")
        {
            Inventory.instance.dapatClue1(2);
        }
        else if (inven.name == "angka2")
        {
            Inventory.instance.dapatClue1(1);
        }
    }
    void selesaiAmbil(GameObject inv)
    {
        inv.SetActive(false);
    }

    public void SetVRCamera(Toggle togel)
    {
        if (togel.isOn)
            player.GetComponent<Cardboard>().VRModeEnabled = true;
        else
            player.GetComponent<Cardboard>().VRModeEnabled = false;

    }
    public void ToggleVRMode()
    {
        // Flips the global Cardboard.SDK instance, while SetVRCamera sets the component on the
        // player object.
        Cardboard.SDK.VRModeEnabled = !Cardboard.SDK.VRModeEnabled;
    }
}
