/*
 * Tests for the saved preference singleton and the object pool, each starting from World.Fresh so
 * no save or pooled object carries over from another test. The preference tests check the starting
 * values and that saved values survive an engine reset. They also check that each counter setter
 * sends its own event only after the new value is stored. The pool tests check that despawned
 * instances are reused with their line references cleared, and that button sounds follow the
 * "DDPool_AudioEnabled" switch and go back to the pool once played.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLAVO;
using UnityEngine;
using Xunit;

public class GameGlobalsTests
{
    // A fresh world; the caller stands where the scripts call from.
    static Transform FreshWorld()
    {
        World.Fresh();
        // The returned root is the caller passed to the pool, whose spawns are expected to land in
        // the same scene as this object.
        return new GameObject("Root").transform;
    }

    [Fact]
    public void GamePrefDefaultsAndValuesKeptAcrossReload()
    {
        FreshWorld();
        GamePref pref = GamePref.sInstance;
        Assert.Equal(new[] { -1, -1, -1, -1, -1, -1, -1 }, new[] { pref.D1, pref.D2, pref.D3, pref.D4, pref.D5, pref.D6, pref.D7 });
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, new[] { pref.X2, pref.ClearOne, pref.RefreshOneGrid, pref.UpStep, pref.YB银币, pref.BestScore });
        Assert.Equal(-1, pref.Enter_新手引导);

        pref.D3 = 17;
        pref.X2 = 2;
        pref.YB银币 = 350;
        pref.BestScore = 4096;
        pref.Enter_新手引导 = 1;
        pref.Save();
        // Values are read again only after the engine reset, so they must come from what Save
        // stored rather than from fields held in memory.
        EngineHost.Reset();

        Assert.Equal(new[] { 17, 2, 350, 4096, 1 }, new[] { pref.D3, pref.X2, pref.YB银币, pref.BestScore, pref.Enter_新手引导 });
        // D4 was never written, so after reloading it still has its default of -1 and not 0.
        Assert.Equal(-1, pref.D4);
    }

    [Fact]
    public void GamePrefCounterChangesReachListenersWithTheirValue()
    {
        GameObject owner = FreshWorld().gameObject;
        GamePref pref = GamePref.sInstance;
        var heard = new List<string>();
        var counters = new (GameEventType type, Action<int> set, Func<int> get)[]
        {
            (GameEventType.X2_道具数量变更消息, v => pref.X2 = v, () => pref.X2),
            (GameEventType.Clear消除_道具数量变更消息, v => pref.ClearOne = v, () => pref.ClearOne),
            (GameEventType.Refresh刷新_道具数量变更消息, v => pref.RefreshOneGrid = v, () => pref.RefreshOneGrid),
            (GameEventType.Upstep_回到上一步道具数量变更, v => pref.UpStep = v, () => pref.UpStep),
            (GameEventType.BestScore_最高分变更消息, v => pref.BestScore = v, () => pref.BestScore),
            (GameEventType.YB_银币值变更消息, v => pref.YB银币 = v, () => pref.YB银币),
        };
        foreach (var counter in counters)
        {
            // Each listener records the event type, the payload, and what the getter returns while
            // the event is being handled. Equal payload and getter values show that the field is
            // stored before the message goes out.
            DDEvent.AddListener(owner, counter.type, data => heard.Add(counter.type + "=" + data + "/" + counter.get()));
        }
        // Each counter gets its own value, 10 to 15, so a message carrying another counter's
        // value, or raised for the wrong counter, would not match.
        for (int i = 0; i < counters.Length; i++)
        {
            counters[i].set(10 + i);
        }
        // The heard list must match exactly in order and count, so each setter raises one event
        // and only its own.
        Assert.Equal(counters.Select((counter, i) => counter.type + "=" + (10 + i) + "/" + (10 + i)), heard);
    }

    [Fact]
    public void GamePoolReusesDespawnedInstancesAndClearsTheirLine()
    {
        Transform caller = FreshWorld();
        ParticleSystem piece = GamePool.Spawn_help_2(caller);
        LinePiece3d lineComponent = piece.GetComponent<LinePiece3d>();
        Assert.True(piece.gameObject.activeInHierarchy);
        Assert.True(piece.gameObject.scene == caller.gameObject.scene);
        // While the first piece is still out, a second spawn has to create a new instance.
        Assert.NotSame(piece, GamePool.Spawn_help_2(caller));

        lineComponent.line = GamePool.SpawnMyPSHelp粒子(caller);
        lineComponent.sixEffect = GamePool.SpawnMyEffect_Blue(caller);
        // The effect is despawned before its owner, and the line is set again after the owner is
        // despawned. The respawn below must clear both references anyway.
        GamePool.Despawn(lineComponent.sixEffect);
        GamePool.Despawn(piece);
        Assert.False(piece.gameObject.activeSelf);
        lineComponent.line = GamePool.SpawnMyPSHelp粒子(caller);

        // The despawned piece is handed out again, active and moved back into the caller's scene.
        Assert.Same(piece, GamePool.Spawn_help_2(caller));
        Assert.True(piece.gameObject.activeInHierarchy);
        Assert.True(piece.gameObject.scene == caller.gameObject.scene);
        Assert.Null(lineComponent.line);
        Assert.Null(lineComponent.sixEffect);

        GamePool.Despawn(piece);
        // The pooled object is destroyed while parked. After one frame the next spawn must still
        // return a live, active instance instead of the destroyed one.
        UnityEngine.Object.Destroy(piece.gameObject);
        EngineHost.Step(1);
        ParticleSystem next = GamePool.Spawn_help_2(caller);
        Assert.True(next != null && next.gameObject.activeInHierarchy);
    }

    [Fact]
    public void GamePoolSoundsPlayOnlyWithTheSoundSwitchOnAndReturnAfterPlaying()
    {
        Transform caller = FreshWorld();
        // With the switch at 0 the sound is not played, and two frames later it has already gone
        // back to the pool inactive.
        PlayerPrefs.SetInt("DDPool_AudioEnabled", 0);
        AudioSource muted = GamePool.SpawnButtonAudio(caller);
        Assert.False(muted.isPlaying);
        EngineHost.Step(2);
        Assert.False(muted.gameObject.activeSelf);

        PlayerPrefs.SetInt("DDPool_AudioEnabled", 1);
        AudioSource sound = GamePool.SpawnButtonAudio(caller);
        // Turning the switch on reuses the same pooled source, which now plays. It is still out at
        // 0.3 seconds and returned by 0.6.
        Assert.Same(muted, sound);
        Assert.True(sound.isPlaying);
        EngineHost.Wait(0.3f);
        Assert.True(sound.gameObject.activeSelf);
        EngineHost.Wait(0.3f);
        Assert.False(sound.gameObject.activeSelf);
    }
}
