/*
 * Plays the game as a person would: it loads scenes, taps objects by name, drags across grid
 * cells, presses keys and answers alerts. It then checks the top scene, label texts, icon sprite
 * names, the music state and the saved GamePref counts. The helpers share Grid.Instance and
 * GamePref.sInstance. Put stages an exact board through the undo path, and Board reads it back in
 * the same text form, so one test can compare before and after. Each fact starts from a new save
 * folder through Menu, Level or World.FreshGame, and the waits give scene changes and animations
 * time to settle.
 */
using System;
using System.Linq;
using RENLAVO;
using TalroDor.SharingSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game as a person plays it, from the player's scenes, through taps, drags, keys and alerts; and the level's chain rule.
public class GamePlayTests
{
    // The main menu after start-up, the sign-in popup of a new day closed (aFresh: a new save, else the same save relaunched).
    static void Menu(bool aFresh = true)
    {
        if (aFresh)
        {
            World.FreshGame();
        }
        else
        {
            Game.Start();
        }
        EngineHost.Wait(2.5f);
        // The sign-in popup opens here because this save has no day claimed today. The start-up
        // test shows that with D1 set to today the menu comes up directly.
        Assert.Equal("signIn", Game.TopScene.name);
        Game.Tap("Close_Button");
        EngineHost.Wait(1.5f);
        Assert.Equal("main", Game.TopScene.name);
    }

    // The level as `load level` opens it, with these saved counts.
    static Grid Level(int aBest = 0, int aItems = 0)
    {
        World.FreshGame();
        GamePref pref = GamePref.sInstance;
        pref.BestScore = aBest;
        // All four item counters get the same count, so each item button starts from aItems.
        pref.X2 = pref.ClearOne = pref.RefreshOneGrid = pref.UpStep = aItems;
        DDLoadLevel.LoadRoot("level");
        EngineHost.Wait(1.2f);
        Assert.Equal("level", Game.TopScene.name);
        return Grid.Instance;
    }

    // A board (rows from the top, numbers by spaces, rows by '/') and score put in place through the undo history, the saved Undo count kept.
    static void Put(string aBoard, int aScore)
    {
        // Turning '/' into spaces gives 25 numbers in reading order, top row first. NoMove ends
        // with '/' so that a fifth row can be appended directly.
        string[] n = aBoard.Replace('/', ' ').Split(' ');
        var types = new Grid.Piece3dType[5, 5];
        for (int i = 0; i < 25; i++)
        {
            // i % 5 is the column and i / 5 the row. The piece type is log2 of the number minus 1,
            // so 2 becomes type 0, 8 type 2 and 16 type 3.
            types[i % 5, i / 5] = (Grid.Piece3dType)((int)Math.Log(int.Parse(n[i]), 2) - 1);
        }
        Grid.Instance.recordList.Add(new Grid.Record { types = types, score = aScore });
        // The record is restored through an undo, which uses up one Undo count. Adding one first
        // leaves the saved count as it was, and the record is consumed, so the history is empty
        // again afterwards.
        GamePref.sInstance.UpStep++;
        Grid.Instance.UpStep();
        EngineHost.Wait(1.1f);
    }

    // The board as Put takes it.
    static string Board()
    {
        // 2 << type reverses Put's mapping, so type 0 gives 2 and type 3 gives 16. Rows are read
        // from y = 0 at the top, with x across.
        return string.Join("/", Enumerable.Range(0, 5).Select(y => string.Join(" ", Enumerable.Range(0, 5).Select(x => 2 << (int)Grid.Instance.pieces[x, y].type))));
    }

    static string Row(int aY)
    {
        return Board().Split('/')[aY];
    }

    // Four rows without a move; with a fifth the board has none and the game is over.
    const string NoMove = "8 16 8 16 8/16 8 16 8 16/8 16 8 16 8/16 8 16 8 16/";

    static void GameOver(int aScore)
    {
        // The fifth row continues the 8/16 checkerboard under "16 8 16 8 16", so no two orthogonal
        // neighbours are equal.
        Put(NoMove + "8 16 8 16 8", aScore);
        EngineHost.Wait(2.5f);
        Assert.Equal("gameover", Game.TopScene.name);
    }

