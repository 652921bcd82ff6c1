// The player's side of a game: start it, let time pass, and feed input the way a person does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Game
{
    // The game launched anew, at the first scene "main" (loaded, Awake and Start run; the menu still sliding in),
    // or at another scene, as the editor plays the scene opened in it.
    public static void Start(string aScene = "main")
    {
        Launch();
        SceneManager.LoadScene(aScene);
        EngineHost.Step(2);
    }

    // The game launched anew, before its first scene: an empty world, the scenes and resources registered.
    public static void Launch()
    {
        ReloadStatics();
        EngineHost.Reset();
        Application.identifier = "com.welvetia.g1002";
        Scenes.Register();
    }

    // As Unity's domain reload before play: every static field of the game's assembly back to its initial value
    // (the host's settings PersistentDataPath and FrameTime kept).
    static void ReloadStatics()
    {
        string dataPath = EngineHost.PersistentDataPath;
        float frameTime = EngineHost.FrameTime;
        Type[] types = typeof(Grid).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters).ToArray();
        foreach (Type type in types)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
        }
        foreach (Type type in types)
        {
            if (type.TypeInitializer != null)
            {
                type.TypeInitializer.Invoke(null, null);
            }
        }
        EngineHost.PersistentDataPath = dataPath;
        EngineHost.FrameTime = frameTime;
    }

    public static Scene TopScene
    {
        get { return SceneManager.GetSceneAt(SceneManager.sceneCount - 1); }
    }

    // What a finger can reach: the top scene (a popup covers the scenes below), then the objects kept across scenes.
    public static List<Scene> ReachableScenes()
    {
        var scenes = new List<Scene> { TopScene };
        GameObject kept = GameObject.Find("/DDShareComponents");
        if (kept != null)
        {
            scenes.Add(kept.scene);
        }
        return scenes;
    }

    // The object at that path ("CanvasMain/Start_Button", or its end "Start_Button") in the reachable scenes; active ones first.
    public static GameObject Find(string aPath)
    {
        GameObject inactive = null;
        foreach (Scene scene in ReachableScenes())
        {
            foreach (GameObject root in scene.GetRootGameObjects())
            {
                foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
                {
                    string path = PathOf(t);
                    if (path == aPath || path.EndsWith("/" + aPath))
                    {
                        if (t.gameObject.activeInHierarchy)
                        {
                            return t.gameObject;
                        }
                        inactive = inactive ?? t.gameObject;
                    }
                }
            }
        }
        return inactive;
    }

    public static string PathOf(Transform aTransform)
    {
        return aTransform.parent == null ? aTransform.name : PathOf(aTransform.parent) + "/" + aTransform.name;
    }

    public static string TextOf(string aPath)
    {
        return Get(aPath).GetComponent<UnityEngine.UI.Text>().text;
    }

    // A click on the object (Button.OnPointerClick: only an active, enabled, interactable button reacts), then one frame.
    public static void Tap(string aPath)
    {
        foreach (IPointerClickHandler handler in Get(aPath).GetComponents<IPointerClickHandler>())
        {
            handler.OnPointerClick(new PointerEventData());
        }
        EngineHost.Step(1);
    }

    // A finger (the mouse) pressed on the first cell, moved over the others, lifted on the last; frames between.
    // Cells are the board's own indices: Grid's (column, row from the top), Root's as the tutorial keeps them.
    public static void Drag(params (int x, int y)[] aCells)
    {
        Vector2 point = Vector2.zero;
        foreach (var cell in aCells)
        {
            point = ScreenPoint(CellPosition(cell.x, cell.y));
            EngineHost.SetMouse(point, true);
            EngineHost.Step(2);
        }
        EngineHost.SetMouse(point, false);
        EngineHost.Step(1);
    }

    public static void Key(KeyCode aKey)
    {
        EngineHost.PressKey(aKey);
        EngineHost.Step(1);
    }

    // Presses that button of the newest alert that has it; false when no alert shows it.
    public static bool PressAlert(string aButton)
    {
        List<PaperPlaneTools.Alert> shown = PaperPlaneTools.Alert.sShown;
        for (int i = shown.Count - 1; i >= 0; i--)
        {
            if (shown[i].Press(aButton))
            {
                EngineHost.Step(1);
                return true;
            }
        }
        return false;
    }

    // The board of the top scene: the tutorial's Root or the level's Grid; null when it has none.
    public static MonoBehaviour Board()
    {
        if (Root.Instance != null && Root.Instance.gameObject.scene == TopScene)
        {
            return Root.Instance;
        }
        if (Grid.Instance != null && Grid.Instance.gameObject.scene == TopScene)
        {
            return Grid.Instance;
        }
        return null;
    }

    // The pieces on the board of the top scene.
    public static List<GamePiece3d> Pieces()
    {
        var pieces = new List<GamePiece3d>();
        MonoBehaviour board = Board();
        if (board is Grid)
        {
            foreach (GamePiece3d piece in ((Grid)board).pieces)
            {
                if (piece != null)
                {
                    pieces.Add(piece);
                }
            }
        }
        else if (board != null)
        {
            pieces.AddRange(board.GetComponentsInChildren<GamePiece3d>());
        }
        return pieces;
    }

    static GameObject Get(string aPath)
    {
        GameObject go = Find(aPath);
        if (go == null)
        {
            throw new ArgumentException("no object " + aPath);
        }
        return go;
    }

    static Vector3 CellPosition(int aX, int aY)
    {
        MonoBehaviour board = Board();
        if (board is Root)
        {
            return ((Root)board).GetHelp2position(aX, aY);
        }
        if (board is Grid)
        {
            return ((Grid)board).GetPosition(aX, aY);
        }
        throw new InvalidOperationException("no board in the scene " + TopScene.name);
    }

    // The screen point that DDTouchSingle turns into this canvas position (the inverse of its ConvertTo2DUI).
    static Vector2 ScreenPoint(Vector3 aCanvasPosition)
    {
        float aspect = RENLAVO.DDCameraSizeRuntime.GetScreenAspect();
        float scale = aspect < 1 ? 1 / aspect : aspect;
        if (Screen.width < Screen.height)
        {
            scale = aspect < 1 ? 1280 * scale / Screen.height : 720 * scale / Screen.width;
        }
        else
        {
            scale = aspect < 1 ? 1280 * scale / Screen.width : 720 * scale / Screen.height;
        }
        return new Vector2(aCanvasPosition.x / scale + Screen.width * 0.5f, aCanvasPosition.y / scale + Screen.height * 0.5f);
    }
}
