// The host's part of the engine: the game's scene built in code, as the engine would load it, with
// blank placeholder art. Tests build the same scene that the example plays.
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public partial class Scene
{
    /// <summary>
    /// The scene's scripts and objects, public so the host and tests can reach them once Start
    /// returns; Build and BuildScreens set each of them.
    /// </summary>
    public GlownyZarzadca gz;
    public GeneratorStrzalow gs;
    public Pilkarzyk keeper;
    public PrzelaczEkran pe;
    public PanelSkiny ps;
    public PanelPodpowiedz hint;
    public Reklama ads;
    public Liderbord lb;
    public RateUs ru;
    public OpcjeOnOff options;
    public AudioOnOff audio;
    public AudioMixer mixer;
    public Dzwieki sounds;
    public ScreenShake shake;
    public ZmienGradient gradient;
    public Tutorial tutorial;
    public SpriteRenderer background;
    /// <summary>
    /// The five screens in the order start, game, loss, save-me, skins; Screen() names the first
    /// one whose own active flag is on.
    /// </summary>
    public GameObject[] screens;
    public GameObject unlock, rateUs, stars, thanks, record, confetti;
    /// <summary>
    /// Each button's command name, with its object and the action a press runs; the names made here
    /// are all distinct, and a repeat would replace the earlier entry.
    /// </summary>
    readonly Dictionary<string, (GameObject button, Action press)> buttons = new Dictionary<string, (GameObject, Action)>();

    /// <summary>A new scene with fresh engine state, after Awake, Start and the first frame.</summary>
    public static Scene Start(int seed = 0, string prefsFile = null, Action<string> log = null)
    {
        // Engine state is cleared before anything is built, so only this scene's objects are
        // registered; seed fixes Random and prefsFile picks where PlayerPrefs are kept, null
        // meaning memory only.
        Engine.Reset(seed, prefsFile);
        // Set after Reset, which clears OnLog.
        Engine.OnLog = log;
        var scene = new Scene();
        scene.Build();
        // Build only creates and wires objects; Load runs Awake on the active ones, and the first
        // Frame runs Start and one Update, so the scene is returned after one full frame.
        Engine.Load();
        Engine.Frame();
        return scene;
    }

    /// <summary>
    /// Every object gets a RectTransform so UI scripts can cast its transform; x and y are set
    /// after parenting, so they are relative to the parent, and the active flag comes last.
    /// </summary>
    static GameObject Go(string name, Transform parent = null, bool active = true, float x = 0, float y = 0)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new() => Go(name, parent, active).AddComponent<T>();
    static Text Label(string name, Transform parent, string text = "") { var t = Add<Text>(name, parent); t.text = text; return t; }
    /// <summary>
    /// Placeholder art: a sprite with only a name, which the printout shows.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };
    /// <summary>
    /// One object per name, each at the scene root.
    /// </summary>
    static AudioSource[] Sounds(params string[] names) => names.Select(n => Add<AudioSource>(n)).ToArray();

    /// <summary>
    /// A button here is only a named object; pressing it means running press, which Do reaches
    /// through Press.
    /// </summary>
    GameObject Button(string name, Transform parent, Action press, bool active = true)
    {
        GameObject go = Go(name, parent, active);
        buttons[name] = (go, press);
        return go;
    }

    /// <summary>
    /// A collider of w by h with the given art on the same object; the goal line passes true for a
    /// trigger, while posts, keeper and balls stay solid.
    /// </summary>
    static SpriteRenderer Body(GameObject go, string art, float w, float h, bool trigger = false)
    {
        var c = go.AddComponent<Collider2D>();
        c.size = new Vector2(w, h);
        c.isTrigger = trigger;
        var sr = go.AddComponent<SpriteRenderer>();
        sr.sprite = Art(art);
        return sr;
    }

    void Build()
    {
        // Scripts start in the order they are added: PanelSkiny before PrzelaczEkran and GlownyZarzadca.
        ps = Add<PanelSkiny>("Skins");
        var ppSkinow = Add<PrzelaczPaneleSkinow>("Skin tabs");
        pe = Add<PrzelaczEkran>("Screens");
        gz = Add<GlownyZarzadca>("Game");
        gs = Add<GeneratorStrzalow>("Shots");
        ads = Add<Reklama>("Ads");
        lb = Add<Liderbord>("Leaderboard");
        ru = Add<RateUs>("Rate us");
        audio = Add<AudioOnOff>("Audio");
        sounds = Add<Dzwieki>("Sounds");
        var fireworks = Add<Fajerwerki>("Fireworks");
        var click = Add<Click>("Click");
        var reset = Add<KasujPlayerPrefsy>("Prefs");
        // The click sound that Press plays before every button's action.
        click.click = Add<AudioSource>("Click");

        // Camera rig, background, flash.
        shake = Add<ScreenShake>("Camera rig");
        // MainAxis is the rig and ShakeAxis its camera child, the scene's only Camera, which
        // Camera.main finds.
        shake.MainAxis = shake.transform;
        shake.ShakeAxis = Add<Camera>("Camera", shake.transform).transform;
        gradient = Add<ZmienGradient>("Background");
        // One renderer serves as the gradient's target and the scene's background field.
        gradient.sr = background = gradient.gameObject.AddComponent<SpriteRenderer>();
        gradient.kolory = new[] { new Color(0.2f, 0.6f, 0.3f), new Color(0.2f, 0.4f, 0.7f), new Color(0.6f, 0.3f, 0.5f), new Color(0.8f, 0.6f, 0.2f) };
        var flash = Add<Flash>("Flash");
        flash.flash = flash.gameObject.AddComponent<SpriteRenderer>();

        // The pitch: keeper between the world's edges, goal line and posts.
        keeper = Go("Keeper", null, true, 0, -3).AddComponent<Pilkarzyk>();
        keeper.srLudzik = Body(keeper.gameObject, "Shirt", 1.2f, 0.6f);
        keeper.lewakrawedzSwiata = Go("Left edge", null, true, -2.2f, -3).transform;
        keeper.prawaKrawedzSwiata = Go("Right edge", null, true, 2.2f, -3).transform;
        keeper.f = flash;
        keeper.sh = shake;
        keeper.gz = gz;
        keeper.panelS = ps;
        // The goal line is a 7-wide trigger at y -4.4, below the keeper, with solid posts at x
        // -2.6 and 2.6 just above it.
        var goalLine = Go("Goal line", null, true, 0, -4.4f).AddComponent<Przegrana>();
        goalLine.gz = gz;
        Body(goalLine.gameObject, "Goal line", 7, 0.4f, true);
        Body(Go("Left post", null, true, -2.6f, -3.9f), "Post", 0.3f, 0.8f);
        Body(Go("Right post", null, true, 2.6f, -3.9f), "Post", 0.3f, 0.8f);

        // Shots and the three ball prefabs, worth 1, 2 and 3 points (3 is the fireball).
        sounds.muzyka = Add<AudioSource>("Music");
        sounds.kopniecie = Sounds("Kick 1", "Kick 2");
        sounds.slupek = Sounds("Post 1", "Post 2");
        sounds.bramkarz = Sounds("Keeper 1", "Keeper 2", "Keeper 3");
        gs.d = sounds;
        gs.panelS = ps;
        // Shots start at x -2 or 2 near the top (y 4) and aim at goal points x -2.3 or 2.3, y
        // -4.3, just above the goal line.
        gs.strzalLewy = Go("Shot left", null, true, -2, 4).transform;
        gs.strzalPrawy = Go("Shot right", null, true, 2, 4).transform;
        gs.bramkaLewa = Go("Goal left", null, true, -2.3f, -4.3f).transform;
        gs.bramkaPrawa = Go("Goal right", null, true, 2.3f, -4.3f).transform;
        gs.CzasDlaSerii = 0.4f;
        // Each per-type array holds three entries, as many as gs.pilka has prefabs; this one sums
        // to 100 (60 + 30 + 10).
        gs.procentSzansyNaKulkeDanegoTypu = new[] { 60f, 30f, 10f };
        gs.procentSzansyPowtorzenieStrzalu = new[] { 20f, 15f, 10f };
        gs.procentSzansyTrzeciePowtorzenieStrzalu = new[] { 10f, 5f, 0f };
        gs.nrPilek = new[] { 0, 0, 1 };
        gs.czasMaxDoStrzalu = 2.5f;
        gs.czasMinDoStrzalu = 0.9f;
        gs.coIleZmniejszacCzas = 0.08f;
        gs.pilkaSzybkoscMin = new[] { 1.2f, 1.4f, 1.8f };
        gs.pilkaSzybkoscMax = new[] { 2.4f, 2.7f, 3.2f };
        gs.pilkaSzybkoscKrok = new[] { 0.05f, 0.06f, 0.08f };
        // One save particle prefab, shared by all three balls.
        var particle = Engine.Prefab(Go("Save particle"));
        // ToArray runs the lambda now, making prefabs Ball 1, Ball 2 and Ball 3 with points 1, 2
        // and 3.
        gs.pilka = Enumerable.Range(1, 3).Select(points =>
        {
            GameObject ball = Engine.Prefab(Go("Ball " + points));
            ball.AddComponent<Rigidbody2D>();
            var pilka = ball.AddComponent<Pilka>();
            pilka.punktyZaObrone = points;
            pilka.wibracja = true;
            pilka.particle = particle;
            // sr gets art named Flash 1 to 3; in the two tuples after it the fade values are equal
            // for every ball, while intensity grows with points (0.05, 0.10, 0.15), shakes too (4,
            // 5, 6), and speed stays 3.
            pilka.sr = Art("Flash " + points);
            (pilka.szybkoscRozjasniania, pilka.szybkoscGaszenia, pilka.maxAlfa) = (8, 1, 0.3f);
            (pilka.intensity, pilka.shakes, pilka.speed) = (0.05f * points, 3 + points, 3);
            GameObject sprite = Go("Sprite", ball.transform);
            pilka.spriteDoObracania = sprite.transform;
            // Collider and ball art sit on the ball root, 0.4 square; Sprite, Shadow and Fire are
            // children, Fire under Shadow.
            pilka.srPilka = Body(ball, "Ball", 0.4f, 0.4f);
            pilka.cien = Go("Shadow", ball.transform).transform;
            pilka.srCien = pilka.cien.gameObject.AddComponent<SpriteRenderer>();
            pilka.ogien = Go("Fire", pilka.cien);
            pilka.ogien.AddComponent<SpriteRenderer>();
            return ball;
        }).ToArray();

        // Skins: a default ball and shirt, and a skin of each challenge; a fire prefab for each ball.
        (string name, CzymJestem what, Wyzwanie challenge, int x)[] skins =
        {
            ("Ball", CzymJestem.pilka, Wyzwanie.defaultPilka, 1), ("Shirt", CzymJestem.tShirt, Wyzwanie.defaultTshirt, 1),
            ("Ball Games", CzymJestem.pilka, Wyzwanie.playXgames, 10), ("Ball SaveMe", CzymJestem.pilka, Wyzwanie.useXsaveMe, 3),
            ("Ball Days", CzymJestem.pilka, Wyzwanie.playXdays, 3), ("Ball Score", CzymJestem.pilka, Wyzwanie.scoreXpoints, 20),
            ("Ball Spin", CzymJestem.pilka, Wyzwanie.Obróć_Piłkę, 1), ("Shirt Skins", CzymJestem.tShirt, Wyzwanie.unlockXSkins, 5),
            ("Shirt Shots", CzymJestem.tShirt, Wyzwanie.defendXshots, 20), ("Shirt Fireballs", CzymJestem.tShirt, Wyzwanie.defendXfireballs, 3),
        };
        // One skin per Wyzwanie value, six balls and four shirts, each in its own ParametrySkina
        // prefab with the last tuple number stored in iks.
        ps.parametrySkina = skins.Select(s =>
        {
            var p = Engine.Prefab(Go(s.name)).AddComponent<ParametrySkina>();
            (p.sprite, p.jestem, p.wyzwanie, p.iks) = (Art(s.name), s.what, s.challenge, s.x);
            // Only ball skins get a fire prefab here; the ?. below skips the renderer when
            // particleOgien is null.
            if (s.what == CzymJestem.pilka) p.particleOgien = Engine.Prefab(Go("Fire " + s.name));
            p.particleOgien?.AddComponent<SpriteRenderer>();
            return p;
        }).ToArray();
        // One skin button template holding the children the printout checks: "?", Check, Image,
        // Progress and "!".
        GameObject skin = Engine.Prefab(Go("Skin button"));
        var sb = skin.AddComponent<SkinButton>();
        sb.znakZapytania = Go("?", skin.transform);
        sb.znakZatwierdzenia = Add<Image>("Check", skin.transform);
        sb.skinImage = Add<Image>("Image", skin.transform);
        sb.progress = Add<Image>("Progress", skin.transform);
        sb.wykrzyknik = Go("!", skin.transform);
        ps.skin = skin;
        BuildScreens(ppSkinow, fireworks, reset);
    }

    void BuildScreens(PrzelaczPaneleSkinow tabs, Fajerwerki fireworks, KasujPlayerPrefsy reset)
    {
        // One canvas holds all five screens and the two pop-ups made hidden further down.
        Transform canvas = Go("Canvas").transform;
        screens = new[] { "Start screen", "Game screen", "Loss screen", "Save-me screen", "Skins screen" }.Select(n => Go(n, canvas)).ToArray();
        (Transform start, Transform game, Transform loss, Transform saveMe, Transform skins) =
            (screens[0].transform, screens[1].transform, screens[2].transform, screens[3].transform, screens[4].transform);
        (pe.ekranStartGry, pe.ekranGra, pe.ekranPrzegrana, pe.ekranSaveMe, pe.ekranSkiny) = (screens[0], screens[1], screens[2], screens[3], screens[4]);
        pe.gz = gz;
        pe.ps = ps;

        // Start screen with the options menu.
        gz.punktyBestStart = Label("Best", start);
        Button("play", start, () => gz.Gra(false));
        // The skins button carries a child named "!" for PanelSkiny, which the printout looks for.
        ps.wykrzyknikNaGlownym = Go("!", Button("skins", start, pe.WlaczPanelSkiny).transform);
        // rateus opens the pop-up on its stars panel with the thank-you panel hidden.
        ru.buttonRateUs = Button("rateus", start, () => { rateUs.SetActive(true); stars.SetActive(true); thanks.SetActive(false); });
        // Made inactive, so leaderboard is not pressable until something turns it on.
        lb.buttonLeaderboard = Button("leaderboard", start, lb.OnShowLeaderBoard, false);
        options = Add<OpcjeOnOff>("Options", start);
        options.opcje = options.gameObject.AddComponent<Animator>();
        Button("options", start, options.WlaczOpcje);
        // In each pair below the On field gets the button named "... off", whose press passes
        // false, and the Off field the one passing true.
        Transform menu = options.transform;
        (audio.MuzaOn, audio.MuzaOff) = (Button("music off", menu, () => audio.WlaczMuze(false)), Button("music on", menu, () => audio.WlaczMuze(true)));
        (audio.SfxOn, audio.SfxOff) = (Button("sfx off", menu, () => audio.WlaczSfx(false)), Button("sfx on", menu, () => audio.WlaczSfx(true)));
        (keeper.buttonWibraOn, keeper.buttonWibraOff) = (Button("vibration off", menu, () => keeper.WlaczWibre(false)), Button("vibration on", menu, () => keeper.WlaczWibre(true)));
        Button("reset", menu, reset.KasujWszystko);
        Button("signout", menu, lb.OnLogOut);
        // GetComponentsInChildren lists the menu's own RectTransform first, so Skip(1) leaves its
        // eight buttons.
        options.buttony = menu.GetComponentsInChildren<RectTransform>().Skip(1).ToArray();
        audio.am = mixer = new AudioMixer { name = "Mixer" };
        (audio.amgMuza, audio.amgSfx) = (new AudioMixerGroup { name = "Music" }, new AudioMixerGroup { name = "Sfx" });

        // Game screen: score, tutorial hand, record banner, confetti, the "+N" text.
        gz.punkty = Label("Score", game);
        gz.animkaPunkty = gz.punkty.gameObject.AddComponent<Animator>();
        gz.tutorial = Go("Tutorial", game);
        tutorial = gz.tutorial.AddComponent<Tutorial>();
        tutorial.rt = (RectTransform)Go("Hand", gz.tutorial.transform).transform;
        tutorial.rt.anchorMax = new Vector2(0.2f, 0.3f);
        gz.rekordUI = record = Go("Record", game);
        Label("Record text", record.transform, "NEW RECORD!");
        gz.confetti = confetti = Go("Confetti", game);
        gz.znikajacyTextPlusPunkty = Add<ZnikajaceTexty>("Plus points", game);
        gz.znikajacyTextPlusPunkty.tekst = Label("Plus", gz.znikajacyTextPlusPunkty.transform);
        // The "+N" label starts hidden; ZnikajaceTexty.Rozblysk shows it.
        gz.znikajacyTextPlusPunkty.tekst.gameObject.SetActive(false);

        // Loss and save-me screens.
        gz.punkty2 = Label("Score", loss);
        gz.punktyBest = Label("Best", loss);
        // replay calls StartGry(false), while play on the start screen calls Gra(false).
        Button("replay", loss, () => gz.StartGry(false));
        gz.punktySaveMe = Label("Score", saveMe);
        gz.punktyBestSaveMe = Label("Best", saveMe);
        gz.cnkr = saveMe.gameObject.AddComponent<CzasNaKlikniecieReward>();
        gz.cnkr.gz = gz;
        gz.cnkr.kolko = Add<Image>("Ring", saveMe);
        Button("saveme", saveMe, ads.PokazReklameZnagroda);
        Button("nothanks", saveMe, gz.EkranPrzegranej);

        // Skins screen: tabs, grids, the hint pop-up; the unlock pop-up over every screen.
        ps.skinyOdblokowane = Label("Unlocked", skins);
        Button("back", skins, pe.WlaczPanelStartGry);
        // Each tab button gets an Image, a label beneath it and a "!" child, linked to the tab
        // script and PanelSkiny.
        tabs.skinyPilkaImage = Button("balls", skins, () => tabs.WlaczPilka(true)).AddComponent<Image>();
        tabs.skinyPilkaText = Label("Balls", tabs.skinyPilkaImage.transform, "BALLS");
        ps.wykrzyknikPilki = Go("!", tabs.skinyPilkaImage.transform);
        tabs.skinyTshirtImage = Button("shirts", skins, () => tabs.WlaczPilka(false)).AddComponent<Image>();
        tabs.skinyTshirtText = Label("Shirts", tabs.skinyTshirtImage.transform, "SHIRTS");
        ps.wykrzyknikTshirty = Go("!", tabs.skinyTshirtImage.transform);
        (tabs.aktywnyImage, tabs.aktywnyText, tabs.nieAktywnyImage, tabs.nieAktywnyText) = (Color.white, Color.black, new Color(1, 1, 1, 0.5f), new Color(0, 0, 0, 0.5f));
        tabs.skinyPilka = Go("Balls panel", skins);
        tabs.skinyTshirt = Go("Shirts panel", skins);
        // Each skins panel gets a Grid and a Filler; PanelSkiny gets both pairs, the T fields for
        // shirts.
        ps.panelWktorymUkladamyButtony = (RectTransform)Go("Grid", tabs.skinyPilka.transform).transform;
        ps.panelWktorymUkladamyButtonyDopelnienie = (RectTransform)Go("Filler", tabs.skinyPilka.transform).transform;
        ps.panelWktorymUkladamyButtonyT = (RectTransform)Go("Grid", tabs.skinyTshirt.transform).transform;
        ps.panelWktorymUkladamyButtonyTDopelnienie = (RectTransform)Go("Filler", tabs.skinyTshirt.transform).transform;
        ps.panelPodpowiedzGO = Go("Hint", skins);
        ps.panelPodpowiedz = hint = ps.panelPodpowiedzGO.AddComponent<PanelPodpowiedz>();
        Transform h = ps.panelPodpowiedzGO.transform;
        (hint.pilka, hint.postep, hint.zadanie) = (Add<Image>("Hint skin", h), Add<Image>("Hint progress", h), Label("Hint task", h));
        hint.buttonTry = Button("try", h, hint.UzyjTry);
        (hint.imTry, hint.imFilm, hint.txTry) = (Add<Image>("Try", h), Add<Image>("Film", h), Label("Try text", h, "TRY"));
        Button("hintclose", h, () => ps.panelPodpowiedzGO.SetActive(false));
        // Unlock hangs on the canvas, not a screen, and starts hidden, so it can open over any
        // screen.
        ps.panelSkinUnlock = unlock = Go("Unlock", canvas, false);
        ps.pilkaUnlock = Add<Image>("Unlocked skin", unlock.transform);
        // Both buttons close the pop-up through ZamkijPanelUnlock, with true for use and false for
        // close.
        Button("unlock use", unlock.transform, () => ps.ZamkijPanelUnlock(true));
        Button("unlock close", unlock.transform, () => ps.ZamkijPanelUnlock(false));

        // The rate-us pop-up: stars, each with its lit star, and the thank-you panel.
        lb.panelRateUSrodzic = rateUs = Go("Rate us", canvas, false);
        lb.panelGwiazdki = ru.panelGwiazdki = stars = Go("Stars", rateUs.transform);
        lb.panelRateUSDzieki = ru.panelDzieki = thanks = Go("Thanks", rateUs.transform);
        Label("Thanks text", thanks.transform, "THANK YOU!");
        // Five buttons stars 1 to 5, each with a "*" child; gwiazdkiOff[n - 1] is the child of
        // stars n, and each lambda keeps its own n, so stars 3 calls UstawGwiazdki(3).
        ru.gwiazdkiOff = Enumerable.Range(1, 5).Select(n => Go("*", Button("stars " + n, stars.transform, () => ru.UstawGwiazdki(n)).transform)).ToArray();
        Button("confirm", stars.transform, ru.Potwierdz);
        Button("rateclose", rateUs.transform, () => rateUs.SetActive(false));
        lb.ru = ru;

        // The managers' links.
        (gz.gs, gz.p, gz.r, gz.ooo, gz.f, gz.zg, gz.lb, gz.pe) = (gs, keeper, ads, options, fireworks, gradient, lb, pe);
        (gz.przegrana, gz.tutorialJedenGwizdek) = (Add<AudioSource>("Loss"), Add<AudioSource>("Whistle"));
        fireworks.dzwiek = Sounds("Firework 1", "Firework 2", "Firework 3");
        (ps.r, ps.pe, ps.gs, ps.pilkarzyk) = (ads, pe, gs, keeper);
        (ads.gz, ads.ps, hint.r) = (gz, ps, ads);
    }
}
