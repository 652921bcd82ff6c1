// The player's assets: the Resources the scripts load and the prefabs the scenes reference, with blank art.
using System;
using System.Collections.Generic;
using RENLAVO;
using TalroDor.SharingSystem;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Register builds every prefab out of the scenes and fills Pieces, Assets and LineClips. The scene
/// builders in Scenes then read these to fill their serialized fields.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// Each name becomes a prefab holding an AudioSource with a silent half-second clip, registered
    /// as a resource under that name.
    /// </summary>
    static readonly string[] Sounds =
    {
        "ButtonAudio", "ItemAudio", "Store_SignIn_Item_Music", "Gameover_Gameover_Music", "Level_X2_Music",
        "Level_Refresh_Music", "Level_Star_Music", "AS1000tBoom", "ASLineMusic", "ASSurpriseMusic", "ASMouseUpMusic",
    };

    /// <summary>
    /// Each name becomes a prefab with a ParticleSystem, registered under that name.
    /// </summary>
    static readonly string[] Effects =
    {
        "MyEffect_Blue", "MyEffect_Green", "MyEffect_Red", "MyEffect_Yellow", "MyPSHelp粒子", "MyPieceYuanQuan",
        "MySmoke", "MyPS1000tBoom", "MyPSEffect", "Level_MyStar",
    };

    /// <summary>
    /// Music is registered under its full path, but the clip is named after the part after the
    /// first '/'. For example, "Music/main_Bg_music" gives the clip "main_Bg_music", 120 seconds
    /// long.
    /// </summary>
    static readonly string[] Music = { "Music/main_Bg_music", "Music/level_Bg_music" };

    // The line colour of each piece type (the last is the empty cell).
    static readonly Color[] sColors =
    {
        new Color32(255, 152, 0, 255), new Color32(33, 150, 243, 255), new Color32(76, 175, 80, 255), new Color32(233, 30, 99, 255),
        new Color32(156, 39, 176, 255), new Color32(255, 235, 59, 255), new Color32(0, 188, 212, 255), new Color32(244, 67, 54, 255),
        new Color32(121, 85, 72, 255), new Color32(63, 81, 181, 255), new Color32(205, 220, 57, 255), new Color32(255, 87, 34, 255),
        new Color32(0, 150, 136, 255), new Color32(103, 58, 183, 255), new Color32(139, 195, 74, 255), new Color32(255, 193, 7, 255),
        new Color32(96, 125, 139, 255), new Color32(3, 169, 244, 255), new Color32(158, 158, 158, 255), new Color32(255, 255, 255, 255),
        new Color32(0, 0, 0, 0),
    };

    // Piece prefabs by type (every number type and the empty cell), and the other prefabs the scenes reference.
    public static Dictionary<Grid.Piece3dType, GameObject> Pieces { get; private set; }
    /// <summary>
    /// Prefabs keyed by their name, read by the scene builders (for example "bgCell", "finger",
    /// "day3_reward").
    /// </summary>
    public static Dictionary<string, GameObject> Assets { get; private set; }
    /// <summary>
    /// Nine silent clips named "line1" to "line9", handed to Grid and Root as their clips.
    /// </summary>
    public static AudioClip[] LineClips { get; private set; }

    // Makes every asset and registers the Resources; after each EngineHost.Reset.
    public static void Register()
    {
        foreach (string name in Sounds)
        {
            AudioSource source = Prefab(name, typeof(AudioSource)).GetComponent<AudioSource>();
            source.clip = Clip(name, 0.5f);
            EngineHost.RegisterResource(name, source.gameObject);
        }
        foreach (string name in Effects)
        {
            EngineHost.RegisterResource(name, Prefab(name, typeof(ParticleSystem)));
        }
        // The X2 effect gets a "Ring" child that is also a particle system. It is registered under
        // its own name.
        GameObject x2Effect = Prefab("MyX2Effect_Green", typeof(ParticleSystem));
        Node("Ring", x2Effect.transform, typeof(ParticleSystem));
        EngineHost.RegisterResource(x2Effect.name, x2Effect);
        foreach (string path in Music)
        {
            EngineHost.RegisterResource(path, Clip(path.Substring(path.IndexOf('/') + 1), 120));
        }

        Pieces = new Dictionary<Grid.Piece3dType, GameObject>();
        // This loop relies on the number types running contiguously from num2 up to empty, with
        // empty last. Every type in that range gets a prefab.
        for (Grid.Piece3dType type = Grid.Piece3dType.num2; type <= Grid.Piece3dType.empty; type++)
        {
            Pieces[type] = Piece(type.ToString(), type);
        }
        for (Grid.Piece3dType type = Grid.Piece3dType.num2; type <= Grid.Piece3dType.num16; type++)
        {
            // The resource name doubles with each type: a type whose value is n gets "help_"
            // followed by 2 << n. For example, value 0 gives "help_2" and value 3 gives "help_16".
            EngineHost.RegisterResource("help_" + (2 << (int)type), Piece("help_" + (2 << (int)type), type));
        }
        Assets = new Dictionary<string, GameObject>();
        Assets["bgCell"] = Prefab("bgCell", typeof(Image));
        foreach (string name in new[] { "finger", "X2Mask", "ChuiZi1000t" })
        {
            Assets[name] = Prefab(name);
        }
        // Seven reward prefabs, "day1_reward" to "day7_reward". Each is tagged "day1" to "day7"
        // and has a "Point" child.
        for (int day = 1; day <= 7; day++)
        {
            GameObject reward = Prefab("day" + day + "_reward", typeof(Image));
            reward.tag = "day" + day;
            Node("Point", reward.transform);
            Assets[reward.name] = reward;
        }
        // Each store reward prefab gets a "PPoint" child.
        foreach (string name in new[] { "x2sub4", "x2sub1", "clear3", "clear1", "refresh2", "refresh1" })
        {
            Assets[name] = Prefab(name, typeof(Image));
            Node("PPoint", Assets[name].transform);
        }
        Assets["upstep3"] = Prefab("upstep3", typeof(Text));
        Assets["upstep3"].GetComponent<Text>().text = "+3";
        LineClips = new AudioClip[9];
        for (int i = 0; i < LineClips.Length; i++)
        {
            LineClips[i] = Clip("line" + (i + 1), 0.5f);
        }

        // The "/DDShareComponents" root that Game.ReachableScenes looks for comes from this
        // prefab. Its "iPhoneBang" child carries _DDiPhoneBangSwitch and a Text.
        GameObject shareComponents = Prefab("DDShareComponents");
        GameObject bang = Node("iPhoneBang", shareComponents.transform, typeof(Image), typeof(_DDiPhoneBangSwitch));
        Node("Text", bang.transform, typeof(Text));
        EngineHost.RegisterResource(shareComponents.name, shareComponents);
        EngineHost.RegisterResource("DDShare", Prefab("DDShare", typeof(VSSHARE)));
        EngineHost.RegisterResource("SelfAdTemplate", SelfAdTemplate());
        EngineHost.RegisterResource("DDIndicator", Prefab("DDIndicator", typeof(Image)));
        EngineHost.RegisterResource("DDTextureSizeInPack", Prefab("DDTextureSizeInPack", typeof(DDTexturesSizeInPack)));
    }

    public static Color ColorOf(Grid.Piece3dType aType)
    {
        // The enum's integer value is the index into sColors, so a value past the table's end
        // throws IndexOutOfRangeException.
        return sColors[(int)aType];
    }

    static LinePiece3d.LineColor[] LineColors()
    {
        // One entry per colour in the table, with type i paired with colour i. Each call returns a
        // new array, so no two pieces share one.
        var colors = new LinePiece3d.LineColor[sColors.Length];
        for (int i = 0; i < colors.Length; i++)
        {
            colors[i] = new LinePiece3d.LineColor { type = (Grid.Piece3dType)i, color = sColors[i] };
        }
        return colors;
    }

    // A piece: GamePiece3d, its number, line colours, a particle system and a "model" child; empty cells don't move.
    static GameObject Piece(string aName, Grid.Piece3dType aType)
    {
        // Every piece, the empty cell included, has a ParticleSystem, GamePiece3d, NumberPiece3d
        // and LinePiece3d.
        GameObject go = Prefab(aName, typeof(ParticleSystem), typeof(GamePiece3d), typeof(NumberPiece3d), typeof(LinePiece3d));
        if (aType != Grid.Piece3dType.empty)
        {
            go.AddComponent<MovablePiece3d>();
            Node("model", go.transform);
        }
        go.GetComponent<LinePiece3d>().lineColors = LineColors();
        return go;
    }

    static GameObject SelfAdTemplate()
    {
        // Builds the ad popup prefab with four blank 512 by 512 sprites, a "Download" button whose
        // Image is the background, and an "X" close button.
        GameObject go = Prefab("SelfAdTemplate", typeof(Image), typeof(SelfAdTemplateAI));
        SelfAdTemplateAI ai = go.GetComponent<SelfAdTemplateAI>();
        ai.mSprites = new[] { Sprite("ad0", 512, 512), Sprite("ad1", 512, 512), Sprite("adInstalled0", 512, 512), Sprite("adInstalled1", 512, 512) };
        Button download = Node("Download", go.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
        ai.mBgImage = download.GetComponent<Image>();
        ai.mXButton = Node("X", go.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
        PersistentCalls calls = go.AddComponent<PersistentCalls>();
        // mButtons[i] is wired to mCalls[i], so Download calls OnDownload and X calls OnClose.
        calls.mButtons = new[] { download, ai.mXButton };
        calls.mCalls = new UnityAction[] { ai.OnDownload, ai.OnClose };
        // The two close-button images are children of the X button, not of the template.
        ai.mXBlack = Node("XBlack", ai.mXButton.transform, typeof(Image)).GetComponent<Image>();
        ai.mXWhite = Node("XWhite", ai.mXButton.transform, typeof(Image)).GetComponent<Image>();
        return go;
    }

    // A prefab object (outside any scene) with a RectTransform and these components.
    public static GameObject Prefab(string aName, params Type[] aComponents)
    {
        GameObject go = EngineHost.MakePrefab(aName);
        go.AddComponent<RectTransform>();
        foreach (Type type in aComponents)
        {
            go.AddComponent(type);
        }
        return go;
    }

    // A child of aParent (a scene root when null) with a RectTransform and these components; a prefab's child stays out of the scenes.
    public static GameObject Node(string aName, Transform aParent, params Type[] aComponents)
    {
        GameObject go;
        // If the parent is outside every scene, the new object is also made as a prefab object, so
        // it stays out of the scenes along with its parent. Otherwise new GameObject creates it in
        // the active scene.
        if (aParent != null && !aParent.gameObject.scene.IsValid())
        {
            go = EngineHost.MakePrefab(aName);
            go.AddComponent<RectTransform>();
        }
        else
        {
            go = new GameObject(aName, typeof(RectTransform));
        }
        if (aParent != null)
        {
            // Passing false keeps the new object's local position, rotation and scale as they are
            // under the new parent.
            go.transform.SetParent(aParent, false);
        }
        foreach (Type type in aComponents)
        {
            go.AddComponent(type);
        }
        return go;
    }

    public static Sprite Sprite(string aName, int aWidth = 100, int aHeight = 100)
    {
        // A blank texture of the given size with the pivot at its centre. Without sizes it is 100
        // by 100.
        Sprite sprite = UnityEngine.Sprite.Create(new Texture2D(aWidth, aHeight), new Rect(0, 0, aWidth, aHeight), new Vector2(0.5f, 0.5f));
        sprite.name = aName;
        return sprite;
    }

    public static AudioClip Clip(string aName, float aSeconds)
    {
        // The clip is silent, mono, at 44100 Hz, with seconds times 44100 samples. For example,
        // 0.5 seconds gives 22050 samples and 120 seconds gives 5292000.
        return AudioClip.Create(aName, (int)(aSeconds * 44100), 1, 44100, false);
    }

    public static Text Text(string aName, Transform aParent, string aText = "")
    {
        Text text = Node(aName, aParent, typeof(Text)).GetComponent<Text>();
        text.text = aText;
        return text;
    }

    public static Image Image(string aName, Transform aParent, Sprite aSprite = null)
    {
        Image image = Node(aName, aParent, typeof(Image)).GetComponent<Image>();
        image.sprite = aSprite;
        return image;
    }

    // A button as the menus have it: an Image and a Button, with the icon in an "Image" child.
    public static Button Button(string aName, Transform aParent, string aIcon = null)
    {
        // The icon child is named "Image", which Scenes.MusicIcons and the icon list in
        // Commands.Show both rely on.
        Button button = Node(aName, aParent, typeof(Image), typeof(Button)).GetComponent<Button>();
        // The icon's sprite name is aIcon when given, otherwise the button name without "_Button".
        // For example, "Help_Button" gives "Help", while "Day1_Button" with "Lock" gives "Lock".
        Image("Image", button.transform, Sprite(aIcon ?? aName.Replace("_Button", "")));
        return button;
    }
}

// A prefab's onClick calls set in the inspector: serialized with the prefab, so each Instantiate copy binds its own buttons.
public class PersistentCalls : MonoBehaviour
{
    /// <summary>
    /// The buttons, paired by index with mCalls.
    /// </summary>
    public Button[] mButtons;
    /// <summary>
    /// The listeners, one per button. Awake indexes this array by mButtons.Length, so it must be at
    /// least as long as mButtons.
    /// </summary>
    public UnityAction[] mCalls;

    /// <summary>
    /// The listeners are added when the object wakes, so each copy wires up its own buttons and the
    /// prefab itself gets none.
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < mButtons.Length; i++)
        {
            mButtons[i].onClick.AddListener(mCalls[i]);
        }
    }
}
