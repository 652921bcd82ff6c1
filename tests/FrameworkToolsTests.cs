// The framework's tools: delays, state machines, data and scene helpers, UI components, DDAssert, DDMsg, links, test scripts, UT mail.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using PaperPlaneTools;
using RENLAVO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Clipboard = System.Windows.Forms.Clipboard;
using Object = UnityEngine.Object;

/// <summary>
/// Checks the framework's delay, state-machine, data, scene, UI, assert, message-box, link,
/// test-scene and mail helpers against a simulated engine host. Each fact calls World.Fresh or
/// World.FreshGame first, then drives time with EngineHost.Step or EngineHost.Wait and injects
/// touches, mouse, screen size or application pause. Results are read from counters and logs
/// captured by lambdas, from transforms, or from the recorded Alert.sShown, Application.OpenedURLs
/// and AndroidJavaObject.Calls lists. The nested Step enum, FSM subclasses and LogState give the
/// state-machine facts concrete types that write each enter, update and exit call into one shared
/// string list, so the exact call order can be compared.
/// </summary>
public class FrameworkToolsTests
{
    /// <summary>
    /// Compares by distance below 0.05 rather than exact equality, so float rounding in layout math
    /// doesn't fail a check, and the failure message shows both vectors.
    /// </summary>
    static void Near(Vector3 aExpected, Vector3 aActual)
    {
        Assert.True((aExpected - aActual).magnitude < 0.05f, aExpected + " != " + aActual);
    }

    [Fact]
    public void DDDelay_TaggedOnceRepeatEveryFrame_KillAndDump()
    {
        World.Fresh();
        // After Wait(1f) the test expects: once fired 1 time at 0.5 s, repeat fired 3 times (0.25,
        // 0.5, 0.75), the per-frame call ran 30 times, and the payload overload passed 7 into its
        // callback.
        int once = 0, repeat = 0, frames = 0, arg = 0;
        DDDelay.DelayCall("once", 0.5f, () => once++);
        DDDelay.DelayCallRepeat("repeat", 0.25f, () => repeat++);
        DDDelay.DelayCallEveryFrame("frame", () => frames++);
        DDDelay.DelayCall(0.1f, (int a) => arg = a, 7);
        EngineHost.Wait(1f);
        Assert.Equal(new[] { 1, 3, 30, 7 }, new[] { once, repeat, frames, arg });
        Assert.False(DDDelay.DelayContains("once"));
        // The dump lists only live tagged delays, one "tag, state" line each in the order they
        // were added; the finished "once" and the untagged payload delay are gone.
        Assert.Equal("repeat, running\nframe, running\n", DDDelay.DelayDump());
        // DelayKill returns how many delays carried that tag, here exactly one.
        Assert.Equal(1, DDDelay.DelayKill("repeat"));
        DDDelay.DelayKillAll();
        EngineHost.Wait(1f);
        // Neither count moved after a further second, so both the tag kill and DelayKillAll
        // stopped their delays.
        Assert.Equal(new[] { 3, 30 }, new[] { repeat, frames });
    }

    [Fact]
    public void DDDelay_PausedTimeDoesNotCount_AndDelaysEndWithTheirObject()
    {
        World.Fresh();
        int calls = 0;
        GameObject owner = new GameObject("owner");
        owner.DelayCall("t", 1f, () => calls++);
        owner.DelayCallRepeat("r", 0.1f, () => calls += 100);
        // Halfway through "t", with "r" having ticked about five times; the pause below must
        // freeze both.
        EngineHost.Wait(0.5f);
        Assert.True(owner.DelayPauseAll());
        // Reset so that only calls made after the pause are counted.
        calls = 0;
        EngineHost.Wait(1f);
        // Only "t" resumes; it still has 0.5 s left, because the paused second did not count
        // toward it.
        Assert.True(owner.DelayResume("t"));
        // 0.4 s is short of the remaining 0.5 s, so nothing fires yet; at 0.6 s "t" fires once.
        EngineHost.Wait(0.4f);
        Assert.Equal(0, calls);
        EngineHost.Wait(0.2f);
        Assert.Equal(1, calls);
        Assert.True(owner.DelayResumeAll());
        EngineHost.Wait(0.5f);
        // With "r" resumed for 0.5 s at a 0.1 s period it fires 4 to 6 times at +100 each, on top
        // of the 1 from "t", hence 401 to 601.
        Assert.InRange(calls, 401, 601);
        Object.Destroy(owner);
        // One step lets the destroy take effect before the later wait is measured, which expects
        // delays tied to the object to end with it.
        EngineHost.Step();
        calls = 0;
        EngineHost.Wait(0.5f);
        Assert.Equal(0, calls);
    }

