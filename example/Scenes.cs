// The three levels, built in code as the engine's scene files would build them: each object named,
// tagged, placed and wired, private serialized fields set as the scene loader sets them. Art and
// sound are blank placeholders: objects and clips with names only.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    public static void SplashLevel()
    {
        // Splash gets both logos in its sp array. Each logo is a white SpriteRenderer at alpha 0,
        // so both start unseen.
        Set(Make("Splash").AddComponent<Splash>(), "sp", new[] { Sprite(Make("Logo 1"), 0), Sprite(Make("Logo 2"), 0) });
    }

    public static void GameLevel()
    {
        // Player makes Main Camera its first child, so GetChild(0) below is the camera. The gaze
        // bar slider comes back through loading.
        GameObject player = Player(out Slider loading);
        GameObject camera = player.transform.GetChild(0).gameObject;
        // The one shared text screen is a child of the camera at local (0, 0.3, 2). Every Hint
        // below writes to this same TextMesh.
        TextMesh screen = Make("Teks", camera, 0, 0.3f, 2).AddComponent<TextMesh>();
        TextBehaviour opening = Hint(screen.gameObject, screen, "Kamu terbangun di kamar yang terkunci.*Cari jalan keluar!");
        opening.isText = true;
        // Selider starts inactive and is handed to the colour lock near the end.
        GameObject selider = Make("Selider", camera, 0, -0.6f, 2, active: false);
        selider.AddComponent<Slider>();

        GameObject managers = Make("GameManager");
        GameManager game = managers.AddComponent<GameManager>();
        NyalaLilin candle = managers.AddComponent<NyalaLilin>();
        CodeBreaker2 codeLock = managers.AddComponent<CodeBreaker2>();
        // The walk sound sits on the GameManager object itself, beside the three managers.
        game.walk = managers.AddComponent<AudioSource>();
        game.walk.clip = new AudioClip { name = "langkah" };
        GameObject sfx = Make("Sfx");
        sfx.AddComponent<AudioSource>();
        SfxManager sounds = sfx.AddComponent<SfxManager>();
        // There are nine clips, named sfx0 to sfx8. The Ganti Mode button plays index 0.
        sounds.sfx = Enumerable.Range(0, 9).Select(i => new AudioClip { name = "sfx" + i }).ToArray();
        // EventSystem starts inactive, and GazeInputModule.Gaze returns at once while its object
        // is inactive. Gaze commands therefore do nothing in this level until something activates
        // it; Home is given this object below.
        GameObject eventSystem = Make("EventSystem", active: false);
        eventSystem.AddComponent<GazeInputModule>();

        // The title: eyes shut, the logo and "Tap", then the headset choice.
        GameObject homeObject = Make("Home");
        Animator mata = homeObject.AddComponent<Animator>();
        // The animator starts disabled, and Animator.Step counts play time only while enabled, so
        // PlayGame reaches Home's behaviours 2 s after it is turned on. At 0.02 s a frame,
        // playTime reaches 2 on the 100th frame, and the event fires there within the 1e-4
        // tolerance.
        mata.enabled = false;
        mata.AddEvent(2, "PlayGame");
        Home home = homeObject.AddComponent<Home>();
        // Judul and Pilih Headset share the player's x and y at z 4, about 3 ahead of the player
        // at 0.98.
        GameObject judul = Make("Judul", null, 8.64f, 5, 4);
        Sprite(Make("Logo", judul), 1);
        Make("Tap", judul, 0, -1).AddComponent<TextMesh>().text = "Tap";
        GameObject pilihHeadset = Make("Pilih Headset", null, 8.64f, 5, 4, active: false);
        // The foreach variable is new on each pass, so each button's lambda keeps its own vr: VR
        // calls Play(true) and Normal calls Play(false).
        foreach (bool vr in new[] { true, false })
        {
            GameObject choice = Make(vr ? "VR" : "Normal", pilihHeadset, vr ? -1 : 1);
            Sprite(choice, 0);
            // The Collider2D starts disabled, and Engine.Tap sends OnMouseUp only when a collider
            // is enabled, so taps on these buttons do nothing until then.
            choice.AddComponent<Collider2D>().enabled = false;
            Set(choice.AddComponent<OwnButton>(), "test", Call(() => home.Play(vr)));
        }
        Set(home, "cardboard", player.GetComponent<Cardboard>());
        Set(home, "mata", mata);
        Set(home, "eventSystem", eventSystem);
        // Home Camera stands exactly where the player does.
        Set(home, "camerahome", Make("Home Camera", null, 8.64f, 5, 0.98f));
        Set(home, "tutupan", new[] { Make("Tutupan Atas"), Make("Tutupan Bawah") });
        Set(home, "group", new[] { judul, pilihHeadset });
        Set(home, "textOpening", opening);

        // Checkpoints, and what is seen from each.
        Point("kursi", 5, 4);
        Point("lukisan", 12, 4);
        Point("pintu", 12, -2);
        Point("kamar", 2, -2);
        Point("pencetan utama", 8.64f, 5);
        GameObject jalan = Point("jalan", 5, -5);
        // The Lemari checkpoint is tagged audris, and its ClickEvent calls codeLock.show. Its
        // word, with a capital L, is the checkpoint kotak answers from. String comparison is
        // case-sensitive, so this is distinct from the lowercase lemari seen from kamar.
        OnClick(Point("Lemari", 1, -5, "audris"), codeLock.show);
        Thing("lampuUV", "kursi", 4, 4, 5, "inventori");
        Thing("kunci peti", "pintu", 13, 3, -3, "inventori");
        // angka1 gets a disabled collider, as korek and clue do below. GazeInputModule counts it
        // as nothing seen until the collider is enabled.
        game.clue1 = Thing("angka1", "lukisan", 13.5f, 5, 5, "inventori", false);
        Thing("angka2", "pencetan utama", 8.64f, 3, 6.5f, "inventori");
        // The lukisan thing shares its word with the lukisan checkpoint it answers from.
        Thing("lukisan", "lukisan", 13.6f, 5, 5, "object").AddComponent<ObjectProperties>();
        game.saklar = Thing("saklar", "pintu", 12, 5, -3.5f, "object");
        Thing("peti", "pintu", 11, 2, -3.5f, "interact");
        Thing("brankas", "pencetan utama", 9.5f, 4, 6.5f, "brankas");
        // The fan sound starts here and stays playing until stopped.
        game.kipas = Make("kipas", null, 8.64f, 9, 1);
        game.kipas.AddComponent<Animator>();
        AudioSource fan = game.kipas.AddComponent<AudioSource>();
        fan.clip = new AudioClip { name = "kipas" };
        fan.Play();

        // Panels that the code places in front of the player.
        game.inventoryPanel = Panel("Inventori", "ikon 0", "ikon 1", "ikon 2", "ikon 3");
        // Input Kode has no entries, so its list child is empty.
        game.iputCodePanel = Panel("Input Kode");
        GameObject pilihan = Panel("Pilihan", "pilih kunci", "pilih lampu", "pilih korek", "pilih kertas");
        // Input Utama holds a layar and a kode group with three children at x -1, 0 and 1.
        game.imputMain = Make("Input Utama", null, 8.64f, 5, 7, active: false);
        Make("layar", game.imputMain);
        GameObject kode = Make("kode", game.imputMain);
        for (int i = 0; i < 3; i++) Make("kode " + i, kode, i - 1);

        // The candle.
        GameObject lemari = Thing("lemari", "kamar", -2.4f, 4, -3.5f, "audris");
        // korek sits exactly where lemari does and is hidden from the gaze by its disabled
        // collider.
        GameObject korek = Thing("korek", "kamar", -2.4f, 4, -3.5f, "audris", false);
        GameObject lilin = Thing("lilin", "kamar", 0, 3, -3.5f, "audris");
        GameObject kertas = Thing("kertas", "kursi", 5, 3, 5.5f, "audris");
        Make("tulisan", kertas).AddComponent<Renderer>();
        Hint(lilin, screen, "Lilin ini bisa dinyalakan.");
        Hint(kertas, screen, "Ada tulisan samar di kertas ini.");
        OnClick(lemari, candle.bukaLemari);
        OnClick(korek, candle.ambilKorek);
        OnClick(lilin, candle.showInvent);
        OnClick(kertas, candle.ambilKertas);
        // Only entries 2 and 3 of Pilihan, pilih korek and pilih kertas, become gaze targets.
        // pilih kunci and pilih lampu get no action.
        Choice(pilihan, 2, candle.nyala);
        Choice(pilihan, 3, candle.bakarKertas);
        Set(candle, "korek", korek);
        Set(candle, "player", player.transform);
        // The flame starts inactive at y 3.5, half a unit above the candle at y 3.
        Set(candle, "api", Make("api", null, 0, 3.5f, -3.5f, active: false));
        Set(candle, "lilin", lilin);
        Set(candle, "kertas", kertas);
        Set(candle, "tempatBakarkertas", Make("tempat bakar", null, 0, 4, -3.5f).transform);
        Set(candle, "pilihan", pilihan);
        Set(candle, "lemari", lemari);

        // The colour lock.
        GameObject kotak = Thing("kotak", "Lemari", -2.4f, 3, -6.5f);
        Hint(kotak, screen, "Kotak ini terkunci oleh sembilan warna.");
        GameObject clue = Thing("clue", "jalan", 5, 3, -6, "audris", false);
        OnClick(clue, codeLock.ambilClue);
        GameObject[] digits = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            // Each pass needs its own copy. Otherwise the lambda would capture the single loop
            // variable i, and every digit would call click(9).
            int index = i;
            // Digits run from x -1.6 to 1.6 in steps of 0.4: digit 0 is at -1.6, digit 4 at 0 and
            // digit 8 at 1.6.
            digits[i] = Make("digit " + i, null, -1.6f + 0.4f * i, 5, -7);
            digits[i].AddComponent<Renderer>();
            // The colliders start disabled, so the digits cannot be gazed at until they are
            // enabled.
            digits[i].AddComponent<BoxCollider>().enabled = false;
            EventTrigger trigger = digits[i].AddComponent<EventTrigger>();
            trigger.down.AddListener(() => codeLock.click(index));
            trigger.up.AddListener(codeLock.stopClick);
        }
        Set(codeLock, "kotak", kotak);
        // Three inactive clue marks sit at x -1, 0 and 1.
        Set(codeLock, "clues", Enumerable.Range(0, 3).Select(i => Make("petunjuk " + i, null, i - 1, 6, -7, active: false)).ToArray());
        Set(codeLock, "clue", clue);
        Set(codeLock, "color", new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1) });
        Set(codeLock, "digit", digits);
        Set(codeLock, "player", player);
        // Index 0 is the open box, inactive; index 1 is the locked box, active. Both sit at
        // kotak's position.
        Set(codeLock, "locked", new[] { Make("terbuka", null, -2.4f, 3, -6.5f, active: false), Make("terkunci", null, -2.4f, 3, -6.5f) });
        Set(codeLock, "pathBefore", jalan);
        Set(codeLock, "selider", selider);

        // The VR switches.
        GameObject modeVR = Make("Mode VR", null, 7, 5, 3);
        // Each switch gets a BoxCollider, because the gaze only lands on objects with an enabled
        // 3D collider.
        modeVR.AddComponent<BoxCollider>();
        Toggle toggle = modeVR.AddComponent<Toggle>();
        // When its value changes, the toggle passes itself to SetVRCamera.
        toggle.onValueChanged.AddListener(() => game.SetVRCamera(toggle));
        GameObject gantiMode = Make("Ganti Mode", null, 10, 5, 3);
        gantiMode.AddComponent<BoxCollider>();
        Button ganti = gantiMode.AddComponent<Button>();
        ganti.onClick.AddListener(game.ToggleVRMode);
        ganti.onClick.AddListener(() => sounds.PlaySfx(0));

        game.player = player;
        game.loadingClick = loading;
    }

    public static void CreditLevel()
    {
        GameObject player = Player(out Slider loading);
        // Here EventSystem is active from the start, unlike in GameLevel.
        Make("EventSystem").AddComponent<GazeInputModule>();
        GameObject roll = Make("Credit", null, 8.64f, 5, 6);
        Animator animator = roll.AddComponent<Animator>();
        // This animator is enabled from the start, so StopANim reaches Credit's behaviours after 5
        // s of play, on the 250th frame.
        animator.AddEvent(5, "StopANim");
        Credit credit = roll.AddComponent<Credit>();
        Set(credit, "cardboard", player.GetComponent<Cardboard>());
        Set(credit, "animator", animator);
        Set(credit, "loadingClick", loading);
        foreach (string name in new[] { "Replay", "Keluar" })
        {
            GameObject choice = Make(name, null, name == "Replay" ? 7.5f : 9.5f, 4, 5);
            choice.AddComponent<BoxCollider>();
            Button button = choice.AddComponent<Button>();
            // The name picks the action: Replay sits at x 7.5 and Keluar at x 9.5.
            button.onClick.AddListener(name == "Replay" ? credit.Replay : credit.Keluar);
            EventTrigger trigger = choice.AddComponent<EventTrigger>();
            trigger.enter.AddListener(() => credit.hover(button));
            trigger.exit.AddListener(credit.outHover);
        }
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
    {
        // SetParent keeps the new object's world origin, and then localPosition overwrites it, so
        // x, y and z are taken relative to the parent. Active is set last.
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.SetParent(parent?.transform);
        made.transform.localPosition = new Vector3(x, y, z);
        made.SetActive(active);
        return made;
    }

    /// <summary>Sets a serialized field, private or public, as the scene loader does.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    static UnityEvent Call(UnityAction action)
    {
        // Wraps one action in its own UnityEvent, for UnityEvent fields such as OwnButton's test.
        UnityEvent call = new UnityEvent();
        call.AddListener(action);
        return call;
    }

    /// <summary>
    /// Each call adds another ClickEvent, and GetComponent finds only the first.
    /// </summary>
    static void OnClick(GameObject target, UnityAction action) => target.AddComponent<ClickEvent>().eventX.AddListener(action);

    static SpriteRenderer Sprite(GameObject target, float alpha)
    {
        // The colour is always white; only alpha varies.
        SpriteRenderer sprite = target.AddComponent<SpriteRenderer>();
        sprite.color = new Color(1, 1, 1, alpha);
        return sprite;
    }

    /// <summary>A TextBehaviour that writes text to the shared screen.</summary>
    static TextBehaviour Hint(GameObject target, TextMesh screen, string text)
    {
        // time is set as 3f because FieldInfo.SetValue does no numeric conversion, so a boxed
        // double would throw for a float field.
        TextBehaviour hint = target.AddComponent<TextBehaviour>();
        Set(hint, "text", text);
        Set(hint, "textUI", screen);
        Set(hint, "time", 3f);
        return hint;
    }

    /// <summary>The player with the VR camera and its gaze bar.</summary>
    static GameObject Player(out Slider loading)
    {
        // The player stands at (8.64, 5, 0.98). Its camera child, at local zero, shares that spot
        // and is tagged MainCamera so that Camera.main finds it.
        GameObject player = Make("Player", null, 8.64f, 5, 0.98f);
        player.AddComponent<Cardboard>();
        GameObject camera = Make("Main Camera", player, tag: "MainCamera");
        camera.AddComponent<Camera>();
        loading = Make("Loading", camera, 0, -0.4f, 2).AddComponent<Slider>();
        return player;
    }

    /// <summary>A checkpoint; its first child is where the player stands.</summary>
    static GameObject Point(string word, float x, float z, string tag = "point")
    {
        // A checkpoint sits at y 1, with its stand spot 4 above at world y 5, the player's height.
        // Its pointerID is the bare word, without the titik prefix.
        GameObject point = Make("titik " + word, null, x, 1, z, tag);
        point.AddComponent<PointerBehaviour>().pointerID = word;
        point.AddComponent<BoxCollider>();
        Make("berdiri " + word, point, 0, 4);
        return point;
    }

    /// <summary>An object that answers the gaze only from the checkpoint named.</summary>
    static GameObject Thing(string name, string checkPoint, float x, float y, float z, string tag = "Untagged", bool collider = true)
    {
        GameObject thing = Make(name, null, x, y, z, tag);
        // Here pointerID names the checkpoint the thing answers from; ObjectBehaviour compares it
        // with GameManager.currentCheckPoint.
        thing.AddComponent<ObjectBehaviour>().pointerID = checkPoint;
        thing.AddComponent<BoxCollider>().enabled = collider;
        return thing;
    }

    /// <summary>A panel that hides when out of view; child 0 holds one child per entry.</summary>
    static GameObject Panel(string name, params string[] entries)
    {
        GameObject panel = Make(name, active: false);
        panel.AddComponent<Pilihan>();
        GameObject list = Make(name + " isi", panel);
        // Entries are spaced 0.5 apart around the centre; four entries sit at -0.75, -0.25, 0.25
        // and 0.75.
        for (int i = 0; i < entries.Length; i++) Make(entries[i], list, 0.5f * i - 0.75f);
        return panel;
    }

    /// <summary>Makes entry index of the choice panel a gaze target that runs action.</summary>
    static void Choice(GameObject panel, int index, UnityAction action)
    {
        // Child 0 is the list that Panel makes first, and an index past its entries throws. The
        // entry gets a plain PointerBehaviour, not an ObjectBehaviour, so it answers from any
        // checkpoint.
        GameObject entry = panel.transform.GetChild(0).GetChild(index).gameObject;
        entry.tag = "audris";
        entry.AddComponent<PointerBehaviour>();
        entry.AddComponent<BoxCollider>();
        OnClick(entry, action);
    }
}
