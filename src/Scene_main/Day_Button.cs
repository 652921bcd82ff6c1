/*
 * Per-day flag that CanvasSignIn sets on buttons of claimed days.
 */
using UnityEngine;

public class Day_Button : MonoBehaviour {
    public bool isSignIn {
        get;
        set;
    } = false;
}