    [Fact]
    public void RealTimeAndMainThreadDelays_AndApplicationPauseCallbacks()
    {
        World.Fresh();
        var log = new List<string>();
        // With a time scale of zero, the scaled DDDelay below never fires, while the real-time and
        // MT delays must still run.
        Time.timeScale = 0f;
        DDRealTimeDelayCall.sInstance.DelayCall(0.5f, () => log.Add("real"));
        DDDelay.DelayCall(0.1f, () => log.Add("scaled"));
        DDMTDelayCallManager manager = DDMTDelayCallManager.sInstance;
        manager.MTDelayCall(0.6f, () => log.Add("mt"));
        // MTDelayCall returns its enumerator as a handle for MTKillDelayCall; one handle is killed
        // before any frame runs and the other after two frames.
        IEnumerator killedWaiting = manager.MTDelayCall(0.6f, () => log.Add("killed before start"));
        IEnumerator killedRunning = manager.MTDelayCall(0.6f, () => log.Add("killed running"));
        manager.MTKillDelayCall(killedWaiting);
        EngineHost.Step(2);
        manager.MTKillDelayCall(killedRunning);
        EngineHost.Wait(1f);
        // Neither killed call nor the scaled call appears, and "real" (0.5 s) comes before "mt"
        // (0.6 s).
        Assert.Equal(new[] { "real", "mt" }, log);

        var pauses = new List<bool>();
        // The throwing callback is added first, and the test expects the next callback to receive
        // both pause states regardless.
        DDApplicationPause.sInstance.AddApplicationPauseCallback(p => { throw new InvalidOperationException(); });
        DDApplicationPause.sInstance.AddApplicationPauseCallback(pauses.Add);
        EngineHost.SetApplicationPause(true);
        EngineHost.SetApplicationPause(false);
        Assert.Equal(new[] { true, false }, pauses);
    }

    [Fact]
    public void DDFsm_EntersDefaultSwitchesWithData_AndASwitchInsideEnterLeavesTheFirstState()
    {
        var log = new List<string>();
        var fsm = new TestFsm();
        // A's enter returns false, so A does not finish on entry and takes updates until the
        // queued switch.
        fsm.AddState(new LogState<TestFsm>(Step.A, log, aEnter: s => false));
        fsm.AddState(new LogState<TestFsm>(Step.B, log));
        fsm.pDefaultKey = Step.A;
        // The first UpdateFsm enters the default A and updates it once, and the test expects false
        // here.
        Assert.False(fsm.UpdateFsm());
        // The 5 travels as aData[0] into B's EnterState, giving the log line "enter B 5"; the
        // switch happens on the next UpdateFsm, after one more "update A".
        fsm.SetNextState(Step.B, 5);
        Assert.True(fsm.UpdateFsm());
        Assert.Equal(new[] { "enter A", "update A", "update A", "exit A", "enter B 5" }, log);

        log.Clear();
        fsm = new TestFsm();
        // A requests B from inside its own EnterState.
        fsm.AddState(new LogState<TestFsm>(Step.A, log, aEnter: s => { s.pParentFsm.SetNextState(Step.B); return false; }));
        fsm.AddState(new LogState<TestFsm>(Step.B, log));
        fsm.SetNextState(Step.A);
        // The key is already B right after SetNextState(A), and the log shows A got no update, so
        // the nested request replaced A before SetNextState returned.
        Assert.Equal(Step.B, fsm.pKey);
        Assert.True(fsm.UpdateFsm());
        Assert.Equal(new[] { "enter A", "exit A", "enter B" }, log);
    }

