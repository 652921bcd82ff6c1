// The typed commands of the player: one line each, the answer written out.
using System;
using System.IO;
using System.Linq;
using System.Text;
using RENLAVO;
using TalroDor.SharingSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>
    /// The "load" line joins Scenes.Names into this text once, when the class is first initialized.
    /// Scenes added to Names later would not show up here.
    /// </summary>
    static readonly string Help =
        "help                 this list\n" +
        "scenes               the loaded scenes, bottom to top\n" +
        "show                 the top scene: texts, buttons, board; the music, pages opened, texts shared, open alerts\n" +
        "tap <object path>    click a button or toggle (the end of its path is enough, e.g. tap Start_Button)\n" +
        "drag x,y x,y ...     a finger over board cells (indices as show prints them): pressed on the first, lifted on the last\n" +
        "wait <seconds>       let the game run\n" +
        "key <KeyCode>        press a key, e.g. key Escape\n" +
        "alert <button>       answer the open alert, e.g. alert YES\n" +
        "pause, resume        the app goes to the background and comes back\n" +
        "load <scene>         load a scene (popups go on top): " + string.Join(", ", Scenes.Names) + "\n" +
        "prefs                the saved game values\n" +
        "quit                 leave\n";

    // Runs one command line; false when the player should stop.
    public static bool Run(string aLine, TextWriter aOut)
    {
        // Only the space character separates words, and runs of spaces are collapsed. A tab stays
        // inside a word.
        string[] words = aLine.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            // A blank or all-space line does nothing and keeps the player running.
            return true;
        }
        // The argument is the rest of the trimmed line after the command word, with its inner
        // spaces kept. For example, "load  signIn " gives "signIn". It is null when the line is
        // only the command word. float.Parse and Enum.Parse then throw ArgumentNullException,
        // which is an ArgumentException, so only its message is printed.
        string argument = words.Length > 1 ? aLine.Trim().Substring(words[0].Length).Trim() : null;
        try
        {
            // Command words are matched exactly, so "Help" counts as unknown.
            switch (words[0])
            {
                case "help":
                    aOut.Write(Help);
                    break;
                case "scenes":
                    aOut.WriteLine(SceneList());
                    break;
                case "show":
                    aOut.Write(Show());
                    break;
                case "tap":
                    // Game.Tap throws ArgumentException "no object …" when no reachable object has
                    // that path or ends with it. The catch below prints only that message.
                    Game.Tap(argument);
                    break;
                case "drag":
                    // Each word after "drag" becomes one cell. For example, "drag 0,0 1,0 2,0"
                    // presses on (0,0), passes over (1,0) and lifts on (2,0). A word without a
                    // comma throws IndexOutOfRangeException, which the catch prints with its stack
                    // trace.
                    Game.Drag(words.Skip(1).Select(Cell).ToArray());
                    // After the finger lifts, one second of game time passes, the same as "wait
                    // 1", so the board's reaction has run before the next command.
                    EngineHost.Wait(1);
                    break;
                case "wait":
                    // The invariant culture makes "0.5" parse the same whatever the machine's
                    // locale.
                    EngineHost.Wait(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case "key":
                    // Enum.Parse ignores case here, so "key escape" finds KeyCode.Escape. An
                    // unknown name throws ArgumentException and only its message is printed.
                    Game.Key((KeyCode)Enum.Parse(typeof(KeyCode), argument, true));
                    break;
                case "alert":
                    if (!Game.PressAlert(argument))
                    {
                        aOut.WriteLine("no open alert has the button " + argument);
                    }
                    break;
                case "pause":
                case "resume":
                    // "pause" and "resume" share one case. The command word picks the flag, and
                    // one frame then lets the game's pause handlers run.
                    EngineHost.SetApplicationPause(words[0] == "pause");
                    EngineHost.Step(1);
                    break;
                case "load":
                    // Popups are stacked over the current scenes. Any other name replaces them as
                    // the new root. The two frames after either call let the new scene's Awake and
                    // Start run.
                    if (Scenes.Popups.Contains(argument))
                    {
                        DDLoadLevel.PushScene(argument);
                    }
                    else
                    {
                        DDLoadLevel.LoadRoot(argument);
                    }
                    EngineHost.Step(2);
                    break;
                case "prefs":
                    aOut.WriteLine(Prefs());
                    break;
                case "quit":
                    // This is the only command that returns false and ends the input loop in
                    // Program.Main.
                    return false;
                default:
                    aOut.WriteLine("unknown command " + words[0] + "; help lists the commands");
                    break;
            }
        }
        catch (Exception e)
        {
            // ArgumentException (including ArgumentNullException) and FormatException print only
            // their message. Any other exception prints its full ToString with the stack trace.
            // Either way the player keeps going.
            aOut.WriteLine(e is ArgumentException || e is FormatException ? e.Message : e.ToString());
        }
        return true;
    }

    /// <summary>
    /// Turns "x,y" into a cell, for example "2,3" into (2, 3). Parts after the second comma are
    /// ignored, so "1,2,9" gives (1, 2).
    /// </summary>
    static (int x, int y) Cell(string aWord)
    {
        string[] xy = aWord.Split(',');
        return (int.Parse(xy[0]), int.Parse(xy[1]));
    }

    /// <summary>
    /// Lists scenes in SceneManager order, so the last name is the top scene that Game.TopScene
    /// returns.
    /// </summary>
    static string SceneList()
    {
        var names = new string[SceneManager.sceneCount];
        for (int i = 0; i < names.Length; i++)
        {
            names[i] = SceneManager.GetSceneAt(i).name;
        }
        return "scenes: " + string.Join(", ", names);
    }

    /// <summary>
    /// Counts how many entries of Application.OpenedURLs earlier Show calls have printed. Each Show
    /// prints only the entries past this count.
    /// </summary>
    static int sUrlsShown;
    /// <summary>
    /// Counts how many entries of VSSHARE.sSharedTexts earlier Show calls have printed, the same
    /// way as sUrlsShown.
    /// </summary>
    static int sSharesShown;

    // The top scene as a person sees it: its texts, its buttons (with their icons), the board, the music,
    // the pages opened and texts shared since the last show, and the open alerts.
    static string Show()
    {
        // If a list has become shorter than the count already printed, the count drops to its
        // length. Otherwise the loops below would skip the new entries. For example, a count of 3
        // with a list of 1 becomes 1, and the next entry added is printed at index 1.
        sUrlsShown = Math.Min(sUrlsShown, Application.OpenedURLs.Count);
        sSharesShown = Math.Min(sSharesShown, VSSHARE.sSharedTexts.Count);
        var sb = new StringBuilder();
        Scene top = Game.TopScene;
        sb.AppendLine(SceneList() + " (top: " + top.name + ")");
        // Only the top scene's texts are listed, and GetComponentsInChildren skips inactive ones.
        foreach (GameObject root in top.GetRootGameObjects())
        {
            foreach (Text text in root.GetComponentsInChildren<Text>())
            {
                // Newlines are escaped so each text stays on one output line.
                sb.AppendLine("  text   " + Game.PathOf(text.transform) + " = \"" + text.text.Replace("\n", "\\n") + "\"");
            }
        }
        // Buttons come from every reachable scene, so the kept DDShareComponents objects are
        // listed too. Inactive ones are skipped.
        foreach (GameObject root in Game.ReachableScenes().SelectMany(scene => scene.GetRootGameObjects()))
        {
            foreach (Selectable button in root.GetComponentsInChildren<Selectable>())
            {
                sb.Append("  button " + Game.PathOf(button.transform));
                // The icons are the sprite names of Images under the button, leaving out the
                // button's own Image. A button made by Prefabs.Button("Start_Button", …) prints
                // "[Start]".
                var icons = button.GetComponentsInChildren<Image>().Where(i => i.gameObject != button.gameObject && i.sprite != null).Select(i => i.sprite.name);
                if (icons.Any())
                {
                    sb.Append(" [" + string.Join(",", icons) + "]");
                }
                if (button is Toggle)
                {
                    sb.Append(((Toggle)button).isOn ? " (on)" : " (off)");
                }
                // Ends the line. It marks a button not clickable when its component is disabled or
                // not interactable.
                sb.AppendLine(button.enabled && button.interactable ? "" : " (not clickable)");
            }
        }
        var pieces = Game.Pieces();
        if (pieces.Count > 0)
        {
            sb.AppendLine("  board (" + Game.Board().name + "; x,y=number):");
            // Pieces are grouped into rows by their rounded y position, with the highest row
            // printed first. Within a row, cells go left to right by x position.
            foreach (var row in pieces.GroupBy(p => (int)Math.Round(p.pos.y)).OrderByDescending(g => g.Key))
            {
                // Each cell prints its board indices and its score, or "." for an empty cell,
                // padded to 12 characters. For example: "0,0=2       1,0=.".
                var cells = row.OrderBy(p => p.pos.x).Select(p => (p.x + "," + p.y + "=" + (p.type == Grid.Piece3dType.empty ? "." : p.numberComponent.score.ToString())).PadRight(12));
                // TrimEnd drops the padding after the last cell of the row.
                sb.AppendLine(("    " + string.Concat(cells)).TrimEnd());
            }
        }
        // The leading slash limits the search to a root object of that name.
        GameObject music = GameObject.Find("/DDPoolMusic");
        if (music != null && music.GetComponent<AudioSource>().clip != null)
        {
            AudioSource source = music.GetComponent<AudioSource>();
            sb.AppendLine("  music  " + source.clip.name + (source.isPlaying ? " (playing)" : " (stopped)"));
        }
        for (; sUrlsShown < Application.OpenedURLs.Count; sUrlsShown++)
        {
            sb.AppendLine("  opened " + Application.OpenedURLs[sUrlsShown]);
        }
        for (; sSharesShown < VSSHARE.sSharedTexts.Count; sSharesShown++)
        {
            sb.AppendLine("  shared " + VSSHARE.sSharedTexts[sSharesShown]);
        }
        // Lists every open alert from the oldest to the newest. The negative button is shown only
        // when it is not null.
        foreach (PaperPlaneTools.Alert alert in PaperPlaneTools.Alert.sShown)
        {
            sb.AppendLine("  alert  " + alert.Title + ": " + alert.Message + " [" + alert.PositiveButton + (alert.NegativeButton != null ? "/" + alert.NegativeButton : "") + "]");
        }
        return sb.ToString();
    }

    /// <summary>
    /// Puts all the GamePref values shown on one line, with D1 to D7 joined by commas, and adds
    /// DDPool's music and sound switches.
    /// </summary>
    static string Prefs()
    {
        GamePref pref = GamePref.sInstance;
        return "X2=" + pref.X2 + " ClearOne=" + pref.ClearOne + " RefreshOneGrid=" + pref.RefreshOneGrid + " UpStep=" + pref.UpStep +
               " BestScore=" + pref.BestScore + " YB银币=" + pref.YB银币 + " Enter_新手引导=" + pref.Enter_新手引导 +
               " D1..D7=" + string.Join(",", new[] { pref.D1, pref.D2, pref.D3, pref.D4, pref.D5, pref.D6, pref.D7 }) +
               " music=" + (DDPool.GetMusicEnabled() ? "on" : "off") + " sound=" + (DDPool.GetAudioEnabled() ? "on" : "off");
    }
}
