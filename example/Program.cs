// The host: does the engine's part for the game's scripts. It builds the three scenes and the prefabs
// with the objects and inspector values the scripts look up, makes the object that lives across
// scenes, loads StartScreen, then runs the player's commands, one a line, from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Each simulated frame advances time by this much, so one second of waiting is 50 frames.
    /// </summary>
    const float FrameTime = 0.02f;
    static GameObject[] cars;

    public static void Main()
    {
        // Scenes must be registered before anything loads, because loading a name that was never
        // registered throws KeyNotFoundException.
        Host.Scene("StartScreen", StartScreen);
        Host.Scene("SelectScreen", SelectScreen);
        Host.Scene("GameScreen", GameScreen);
        // Prefabs are keyed by the Resources path the scripts load, and the builder runs again on
        // every Instantiate.
        Host.Prefab("NorvaRixAdsPrefabs/NorvaRixAdsCanvas", () => Popup(true));
        Host.Prefab("NorvaRixAdsPrefabs/NorvaRixAdsIconIntersitial", () => Popup(false));
        // The car templates stay outside the scene tree, so show never lists them. GameScreen
        // hands them to GameUI.
        cars = Enumerable.Range(0, 3).Select(i => Host.Prefab("Cars/Car" + i, () => Car(i))).ToArray();
        // This is made before StartScreen loads. ADS marks it kept during its Awake, so the scene
        // load spares it.
        Object.Instantiate(Host.Prefab("Main", Persistent));
        SceneManager.LoadScene("StartScreen");
        // Five frames pass here, so every new behaviour gets its Start before the first command.
        Frames(0.1f);
        string line;
        while ((line = Console.ReadLine()) != null) Run(line.Trim());
        Application.Quit();
        // Quit only sets a flag. This frame destroys everything, running OnDestroy, and then exits
        // the process.
        Frames(FrameTime);
    }

    static void Run(string line)
    {
        // Only the first space splits the line, so an object name may hold spaces. A bare command
        // gets an empty argument.
        string[] words = line.Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        try
        {
            switch (words[0])
            {
                case "click": Click(arg); break;
                case "swipe":
                    // The touch starts at x 500 and ends 200 to either side, past SelectUI's
                    // minSwipeDistX of 100. Anything but left swipes right.
                    Host.Touch(500, TouchPhase.Began);
                    // Touches last one frame, so the start and the end need a frame between them.
                    Frames(FrameTime);
                    Host.Touch(arg == "left" ? 300 : 700, TouchPhase.Ended);
                    break;
                // The argument is ignored, and only Escape can be pressed.
                case "key": Host.Press(KeyCode.Escape); break;
                case "drive":
                    Host.Axis("Vertical", 1);
                    Frames(Seconds(arg));
                    // Axes stay until changed, so the throttle is released here.
                    Host.Axis("Vertical", 0);
                    break;
                case "hit":
                    // The named active object gets OnCollisionEnter with the car as the other
                    // object. If either object is missing, a null-reference message is printed.
                    GameObject.Find(arg).SendMessage("OnCollisionEnter", new Collision { gameObject = Object.FindObjectOfType<WheelDrive>().gameObject });
                    break;
                case "wait": Frames(Seconds(arg)); break;
                case "pause": Host.Pause(true); break;
                case "resume": Host.Pause(false); break;
                case "show": Show(); break;
                case "quit": Application.Quit(); break;
                default: Console.WriteLine("commands: click NAME, swipe left|right, key escape, drive SECONDS, hit NAME, wait SECONDS, pause, resume, show, quit"); break;
            }
        }
        catch (Exception e)
        {
            // Any failure, bad numbers included, is printed, and the next command still runs.
            Console.WriteLine(e.Message);
        }
        // Every command, failed or not, is followed by five frames so its effects settle before
        // the next one.
        Frames(0.1f);
    }

    /// <summary>
    /// The invariant culture makes "1.5" parse under any locale. Other text throws FormatException,
    /// which Run prints.
    /// </summary>
    static float Seconds(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Frames(float seconds)
    {
        // The 0.001 margin keeps float drift from adding a frame: 0.1 seconds gives five frames,
        // not six. Zero or less gives none.
        for (float t = 0; t < seconds - 0.001f; t += FrameTime) Host.Frame(FrameTime);
    }

    /// <summary>Pointer down, pointer up, then the button, on the active object of that name.</summary>
    static void Click(string name)
    {
        // Find sees only active objects, so a hidden button cannot be clicked.
        GameObject target = GameObject.Find(name);
        if (!target) throw new ArgumentException("no active object " + name);
        foreach (IPointerDownHandler h in target.GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData());
        foreach (IPointerUpHandler h in target.GetComponents<IPointerUpHandler>()) h.OnPointerUp(new PointerEventData());
        Button button = target.GetComponent<Button>();
        // Both pointer events reach their handlers even when the button is not interactable; only
        // onClick waits on interactable.
        if (button && button.interactable) button.onClick.Invoke();
    }

    static void Show()
    {
        Console.WriteLine("scene " + Host.ActiveScene);
        foreach (GameObject g in Host.Objects())
        {
            string path = g.name;
            // The loop walks up the parents to print the full path, as in
            // Canvas/Settings/ButtonSound.
            for (Transform p = g.transform.parent; p; p = p.parent) path = p.gameObject.name + "/" + path;
            Console.WriteLine(string.Join(" ", g.GetComponents<Component>().Select(c => c.State).Where(s => s != null).Prepend(path)));
        }
    }

    // Scene building: names, children and inspector values as the scripts look them up.

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent) g.transform.SetParent(parent, false);
        // While a scene or prefab builds, deactivation sends no messages, so objects made inactive
        // here never wake.
        g.SetActive(active);
        return g;
    }

    static T Make<T>(string name, Transform parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    static Text Label(string name, Transform parent, string key = null)
    {
        Text text = Make<Text>(name, parent);
        if (key != null) text.gameObject.AddComponent<LocalizedText>().key = key;
        return text;
    }

    static Button Btn(string name, Transform parent, Action onClick, string key = null)
    {
        Button button = Make<Button>(name, parent);
        if (onClick != null) button.onClick.AddListener(onClick);
        // The label child is named Text, and only buttons given a key get one.
        if (key != null) Label("Text", button.transform, key);
        return button;
    }

    static Sprite Art(string name) => new Sprite { name = name };

    static Animator Hidden(GameObject g)
    {
        // A disabled Animator gives no State, so show lists this object without an anim entry
        // until it is enabled.
        Animator animator = g.AddComponent<Animator>();
        animator.enabled = false;
        return animator;
    }

    static GameObject Persistent()
    {
        GameObject main = Make("Main");
        SoundBar sound = main.AddComponent<SoundBar>();
        sound.BG = Make<AudioSource>("Music", main.transform);
        sound.Click = Make<AudioSource>("Click", main.transform);
        sound.Coin = Make<AudioSource>("CoinSound", main.transform);
        main.AddComponent<ADS>();
        main.AddComponent<GasUI>();
        main.AddComponent<StaticCoroutineIcon>();
        return main;
    }

    static void StartScreen()
    {
        Transform canvas = Make("Canvas").transform;
        StartUI ui = canvas.gameObject.AddComponent<StartUI>();
        Btn("ButtonStart", canvas, ui.onClickStart, "start");
        ui.ButtonMoreGames = Btn("ButtonMoreGames", canvas, ui.onClickMoreGames, "more").gameObject;
        // This button starts inactive, so click cannot reach it until a script activates it.
        ui.ButtonMoreGames.SetActive(false);
        Btn("ButtonRating", canvas, ui.onClickRating, "rating");
        Btn("ButtonPolicy", canvas, ui.onClickPolity);

        CarLightsInStart lights = Make<CarLightsInStart>("Car");
        lights.L = Make<LensFlare>("LightL", lights.transform);
        lights.R = Make<LensFlare>("LightR", lights.transform);
        lights.Front = Make("Front", lights.transform);

        DialogRating rating = Make<DialogRating>("DialogRating", canvas);
        Hidden(rating.gameObject);
        rating.StarOn = Art("StarOn");
        rating.StarOff = Art("StarOff");
        // Each star's listener keeps its own index, so clicking Star2 sends down and then up for
        // star 2.
        rating.Star = Enumerable.Range(0, 5).Select(i =>
        {
            Image star = Btn("Star" + i, rating.transform, () =>
            {
                rating.onTouchDownStar(i);
                rating.onTouchUpStar(i);
            }).gameObject.AddComponent<Image>();
            star.sprite = rating.StarOff;
            return star;
        }).ToArray();
        rating.DialogText = Label("DialogText", rating.transform);
        rating.CommentUser = Make("Comment", rating.transform, false).AddComponent<InputField>();
        rating.ButtonSend = Btn("ButtonSend", rating.transform, rating.onClickSend, "send").gameObject;
        rating.ButtonSend.SetActive(false);
        rating.ButtonLater = Btn("ButtonLater", rating.transform, rating.onClickLater, "later").gameObject;
        Btn("ButtonCancel", rating.transform, rating.onClickCancel, "cancel");

        SettingsUI settings = Make<SettingsUI>("Settings", canvas);
        settings.BtnSettings = Hidden(settings.gameObject);
        settings.resSoundOn = Art("SoundOn");
        settings.resSoundOff = Art("SoundOff");
        settings.resMusicOn = Art("MusicOn");
        settings.resMusicOff = Art("MusicOff");
        Btn("ButtonSettings", settings.transform, settings.onClickSettings);
        settings.BtnSound = Btn("ButtonSound", settings.transform, settings.onClickSound).gameObject.AddComponent<Image>();
        settings.BtnMusic = Btn("ButtonMusic", settings.transform, settings.onClickMusic).gameObject.AddComponent<Image>();

        PersonolizedAdsCheck personalised = Make<PersonolizedAdsCheck>("PersonalisedAds", settings.transform);
        Toggle toggle = Btn("CheckBox", personalised.transform, personalised.Change).gameObject.AddComponent<Toggle>();
        // CheckBox is a non-public instance field. If it is renamed, GetField gives null and
        // building StartScreen throws.
        typeof(PersonolizedAdsCheck).GetField("CheckBox", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(personalised, toggle);

        Make("CanvasNorvarix");
        NorvaRixAdsSchedulerIcon icon = Make<NorvaRixAdsSchedulerIcon>("NorvaRixIcon");
        icon.gameObject.AddComponent<Image>();
        Button open = icon.gameObject.AddComponent<Button>();
        // Not interactable, so click on NorvaRixIcon invokes nothing until a script makes it
        // interactable.
        open.interactable = false;
        open.onClick.AddListener(icon.onCallIntersitial);
        Make("Text", icon.transform, false).AddComponent<Text>().text = "AD";
    }

    static void SelectScreen()
    {
        Transform canvas = Make("Canvas").transform;
        SelectUI ui = canvas.gameObject.AddComponent<SelectUI>();
        ui.timeMove = 0.3f;
        // The cars stand posX apart: Car0 at x 0, Car1 at 10, Car2 at 20.
        ui.posX = 10;
        ui.minSwipeDistX = 100;
        ui.cars = Make("Cars");
        ui.carsRot = Enumerable.Range(0, 3).Select(i =>
        {
            Shine shine = Make<Shine>("Car" + i, ui.cars.transform);
            shine.transform.localPosition = new Vector3(ui.posX * i, 0, 0);
            // A disabled Shine gets neither Start nor Update.
            shine.enabled = false;
            return shine;
        }).ToArray();
        ui.dots = Enumerable.Range(0, 3).Select(i => Make<Image>("Dot" + i, canvas)).ToArray();
        ui.infoCars = Make<CarInfo>("CarInfo", canvas);
        Label("text", Make("name", ui.infoCars.transform).transform);
        Label("text", Make("price", ui.infoCars.transform).transform);

        IconButton<ButtonNext>("ButtonNext", canvas, "play").NextScene = "GameScreen";
        IconButton<ButtonBack>("ButtonBack", canvas, "back").BackScene = "StartScreen";
        Score score = ScoreUI(canvas);
        Btn("ButtonCoins", score.transform, score.ShowDialAds);
        Dialogs(canvas);
    }

    static void GameScreen()
    {
        Transform canvas = Make("Canvas").transform;
        GameUI ui = Make<GameUI>("Game");
        ui.UserTarget = Make("UserTarget", ui.transform).transform;
        ui.Cars = cars;
        // The three coins sit at the scene root, outside the canvas.
        for (int i = 0; i < 3; i++) Make<Coin>("Coin" + i).speed = 90;

        Gas gas = Make<Gas>("Gas", canvas);
        Label("text", gas.transform);
        Btn("ButtonAddGas", gas.transform, gas.onClickAddGas);
        Score score = ScoreUI(canvas);
        Btn("btn_2x", score.transform, score.ShowDialAdsDoubleCoinsInGame);
        IconButton<ButtonRestart>("ButtonRestart", canvas, null);
        IconButton<ButtonBack>("ButtonBack", canvas, "back").BackScene = "SelectScreen";
        Label("Text", Make<Instruction>("Instruction", canvas).transform, "tutor_title");
        Dialogs(canvas);
    }

    static T IconButton<T>(string name, Transform parent, string key) where T : Component, new()
    {
        T button = Make<T>(name, parent);
        Make("icon", button.transform);
        if (key != null) Label("Text", button.transform, key);
        return button;
    }

    static Score ScoreUI(Transform canvas)
    {
        Score score = Make<Score>("Score", canvas);
        Hidden(score.gameObject);
        Label("text", score.transform);
        return score;
    }

    static void Dialogs(Transform canvas)
    {
        DialogAds dialog = Make<DialogAds>("DialogAds", canvas);
        Hidden(dialog.gameObject);
        Label("text_ads", Make("bg", dialog.transform).transform);
        Btn("ButtonYes", dialog.transform, dialog.onClickAdsYes, "yes");
        Btn("ButtonNo", dialog.transform, dialog.onClickAdsNo, "no");
        Snackbox snackbox = Make<Snackbox>("Snackbox", canvas);
        Hidden(snackbox.gameObject);
        Label("Text", snackbox.transform);
        snackbox.gameObject.AddComponent<Button>().onClick.AddListener(snackbox.onClickMessage);
    }

    static GameObject Car(int index)
    {
        GameObject car = Make("Car" + index);
        car.tag = "Player";
        car.AddComponent<WheelDrive>();
        return car;
    }

    /// <summary>The cross-promotion popup; the scheduler's own one wires its buttons to it.</summary>
    static GameObject Popup(bool scheduler)
    {
        GameObject popup = Make("NorvaRixAds");
        Transform body = Make("BodyPanel", Make("Panel", popup.transform).transform).transform;
        Make<Image>("Image", body);
        Transform header = Make("Header", body).transform;
        Label("headerText", header);
        Button download = Btn("GoBtn", body, null), close = Btn("closeBtn", header, null);
        Label("Text", download.transform).text = "Download";
        // Only the scheduler's popup wires its buttons; in the icon one, GoBtn and closeBtn have
        // no listeners.
        if (scheduler)
        {
            NorvaRixAdsScheduler ad = popup.AddComponent<NorvaRixAdsScheduler>();
            download.onClick.AddListener(ad.onDownload);
            close.onClick.AddListener(ad.onClose);
        }
        return popup;
    }
}