    [Fact]
    public void DDMonoBehaviourFsm_AndStateFsmWithChildFsm()
    {
        World.Fresh();
        var log = new List<string>();
        MonoFsm mono = new GameObject("fsm").AddComponent<MonoFsm>();
        // The key is set directly once pStateFrameCount passes 1, which the log shows happens on
        // A's third update.
        mono.AddState(new LogState<MonoFsm>(Step.A, log, aEnter: s => false, aUpdate: s => { if (s.pStateFrameCount > 1) s.pParentFsm.pKey = Step.B; return false; }));
        mono.AddState(new LogState<MonoFsm>(Step.B, log));
        // A is current before any frame runs, with no pDefaultKey set.
        Assert.Equal(Step.A, mono.pKey);
        // MonoFsm.Update calls UpdateFsm on each of the three frames, giving the three "update A"
        // entries before the exit.
        EngineHost.Step(3);
        Assert.Equal(Step.B, mono.pKey);
        Assert.Equal(new[] { "enter A", "update A", "update A", "update A", "exit A", "enter B" }, log);

        log.Clear();
        var child = new ChildFsm();
        var play = new PlayState(child);
        // States added to the PlayState go to its child machine, where A asks for B once its frame
        // count is above zero.
        play.AddState(new LogState<ChildFsm>(Step.A, log, aEnter: s => false, aUpdate: s => { if (s.pStateFrameCount > 0) s.pParentFsm.SetNextState(Step.B); return false; }));
        play.AddState(new LogState<ChildFsm>(Step.B, log));
        play.pDefaultKey = Step.A;
        var fsm = new TestFsm();
        fsm.AddState(play);
        fsm.SetNextState(Step.C);
        Assert.True(fsm.UpdateFsm());
        // The outer machine sits in C, the PlayState's key, while play.pKey reports the child's
        // current key, B.
        Assert.Equal(new[] { Step.C, Step.B }, new[] { fsm.pKey, play.pKey });
        // A single outer UpdateFsm leaves the child having entered A, updated twice and moved to
        // B.
        Assert.Equal(new[] { "enter A", "update A", "update A", "exit A", "enter B" }, log);
    }

    [Fact]
    public void DataHelpers_FilesIniAndGlobalData()
    {
        World.FreshGame();
        DDString.writeWritableFile("note.txt", "a longer text");
        // A shorter text written over a longer one must fully replace it, leaving no tail of the
        // first write.
        DDString.writeWritableFile("note.txt", "短文");
        Assert.Equal("短文", DDString.fromWritableFile("note.txt"));

        var ini = new DDIni();
        // The input mixes CRLF and LF endings, spaces around "=", a ";" comment line and an [ad]
        // section; the two-argument getters read keys that come before any section.
        ini.OpenFromString("top=3\r\nscale = 0.5\n; note\n[ad]\non=true\noff=0\nname=self ad\n");
        Assert.Equal(3, ini.GetInt("top", 0));
        Assert.Equal(0.5f, ini.GetFloat("scale", 0));
        Assert.True(ini.GetBool("ad", "on", false));
        Assert.False(ini.GetBool("ad", "off", true));
        // [ad] has no "top", so the default 9 comes back; a section does not fall back to
        // top-level keys.
        Assert.Equal(9, ini.GetInt("ad", "top", 9));
        ini.SetValue("ad", "count", 5);
        ini.SetValue("top", 4);
        ini.WriteToSaveDir("ad.ini");
        var saved = new DDIni();
        saved.OpenFromSaveDir("ad.ini");
        // Both the new section key and the overwritten top-level key survive writing to and
        // reading from the save directory.
        Assert.Equal(new[] { 5, 4 }, new[] { saved.GetInt("ad", "count", 0), saved.GetInt("top", 0) });
        Assert.True(saved.ContainsKey("ad", "name"));

        // With no store URL set, the id reads as the placeholder text.
        Assert.Equal("YOUR_APP_ID", DDGlobalData.APPSTORE_STOREID);
        DDGlobalData.APPSTORE_URL = "https://itunes.apple.com/app/id789";
        // The id is taken from the URL: ".../app/id789" yields "789".
        Assert.Equal("789", DDGlobalData.APPSTORE_STOREID);
        DDGlobalData.APPSTORE_URL = null;
        DDGlobalData.CheckGlobalData();
        // A null URL makes CheckGlobalData show an alert that names the APPSTORE_URL field.
        Assert.Contains(Alert.sShown, a => a.Message == "需要设置全局信息, label=APPSTORE_URL, null");
    }

