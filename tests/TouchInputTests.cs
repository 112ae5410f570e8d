// The player's chains (TouchInputController) in the level scene "t1" built by the start, with GameLogicprovider.
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Every test starts its own level through PlayLevel; the expected counts below start from its 30
/// steps and 10 reds to collect.
/// </summary>
public class TouchInputTests : Fixture
{
    // Reds at (5,7) (7,7), diagonally on at (9,5), and at (11,7), diagonally on again.
    static readonly string[] Board =
    {
        "bgbgbgb",
        "gbgbgbg",
        "bgbgbgb",
        "gbrrbry",
        "bgbgrgb",
        "gbgbgbg",
        "bgbgbgb"
    };

    [Fact]
    public void ThreeNeighbouringPiecesMakeAChainThatSpendsAStepIsCountedAndRefilled()
    {
        GameProcessController game = PlayLevel();
        ButtonInf[] chain = { PieceAt(5, 7), PieceAt(7, 7), PieceAt(9, 5) };

        // The three reds (5,7), (7,7) and (9,5), the last one reached diagonally.
        Command("drag 5 7 7 7 9 5");
        Run(3);

        // One step spent of 30 leaves 29, and the three reds collected take the 10 to collect down
        // to 7.
        Assert.Equal("29", game.turns.text);
        Assert.Equal("7", game.NcolRed.text);
        Assert.All(chain, b => Assert.True(b == null));
        // 49 distinct positions means all 7 by 7 cells are filled again after the chain left.
        Assert.Equal(49, GameProcessController.GetAllBtn.Select(Pos).Distinct().Count());
        // Each piece's world position matching its cell shows that every fall has finished.
        Assert.All(GameProcessController.GetAllBtn, b => Assert.True(b.transform.position == new Vector3(b.MyPos.Vight, b.MyPos.Height, 0)));
        Assert.True(game.GetCanSelect);
        AssertNoErrors();
    }

    [Fact]
    public void TwoPiecesSpendNothingAndLeaveTheBoardAsItWas()
    {
        GameProcessController game = PlayLevel();
        var before = GameProcessController.GetAllBtn.ToDictionary(Pos, b => b.selectedColor);

        // Only two reds, one short of the three a chain needs.
        Command("drag 5 7 7 7");
        Run(3);

        Assert.Equal("30", game.turns.text);
        Assert.Equal("10", game.NcolRed.text);
        // Same colour at every position: nothing was removed or refilled.
        Assert.Equal(before, GameProcessController.GetAllBtn.ToDictionary(Pos, b => b.selectedColor));
        // The cancelled selection must leave no piece marked, disabled or tinted.
        Assert.All(GameProcessController.GetAllBtn, b =>
        {
            Assert.False(b.IAllreadySelect);
            Assert.True(b.myColl.enabled);
            Assert.Equal(b.NormalBtnColor, b.BtnImgRenderer.color);
        });
        Assert.True(game.GetCanSelect);
        AssertNoErrors();
    }

    [Fact]
    public void APieceOfAnotherColourOrBehindAWallIsNotAdded()
    {
        // Walls at (10,7) and (10,5) close the corner between (9,5) and (11,7).
        GameProcessController game = PlayLevel("10,7", "10,5");

        TouchAt(TouchPhase.Began, 5, 7);
        TouchAt(TouchPhase.Moved, 7, 7);
        // (9,7) is blue, so the chain stays at two.
        TouchAt(TouchPhase.Moved, 9, 7);
        Assert.Equal(2, game.GetRowCount);
        Assert.False(PieceAt(9, 7).IAllreadySelect);

        TouchAt(TouchPhase.Moved, 9, 5);
        // (9,5) to (11,7) is a diagonal step, but the two walls close that corner, so the count
        // stays at 3.
        TouchAt(TouchPhase.Moved, 11, 7);
        Assert.Equal(3, game.GetRowCount);
        Assert.False(PieceAt(11, 7).IAllreadySelect);
        AssertNoErrors();
    }

    [Fact]
    public void MovingBackOntoThePieceBeforeTheLastRemovesTheLast()
    {
        GameProcessController game = PlayLevel();
        ButtonInf last = PieceAt(9, 5);

        TouchAt(TouchPhase.Began, 5, 7);
        TouchAt(TouchPhase.Moved, 7, 7);
        TouchAt(TouchPhase.Moved, 9, 5);
        Assert.Equal(3, game.GetRowCount);
        // Returning to the second-to-last piece drops only the last one.
        TouchAt(TouchPhase.Moved, 7, 7);

        Assert.Equal(2, game.GetRowCount);
        Assert.False(last.IAllreadySelect);
        Assert.False(last.AnimSelectedBtn.activeSelf);
        TouchAt(TouchPhase.Ended, 7, 7);
        EngineHost.SetTouches();
        Run(3);
        // With two pieces left the release spends no step.
        Assert.Equal("30", game.turns.text);
        // The same object still sits at (9,5), so it was neither collected nor replaced.
        Assert.Same(last, PieceAt(9, 5));
        AssertNoErrors();
    }

    // Opens level "1" in scene "t1" with red character 0 on Board (top row first; cell (Vight, Height) at world (x, y)),
    // the given walls ("V,H"), and a task of 30 steps collecting 10 reds; runs until the task panel has closed.
    GameProcessController PlayLevel(params string[] walls)
    {
        Start();
        Run(3);
        OpenLevel(Board, walls, 10, 0);
        GameProcessController game = Find<GameProcessController>();
        // Input opens only after the task panel has closed; one more frame lets the board settle.
        Assert.True(RunUntil(() => game.GetCanSelect, 10));
        Run(1);
        return game;
    }
}