    static string Icon(string aButton)
    {
        return Game.Find(aButton + "/Image").GetComponent<Image>().sprite.name;
    }

    static string Music()
    {
        // The music source is one persistent object that lives across scene loads. The string
        // reports which clip it holds and whether it is playing.
        AudioSource source = GameObject.Find("/DDPoolMusic").GetComponent<AudioSource>();
        return source.clip.name + (source.isPlaying ? " playing" : " stopped");
    }

    // An item button's count label and whether its reward-ad mark shows.
    static string Item(string aButton)
    {
        return Game.TextOf(aButton + "/num/Text") + (Game.Find(aButton + "/ads").activeSelf ? "+ad" : "");
    }


    [Fact]
    public void StartUp_RegistersTheStoreShowsTheBannerBestScoreSignInMarkAndMusic()
    {
        World.FreshGame();
        GamePref.sInstance.BestScore = 512;
        // D1 set to today marks the first sign-in as already claimed, so start-up goes straight to
        // the menu and the sign-in icon shows as done.
        GamePref.sInstance.D1 = GamePref.Today;
        GamePref.sInstance.Save();
        Game.Start();
        EngineHost.Wait(3);

        Assert.Equal("main", Game.TopScene.name);
        Assert.True(Facebook.Unity.FB.IsInitialized);
        Assert.True(DDIap.sInstance.HasProductInfo());
        // Each short item id is registered under its own store product name.
        Assert.Equal(new[] { "g1002item01", "g1002item02", "g1002item03", "g1002item04" }, new[] { "item01", "item02", "item03", "item04" }.Select(DDIap.sInstance.GetProductName));
        Assert.Single(GoogleMobileAds.Api.BannerView.sShown);
        Assert.Equal("512", Game.TextOf("BestScore_Text"));
        Assert.Equal("SignIned", Icon("SignIn_Button"));
        Assert.Equal("main_Bg_music playing", Music());
        Assert.Empty(PaperPlaneTools.Alert.sShown);
    }

    [Fact]
    public void MusicSwitch_StopsAndStartsSwapsTheIconAndHoldsAcrossScenes()
    {
        Menu();
        Game.Tap("Music_Button");
        Assert.Equal("main_Bg_music stopped", Music());
        Assert.Equal("Mute", Icon("Music_Button"));
        // The switch is saved through DDPool, which is why the level and game-over scenes below
        // start from the muted state.
        Assert.False(DDPool.GetMusicEnabled());

        DDLoadLevel.LoadRoot("level");
        EngineHost.Wait(1.2f);
        Assert.Equal("main_Bg_music stopped", Music());
        Game.Tap("Pause_Button");
        EngineHost.Wait(1.2f);
        Assert.Equal("Mute", Icon("Music_Button"));
        Game.Tap("Music_Button");
        // Switching music on from the pause screen starts the level's clip, not the menu's.
        Assert.Equal("level_Bg_music playing", Music());
        Assert.Equal("Music", Icon("Music_Button"));
        EngineHost.Wait(0.6f);
        Game.Tap("Close_Button");
        EngineHost.Wait(1.5f);

        GameOver(0);
        Assert.Equal("Music", Icon("Music_Button"));
        Game.Tap("Music_Button");
        Assert.Equal("level_Bg_music stopped", Music());
        Assert.Equal("Mute", Icon("Music_Button"));
        EngineHost.Wait(0.6f);
        Game.Tap("Close_Button");
        EngineHost.Wait(1.5f);
        Assert.Equal("main", Game.TopScene.name);
        Assert.Equal("Mute", Icon("Music_Button"));
        // Back at the menu while muted, the source still holds the level clip, stopped; the menu
        // does not load its own music while the switch is off.
        Assert.Equal("level_Bg_music stopped", Music());
    }