    [Fact]
    public void SceneHelpers_PopupStackLayersClickableEventsAndPositionAt()
    {
        World.FreshGame();
        DDLoadLevel.PushScene("pause");
        // Two frames per push, after which the test expects the pushed scene to be loaded and
        // findable.
        EngineHost.Step(2);
        DDLoadLevel.PushScene("store");
        EngineHost.Step(2);
        Scene pause = SceneManager.GetSceneAt(1);
        Scene store = SceneManager.GetSceneAt(2);
        GameObject resume = pause.ddexFindDescendantGO("CanvasPause/Pause_panel/Resume_Button");
        GameObject close = store.ddexFindDescendant<Button>("Close_Button").gameObject;
        // Scene 1 (pause) is on POPUP1 and scene 2 (store) on POPUP2, so each pushed scene gets
        // the popup layer of its stack depth.
        Assert.Equal(new[] { (int)GameLayerMaskType.POPUP1, (int)GameLayerMaskType.POPUP2 }, new[] { resume.layer, close.layer });
        // Only the top-most popup is clickable; pause's button is blocked while store sits above
        // it.
        Assert.Equal(new[] { false, true }, new[] { DDCheckClickable.IsClickable(resume), DDCheckClickable.IsClickable(close) });
        // Popping one scene leaves the root and pause, making pause's button clickable again.
        DDLoadLevel.PopScene(1);
        EngineHost.Step(2);
        Assert.Equal(2, SceneManager.sceneCount);
        Assert.True(DDCheckClickable.IsClickable(resume.transform));
        // LoadRoot replaces the whole stack, leaving "level" as the only scene.
        DDLoadLevel.LoadRoot("level");
        EngineHost.Step(2);
        Assert.Equal("level", Game.TopScene.name);
        Assert.Equal(1, SceneManager.sceneCount);

        var got = new List<object>();
        var silver = GameEventType.YB_银币值变更消息;
        GameObject owner = new GameObject("listener");
        DDEvent.AddListener(owner, silver, got.Add, "user data");
        // Without an argument the listener receives the user data; when an argument is sent, the
        // listener receives the argument instead.
        DDEvent.SendEvent(silver);
        DDEvent.SendEvent(silver, 5);
        Object.Destroy(owner);
        // After the owner is destroyed and a frame passes, the listener is gone, so 6 is never
        // received.
        EngineHost.Step();
        DDEvent.SendEvent(silver, 6);
        Assert.Equal(new object[] { "user data", 5 }, got);

        // The expected values are in canvas-local units for the default screen.
        Near(new Vector3(-360, -520, 0), DDPositionAt.getPositionAt(0, 0));
        Near(new Vector3(0, 60, 0), DDPositionAt.getCenter中心坐标());
    }

    [Fact]
    public void UiComponents_TouchBangStarsAndFrameAnimation()
    {
        World.FreshGame();
        Image bang = Game.Find("DDShareComponents/iPhoneBang").GetComponent<Image>();
        // The notch cover starts fully transparent in both its image and its text.
        Assert.Equal(new[] { new Color(0, 0, 0, 0), new Color(1, 1, 1, 0) }, new[] { bang.color, bang.GetComponentInChildren<Text>().color });

        var touches = new List<string>();
        DDTouchSingle single = new GameObject("touch").AddComponent<DDTouchSingle>();
        // Positions are reported relative to where the touch began: 360 becomes 0, 410 becomes 50
        // with delta 50, and 560 becomes 200 with delta 150.
        single.AddCallback(t => { touches.Add(t.Phase + " " + t.Position.x + " " + t.DeltaPosition.x); return t.Position.x < 100; });
        foreach (var touch in new[] { (360, TouchPhase.Began), (410, TouchPhase.Moved), (410, TouchPhase.Stationary), (560, TouchPhase.Moved), (600, TouchPhase.Ended) })
        {
            EngineHost.SetTouches(new Touch { fingerId = 3, position = new Vector2(touch.Item1, 640), phase = touch.Item2 });
            EngineHost.Step();
        }
        // The Stationary and Ended touches never reach the callback in this run.
        Assert.Equal(new[] { "Began 0 0", "Moved 50 50", "Moved 200 150" }, touches);

        GameObject sky = Prefabs.Node("sky", null);
        Image star = Prefabs.Node("star", sky.transform, typeof(Image)).GetComponent<Image>();
        sky.AddComponent<Stars>();
        EngineHost.Wait(0.5f);
        // After half a second the star's alpha must be strictly between opaque and clear, so Stars
        // is fading it.
        Assert.InRange(star.color.a, 0.01f, 0.99f);

        Image frames = Prefabs.Node("frames", null, typeof(Image)).GetComponent<Image>();
        UGUIAnimationPlayer player = frames.gameObject.AddComponent<UGUIAnimationPlayer>();
        player.m_clips = Enumerable.Range(0, 3).Select(i => Sprite.Create(null, new Rect(), Vector2.zero)).ToArray();
        player.framsPerSecond = 10;
        // At the thirty frames per second implied by the first fact, 8 frames is 0.267 s, or frame
        // 2.67 at 10 fps, so the sprite is clip 2.
        EngineHost.Step(8);
        Assert.Same(player.m_clips[2], frames.sprite);
        // After 13 frames (0.433 s, frame 4.33) the playback has wrapped to 4 mod 3, which is clip
        // 1.
        EngineHost.Step(5);
        Assert.Same(player.m_clips[1], frames.sprite);
    }

