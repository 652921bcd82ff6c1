// The scenes: for each scene name the scripts load, the objects, components and serialized fields its scripts use.
using System;
using RENLAVO;
using UnityEngine;
using UnityEngine.UI;
using static Prefabs;

/// <summary>
/// Each builder runs when its scene is loaded and creates the objects directly in that scene. It
/// assigns the scripts' serialized fields in code, the way the inspector would.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Also printed in the "load" line of the player's help.
    /// </summary>
    public static readonly string[] Names = { "main", "level", "help", "signIn", "store", "store2", "pause", "gameover", "Test" };

    // The scenes the scripts push on top of another (DDLoadLevel.PushScene).
    public static readonly string[] Popups = { "help", "signIn", "store", "store2", "pause", "gameover" };

    // Registers every scene builder and resource with the engine; after each EngineHost.Reset.
    public static void Register()
    {
        // Prefabs must be registered first, because the builders read Prefabs.Pieces, Assets and
        // LineClips whenever a scene loads.
        Prefabs.Register();
        EngineHost.RegisterScene("main", BuildMain);
        EngineHost.RegisterScene("level", BuildLevel);
        EngineHost.RegisterScene("help", BuildHelp);
        EngineHost.RegisterScene("signIn", BuildSignIn);
        // "store" and "store2" share one builder. The flag picks the variant.
        EngineHost.RegisterScene("store", () => BuildStore(false));
        EngineHost.RegisterScene("store2", () => BuildStore(true));
        EngineHost.RegisterScene("pause", BuildPause);
        EngineHost.RegisterScene("gameover", BuildGameover);
        EngineHost.RegisterScene("Test", BuildTest);
    }

    /// <summary>
    /// The menu scene, a root scene: a camera, DDGlobalInitAI, MainAI, and CanvasMain with its
    /// fields pointing at the buttons and texts made here.
    /// </summary>
    static void BuildMain()
    {
        MakeRootObjects();
        Node("MainAI", null, typeof(MainAI));
        GameObject canvas = Canvas("CanvasMain", typeof(CanvasMain));
        CanvasMain main = canvas.GetComponent<CanvasMain>();
        main.title = Node("title", canvas.transform).transform;
        // The owl's Animator sits under the title object, not under the canvas.
        main.owl_Animator = Node("mainSceneOwl", main.title, typeof(Animator)).GetComponent<Animator>();
        main.signInBt = Button("SignIn_Button", canvas.transform);
        main.BestScore_tran = Node("BestScore", canvas.transform).transform;
        main.BestScore_Text = Text("BestScore_Text", main.BestScore_tran);
        main.startBt = Button("Start_Button", canvas.transform);
        main.storeBt = Button("Store_Button", canvas.transform);
        main.ButtonParent = Node("ButtonParent", canvas.transform).transform;
        main.shareBt = Button("Share_Button", main.ButtonParent);
        main.helpBt = Button("Help_Button", main.ButtonParent);
        main.musicBt = Button("Music_Button", main.ButtonParent);
        main.appstBt = Button("AppStore_Button", main.ButtonParent);
        main.aapraiseBt = Button("Praise_Button", main.ButtonParent);
        (main.musicImage, main.musicSprite, main.muteSprite) = MusicIcons(main.musicBt);
        // The sprite CanvasMain uses after sign-in, named "SignIned" with blank art.
        main.signIned_sprite = Sprite("SignIned");
    }

    /// <summary>
    /// The level scene, a root scene: the Grid board and its score texts, the pause button, and
    /// four item buttons on one canvas.
    /// </summary>
    static void BuildLevel()
    {
        MakeRootObjects();
        GameObject canvas = Canvas("CanvasLevel");
        // DDTouchSingle sits on the same object as the Grid, and Game.ScreenPoint inverts its
        // conversion from screen to canvas coordinates.
        Grid grid = Node("Grid", canvas.transform, typeof(DDTouchSingle), typeof(Grid)).GetComponent<Grid>();
        // Every piece prefab from Prefabs.Pieces, one per type from num2 to empty.
        grid.piece3dPrefabs = PiecePrefabs();
        grid.bgCell = Assets["bgCell"];
        grid.clips = LineClips;
        // Both score texts start at "0", with their script added after the text exists.
        Text("CurrentScore", canvas.transform, "0").gameObject.AddComponent<CurrentScore>();
        Text("BestScore", canvas.transform, "0").gameObject.AddComponent<BestScore>();
        Button("Pause_Button", canvas.transform).gameObject.AddComponent<Pause_Button>();
        ItemButton("X2_Button", canvas.transform, typeof(X2_Button));
        ItemButton("Clear_Button", canvas.transform, typeof(Clear_Button));
        // The "Refresh_Button" object gets the Reflesh_Button script, under that name.
        ItemButton("Refresh_Button", canvas.transform, typeof(Reflesh_Button));
        ItemButton("UpStep_Button", canvas.transform, typeof(UpStep_Button));
    }

    /// <summary>
    /// The tutorial popup. Like the other popup builders, it adds no camera or DDGlobalInitAI;
    /// those come from the root scene it is pushed over.
    /// </summary>
    static void BuildHelp()
    {
        GameObject canvas = Canvas("CanvasHelp", typeof(DDPopupSetup));
        // Gives the popup a ColorTable with one colour per piece type, taken from Prefabs.ColorOf.
        AddColorTable(canvas.transform);
        Image panel = Image("Panel", canvas.transform);
        GameObject go = Node("Root", canvas.transform, typeof(DDTouchSingle), typeof(Root));
        Root root = go.GetComponent<Root>();
        // The tutorial board's parent is the Panel image's RectTransform, while the Root object
        // itself hangs under the canvas.
        root.parent = panel.rectTransform;
        root.sssstars = Node("Stars", canvas.transform).GetComponent<RectTransform>();
        for (int i = 1; i <= 3; i++)
        {
            Image("Star" + i, root.sssstars);
        }
        // Stars is added only after Star1 to Star3 exist under it, so its Awake can already find
        // them.
        root.sssstars.gameObject.AddComponent<Stars>();
        root.upTitle = Text("UpTitle", canvas.transform);
        root.downTitle = Text("DownTitle", canvas.transform);
        root.finish = Text("Finish", canvas.transform);
        root.targetPos = Node("TargetPos", canvas.transform).transform;
        root.x2Button = Button("X2_Button", canvas.transform);
        // The scene's own buttons get their listeners here directly. PersistentCalls is only
        // needed for prefabs copied by Instantiate.
        root.x2Button.onClick.AddListener(root.Click_X2_Button);
        root.ClearButton = Button("Clear_Button", canvas.transform);
        root.ClearButton.onClick.AddListener(root.Click_Clear_Button);
        root.RefreshButton = Button("Refresh_Button", canvas.transform);
        root.RefreshButton.onClick.AddListener(root.Click_Refresh_Button);
        Node("Refresh3D", root.RefreshButton.transform);
        root.ItemMask = Node("ItemMask", canvas.transform).transform;
        root.itemButtonMaskText = Text("Text", root.ItemMask);
        // The item mask starts hidden, as does the close button below.
        root.ItemMask.gameObject.SetActive(false);
        root.close_button = Button("Close_Button", canvas.transform);
        root.close_button.gameObject.SetActive(false);
        root.piece3dPrefabs = PiecePrefabs();
        root.bgCell = Assets["bgCell"];
        root.finger = Assets["finger"];
        // Both finger fields point to the same "finger" prefab.
        root.finger_Prefab = Assets["finger"];
        root.X2Mask_Prefab = Assets["X2Mask"];
        root.ChuiZi1000t = Assets["ChuiZi1000t"];
        root.clips = LineClips;
    }

    /// <summary>
    /// The sign-in popup: seven day buttons under Root, each with its reward prefab.
    /// </summary>
    static void BuildSignIn()
    {
        GameObject canvas = Canvas("CanvasSignIn", typeof(Image), typeof(CanvasSignIn), typeof(DDPopupSetup));
        CanvasSignIn signIn = canvas.GetComponent<CanvasSignIn>();
        signIn.Root = Node("Root", canvas.transform).GetComponent<RectTransform>();
        signIn.Close_Button = Button("Close_Button", signIn.Root);
        signIn.owl = Node("owl", signIn.Root);
        signIn.p1_p7 = new Transform[7];
        signIn.btn1_btn7 = new Button[7];
        signIn.rewards = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            // Each day button is named "Day1_Button" to "Day7_Button", shows the "Lock" icon, and
            // carries Day_Button, a "Timer_Text", and a "pos" node holding a hidden "GouZi" check
            // image.
            Button day = Button("Day" + (i + 1) + "_Button", signIn.Root, "Lock");
            day.gameObject.AddComponent<Day_Button>();
            Text("Timer_Text", day.transform);
            Transform pos = Node("pos", day.transform).transform;
            Image("GouZi", pos, Sprite("GouZi")).gameObject.SetActive(false);
            // Array index i holds day i + 1, in all three arrays.
            signIn.btn1_btn7[i] = day;
            signIn.p1_p7[i] = pos;
            signIn.rewards[i] = Assets["day" + (i + 1) + "_reward"];
        }
    }

    /// <summary>
    /// The two store popups. Both have the three paid buttons with their price texts, the reward
    /// prefabs and the item count texts. "store2" adds the UPStep button and four targets, while
    /// "store" adds the three "+1" ad buttons and six targets.
    /// </summary>
    static void BuildStore(bool aStore2)
    {
        GameObject canvas = Canvas(aStore2 ? "CanvasStore2" : "CanvasStore", typeof(Image), typeof(CanvaStore), typeof(DDPopupSetup));
        CanvaStore store = canvas.GetComponent<CanvaStore>();
        store.BG = Node("BG", canvas.transform).GetComponent<RectTransform>();
        // The close button's name comes from StoreSceneUiStrName.Close_Button, not a literal.
        store.Close_Button = Button(StoreSceneUiStrName.Close_Button, store.BG);
        store.owl = Node("owl", store.BG);
        // The names contain "+4" and similar, so the icon is passed explicitly. Otherwise
        // Prefabs.Button would name it "X2+4".
        store.X2Sub4_Button = Button("X2+4_Button", store.BG, "X2");
        store.X2Sub4_Price = Text("Price", store.X2Sub4_Button.transform);
        store.ClearSub3_Button = Button("Clear+3_Button", store.BG, "Clear");
        store.ClearSub3_Price = Text("Price", store.ClearSub3_Button.transform);
        store.RefreshSub2_Button = Button("Refresh+2_Button", store.BG, "Refresh");
        store.RefreshSub2_Price = Text("Price", store.RefreshSub2_Button.transform);
        store.x2sub4 = Assets["x2sub4"];
        store.clear3 = Assets["clear3"];
        store.refresh2 = Assets["refresh2"];
        if (aStore2)
        {
            store.UPStep_Button = Button("UPStep_Button", store.BG, "UpStep");
            // The UPStep price text is not assigned to any CanvaStore field.
            Text("Price", store.UPStep_Button.transform);
            store.upstep3 = Assets["upstep3"];
            store.st2_targets = Targets(store.BG, 4);
        }
        else
        {
            store.X2Sub1_Button = Button("X2+1_Button", store.BG, "X2Ad");
            store.ClearSub1_Button = Button("Clear+1_Button", store.BG, "ClearAd");
            store.RefreshSub1_Button = Button("Refresh+1_Button", store.BG, "RefreshAd");
            store.x2sub1 = Assets["x2sub1"];
            store.clear1 = Assets["clear1"];
            store.refresh1 = Assets["refresh1"];
            store.targets = Targets(store.BG, 6);
        }
        // The count texts get their scripts after the text component exists.
        Text("X2_Count", store.BG).gameObject.AddComponent<X2Text>();
        Text("Clear_Count", store.BG).gameObject.AddComponent<ClearText>();
        Text("Refresh_Count", store.BG).gameObject.AddComponent<RefrelshText>();
    }

    /// <summary>
    /// The pause popup: six buttons made by name only, plus Home_Button, which CanvasPause keeps in
    /// a field.
    /// </summary>
    static void BuildPause()
    {
        GameObject canvas = Canvas("CanvasPause", typeof(Image), typeof(CanvasPause), typeof(DDPopupSetup));
        CanvasPause pause = canvas.GetComponent<CanvasPause>();
        pause.Pause_panel = Node("Pause_panel", canvas.transform).GetComponent<RectTransform>();
        foreach (string name in new[] { "Close_Button", "Restart_Button", "Resume_Button", "Music_Button", "Share_Button", "AppStore_Button" })
        {
            Button(name, pause.Pause_panel);
        }
        pause.Home_Button = Button("Home_Button", pause.Pause_panel);
        (pause.musicImage, pause.musicSprite, pause.muteSprite) = MusicIcons(pause.Pause_panel.Find("Music_Button"));
    }

    /// <summary>
    /// The game-over popup: score texts starting at "0", a word text, and six buttons assigned to
    /// CanvasGameover.
    /// </summary>
    static void BuildGameover()
    {
        GameObject canvas = Canvas("CanvasGameover", typeof(Image), typeof(CanvasGameover), typeof(DDPopupSetup));
        CanvasGameover gameover = canvas.GetComponent<CanvasGameover>();
        gameover.root = Node("root", canvas.transform).GetComponent<RectTransform>();
        gameover.scoreText = Text("Score_Text", gameover.root, "0");
        gameover.highestText = Text("Highest_Text", gameover.root, "0");
        gameover.Word_Text = Text("Word_Text", gameover.root, "SO CLOSE TO THE BEST!").gameObject;
        gameover.closeBt = Button("Close_Button", gameover.root);
        gameover.continueBt = Button("Continue_Button", gameover.root);
        gameover.restartBt = Button("Restart_Button", gameover.root);
        gameover.musicBt = Button("Music_Button", gameover.root);
        gameover.shareBt = Button("Share_Button", gameover.root);
        gameover.appStBt = Button("AppStore_Button", gameover.root);
        (gameover.musicImage, gameover.musicSprite, gameover.muteSprite) = MusicIcons(gameover.musicBt);
    }

    // The demo and test scripts: AdIapDemoAI with its ad toggles and a button per handler, and the small test scripts.
    // No DDGlobalInitAI: the demo initializes the store with its own items.
    static void BuildTest()
    {
        // A camera but no DDGlobalInitAI, unlike MakeRootObjects.
        MakeCamera();
        GameObject canvas = Canvas("CanvasTest");
        Text("Text", canvas.transform);
        Text("Text (1)", canvas.transform);
        Text("Text (2)", canvas.transform);
        Node("lsTestAI", null, typeof(lsTestAI));

        AdIapDemoAI demo = Node("AdIapDemoAI", null, typeof(AdIapDemoAI)).GetComponent<AdIapDemoAI>();
        // One Toggle per ToggleType value except TUnknown, named after the value. Only TAll starts
        // on.
        foreach (AdIapDemoAI.ToggleType type in Enum.GetValues(typeof(AdIapDemoAI.ToggleType)))
        {
            if (type != AdIapDemoAI.ToggleType.TUnknown)
            {
                Node(type.ToString(), canvas.transform, typeof(Toggle)).GetComponent<Toggle>().isOn = type == AdIapDemoAI.ToggleType.TAll;
            }
        }
        Transform buttons = Node("Buttons", canvas.transform).transform;
        // The handlers, each of which becomes a button below.
        Action[] handlers =
        {
            demo.RewardAdOnIsReady, demo.RewardAdOnIsShowing, demo.RewardAdOnShow, demo.PageAdOnIsReady, demo.PageAdOnIsShowing,
            demo.PageAdOnShow, demo.OnMoreApps, demo.OnIapInit, demo.OnShowProductInfo, demo.OnIapBuy1111, demo.OnIapBuy2222,
            demo.OnIapBuy3333W, demo.OnIapBuy3333M, demo.OnRestore, demo.OnCheckBought, demo.OnShowHourGlass, demo.Test,
            demo.OnStartWWW, demo.OnGotoMainScene, demo.OnShowBannerTop, demo.OnShowBannerBottom, demo.OnDestroyBanner,
            demo.OnBuyNoADSuccess,
        };
        foreach (Action handler in handlers)
        {
            // Each button is named after its handler's method, for example "OnIapInit", so "tap
            // OnIapInit" reaches it.
            Node(handler.Method.Name, buttons, typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(handler.Invoke);
        }

        Node("TestAi01", null, typeof(TestAi01));
        // SignINteset gets seven texts, "D1" to "D7", as its children.
        SignINteset days = Node("SignINteset", canvas.transform, typeof(SignINteset)).GetComponent<SignINteset>();
        days.text1 = Text("D1", days.transform);
        days.text2 = Text("D2", days.transform);
        days.text3 = Text("D3", days.transform);
        days.text4 = Text("D4", days.transform);
        days.text5 = Text("D5", days.transform);
        days.text6 = Text("D6", days.transform);
        days.text7 = Text("D7", days.transform);
        Node("SetPosition", canvas.transform, typeof(SetPosition));

        // The test scripts' targets are separate root objects with no components beyond a
        // RectTransform.
        Basics basics = Node("Basics", null, typeof(Basics)).GetComponent<Basics>();
        basics.cubeA = Node("CubeA", null).transform;
        basics.cubeB = Node("CubeB", null).transform;
        Node("Sequences", null, typeof(Sequences)).GetComponent<Sequences>().target = Node("SequenceCube", null).transform;
        Node("ThirdDBrounce", null, typeof(ThirdDBrounce));
        Node("ThirdDBrounceRotate", null, typeof(ThirdDBrounceRotate));
        Node("Test512k", null, typeof(Test512k)).GetComponent<Test512k>().target = Node("Test512kTarget", null).transform;
        Node("TestCUbedo", null, typeof(TestCUbedo));
    }

    // What every root scene has: the camera, and DDGlobalInitAI (the start-up once, the Escape key always).
    static void MakeRootObjects()
    {
        // Shared by the root scenes "main" and "level". The popups do without it.
        MakeCamera();
        Node("DDGlobalInitAI", null, typeof(DDGlobalInitAI));
    }

    static void MakeCamera()
    {
        // An orthographic camera carrying DDCameraSizeRuntime.
        Node("Main Camera", null, typeof(Camera), typeof(DDCameraSizeRuntime)).GetComponent<Camera>().orthographic = true;
    }

    /// <summary>
    /// Every canvas is a root object. It gets CanvasScaler and DDCanvasRuntime first, then the
    /// given components in order.
    /// </summary>
    static GameObject Canvas(string aName, params Type[] aComponents)
    {
        GameObject canvas = Node(aName, null, typeof(CanvasScaler), typeof(DDCanvasRuntime));
        foreach (Type type in aComponents)
        {
            canvas.AddComponent(type);
        }
        return canvas;
    }

    // A music button's icon with its two sprites: the icon's own (music on) and "Mute".
    static (Image, Sprite, Sprite) MusicIcons(Component aButton)
    {
        // Expects the "Image" child made by Prefabs.Button. The current sprite counts as the
        // music-on one, and a blank "Mute" sprite is made here.
        Image icon = aButton.transform.Find("Image").GetComponent<Image>();
        return (icon, icon.sprite, Sprite("Mute"));
    }

    // A level item button: its count ("num/Text", shown when above 0) first, then the reward-ad mark "ads".
    static void ItemButton(string aName, Transform aParent, Type aScript)
    {
        GameObject go = Node(aName, aParent, typeof(Image), typeof(Button));
        Text("Text", Node("num", go.transform).transform);
        Image("ads", go.transform, Sprite("ads"));
        // The item script is added last, so when it wakes the "num/Text" and "ads" children
        // already exist.
        go.AddComponent(aScript);
    }

    static void AddColorTable(Transform aParent)
    {
        // One entry for each type value from 0 up to and including empty.
        var colors = new ColorTable.LineColor[(int)Grid.Piece3dType.empty + 1];
        for (int i = 0; i < colors.Length; i++)
        {
            colors[i] = new ColorTable.LineColor { type = (Grid.Piece3dType)i, color = ColorOf((Grid.Piece3dType)i) };
        }
        Node("ColorTable", aParent, typeof(ColorTable)).GetComponent<ColorTable>().lineColors = colors;
    }

    static Grid.Piece3dPrefab[] PiecePrefabs()
    {
        // One entry per pair in Prefabs.Pieces, pairing each type with its prefab.
        var prefabs = new Grid.Piece3dPrefab[Pieces.Count];
        int i = 0;
        foreach (var pair in Pieces)
        {
            prefabs[i++] = new Grid.Piece3dPrefab { type = pair.Key, prefab = pair.Value };
        }
        return prefabs;
    }

    /// <summary>
    /// Children named "target1" to "targetN" under aParent, returned in that order.
    /// </summary>
    static Transform[] Targets(Transform aParent, int aCount)
    {
        var targets = new Transform[aCount];
        for (int i = 0; i < aCount; i++)
        {
            targets[i] = Node("target" + (i + 1), aParent).transform;
        }
        return targets;
    }
}
