/*
 * The scenes in build order, built in code as their scene files would hold them, and the steps a
 * player takes: `NAME` taps the button NAME, `wait:SECONDS` lets game time pass, `key:Escape`
 * presses the back key, `touch:NAME` drives the player's bus into the object NAME.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using EVP;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// Builds each scene of the build list in code, object by object, as a hierarchy of named
/// GameObjects with the scripts' fields wired to them, and turns each step string into frames, a
/// key press, a trigger contact or a button click. Start registers the scenes in PlayerLoop.scenes,
/// loads index 0 and runs ten frames so that Awake, Start and the splash timer run; each Step then
/// acts and runs five more frames. Tap and Touch look objects up by name in creation order, so the
/// order in which the builders make objects decides which object a step reaches. Screen reads the
/// same object list back as text.
/// </summary>
public static class Game
{
    public static void Start()
    {
        // Statics that outlive a scene load are reset so each Start begins alike: normal time, no
        // quit request, ads not initialized and every ad finishing.
        Time.timeScale = 1;
        PlayerLoop.quit = false;
        Advertisement.isInitialized = false;
        Advertisement.result = ShowResult.Finished;
        // The list order is the build index, so Application.LoadLevel(0) and
        // Application.loadedLevel both refer to MainMenu, and Screen names the scene from
        // loadedLevel.
        PlayerLoop.scenes.Clear();
        PlayerLoop.scenes.Add(("MainMenu", MainMenu));
        PlayerLoop.scenes.Add(("LevelSelection", LevelSelection));
        PlayerLoop.scenes.Add(("Level1", Level1));
        // Environment Selection builds nothing, so loading it leaves an empty scene.
        PlayerLoop.scenes.Add(("Environment Selection", () => { }));
        PlayerLoop.Load(0);
        // Ten frames are 0.2 s of game time at timeScale 1, enough for the first Start and Update
        // calls and for the splash timer that MainMenu sets at 0.1 s.
        Frames(10);
    }

    public static void Step(string step)
    {
        // Everything after the first colon; a step without a colon has IndexOf −1, so arg is the
        // whole step, which only the Tap branch would use.
        string arg = step.Substring(step.IndexOf(':') + 1);
        // A wait counts frames of 0.02 s, not scaled time: wait:1.5 gives round(1.5 / 0.02) = 75
        // frames, and with timeScale 0 those frames still run but Time.time stands still. The
        // invariant culture keeps the decimal point independent of the machine's locale.
        if (step.StartsWith("wait:"))
            Frames((int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / PlayerLoop.frame));
        else if (step.StartsWith("key:"))
            PlayerLoop.key = Enum.Parse<KeyCode>(arg);
        else if (step.StartsWith("touch:"))
            Touch(arg);
        else
            Tap(step);
        // The five frames let a step take effect. Input.GetKeyDown sees a key set above only in
        // the first of them, because Frame clears it at the end. A scene load that a handler
        // requests happens at the end of that first frame, which leaves four frames for the new
        // scene's Start and Update.
        Frames(5);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) PlayerLoop.Frame();
    }

    /// <summary>
    /// A tap reaches the topmost active object of that name (the last one made: a level's lock lies
    /// over its button) and only when it holds an enabled Button.
    /// </summary>
    static void Tap(string name)
    {
        // LastOrDefault makes the most recently made active object win when several share a name.
        // In Level1, Restart and Home exist in the pause, complete and fail dialogs, so among the
        // active ones a tap reaches the fail dialog's, then the complete dialog's, then the pause
        // dialog's. A button inside an inactive dialog is never found.
        var button = PlayerLoop.objects.LastOrDefault(g => g.name == name && g.activeInHierarchy)?.GetComponent<Button>();
        // The implicit bool of Object turns both null and a destroyed Button into false.
        if (!button || !button.enabled)
        {
            Debug.Log("Tap " + name + ": nothing to tap");
            return;
        }
        // A handler that throws is logged rather than rethrown, so the remaining steps still run.
        try { button.onClick.Invoke(); }
        catch (Exception e) { Debug.LogError(e); }
    }

    static void Touch(string name)
    {
        // Find returns the first active object of that name in creation order; every level in
        // Level1 holds a Finish and an Obstacle, so a touch reaches the one in the lowest-numbered
        // active level.
        var target = GameObject.Find(name);
        // The first CarController on an active object. All seven buses are built inactive, so a
        // touch does nothing until a script activates one.
        var bus = UnityEngine.Object.FindObjectOfType<CarController>();
        // SendMessage calls OnTriggerEnter on every script of the target, passing the bus's
        // Collider. The scripts look for a CarController through that collider, which is why
        // Level1 puts the Collider on the same object as the CarController.
        if (target && bus)
            target.SendMessage("OnTriggerEnter", bus.GetComponent<Collider>());
        else
            Debug.Log("Touch " + name + ": nothing there");
    }

    /// <summary>
    /// The scene's name, its active objects (one line for each top object, its active children in
    /// braces) with each Text's text, whether an Image is on and where a moved object stands, then
    /// the saved PlayerPrefs.
    /// </summary>
    public static string Screen()
    {
        var screen = new StringBuilder("Scene " + PlayerLoop.scenes[Application.loadedLevel].name + "\n");
        // Only top-level objects are listed here, and Show nests their children, so each object
        // appears once; for a top object activeSelf equals activeInHierarchy.
        foreach (var g in PlayerLoop.objects.Where(g => g.transform.parent == null && g.activeSelf)) screen.AppendLine(" " + Show(g));
        // PlayerPrefs.values is a sorted dictionary, so the listing comes out in key order and
        // stays stable across runs.
        screen.AppendLine("PlayerPrefs " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
        return screen.ToString();
    }

    static string Show(GameObject g)
    {
        var t = g.transform;
        // The leading space separates siblings inside braces, so level 3 of Level1 reads " Level3
        // { Start (at (200.0, 0.0, 0.0) facing 90) Finish Obstacle }".
        string shown = " " + g.name;
        if (g.GetComponent<Text>() is Text text) shown += " \"" + text.text + "\"";
        if (g.GetComponent<Image>() is Image image) shown += image.enabled ? " (image on)" : " (image off)";
        if (g.GetComponent<Camera>() is Camera camera) shown += " (field of view " + camera.fieldOfView + ")";
        // An object at its parent's origin with no local turn shows no position. Any other object
        // shows its world position and its heading about the vertical axis, rounded to whole
        // degrees in 0–360.
        if (t.localPosition.magnitude > 0 || !t.localRotation.q.IsIdentity)
            shown += " (at " + t.position + " facing " + t.eulerAngles.y.ToString("F0", CultureInfo.InvariantCulture) + ")";
        // Only children that are active themselves are shown, so an inactive child hides its whole
        // subtree.
        var children = string.Concat(t.children.Where(c => c.gameObject.activeSelf).Select(c => Show(c.gameObject)));
        return children == "" ? shown : shown + " {" + children + " }";
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        // The constructor appends the object to PlayerLoop.objects, so creation order is the order
        // in which Tap, Touch and Screen see objects.
        var g = new GameObject(name);
        // The parent is set before SetActive so that activation is judged within the hierarchy.
        // During a scene build Awaken returns early, and Load gives Awake to every active object
        // afterwards.
        if (parent) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    static GameObject Button(string name, Action onClick, GameObject parent = null, bool active = true)
    {
        var g = Make(name, parent, active);
        g.AddComponent<Button>().onClick.AddListener(onClick);
        return g;
    }

    static Text Label(string name, GameObject parent = null) => Make(name, parent).AddComponent<Text>();

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        Make(name, parent, active).AddComponent<T>();

    /// <summary>Fills a field that the scene sets but the script keeps private or numbered.</summary>
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(script, value);

    /// <summary>What every scene that leads to an ad holds, and the click sound every scene holds.</summary>
    static void Common()
    {
        Add<AudioSource>("buttonclick");
        var ads = Make("Ads");
        ads.AddComponent<AdsCalling>();
        ads.AddComponent<GoogleMobileAdsDemoScript>();
    }

    static void MainMenu()
    {
        Common();
        // The loading image starts off, so Screen shows it as (image off) until a script enables
        // it.
        Add<Image>("Loading").enabled = false;
        var camera = Add<Camera>("Main Camera");
        camera.fieldOfView = 80;
        camera.transform.position = new Vector3(0, 3, -10);
        var turn = camera.gameObject.AddComponent<CamRotateAround>();
        // Showroom is an empty object at the origin, so the camera at (0, 3, -10) circles the
        // origin 10 units out and 3 up.
        turn.target = Make("Showroom").transform;
        turn.enabled = false;

        var background = Add<MainMenuAnimationScript>("Background");
        // The fields img1 to img4 are filled by name through Set; the four backgrounds start
        // inactive under Background.
        for (int i = 1; i <= 4; i++) Set(background, "img" + i, Make("Background" + i, background.gameObject, false));

        var menu = Add<MainMenuScriptNew>("MainMenu");
        menu.cashText = Label("Cash");
        var buttons = menu.MainMenuButtons = Make("MainMenuButtons");
        Button("Play", menu.PlayButtonClicked, buttons);
        Button("Settings", menu.SettingbuttonClicked, buttons);
        Button("Quit", menu.QuitButtonClicked, buttons);
        Button("MoreApps", menu.MoreAppsButtonClicked, buttons);
        // This Video button starts inactive. The showroom makes another Video later, so when both
        // are active a tap on Video reaches the showroom's.
        menu.VideoButton = Button("Video", menu.VideoButtonClicked, buttons, false);
        var rate = menu.RateUsDialog = Make("RateUsDialog");
        Button("Like", menu.LikeButtonClicked, rate);
        Button("Later", menu.LaterButtonClicked, rate);
        Button("Facebook", menu.FacebookButtonClicked, rate);
        Button("Twitter", menu.TwitterButtonClicked, rate);
        var exit = menu.ExitDialog = Make("ExitDialog");
        Button("Yes", menu.YesButtonClicked, exit);
        Button("No", menu.NoButtonClicked, exit);
        menu.SettingDialouge = Make("SettingDialog", null, false);
        Button("SettingsOk", menu.SettingOkButtonClicked, menu.SettingDialouge);

        // The showroom starts inactive, so BusSelectionScriptNew gets Awake only when something
        // activates BusMenuButtons.
        var showroom = menu.BusMenuButtons = Make("BusMenuButtons", null, false);
        var bus = showroom.AddComponent<BusSelectionScriptNew>();
        bus.MainMenuButtons = buttons;
        bus.cashText = Label("ShowroomCash", showroom);
        bus.busPrices = new[] { 1000, 2000, 3000, 4000, 5000, 6000 };
        bus.Locked = Make("locked", showroom, false);
        bus.BuyButton = Button("Buy", bus.BuyButtonClicked, showroom, false);
        bus.carcash = Make("carcash", showroom, false);
        bus.BusPriceText = Label("BusPrice", showroom);
        bus.BuyDialog = Make("BuyDialog", showroom, false);
        Button("BuyYes", bus.YesButtonClickedBuyDialog, bus.BuyDialog);
        Button("BuyNo", bus.NoButtonClickedBuyDialog, bus.BuyDialog);
        bus.NotEnoughCashDialog = Make("NotEnoughCashDialog", showroom, false);
        Button("CashOk", bus.OkButtonNotEnoughCash, bus.NotEnoughCashDialog);
        bus.leftButton = Button("Left", bus.LeftButtonClicked, showroom);
        bus.rightButton = Button("Right", bus.RightButtonClicked, showroom);
        bus.VideoButton = Button("Video", bus.VideoButtonClicked, showroom, false);
        bus.unlockAll = Button("unlockall", () => Store.Buy("unlockall"), showroom);
        Button("Back", bus.BackButtonClicked, showroom);
        Button("Select", bus.SelectButtonClicked, showroom);
        bus.vehicle = Make("vehicle", showroom);
        bus.vehicle.AddComponent<BusRotation>();
        // This builds Bus5 to Bus11 and their info panels, with only Bus5's pair active at first;
        // Set fills the numbered fields Bus5 to Bus11 and busInfo5 to busInfo11.
        for (int i = 5; i <= 11; i++)
        {
            Set(bus, "Bus" + i, Make("Bus" + i, bus.vehicle, i == 5));
            Set(bus, "busInfo" + i, Make("busInfo" + i, showroom, i == 5));
        }

        var splash = Add<ImageScript>("Splash");
        splash.loadingimg = Make("SplashLoading");
        // The timer is registered during the build, after Load has cleared the old timers, so it
        // survives; it falls due 0.1 s of game time later, within Start's ten frames.
        splash.Invoke("endimage", 0.1f);
    }

    static void LevelSelection()
    {
        Common();
        Add<Image>("Loading").enabled = false;
        var selection = Add<LevelSelectionScript>("LevelSelection");
        var levels = Make("Levels");
        var locks = Make("Levels Locks");
        var list = Add<LevelSelectionScriptScroll>("LevelList");
        selection.Stars = new GameObject[30];
        for (int i = 0; i < 30; i++)
        {
            // The copy gives each closure its own index; capturing i itself would leave every
            // button seeing 30 after the loop. The index is zero-based, so the Level1 button
            // passes 0.
            int level = i;
            var button = Button("Level" + (i + 1), () => selection.LevelButtonClicked(level), levels);
            Make("Level" + (i + 1), locks);
            // Each level's stars hang under its button as three inactive Star objects.
            selection.Stars[i] = Make("Stars", button);
            for (int j = 1; j <= 3; j++) Make("Star" + j, selection.Stars[i], false);
            Button("List" + (i + 1), () => list.LevelButtonClicked(level), list.gameObject);
        }
        selection.playbutton = Button("Play", selection.playbuttonclicked);
        Button("Select", selection.SelectButtonClicked);
        Button("Back", selection.BackButtonClicked);
        Button("ListBack", list.BackButtonClicked, list.gameObject);
        var mode = Add<ModeSelectionScript>("ModeSelection");
        Button("Stunt", mode.StuntMode, mode.gameObject);
        Button("Parking", mode.ParkingMode, mode.gameObject);
        Button("ModeBack", mode.backbuttonclicked, mode.gameObject);
    }

    static void Level1()
    {
        Common();
        Add<AudioSource>("GPSound").Play();
        Add<AudioSource>("LevelFailsound");
        Add<AudioSource>("LevelCompleteSound");

        var cars = Make("Cars");
        var vehicles = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            // All seven buses start inactive under Cars.
            vehicles[i] = Make("Bus" + (i + 1), cars, false);
            vehicles[i].AddComponent<CarController>();
            vehicles[i].AddComponent<Rigidbody>();
            vehicles[i].AddComponent<Collider>();
            // CameraPoint sits 3 up and 8 behind each bus in that bus's local frame.
            Make("CameraPoint", vehicles[i]).transform.localPosition = new Vector3(0, 3, -8);
        }
        Add<Camera>("VehicleCamera").gameObject.AddComponent<VehicleCameraController>().enabled = false;
        var follow = Add<Camera>("FollowCamera").gameObject.AddComponent<SmoothFollow>();
        // The follow camera's target is the Cars parent object, not a particular bus.
        Set(follow, "target", cars.transform);
        Set(follow, "rotationDamping", 3f);
        Set(follow, "heightDamping", 2f);

        var play = Add<GameplayScript>("Gameplay");
        play.vehicles = vehicles;
        play.LevelTime = 60;
        play.star1 = 10;
        play.star2 = 30;
        play.star3 = 45;
        play.TimeText = Label("TimeText");
        var boost = Button("Boost", play.watchvideotoboost, null, false);
        play.Boostimage = boost.AddComponent<Image>();
        play.watchvideocount = Label("watchvideocount", boost);
        // The order is part of the wiring: PauseMenuScript receives entries 0, 1 and 7 below, so
        // inserting an object here would shift them.
        play.GameButtons = new[]
        {
            Make("LeftButton", null, false), Make("RightButton", null, false), Button("Pause", play.pausebuttonclicked, null, false), boost,
            Make("Accelerator", null, false), Make("Brake", null, false), Make("Reverse", null, false), Make("SteeringWheel", null, false)
        };
        play.completeimg = Make("completeimg", null, false);
        play.failimg = Make("failimg", null, false);

        var pause = Add<PauseMenuScript>("PauseMenu");
        // One object serves as the pause dialog of both the pause menu and the gameplay script.
        pause.PauseDialog = play.pausedialouge = Make("PauseDialog", null, false);
        pause.LeftButton = play.GameButtons[0];
        pause.RightButton = play.GameButtons[1];
        pause.Steering = play.GameButtons[7];
        Button("Resume", pause.ResumeButtonClicked, pause.PauseDialog);
        Button("Restart", pause.RestartButtonClicked, pause.PauseDialog);
        Button("Home", pause.HomeButtonClicked, pause.PauseDialog);
        // The assignment inside the call hands the option button to the script and also makes it
        // the parent of its inactive tick.
        pause.buttonsTick = Make("buttonsTick", pause.buttonopotionimage = Button("ButtonsOption", pause.ButtonsOptionClicked, pause.PauseDialog), false);
        pause.steeringTick = Make("steeringTick", pause.steeringoptionimage = Button("SteeringOption", pause.SteeringOptionClicked, pause.PauseDialog), false);
        pause.TiltTick = Make("TiltTick", pause.Tiltoptionimage = Button("TiltOption", pause.TiltOptionClicked, pause.PauseDialog), false);

        // The complete dialog is built inactive, so its script gets Awake only when the dialog is
        // shown.
        var complete = Add<GameCompleteScript>("GameCompleteDialog", null, false);
        play.GameCompleteDialog = complete.gameObject;
        complete.stars = Enumerable.Range(1, 3).Select(j => Make("Star" + j, complete.gameObject, false)).ToArray();
        // RewardText lives inside the complete dialog but is wired to GameplayScript.
        play.RewardText = Label("RewardText", complete.gameObject);
        Button("Next", complete.NextButtonClicked, complete.gameObject);
        Button("Home", complete.HomeButtonClicked, complete.gameObject);
        Button("WatchVideo", complete.WatchVideoToDouble, complete.gameObject);
        var fail = Add<GameFailScript>("GameFailDialog", null, false);
        play.GameFailDialog = fail.gameObject;
        fail.cars = cars.transform;
        Button("Restart", fail.RestartButtonClicked, fail.gameObject);
        Button("Home", fail.HomeButtonClicked, fail.gameObject);

        var objective = Add<ObjectiveDialogScript>("Objective");
        objective.ObjectiveDialog = Make("ObjectiveDialog", objective.gameObject);
        Button("Ok", objective.OkButtonClicked, objective.ObjectiveDialog);

        var scenes = Add<SceneManagetScript>("SceneManager");
        scenes.Cars = cars;
        scenes.levels = new GameObject[30];
        scenes.CarsPos = new GameObject[30];
        var levels = Make("Levels");
        for (int i = 0; i < 30; i++)
        {
            // All thirty levels are built active; levels[i] and CarsPos[i] hold Level(i+1) and its
            // start point.
            var level = scenes.levels[i] = Make("Level" + (i + 1), levels);
            var start = scenes.CarsPos[i] = Make("Start", level);
            // Start points lie 100 apart along x, each facing +x (yaw 90), so level 3 starts at
            // (200, 0, 0).
            start.transform.position = new Vector3(100 * i, 0, 0);
            start.transform.localRotation = Quaternion.Euler(0, 90, 0);
            Add<StuntFinalPosition>("Finish", level).gameObject.AddComponent<Collider>();
            Add<StuntFailScript>("Obstacle", level).gameObject.AddComponent<Collider>();
        }
        Add<LevelManagerScript>("LevelManager");
    }
}