    [Fact]
    public void DDPageView_SnapsToTheNearestPageAfterADrag()
    {
        World.Fresh();
        GameObject view = Prefabs.Node("Scroll View", null, typeof(ScrollRect));
        ((RectTransform)view.transform).sizeDelta = new Vector2(600, 400);
        ScrollRect scroll = view.GetComponent<ScrollRect>();
        scroll.viewport = (RectTransform)Prefabs.Node("Viewport", view.transform).transform;
        scroll.content = (RectTransform)Prefabs.Node("Content", scroll.viewport).transform;
        // A child left in the content beforehand, which the page view must remove when it builds
        // its pages.
        Prefabs.Node("Stray", scroll.content);
        DDPageView pages = view.AddComponent<DDPageView>();
        pages.mPageCount页数 = 3;
        var changes = new List<int>();
        pages.pageChanged事件 += changes.Add;
        EngineHost.Step(2);
        // Each generated page takes the view's 600×400 size.
        Assert.Equal(new Vector2(600, 400), pages.GetSubPage取子页(2).rect.size);
        Assert.Null(scroll.content.Find("Stray"));
        // Simulates a full drag: begin, one move by dx, one zero move so the drag ends at rest,
        // end, then 1.5 s for the snap to settle.
        Action<float> drag = dx =>
        {
            var data = new PointerEventData();
            foreach (IBeginDragHandler h in view.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
            data.delta = new Vector2(dx, 0);
            scroll.OnDrag(data);
            data.delta = Vector2.zero;
            scroll.OnDrag(data);
            foreach (IEndDragHandler h in view.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
            EngineHost.Wait(1.5f);
        };
        // 60 units is 10% of a 600-wide page, so the view snaps back to page 0 and raises no
        // change event.
        drag(-60);
        Assert.Equal(0f, scroll.horizontalNormalizedPosition, 3);
        // 120 units (20%) advances to page 1, which is normalized position 0.5 with three pages at
        // 0, 0.5 and 1.
        drag(-120);
        Assert.Equal(0.5f, scroll.horizontalNormalizedPosition, 3);
        // The current page's indicator turns white while the others take mPageIndicator页指示器颜色.
        Assert.Equal(Color.white, scroll.viewport.Find("Indicator1").GetComponent<Image>().color);
        Assert.Equal(pages.mPageIndicator页指示器颜色, scroll.viewport.Find("Indicator0").GetComponent<Image>().color);
        // A 400-unit drag the other way returns to page 0, so the events are 1 and then 0.
        drag(400);
        Assert.Equal(new[] { 1, 0 }, changes);
        // Jumps with no animation, so position 1 holds without any wait.
        pages.GotoPageImmediate立即跳到无动画(2);
        Assert.Equal(1f, scroll.horizontalNormalizedPosition, 3);
    }

    [Fact]
    public void DDPosition_PlacesBySpriteRect_AndScreenFitters()
    {
        World.Fresh();
        Sprite sprite = Sprite.Create(new Texture2D(720, 1280), new Rect(100, 200, 200, 100), Vector2.one * 0.5f);
        Func<bool, Vector3> place = iPhoneX =>
        {
            GameObject go = Prefabs.Node("placed", Prefabs.Node("Canvas", null).transform, typeof(Image));
            go.GetComponent<Image>().sprite = sprite;
            DDPosition position = go.AddComponent<DDPosition>();
            position.offsetX = 10;
            position.useIPhoneX = iPhoneX;
            EngineHost.Step();
            return go.transform.localPosition;
        };
        // The sprite rect centre (200, 250) minus the texture centre (360, 640) gives (-160,
        // -390), and offsetX adds 10, giving (-150, -390).
        Near(new Vector3(-150, -390, 0), place(true));
        GameObject bg = Prefabs.Node("bg", null, typeof(Image), typeof(DDBg));
        bg.GetComponent<Image>().sprite = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), Vector2.zero);
        bg.transform.localPosition = new Vector3(7, 7, 1);
        GameObject camera = Prefabs.Node("camera", null, typeof(Camera));
        camera.GetComponent<Camera>().orthographic = true;
        camera.AddComponent<DDCameraSizeRuntime>();
        CanvasScaler scaler = Prefabs.Node("canvas", null, typeof(CanvasScaler), typeof(DDCanvasRuntime)).GetComponent<CanvasScaler>();
        EngineHost.Step();
        Near(Vector3.one * 12.84f, bg.transform.localScale);
        Near(new Vector3(0, 0, 1), bg.transform.localPosition);
        // For a 1280-high screen at 100 pixels per unit the orthographic size is 1280 / 2 / 100 =
        // 6.4.
        Assert.Equal(6.4f, camera.GetComponent<Camera>().orthographicSize);
        Assert.Equal(1f, scaler.matchWidthOrHeight);

        // New screen size, so placements made after this point see 720×1600.
        EngineHost.SetScreenSize(720, 1600);
        Assert.Equal(-462.8f, place(true).y, 1);
        Assert.Equal(-514.1f, place(false).y, 1);
        // Fresh runtime components are added after the resize, and the test expects them to
        // recompute for the new screen.
        camera.AddComponent<DDCameraSizeRuntime>();
        scaler.gameObject.AddComponent<DDCanvasRuntime>();
        EngineHost.Step();
        // 1600 / 2 / 100 = 8; with the taller screen the scaler switches from matching height (1)
        // to matching width (0).
        Assert.Equal(8f, camera.GetComponent<Camera>().orthographicSize, 3);
        Assert.Equal(0f, scaler.matchWidthOrHeight);
    }

