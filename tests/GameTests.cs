/*
 * Runs xUnit facts that load a level with Program.Start, feed it text commands through
 * Program.Run, and check scene objects looked up by name along with the Inventory flags and
 * GameManager's static fields. Every test begins with Start or InRoom, because those statics
 * outlive a level load and would otherwise carry one test's progress into the next. Timing is
 * driven only by wait commands, so each wait is chosen to land just before or just after a
 * threshold. For example, the gaze bar is about half full after 0.74 s and the checkpoint is set
 * after a further 0.8 s.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the game through example/'s levels and commands, as a player would: one test for each
/// thing the player does, then the rules those rest on.
/// </summary>
public class GameTests
{
    /// <summary>Clears the statics that outlive a level load, sets the chosen mode and loads level.</summary>
    static void Start(int level, bool? vr)
    {
        // The resets must come before Program.Start so that the loaded level sees an empty
        // Inventory, no checkpoint and a zero timer. A null isVR leaves the mode unchosen, which
        // the title and splash tests depend on.
        Inventory.instance.reset();
        Home.isVR = vr;
        GameManager.currentCheckPoint = GameManager.lastCheckPoint = null;
        GameManager.catchedObject = GameManager.lastCatchedObject = null;
        GameManager.hitungWaktu = GameManager.triggerAction = GameManager.triggerPanel = false;
        GameManager.time = 0;
        Program.Start(level);
    }

    /// <summary>The room in normal view, after the eyes have opened and gaze input has started.</summary>
    static void InRoom()
    {
        Start(1, false);
        // With a mode already set, this same 2.2 s is enough for EventSystem to be active, as
        // ReplaySkipsTheChoiceAndKeluarClearsIt shows.
        Run("wait 2.2");
    }

    static void Run(params string[] commands)
    {
        // Commands run strictly in order, so each one sees the scene state the previous one left.
        foreach (string command in commands) Program.Run(command);
    }

    static GameObject Find(string name) => Engine.Find(name);

    /// <summary>
    /// The 1.6 s fills the gaze bar, which is half full at 0.74 s. The 4 s then covers the walk
    /// itself, since a walk that doesn't touch kursi is still unfinished after 2 s of walking.
    /// </summary>
    static void Walk(string point) => Run("gaze titik " + point, "wait 1.6", "wait 4");

    /// <summary>
    /// The positions must match exactly, not within a tolerance, so the walk has to have finished.
    /// </summary>
    static void AssertAt(string point) => Assert.Equal(Find("berdiri " + point).transform.position, Find("Player").transform.position);

    static void AssertSfx(string clip)
    {
        AudioSource sfx = Find("Sfx").GetComponent<AudioSource>();
        Assert.Equal(clip, sfx.clip.name);
        Assert.True(sfx.isPlaying);
    }

    /// <summary>
    /// This reads the Slider on the "Loading" object, which reports gaze progress from 0 to 1.
    /// </summary>
    static float Loading => Find("Loading").GetComponent<Slider>().value;

    static bool VR => Find("Player").GetComponent<Cardboard>().VRModeEnabled;

    [Fact]
    public void SplashFadesTheLogosThenLoadsTheRoom()
    {
        Start(0, null);
        Run("wait 1");
        // After 1 s the first logo is roughly half faded in while the second is still at zero, so
        // the logos are shown one after the other.
        Assert.InRange(Find("Logo 1").GetComponent<SpriteRenderer>().color.a, 0.4f, 0.6f);
        Assert.Equal(0, Find("Logo 2").GetComponent<SpriteRenderer>().color.a);
        Run("wait 12");
        Assert.NotNull(Find("Judul"));
    }

    [Fact]
    public void TitleChoiceSetsTheModeOpensTheEyesAndShowsTheOpeningText()
    {
        Start(1, null);
        // A tap on VR straight after the first tap leaves the mode unset; the same tap after a 1 s
        // wait sets it.
        Run("tap", "tap VR");
        Assert.Null(Home.isVR);
        Run("wait 1", "tap VR");
        Assert.True(Home.isVR);
        Assert.True(VR);
        // The lids are gone by 2.1 s, the text is fully opaque 0.6 s later, and it has faded back
        // to zero 5.5 s after that.
        Run("wait 2.1");
        Assert.False(Find("Tutupan Atas").activeSelf);
        Assert.True(Find("EventSystem").activeSelf);
        Run("wait 0.6");
        TextMesh teks = Find("Teks").GetComponent<TextMesh>();
        Assert.Equal(1, teks.color.a);
        Assert.StartsWith("Kamu terbangun", teks.text);
        Run("wait 5.5");
        Assert.Equal(0, teks.color.a);
    }

    [Fact]
    public void ReplaySkipsTheChoiceAndKeluarClearsIt()
    {
        Start(1, true);
        Run("wait 2.2");
        Assert.True(VR);
        Assert.True(Find("EventSystem").activeSelf);
        // Level 2 is loaded with the mode set; gazing at Keluar for 2.2 s and waiting 3 s clears
        // the mode, and Pilih Headset only reappears after a tap and a 1 s wait.
        Start(2, true);
        Run("gaze Keluar", "wait 2.2", "wait 3");
        Assert.Null(Home.isVR);
        Assert.False(Find("EventSystem").activeSelf);
        Assert.False(Find("Pilih Headset").activeSelf);
        Run("tap", "wait 1");
        Assert.True(Find("Pilih Headset").activeSelf);
    }

    [Fact]
    public void AGazeFillsTheBarThenWalksThePlayerToTheCheckpoint()
    {
        InRoom();
        // Half full at 0.74 s puts a full bar at about 1.5 s, so the checkpoint is still null here
        // and is set by 1.54 s.
        Run("gaze titik kamar", "wait 0.74");
        Assert.InRange(Loading, 0.45f, 0.55f);
        Assert.Null(GameManager.currentCheckPoint);
        Run("wait 0.8");
        Assert.Equal("kamar", GameManager.currentCheckPoint);
        AudioSource walk = Find("GameManager").GetComponent<AudioSource>();
        Assert.True(walk.isPlaying);
        Run("wait 4");
        AssertAt("kamar");
        Assert.False(walk.isPlaying);
        // The marker of the checkpoint the player now stands on is switched off.
        Assert.False(Find("titik kamar").GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void ItemsFlyToThePlayerHideAndFillTheirSlots()
    {
        InRoom();
        Walk("kursi");
        Run("gaze lampuUV", "wait 1.6");
        // The inventory flag is set as soon as the gaze completes, but the item stays visible for
        // up to 1 s while it moves to the player's position.
        Assert.True(Inventory.instance.inventStat[1]);
        Assert.True(Find("lampuUV").activeSelf);
        Run("wait 1");
        Assert.False(Find("lampuUV").activeSelf);
        Assert.Equal(Find("Player").transform.position, Find("lampuUV").transform.position);
        Walk("pencetan utama");
        Run("gaze angka2", "wait 2.6");
        Assert.Equal(new[] { false, true, false }, Inventory.instance.clue1Stat);
    }

    [Fact]
    public void PetiShowsTheItemsHeldBrankasTheCodeAndPanelsHideWhenLookedAway()
    {
        InRoom();
        Walk("pintu");
        Run("gaze kunci peti", "wait 2.6", "gaze peti", "wait 1.6");
        Assert.True(Find("Inventori").activeSelf);
        // kunci peti is the only item taken so far, so only ikon 0 shows.
        Assert.Equal(new[] { true, false, false, false }, Enumerable.Range(0, 4).Select(i => Find("ikon " + i).activeSelf));
        Run("away");
        Assert.False(Find("Inventori").activeSelf);
        Walk("pencetan utama");
        Run("gaze brankas", "wait 1.6");
        Assert.True(Find("Input Kode").activeSelf);
    }

    [Fact]
    public void ThePaintingSlidesOpenAndShutAndTheSwitchTurnsTheFan()
    {
        InRoom();
        Walk("lukisan");
        Transform lukisan = Find("lukisan").transform;
        float z = lukisan.position.z;
        Run("gaze lukisan", "wait 2");
        // The painting moves 1.9 along z within 2 s; the comparison uses 3 decimal places.
        Assert.Equal(z + 1.9f, lukisan.position.z, 3);
        Assert.True(Find("angka1").GetComponent<BoxCollider>().enabled);
        Run("gaze angka1", "wait 2.6", "gaze lukisan", "wait 2");
        Assert.True(Inventory.instance.clue1Stat[2]);
        Assert.Equal(z, lukisan.position.z, 3);
        Assert.False(Find("angka1").GetComponent<BoxCollider>().enabled);
        Walk("pintu");
        Run("gaze saklar", "wait 1.6");
        Assert.False(Find("kipas").GetComponent<Animator>().enabled);
        Assert.False(Find("kipas").GetComponent<AudioSource>().isPlaying);
        AssertSfx("sfx5");
    }

    [Fact]
    public void TheMatchesLightTheCandleThatBurnsThePaperToItsClue()
    {
        InRoom();
        Walk("kamar");
        TextMesh teks = Find("Teks").GetComponent<TextMesh>();
        // The wardrobe is opened first so that the matches (korek) can be taken from it.
        Run("gaze lemari", "wait 2.2", "gaze korek", "wait 2.6", "gaze lilin");
        // The candle's text appears as soon as the gaze starts, before any wait.
        Assert.Equal("Lilin ini bisa dinyalakan.", teks.text);
        Run("wait 1.6", "gaze pilih korek", "wait 1.6");
        Assert.True(Find("api").activeSelf);
        // Lighting the candle uses up the matches.
        Assert.False(Inventory.instance.inventStat[2]);
        Walk("kursi");
        Run("gaze kertas", "wait 2.6");
        Assert.True(Inventory.instance.inventStat[3]);
        Walk("kamar");
        // 1.6 s for the choice, then 2 s for the paper to burn and its writing to appear.
        Run("gaze lilin", "wait 1.6", "gaze pilih kertas", "wait 1.6", "wait 2");
        Assert.DoesNotContain("Lilin", teks.text);
        Assert.Equal(1, Find("tulisan").GetComponent<Renderer>().material.color.a);
        Run("gaze kertas", "wait 2.6");
        Assert.False(Find("kertas").activeSelf);
        Assert.False(Inventory.instance.inventStat[3]);
        // Taking the burnt paper clears its item flag and sets clue2Stat[2] instead.
        Assert.True(Inventory.instance.clue2Stat[2]);
    }

    [Fact]
    public void TheColourLockOpensOnlyOnTheRightCodeThenTheClueCanBeTaken()
    {
        InRoom();
        Inventory.instance.dapatClue2(2);
        Walk("Lemari");
        Assert.True(Find("petunjuk 2").activeSelf);
        Assert.False(Find("petunjuk 0").activeSelf);
        // A 0.6 s hold brings up Selider at 0.05 to 0.2, and releasing turns digit 0 green.
        Run("gaze digit 0", "hold", "wait 0.6");
        Assert.True(Find("Selider").activeSelf);
        Assert.InRange(Find("Selider").GetComponent<Slider>().value, 0.05f, 0.2f);
        Run("release");
        Assert.Equal(new Color(0, 1, 0), Find("digit 0").GetComponent<Renderer>().material.color);
        // Each entry is the input for one digit: 0 means no press, 1 a 0.6 s hold and 2 a 1.6 s
        // hold. Digit 0 was entered above, so the loop starts at 1; for example, i = 2 holds for
        // 1.6 s and digits 3 and 6 are left alone.
        int[] code = { 1, 1, 2, 0, 2, 2, 0, 1, 2 };
        for (int i = 1; i < 9; i++)
        {
            if (code[i] > 0) Run("gaze digit " + i, "hold", code[i] == 1 ? "wait 0.6" : "wait 1.6", "release");
            // The lock (terkunci) stays shown until the last digit, i = 8, is entered.
            Assert.Equal(i < 8, Find("terkunci").activeSelf);
        }
        Assert.True(Find("terbuka").activeSelf);
        // 2.1 s after the lock opens, the player is sent to the jalan checkpoint.
        Run("wait 2.1");
        Assert.Equal("jalan", GameManager.currentCheckPoint);
        Run("wait 2", "gaze clue", "wait 2.6");
        Assert.True(Inventory.instance.clue1Stat[0]);
        // Once open, a glance at a digit, from anywhere, does not open the box again.
        foreach (string point in new[] { "kamar", "Lemari" })
        {
            Walk(point);
            Run("gaze digit 0", "hold", "release", "wait 2.1");
            AssertAt(point);
        }
    }

    [Fact]
    public void CreditsTakeTheModeStopTheRollAndATwoSecondGazeClicks()
    {
        Start(2, true);
        Assert.True(VR);
        Run("wait 5");
        // After 5 s the Credit animator is disabled, which stops the roll.
        Assert.False(Find("Credit").GetComponent<Animator>().enabled);
        Run("gaze Replay", "wait 1");
        Assert.InRange(Loading, 0.45f, 0.55f);
        // Looking away resets a half-filled bar to zero, so the following 2.2 s gaze has to fill
        // it from empty.
        Run("away");
        Assert.Equal(0, Loading);
        Run("gaze Replay", "wait 2.2");
        Assert.NotNull(Find("Home"));
        // Replay keeps the mode that was already chosen.
        Assert.True(Home.isVR);
    }

    [Fact]
    public void TheVRSwitchesAndTheirSound()
    {
        InRoom();
        // Each switch needs a gaze followed by a tap.
        Run("gaze Mode VR", "tap");
        Assert.True(VR);
        Run("gaze Ganti Mode", "tap");
        Assert.False(VR);
        AssertSfx("sfx0");
    }

    [Fact]
    public void Gaze_AnObjectAnswersOnlyFromItsCheckpointAndAShortGazeDoesNothing()
    {
        InRoom();
        // Seen from the starting spot, with no checkpoint, a full gaze at lampuUV neither takes
        // nor hides it.
        Run("gaze lampuUV", "wait 2");
        Assert.True(Find("lampuUV").activeSelf);
        Assert.False(Inventory.instance.inventStat[1]);
        // 1.2 s is short of the roughly 1.5 s fill, and looking away then clears the bar.
        Run("gaze titik kamar", "wait 1.2", "away", "wait 1");
        Assert.Null(GameManager.currentCheckPoint);
        Assert.Equal(0, Loading);
    }

    [Fact]
    public void Walk_ToOrFromKursiIsFasterThanOtherWalks()
    {
        InRoom();
        // To kursi takes 2.6 s including the gaze, against 5.6 s for the other walks in the Walk
        // helper.
        Run("gaze titik kursi", "wait 2.6");
        AssertAt("kursi");
        Run("gaze titik pintu", "wait 3.6");
        AssertAt("pintu");
        // The kursi marker is turned back on once the player has left kursi.
        Assert.True(Find("titik kursi").GetComponent<BoxCollider>().enabled);
        Run("gaze titik kamar", "wait 3.6");
        Assert.NotEqual(Find("berdiri kamar").transform.position, Find("Player").transform.position);
    }

    [Fact]
    public void Walk_InputUtamaShowsTheClue1DigitsOnlyWhileWalkingToPencetanUtama()
    {
        InRoom();
        Inventory.instance.dapatClue1(1);
        // At 1.7 s the walk has just begun, and only kode 1 shows because only clue 1 index 1 is
        // held.
        Run("gaze titik pencetan utama", "wait 1.7");
        Assert.True(Find("Input Utama").activeSelf);
        Assert.True(Find("kode 1").activeSelf);
        Assert.False(Find("kode 0").activeSelf);
        Run("wait 4", "gaze titik kamar", "wait 1.7");
        Assert.False(Find("Input Utama").activeSelf);
    }

    [Fact]
    public void Candle_LightingAndBurningNeedWhatTheyUseAndKamar()
    {
        InRoom();
        Walk("kamar");
        // The tests invoke eventX directly, skipping the gaze, to test the candle's checks on
        // their own.
        ClickEvent light = Find("pilih korek").GetComponent<ClickEvent>();
        light.eventX.Invoke();
        // Without the matches the candle doesn't light.
        Assert.False(Find("api").activeSelf);
        Inventory.instance.dapat(3);
        Find("pilih kertas").GetComponent<ClickEvent>().eventX.Invoke();
        // An unlit candle doesn't burn the paper, so it stays in the inventory.
        Assert.True(Inventory.instance.inventStat[3]);
        Inventory.instance.dapat(2);
        Walk("kursi");
        light.eventX.Invoke();
        // Away from kamar, holding the matches still doesn't light the candle, and the matches are
        // kept.
        Assert.False(Find("api").activeSelf);
        Assert.True(Inventory.instance.inventStat[2]);
    }
}
