/*
 * Scene-hierarchy paths that the pause canvas passes to GameObject.Find to locate its buttons
 * under the Pause_panel object.
 */
using UnityEngine;

public class PauseSceneUiStrName {
    public const string Close_Button = "Pause_panel/Close_Button";
    public const string Restart_Button = "Pause_panel/Restart_Button";
    public const string Resume_Button = "Pause_panel/Resume_Button";
    public const string Music_Button = "Pause_panel/Music_Button";

    public const string Share_Button = "Pause_panel/Share_Button";
    public const string AppStore_Button = "Pause_panel/AppStore_Button";

}