    [Fact]
    public void DDAssert_FailedCheckCopiesTheMessageAndShowsOneBoxPerTwoFrames()
    {
        World.Fresh();
        var clips = new List<string>();
        Exception error = null;
        // Windows Forms clipboard calls need a single-threaded apartment, so the checks run on an
        // STA thread and any exception is kept for the main thread to assert on.
        var thread = new Thread(() =>
        {
            try
            {
                Clipboard.SetText("before");
                // Passing checks must leave the clipboard as it was.
                DDAssert.IsTrue(true, "never");
                DDAssert.IsNull(null);
                clips.Add(Clipboard.GetText());
                // Every failed check copies its message with a fixed suffix to the clipboard.
                DDAssert.IsFalse(true, "first");
                clips.Add(Clipboard.GetText());
                // This failure comes in the same frame as the previous one, so it is copied but
                // shows no box.
                DDAssert.IsNull(new object(), "second");
                clips.Add(Clipboard.GetText());
                // After two frames the next failure may show a box again; with no message given,
                // the default 出错了 is used.
                EngineHost.Step(2);
                DDAssert.IsNotNull(null);
                clips.Add(Clipboard.GetText());
            }
            catch (Exception e)
            {
                error = e;
            }
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        thread.Join();
        Assert.Null(error);
        const string copied = "，DDAssert 堆栈信息已复制: \n堆栈空";
        Assert.Equal(new[] { "before", "first" + copied, "second" + copied, "出错了" + copied }, clips);
        Assert.Equal(new[] { "first" + copied, "出错了" + copied }, Alert.sShown.Select(a => a.Message));
    }

    [Fact]
    public void DDMsg_MessageAndConfirmBoxes()
    {
        World.Fresh();
        var answers = new List<bool>();
        // msgBox shows the title INFO with a single OK button; confirmBox defaults to YES/NO
        // unless labels are passed.
        DDMsg.msgBox("saved");
        DDMsg.confirmBox("Quit?", "Question", answers.Add);
        DDMsg.confirmBox("Rate us?", "Rate", answers.Add, "Sure", "Later");
        Assert.Equal(new[] { "INFO saved OK/", "Question Quit? YES/NO", "Rate Rate us? Sure/Later" },
            Alert.sShown.Select(a => a.Title + " " + a.Message + " " + a.PositiveButton + "/" + a.NegativeButton));
        // Pressing NO answers the first confirm with false and Sure answers the second with true,
        // in the order pressed.
        Assert.True(Game.PressAlert("NO"));
        Assert.True(Game.PressAlert("Sure"));
        Assert.Equal(new[] { false, true }, answers);
    }

    [Fact]
    public void Links_TwitterPageAndTheEditorAndStandaloneFallbacks()
    {
        World.FreshGame();
        DDTwiter.OpenTwitterPage();
        Assert.Equal(new[] { "https://twitter.com/examplestudio" }, Application.OpenedURLs);

        var empty = new DDEmptyImpl();
        // The empty implementation and the standalone fallbacks show alerts and open no URL, so
        // only the Twitter link is recorded.
        empty.moreapps.Open();
        empty.rate.Rate();
        new DDStandaloneRATE().Rate();
        new DDStandaloneMoreApps().Open();
        string bought = null;
        // Buying an unregistered item calls back with the id and an error string.
        empty.iap.Buy("gems", (id, err) => bought = id + ":" + err);
        Assert.Equal(new[] { "你点击了MoreApps", "这是评星功能", "你点击了MoreApps", "Buy时发现RegisterItem没有注册gems" }, Alert.sShown.Select(a => a.Message));
        Assert.Equal("gems:没有注册", bought);
        bool? rewarded = null;
        empty.ad.RewardAdShow(r => rewarded = r);
        // The empty ad implementation calls back before RewardAdShow returns.
        Assert.NotNull(rewarded);
        Assert.Single(Application.OpenedURLs);
    }

    [Fact]
    public void TestScene_TestAndTutorialScripts()
    {
        World.FreshGame();
        int silver = GamePref.sInstance.YB银币;
        DDLoadLevel.LoadRoot("Test");
        EngineHost.Step(2);
        Assert.Equal(new[] { "-1", "-1" }, new[] { Game.TextOf("D1"), Game.TextOf("D7") });
        Near(new Vector3(-120, -133.33f, 0), Game.Find("SetPosition").transform.localPosition);
        // The mouse is held over two frames, then released while a touch begins at (5, 6); the
        // scene shows the touch's x and adds one silver coin.
        EngineHost.SetMouse(new Vector2(100, 200), true);
        EngineHost.Step(2);
        Assert.StartsWith("Input 按下。c=1", Game.TextOf("Text (1)"));
        EngineHost.SetMouse(new Vector2(100, 200), false);
        EngineHost.SetTouches(new Touch { position = new Vector2(5, 6), phase = TouchPhase.Began });
        EngineHost.Step();
        Assert.StartsWith("Input 没有 按下。c=1", Game.TextOf("Text (1)"));
        Assert.StartsWith("Touch 按下。c=0", Game.TextOf("Text (2)"));
        Assert.Equal("5", Game.TextOf("Text"));
        Assert.Equal(silver + 1, GamePref.sInstance.YB银币);

        // After a second the scene's tweens have moved, bounced or rotated their objects, and
        // after another 1.5 s Test512k reaches its target.
        EngineHost.Wait(1f);
        Near(new Vector3(-2, 2, 0), Game.Find("CubeA").transform.position);
        Assert.InRange(Game.Find("SequenceCube").transform.position.y, 1f, 99f);
        Assert.InRange(Game.Find("ThirdDBrounce").transform.localScale.y, 1.01f, 1.1f);
        Assert.NotEqual(Quaternion.identity, Game.Find("ThirdDBrounceRotate").transform.rotation);
        Assert.NotEqual(0f, Game.Find("Test512k").transform.localPosition.z);
        Assert.NotEqual(Vector3.zero, Game.Find("TestCUbedo").transform.position);
        EngineHost.Wait(1.5f);
        Near(Game.Find("Test512kTarget").transform.localPosition, Game.Find("Test512k").transform.localPosition);
    }

    [Fact]
    public void MailImpl_ComposeHandsTheMessageToTheAndroidPlugin()
    {
        World.Fresh();
        string file = Path.Combine(Application.persistentDataPath, "shot.png");
        File.WriteAllBytes(file, new byte[] { 1 });
        // Disposed after Compose, so the attachment file handle is released once the call has been
        // recorded.
        using (var message = new UT.MailMessage { Subject = "Hi", Body = "<b>Body</b>", IsBodyHtml = true })
        {
            message.To.Add("a@example.com");
            message.To.Add(new System.Net.Mail.MailAddress("b@example.com", "Bee"));
            message.CC.Add("c@example.com");
            message.Attachments.Add(new System.Net.Mail.Attachment(file));
            UT.MailImpl.Compose(message, "Send feedback");
        }
        AndroidJavaCall call = Assert.Single(AndroidJavaObject.Calls);
        Assert.Equal("universal.tools.mail.Manager compose", call.ClassName + " " + call.Method);
        // The plugin receives, in order: the chooser title, To list, CC list, empty BCC, subject,
        // body, HTML flag and attachment paths, with a display name formatted as a quoted name
        // before the address in angle brackets.
        Assert.Equal(new object[] { "Send feedback", new[] { "a@example.com", "\"Bee\" <b@example.com>" }, new[] { "c@example.com" }, new string[0], "Hi", "<b>Body</b>", true, new[] { file } }, call.Args);
    }

    /// <summary>
    /// Keys for the state-machine facts; C is the key of the PlayState composite.
    /// </summary>
    public enum Step
    {
        A,
        B,
        C,
    }

    /// <summary>
    /// Closes DDFsm over Step and itself so states reach it with its own type through pParentFsm.
    /// </summary>
    public class TestFsm : DDFsm<Step, TestFsm>
    {
    }

    public class MonoFsm : DDMonoBehaviourFsm<Step, MonoFsm>
    {
        /// <summary>
        /// Drives the machine once per engine frame, which is what lets the mono fact count updates
        /// by steps.
        /// </summary>
        void Update()
        {
            UpdateFsm();
        }
    }

    /// <summary>
    /// The child machine type owned by a PlayState.
    /// </summary>
    public class ChildFsm : DDChildFsm<PlayState, Step, ChildFsm>
    {
    }

    public class PlayState : DDStateFsm<Step, TestFsm, PlayState, Step, ChildFsm>
    {
        /// <summary>
        /// Registers under Step.C in its parent and hands the child machine to the base, which its
        /// AddState, pDefaultKey and pKey then target.
        /// </summary>
        public PlayState(ChildFsm aChild) : base(Step.C, aChild)
        {
        }
    }

    // A state that logs its calls; unless told otherwise its Enter finishes it (as DDState's does) and its Update doesn't.
    public class LogState<F> : DDState<Step, F> where F : class, IDDFsm<Step, F>
    {
        readonly List<string> mLog;
        /// <summary>
        /// Optional hooks; when null, Enter reports finished and Update reports not finished.
        /// </summary>
        readonly Func<LogState<F>, bool> mEnter;
        readonly Func<LogState<F>, bool> mUpdate;

        public LogState(Step aKey, List<string> aLog, Func<LogState<F>, bool> aEnter = null, Func<LogState<F>, bool> aUpdate = null) : base(aKey)
        {
            mLog = aLog;
            mEnter = aEnter;
            mUpdate = aUpdate;
        }

        public override bool EnterState(DDState<Step, F> aPrevious, params object[] aData)
        {
            // Appends only the first data item, which gives log lines such as "enter B 5".
            mLog.Add("enter " + pStateKey + (aData.Length > 0 ? " " + aData[0] : ""));
            return mEnter == null || mEnter(this);
        }

        public override bool UpdateState()
        {
            mLog.Add("update " + pStateKey);
            return mUpdate != null && mUpdate(this);
        }

        public override void ExitState(DDState<Step, F> aNext)
        {
            mLog.Add("exit " + pStateKey);
        }
    }
}
