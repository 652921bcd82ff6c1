using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GridTests
{
    const string Checks = "8 16 8 16 8/16 8 16 8 16/8 16 8 16 8/16 8 16 8 16/";

    // The level loaded as the menu's Start button loads it; the first deal done.
    static Grid Level()
    {
        World.FreshGame();
        RENLAVO.DDLoadLevel.LoadRoot("level");
        Game.Wait(1.2f);
        Assert.Equal("level", Game.TopScene.name);
        return Grid.Instance;
    }

    // Puts a board (rows from the top, numbers by spaces, rows by '/') and a score in place through the undo history.
    static void Put(Grid aGrid, string aBoard, int aScore)
    {
        string[][] rows = aBoard.Split('/').Select(r => r.Split(' ')).ToArray();
        var types = new Grid.Piece3dType[aGrid.xDim, aGrid.yDim];
        for (int x = 0; x < aGrid.xDim; x++)
        {
            for (int y = 0; y < aGrid.yDim; y++)
            {
                types[x, y] = (Grid.Piece3dType)(int)Math.Log(int.Parse(rows[y][x]), 2) - 1;
            }
        }
        GamePref.sInstance.UpStep = 1;
        aGrid.recordList.Add(new Grid.Record { types = types, score = aScore });
        aGrid.UpStep();
        Game.Wait(1.1f);
        Assert.Equal(aBoard, Board(aGrid));
    }

    static string Board(Grid aGrid)
    {
        string board = "";
        for (int y = 0; y < aGrid.yDim; y++)
        {
            for (int x = 0; x < aGrid.xDim; x++)
            {
                board += (2 << (int)aGrid.pieces[x, y].type) + (x + 1 < aGrid.xDim ? " " : y + 1 < aGrid.yDim ? "/" : "");
            }
        }
        return board;
    }

    static string Row(Grid aGrid, int aY)
    {
        return Board(aGrid).Split('/')[aY];
    }

    [Fact]
    public void DraggedChainOfEqualNeighboursMergesAndTheColumnsFall()
    {
        Grid grid = Level();
        Put(grid, Checks + "2 2 2 16 8", 100);
        GamePiece3d[] kept = { grid.pieces[0, 3], grid.pieces[1, 0] };

        Game.Drag((0, 4), (1, 4), (2, 4));
        Game.Wait(0.4f);
        Assert.Equal(106, grid.CurScore);
        foreach (int x in new[] { 0, 1 })
        {
            Assert.True(grid.pieces[x, 0].transform.localPosition.y > grid.GetPosition(x, 0).y + 1);
        }
        Game.Wait(0.5f);

        string[] rows = Board(grid).Split('/');
        Assert.Equal("8 16 16 8 16/16 8 8 16 8/8 16 16 8 16/16 8 4 16 8", string.Join("/", rows.Skip(1)));
        Assert.EndsWith(" 8 16 8", rows[0]);
        Assert.All(rows[0].Split(' ').Take(2), n => Assert.Contains(n, new[] { "2", "4", "8" }));
        Assert.Same(kept[0], grid.pieces[0, 4]);
        Assert.Same(kept[1], grid.pieces[1, 1]);
        Assert.Equal(grid.GetPosition(1, 1), kept[1].transform.localPosition);
    }

    [Fact]
    public void ChainTakesOnlyOrthogonalEqualNeighboursAndStepsBack()
    {
        Grid grid = Level();
        string board = Checks + "2 2 2 16 8";
        Put(grid, board, 0);

        Game.Drag((0, 0), (1, 1));
        Game.Drag((0, 4), (0, 3));
        Game.Wait(1);
        Assert.Equal(board, Board(grid));
        Assert.Equal(0, grid.CurScore);
        Assert.Empty(grid.recordList);

        Game.Drag((0, 4), (1, 4), (2, 4), (1, 4));
        Game.Wait(1);
        Assert.Equal(4, grid.CurScore);
        Assert.Equal("16 4 2 16 8", Row(grid, 4));
    }

    [Fact]
    public void ItemsWithACountActAndUseOne()
    {
        Grid grid = Level();
        Put(grid, Checks + "2 2 4 16 32", 10);
        GamePref pref = GamePref.sInstance;
        pref.X2 = pref.ClearOne = pref.UpStep = pref.RefreshOneGrid = 1;

        Game.Tap("X2_Button");
        Game.Drag((4, 4));
        Game.Wait(1.1f);
        Assert.Equal("2 2 4 16 32", Row(grid, 4));
        Game.Drag((2, 4));
        Game.Wait(1.1f);
        Assert.Equal("2 2 8 16 32", Row(grid, 4));

        Game.Tap("Clear_Button");
        Game.Drag((3, 4));
        Game.Wait(1);
        Assert.Equal("16 8 16 8", string.Join(" ", Enumerable.Range(1, 4).Select(y => Row(grid, y).Split(' ')[3])));
        Assert.Equal("2 2 8 8 32", Row(grid, 4));

        string before = Board(grid);
        Game.Drag((0, 4), (1, 4));
        Game.Wait(1);
        Assert.Equal(14, grid.CurScore);
        Game.Tap("UpStep_Button");
        Game.Wait(1.1f);
        Assert.Equal(before, Board(grid));
        Assert.Equal(10, grid.CurScore);
        Assert.Empty(grid.recordList);

        Game.Tap("Refresh_Button");
        Game.Wait(1.1f);
        string[] numbers = Board(grid).Replace('/', ' ').Split(' ');
        Assert.Equal("32", numbers[24]);
        Assert.All(numbers.Take(24), n => Assert.Contains(n, new[] { "2", "4", "8" }));
        Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { pref.X2, pref.ClearOne, pref.UpStep, pref.RefreshOneGrid });
    }

    [Fact]
    public void UndoAtZeroPlaysARewardAdThenRestores()
    {
        Grid grid = Level();
        string board = Checks + "2 2 4 16 32";
        Put(grid, board, 10);
        Game.Drag((0, 4), (1, 4));
        Game.Wait(1);

        Game.Tap("UpStep_Button");
        Game.Wait(1.2f);
        Assert.Equal(board, Board(grid));
        Assert.Equal(10, grid.CurScore);
        Assert.Equal(0, GamePref.sInstance.UpStep);
    }

    [Fact]
    public void LevelUpRemovesTheLowestNumberAndClearsTheHistory()
    {
        Grid grid = Level();
        Put(grid, Checks + "512 512 2 16 8", 0);

        Game.Drag((0, 4), (1, 4));
        Game.Wait(2);
        string[] numbers = Board(grid).Replace('/', ' ').Split(' ');
        Assert.Equal("1024", Row(grid, 4).Split(' ')[1]);
        Assert.DoesNotContain("2", numbers);
        Assert.Equal(1024, grid.CurScore);
        Assert.Empty(grid.recordList);
    }

    [Fact]
    public void BoardWithoutAMoveEndsTheGameAndContinueDealsAMove()
    {
        Grid grid = Level();
        Put(grid, Checks + "8 16 8 16 8", 50);
        Game.Wait(0.5f);
        Assert.Equal("gameover", Game.TopScene.name);

        Game.Tap("Continue_Button");
        Game.Wait(3);
        Assert.Equal("level", Game.TopScene.name);
        string[] rows = Board(grid).Split('/');
        bool move = false;
        for (int y = 0; y < 5; y++)
        {
            for (int x = 0; x < 5; x++)
            {
                string n = rows[y].Split(' ')[x];
                move |= (x < 4 && rows[y].Split(' ')[x + 1] == n) || (y < 4 && rows[y + 1].Split(' ')[x] == n);
            }
        }
        Assert.True(move);
        Assert.Equal(50, grid.CurScore);
    }
}