    [Fact]
    public void StartButton_OpensTheTutorialTheFirstTimeThenTheLevel()
    {
        Menu();
        Game.Tap("Start_Button");
        EngineHost.Wait(1);
        // The tutorial scene opens on top of the menu, which remains the first loaded scene.
        Assert.Equal("help main", Game.TopScene.name + " " + UnityEngine.SceneManagement.SceneManager.GetSceneAt(0).name);

        // Once Enter_新手引导 is 0 the tutorial is skipped. The level then replaces every scene,
        // leaving only one loaded.
        GamePref.sInstance.Enter_新手引导 = 0;
        GamePref.sInstance.Save();
        Menu(false);
        Game.Tap("Start_Button");
        EngineHost.Wait(1);
        Assert.Equal("level", Game.TopScene.name);
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.sceneCount);
    }

    [Fact]
    public void Tutorial_WalkedToItsEnd_AFailedStepDealtAgain_ThenTheLevelAndLaterTheCloseButton()
    {
        Menu();
        Game.Tap("Start_Button");
        EngineHost.Wait(3);
        Assert.Equal("WELCOME!", Game.TextOf("UpTitle"));
        Game.Drag((0, 0), (0, 1));
        EngineHost.Wait(3);
        Assert.Equal("TRY TO MATCH ALL NUMBERS", Game.TextOf("UpTitle"));
        // This first drag does not complete the step. After the board is dealt again, the next two
        // drags do.
        Game.Drag((0, 1), (1, 1));
        EngineHost.Wait(1);
        Game.Drag((0, 0), (0, 1));
        EngineHost.Wait(2);
        Game.Drag((0, 1), (1, 1));
        EngineHost.Wait(3);
        Assert.Equal("LONG CHAINS GIVE MORE POINTS", Game.TextOf("UpTitle"));
        Game.Drag((0, 0), (0, 1));
        EngineHost.Wait(2);
        // At this step the board is nine pieces, all 2.
        Assert.Equal(Enumerable.Repeat(2, 9), Game.Pieces().Select(p => p.numberComponent.score));
        // The chain snakes through all nine cells of the three-by-three board, each orthogonally
        // next to the last.
        Game.Drag((0, 0), (0, 1), (0, 2), (1, 2), (1, 1), (1, 0), (2, 0), (2, 1), (2, 2));
        EngineHost.Wait(3);
        Assert.Equal("TOP PANEL SHOWS YOUR PROGRESS", Game.TextOf("UpTitle"));
        Game.Drag((0, 0), (0, 1), (1, 1), (1, 0));
        EngineHost.Wait(3);
        Assert.Equal(new[] { 4, 8, 8, 16 }, Game.Pieces().Select(p => p.numberComponent.score).OrderBy(n => n));

        Game.Tap("Refresh_Button");
        EngineHost.Wait(3.5f);
        Game.Tap("X2_Button");
        // After refreshing and arming X2, a one-cell drag on (0,0) doubles that piece.
        int before = Game.Pieces().Single(p => p.x == 0 && p.y == 0).numberComponent.score;
        Game.Drag((0, 0));
        EngineHost.Wait(2.5f);
        Assert.Equal(before * 2, Game.Pieces().Single(p => p.x == 0 && p.y == 0).numberComponent.score);
        Game.Tap("Clear_Button");
        Game.Drag((0, 0));
        EngineHost.Wait(4);
        Assert.StartsWith("CONGRATULATIONS!\nCOMPLETE", Game.TextOf("Finish"));
        EngineHost.Wait(2);
        Assert.Equal("level", Game.TopScene.name);
        // Finishing the tutorial opens the level and saves Enter_新手引导 as 0.
        Assert.Equal(0, GamePref.sInstance.Enter_新手引导);

        DDLoadLevel.LoadRoot("main");
        EngineHost.Wait(1);
        Game.Tap("Help_Button");
        EngineHost.Wait(2);
        // When the tutorial is opened from the menu's help button, it shows a close button that
        // leads back to the menu.
        Assert.True(Game.Find("Close_Button").activeInHierarchy);
        Game.Tap("Close_Button");
        EngineHost.Wait(0.5f);
        Assert.Equal("main", Game.TopScene.name);
    }

    [Fact]
    public void LevelMerge_UpdatesTheScoreAndBestScoreLabels_TheColumnsFallAndRefillFromTheTop()
    {
        Level(aBest: 103);
        Assert.Equal("103", Game.TextOf("BestScore"));
        // The bottom row starts with three 2s, and the board above has no other move.
        Put(NoMove + "2 2 2 16 8", 100);
        EngineHost.Wait(0.7f);
        Assert.Equal("100 103", Game.TextOf("CurrentScore") + " " + Game.TextOf("BestScore"));
        Grid grid = Grid.Instance;
        // These pieces are kept so the test can check that falling moves the existing objects
        // instead of creating new ones.
        GamePiece3d[] kept = { grid.pieces[0, 3], grid.pieces[1, 0] };

        Game.Drag((0, 4), (1, 4), (2, 4));
        EngineHost.Wait(0.4f);
        // At 0.4 seconds the new pieces in columns 0 and 1 are still more than one unit above
        // their slots, so they drop in from above the board.
        Assert.All(new[] { 0, 1 }, x => Assert.True(grid.pieces[x, 0].transform.localPosition.y > grid.GetPosition(x, 0).y + 1));
        EngineHost.Wait(1.4f);
        // The three 2s add 6, taking 100 to 106. That passes the best of 103, so both the label
        // and the saved BestScore follow.
        Assert.Equal("106 106", Game.TextOf("CurrentScore") + " " + Game.TextOf("BestScore"));
        Assert.Equal(106, GamePref.sInstance.BestScore);
        string[] rows = Board().Split('/');
        // In columns 0 and 1 every piece moved down one row, so rows 1 to 4 are the old rows 0 to
        // 3 there. The chain's last cell, x = 2, now holds 4.
        Assert.Equal("8 16 16 8 16/16 8 8 16 8/8 16 16 8 16/16 8 4 16 8", string.Join("/", rows.Skip(1)));
        // The two emptied top cells are refilled at random from 2, 4 and 8, while columns 2 to 4
        // keep their old top row.
        Assert.Matches("^[248] [248] 8 16 8$", rows[0]);
        Assert.Same(kept[0], grid.pieces[0, 4]);
        Assert.Same(kept[1], grid.pieces[1, 1]);
        Assert.Equal(grid.GetPosition(1, 1), kept[1].transform.localPosition);
    }

    [Fact]
    public void ChainTakesOnlyOrthogonalEqualNeighboursAndStepsBack()
    {
        Level();
        string board = NoMove + "2 2 2 16 8";
        Put(board, 0);

        // A diagonal step and a step onto a different number are both refused. The board, the
        // score and the undo history all stay unchanged.
        Game.Drag((0, 0), (1, 1));
        Game.Drag((0, 4), (0, 3));
        EngineHost.Wait(1);
        Assert.Equal(board, Board());
        Assert.Equal(0, Grid.Instance.CurScore);
        Assert.Empty(Grid.Instance.recordList);

        // Dragging back onto (1,4) drops (2,4) from the chain. Only two 2s merge into a 4 at
        // (1,4), which scores 4, and the 16 above falls into (0,4).
        Game.Drag((0, 4), (1, 4), (2, 4), (1, 4));
        EngineHost.Wait(1);
        Assert.Equal(4, Grid.Instance.CurScore);
        Assert.Equal("16 4 2 16 8", Row(4));
    }

    [Fact]
    public void Items_ASavedCountIsUsedAndItsLabelFollows_AtZeroARewardAd()
    {
        Level(aItems: 1);
        string board = NoMove + "2 2 4 16 32";
        Put(board, 10);
        Assert.Equal(new[] { "1", "1", "1", "1" }, new[] { "X2_Button", "Clear_Button", "Refresh_Button", "UpStep_Button" }.Select(Item));
        // The undo button stays hidden while the history is empty, even with a count of 1.
        Assert.False(Game.Find("UpStep_Button").activeSelf);

        Game.Tap("X2_Button");
        // Using the only X2 empties the count label and shows the ad mark.
        Assert.Equal("+ad", Item("X2_Button"));
        Game.Drag((4, 4));
        EngineHost.Wait(1.1f);
        // Tapping the 32 leaves it unchanged, and the X2 stays armed for the 4, which then doubles
        // to 8.
        Assert.Equal("2 2 4 16 32", Row(4));
        Game.Drag((2, 4));
        EngineHost.Wait(1.1f);
        Assert.Equal("2 2 8 16 32", Row(4));

        Game.Tap("Clear_Button");
        Assert.Equal("+ad", Item("Clear_Button"));
        Game.Drag((3, 4));
        EngineHost.Wait(1);
        // Clearing the 16 at (3,4) makes column 3 fall one row, so rows 1 to 4 of that column are
        // its old rows 0 to 3.
        Assert.Equal("16 8 16 8", string.Join(" ", Board().Split('/').Skip(1).Select(r => r.Split(' ')[3])));

        string before = Board();
        Game.Drag((0, 4), (1, 4));
        EngineHost.Wait(1);
        Assert.True(Game.Find("UpStep_Button").activeSelf);
        Game.Tap("UpStep_Button");
        Assert.Equal("+ad", Item("UpStep_Button"));
        EngineHost.Wait(1.1f);
        // The undo takes back only the last merge: the board and the score of 10 return, and the
        // history is empty. The X2 and clear did not change the score.
        Assert.Equal(before, Board());
        Assert.Equal(10, Grid.Instance.CurScore);
        Assert.Empty(Grid.Instance.recordList);

        Game.Tap("Refresh_Button");
        Assert.Equal("+ad", Item("Refresh_Button"));
        EngineHost.Wait(1.1f);
        string[] numbers = Board().Replace('/', ' ').Split(' ');
        // After the refresh the 32 at the bottom right is kept, and every other cell holds 2, 4 or
        // 8.
        Assert.Equal("32", numbers[24]);
        Assert.All(numbers.Take(24), n => Assert.Contains(n, new[] { "2", "4", "8" }));

        // Put's own increment is used up by its undo, so every count is now 0. The undo below
        // still restores the board with a count of 0, and the counts stay at 0.
        Put(board, 10);
        Game.Drag((0, 4), (1, 4));
        EngineHost.Wait(1);
        Game.Tap("UpStep_Button");
        EngineHost.Wait(1.2f);
        Assert.Equal(board, Board());
        GamePref pref = GamePref.sInstance;
        Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { pref.X2, pref.ClearOne, pref.RefreshOneGrid, pref.UpStep });
    }

    [Fact]
    public void LevelUp_TheLowestNumberLeavesAndTheUndoButtonGoesWithTheHistory()
    {
        Level();
        Put(NoMove + "512 512 2 2 8", 0);
        // Merging the two 2s only creates an undo record, so the undo button appears.
        Game.Drag((2, 4), (3, 4));
        EngineHost.Wait(1);
        Assert.True(Game.Find("UpStep_Button").activeSelf);

        Game.Drag((0, 4), (1, 4));
        EngineHost.Wait(2.5f);
        // The two 512s merge into 1024 at (1,4). After that no 2 is left on the board, and the
        // undo history is cleared and its button hidden.
        Assert.Equal("1024", Row(4).Split(' ')[1]);
        Assert.DoesNotContain("2", Board().Replace('/', ' ').Split(' '));
        Assert.Empty(Grid.Instance.recordList);
        Assert.False(Game.Find("UpStep_Button").activeSelf);
    }

    [Fact]
    public void GameOver_ShowsScoreAndBest_ContinueDealsABoardWithAMove_RestartDealsANewLevel_CloseGoesToTheMenu()
    {
        Grid first = Level(aBest: 120);
        GameOver(50);
        Assert.Equal("50 120", Game.TextOf("Score_Text") + " " + Game.TextOf("Highest_Text"));
        Assert.True(Game.Find("Word_Text").activeSelf);

        Game.Tap("Continue_Button");
        EngineHost.Wait(3);
        Assert.Equal("level", Game.TopScene.name);
        string[] n = Board().Replace('/', ' ').Split(' ');
        // Continue must deal a board where some cell equals its right neighbour (not in the last
        // column) or the one below (not in the last row).
        Assert.Contains(Enumerable.Range(0, 25), i => (i % 5 < 4 && n[i] == n[i + 1]) || (i < 20 && n[i] == n[i + 5]));
        Assert.Equal(50, Grid.Instance.CurScore);

        GameOver(50);
        Game.Tap("Restart_Button");
        EngineHost.Wait(2);
        Assert.Equal("level", Game.TopScene.name);
        // Restart builds a new Grid with the score at 0, while Continue kept the old score.
        Assert.NotSame(first, Grid.Instance);
        Assert.Equal("0", Game.TextOf("CurrentScore"));

        GameOver(0);
        Game.Tap("Close_Button");
        EngineHost.Wait(1.5f);
        Assert.Equal("main", Game.TopScene.name);
        // Neither 50 nor 0 beat 120, so the menu still shows the previous best.
        Assert.Equal("120", Game.TextOf("BestScore_Text"));
    }

    [Fact]
    public void Pause_CloseAndResumeReturn_RestartDealsAgain_HomeGoesToTheMenu()
    {
        Grid first = Level();
        Put(NoMove + "2 2 4 16 32", 30);
        // Both closing and resuming the pause screen return to the same level with its score kept.
        foreach (string button in new[] { "Close_Button", "Resume_Button" })
        {
            Game.Tap("Pause_Button");
            EngineHost.Wait(1.2f);
            Assert.Equal("pause", Game.TopScene.name);
            Game.Tap(button);
            EngineHost.Wait(1.5f);
            Assert.Equal("level", Game.TopScene.name);
            Assert.Equal(30, Grid.Instance.CurScore);
        }
        Game.Tap("Pause_Button");
        EngineHost.Wait(1.2f);
        Game.Tap("Restart_Button");
        EngineHost.Wait(2.5f);
        Assert.Equal("level", Game.TopScene.name);
        Assert.NotSame(first, Grid.Instance);
        Assert.Equal(0, Grid.Instance.CurScore);

        Game.Tap("Pause_Button");
        EngineHost.Wait(1.2f);
        Game.Tap("Home_Button");
        EngineHost.Wait(1.5f);
        Assert.Equal("main", Game.TopScene.name);
    }

    [Fact]
    public void DailySignIn_TheNextDaysRewardMarksAndCountdown_NoSecondClaimTheSameDay()
    {
        World.FreshGame();
        GamePref pref = GamePref.sInstance;
        // The first day claimed a month ago makes day 2 claimable now. Day 1 shows its check mark,
        // and of the first three days only day 2's button is enabled.
        pref.D1 = int.Parse(DateTime.Now.AddMonths(-1).ToString("yyyyMMdd"));
        pref.Save();
        Game.Start();
        EngineHost.Wait(2.5f);
        Assert.Equal("signIn", Game.TopScene.name);
        Assert.True(Game.Find("Day1_Button/pos/GouZi").activeSelf);
        Assert.Equal(new[] { false, true, false }, new[] { 1, 2, 3 }.Select(d => Game.Find("Day" + d + "_Button").GetComponent<Button>().enabled));

        Game.Tap("Day2_Button");
        // A quick second tap does not pay twice: one X2 is added and D2 is saved as today.
        Game.Tap("Day2_Button");
        Assert.Equal(1, pref.X2);
        Assert.Equal(GamePref.Today, pref.D2);
        EngineHost.Wait(4);
        Assert.True(Game.Find("Day2_Button/pos/GouZi").activeSelf);
        // The next day shows a countdown in hh:mm:ss form, and a later tap on the claimed day adds
        // nothing.
        Assert.Matches(@"^\d\d:\d\d:\d\d$", Game.TextOf("Day3_Button/Timer_Text"));
        Game.Tap("Day2_Button");
        EngineHost.Wait(4);
        Assert.Equal(1, pref.X2);

        Game.Tap("Close_Button");
        EngineHost.Wait(1.5f);
        Assert.Equal("SignIned", Icon("SignIn_Button"));
        Game.Tap("SignIn_Button");
        EngineHost.Wait(2);
        Assert.Equal("signIn", Game.TopScene.name);
        // Reopened from the menu on the same day, no day button is enabled.
        Assert.DoesNotContain(Enumerable.Range(1, 7), d => Game.Find("Day" + d + "_Button").GetComponent<Button>().enabled);
        Assert.Equal(1, pref.X2);
    }

    [Fact]
    public void Store_DeclinedGivesAMessage_ApprovedGivesThePack_AnAdGivesOne_Store2UndoPack()
    {
        Menu();
        Game.Tap("Store_Button");
        EngineHost.Wait(2);
        Assert.Equal("store", Game.TopScene.name);
        Game.Tap("X2+4_Button");
        EngineHost.Wait(1.5f);
        // Purchases are declined unless approval is switched on, so the first buy shows a
        // PaymentDeclined alert and adds nothing.
        Assert.Equal("PaymentDeclined", PaperPlaneTools.Alert.sShown.Single().Message);
        Assert.Equal(0, GamePref.sInstance.X2);
        Assert.True(Game.PressAlert("OK"));

        UnityEngine.Purchasing.UnityPurchasing.sApprovePurchases = true;
        Game.Tap("Clear+3_Button");
        EngineHost.Wait(1.5f);
        // With approval on, a pack adds its count to the saved value and to the store's own label.
        Assert.Equal(3, GamePref.sInstance.ClearOne);
        Assert.Equal("3", Game.TextOf("Clear_Count"));
        Game.Tap("Refresh+1_Button");
        EngineHost.Wait(2.5f);
        Assert.Equal(1, GamePref.sInstance.RefreshOneGrid);
        Assert.Equal("1", Game.TextOf("Refresh_Count"));
        Game.Tap("Close_Button");
        EngineHost.Wait(1.5f);
        Assert.Equal("main", Game.TopScene.name);

        DDLoadLevel.PushScene("store2");
        EngineHost.Wait(1.5f);
        Game.Tap("UPStep_Button");
        EngineHost.Wait(1.5f);
        // The second store's undo pack adds 3 without raising any alert.
        Assert.Equal(3, GamePref.sInstance.UpStep);
        Assert.Empty(PaperPlaneTools.Alert.sShown);
    }

    [Fact]
    public void Share_FromTheMenuThePauseAndTheGameOver_SharesAScreenshotWithTheAppLinks()
    {
        Menu();
        Game.Tap("Share_Button");
        EngineHost.Wait(1);
        DDLoadLevel.LoadRoot("level");
        EngineHost.Wait(1.2f);
        Game.Tap("Pause_Button");
        EngineHost.Wait(1.2f);
        Game.Tap("Share_Button");
        EngineHost.Wait(1);
        Game.Tap("Close_Button");
        EngineHost.Wait(1.5f);
        GameOver(0);
        Game.Tap("Share_Button");
        EngineHost.Wait(1);

        // Sharing from the menu, the pause screen and the game-over screen each sends one text
        // with both app links, and a screenshot sprite is left set.
        Assert.Equal(3, VSSHARE.sSharedTexts.Count);
        Assert.All(VSSHARE.sSharedTexts, text => Assert.Equal("I'm playing , Get it here, iOS: " + DDGlobalData.APPSTORE_URL +
            "; Android: https://play.google.com/store/apps/details?id=com.welvetia.g1002", text));
        Assert.NotNull(VSSHARE.shareInstance().spriteGO);
    }

    [Fact]
    public void MoreApps_AsksFirst_YesOpensTheDeveloperPage()
    {
        Menu();
        Game.Tap("AppStore_Button");
        EngineHost.Wait(1);
        Assert.True(Game.PressAlert("NO"));
        // Answering NO opens nothing. Only YES opens the single developer-page address.
        Assert.Empty(Application.OpenedURLs);
        Game.Tap("AppStore_Button");
        EngineHost.Wait(1);
        Assert.True(Game.PressAlert("YES"));
        Assert.Contains("play.google.com/store/apps/developer?id=", Application.OpenedURLs.Single());
    }

    [Fact]
    public void Rate_AsksFirst_YesOpensTheGamesStorePage()
    {
        Menu();
        Game.Tap("Praise_Button");
        EngineHost.Wait(1);
        Assert.Equal("Rate", PaperPlaneTools.Alert.sShown.Single().Title);
        Assert.True(Game.PressAlert("YES"));
        Assert.Equal("https://play.google.com/store/apps/details?id=com.welvetia.g1002", Application.OpenedURLs.Single());
    }

    [Fact]
    public void EscapeKey_AsksToQuit_NoStays_YesLeaves()
    {
        Menu();
        Game.Key(KeyCode.Escape);
        Assert.Equal("Want to quit this game?", PaperPlaneTools.Alert.sShown.Single().Message);
        Assert.True(Game.PressAlert("NO"));
        // Escape always asks first; NO keeps the game running and YES quits.
        Assert.False(Application.QuitCalled);
        Game.Key(KeyCode.Escape);
        Assert.True(Game.PressAlert("YES"));
        Assert.True(Application.QuitCalled);
    }
}
