/*
 * Plays level 1 and the survival boards through the Play and Host helpers. Each test starts the
 * game, opens a board, swaps in its own pieces with SetBoard, taps cells by screen point, and
 * reads back labels, the printed log and the board array. The tests expect a move that makes no
 * line to deal new pieces. They expect lines of five or more to clear and score, and a win or a
 * full board to bring up the result screen.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    private const Enum_BoxType None = Enum_BoxType.None;
    private const Enum_BoxType Red = Enum_BoxType.Red;

    /// <summary>
    /// Opens level 1 (6x6) from the picker, dealt from a fixed seed.
    /// </summary>
    private static UI_Game OpenLevel1()
    {
        UnityEngine.Random.InitState(3);
        Play.Clicks("btn_play", "btn_level", "level1/btn_go");
        return Play.Screen<UI_Game>();
    }

    /// <summary>
    /// Replaces the board with the pieces typeAt gives, None for an empty cell.
    /// </summary>
    private static void SetBoard(UI_Game game, Func<int, int, Enum_BoxType> typeAt)
    {
        // ClearBox empties the board. mNoneList is then rebuilt by hand, with one entry per empty
        // cell, so it matches the new pieces.
        game.ClearBox();
        game.mNoneList.Clear();
        for (int x = 0; x < game.mBoxs.GetLength(0); x++)
        {
            for (int y = 0; y < game.mBoxs.GetLength(1); y++)
            {
                if (typeAt(x, y) == None)
                {
                    game.mNoneList.Add(new Vector2(x, y));
                }
                else
                {
                    game.AddBox(x, y);
                    game.mBoxs[x, y].InitData(typeAt(x, y), new Vector2(x, y));
                }
            }
        }
    }

    private static Func<int, int, Enum_BoxType> Reds(params (int x, int y)[] cells)
    {
        return (x, y) => cells.Contains((x, y)) ? Red : None;
    }

    /// <summary>
    /// Colours 4..9 with no two neighbours alike in any direction, so no line can form.
    /// </summary>
    private static Enum_BoxType Pattern(int x, int y)
    {
        // Neighbours differ by 1 across, 2 down, and 3 or 5 along the diagonals, never by a
        // multiple of 6. For example, (0,0) is 4, (1,0) is 5, (0,1) is 6 and (1,1) is 7.
        return (Enum_BoxType)((x + 2 * y) % 6 + 4);
    }

    /// <summary>
    /// Taps the centre of a cell of a 6x6 board on a 640 x 960 screen.
    /// </summary>
    private static void TapCell(int x, int y)
    {
        // Cell centres lie 100 apart starting at (70,230), so cell (5,5) is tapped at (570,730).
        Host.Tap(70 + 100 * x, 230 + 100 * y);
    }

    private static int PieceCount(UI_Game game)
    {
        // Cast flattens the 2-D array, so this counts each occupied cell.
        return game.mBoxs.Cast<Item_GameBox>().Count(box => box != null);
    }

    /// <summary>
    /// Fills the board but for one cell and moves a piece into it, so the new piece fills it.
    /// </summary>
    private static void FillBoard(UI_Game game)
    {
        // Moving the piece at (5,4), colour 5, into (5,5) leaves (5,4) as the only empty cell.
        // (5,5)'s neighbours are 6 at (4,5) and 4 at (4,4), so the move itself makes no line.
        SetBoard(game, (x, y) => x == 5 && y == 5 ? None : Pattern(x, y));
        TapCell(5, 4);
        TapCell(5, 5);
    }

    [Fact]
    public void Level1DealsA6x6BoardWithItsScores()
    {
        Play.Start();
        UI_Game game = OpenLevel1();

        Assert.Equal(6, game.mBoxs.GetLength(0));
        Assert.Equal(Enum_GameMode.Level, game.mGameMode);
        // 12 first pieces and a target of 66 are level 1's GameConfig values. The labels read
        // level 1, target score 66, best score 0 and score 0.
        Assert.Equal(12, PieceCount(game));
        Assert.Equal("关卡：1", Play.Label("lb_game_level"));
        Assert.Equal("目标分：66", Play.Label("lb_total_score"));
        Assert.Equal("最高分：0", Play.Label("lb_max_score"));
        Assert.Equal("分数：0", Play.Label("lb_score"));
        string printed = Play.Printed();
        Assert.Contains("[android] cn.ht.tools.GameJni.ShowAd()", printed);
        Assert.Contains("[android] cn.ht.tools.GameJni.addGameEvent(StartGame, 1)", printed);
    }

    [Fact]
    public void TappingPiecesMovesTheSelection()
    {
        Play.Start();
        UI_Game game = OpenLevel1();
        SetBoard(game, Reds((0, 0), (3, 3)));

        TapCell(0, 0);
        // The frame is listed 50 units, half a 100-unit cell, off the tap point in each axis. Tap
        // (70,230) gives (20,180), and cell (3,3), tapped at (370,530), gives (320,480).
        Assert.Contains("box_frame (20, 180)", Host.Show());
        Assert.Contains("[sound] audio/se/click", Play.Printed());

        TapCell(3, 3);
        string shown = Host.Show();
        Assert.DoesNotContain("box_frame (20, 180)", shown);
        Assert.Contains("box_frame (320, 480)", shown);
    }

    [Fact]
    public void SelectedPieceMovesOnlyToAReachableCell()
    {
        Play.Start();
        UI_Game game = OpenLevel1();
        SetBoard(game, Reds((0, 0), (4, 5), (5, 4)));
        Item_GameBox piece = game.mBoxs[0, 0];

        TapCell(0, 0);
        // (5,5) is shut in by the pieces at (4,5) and (5,4). This tap therefore leaves the
        // selection and the board unchanged.
        TapCell(5, 5);
        Assert.Same(piece, game.mSelectBox);
        Assert.Equal(3, PieceCount(game));

        TapCell(2, 0);
        Assert.Same(piece, game.mBoxs[2, 0]);
        Assert.Null(game.mBoxs[0, 0]);
        Assert.Equal(new Vector2(120, 0), (Vector2)piece.transform.localPosition);
        // The move makes no line, so new pieces are dealt: 3 pieces become 6.
        Assert.Equal(6, PieceCount(game));
    }

    [Fact]
    public void CompletedLineClearsAndScoresWithoutNewPieces()
    {
        Play.Start();
        Tools.SetData("db_lv_max_score_1", 12);
        UI_Game game = OpenLevel1();
        Assert.Equal("最高分：12", Play.Label("lb_max_score"));
        SetBoard(game, Reds((0, 0), (1, 0), (2, 0), (4, 0), (5, 0), (3, 5)));

        TapCell(3, 5);
        // Moving (3,5) into (3,0) completes all six cells of row 0. Six pieces score 15, which is
        // 5 more than a line of five, and no new pieces follow the clear.
        TapCell(3, 0);

        Assert.Contains("[sound] audio/se/destroy", Play.Printed());
        Assert.Equal(0, PieceCount(game));
        Assert.DoesNotContain("item", Host.Show());
        Assert.Equal("分数：15", Play.Label("lb_score"));
        // 15 beats the stored best of 12, so the best label follows the score.
        Assert.Equal("最高分：15", Play.Label("lb_max_score"));
    }

    [Fact]
    public void ReachingTheTargetWinsAndUnlocksTheNextLevel()
    {
        Play.Start();
        UI_Game game = OpenLevel1();
        SetBoard(game, Reds((0, 0), (1, 0), (2, 0), (3, 0), (5, 5)));
        game.mGameScore = 60;

        TapCell(5, 5);
        // The four pieces in row 0 plus the moved one make five, so 60 + 10 = 70, past level 1's
        // target of 66.
        TapCell(4, 0);

        Assert.Equal("分数：70", Play.Screen<UI_Result>().mLbScore.text);
        Assert.Equal("胜利", Play.Label("lb_result"));
        string printed = Play.Printed();
        Assert.Contains("[android] cn.ht.tools.GameJni.addGameEvent(GameOver, 1_0)", printed);
        Assert.Contains("[sound] audio/se/win", printed);
        Assert.Equal(2, Tools.GetData("db_max_level", 1));
        Assert.Equal(70, Tools.GetData("db_lv_max_score_1", 0));
        // The win screen takes no retry click, only next.
        Assert.False(Host.Click("UI_Result(Clone)/btn_reset"));

        Play.Clicks("btn_next");
        Assert.Equal(2, Play.Screen<UI_Game>().mGameLv);
        Assert.Equal("关卡：2", Play.Label("lb_game_level"));
    }

    [Fact]
    public void FullBoardLosesAndTheResultRetriesOrExits()
    {
        Play.Start();
        FillBoard(OpenLevel1());

        Assert.Equal("失败", Play.Label("lb_result"));
        Assert.Contains("[sound] audio/se/gameover", Play.Printed());
        // A lost game takes no next click.
        Assert.False(Host.Click("btn_next"));

        Play.Clicks("btn_reset");
        UI_Game game = Play.Screen<UI_Game>();
        Assert.Equal(1, game.mGameLv);
        Assert.Equal(Enum_GameMode.Level, game.mGameMode);
        Assert.Equal(12, PieceCount(game));

        FillBoard(game);
        Play.Clicks("btn_exit");
        Play.Screen<UI_MainMenu>();

        FillBoard(OpenLevel1());
        Host.Key("escape");
        Play.Screen<UI_MainMenu>();

        Play.Clicks("btn_play", "btn_exist", "btn_10x10");
        game = Play.Screen<UI_Game>();
        // The survival board is filled with Pattern and CheckResult is called directly, so the
        // result screen comes without a move. Its retry keeps survival mode at level 0.
        SetBoard(game, Pattern);
        game.CheckResult();
        Play.Clicks("btn_reset");
        game = Play.Screen<UI_Game>();
        Assert.Equal(0, game.mGameLv);
        Assert.Equal(Enum_GameMode.Exist, game.mGameMode);
    }

    [Fact]
    public void ResetDealsANewBoardAndBackLeavesTheGame()
    {
        Play.Start();
        UI_Game game = OpenLevel1();
        SetBoard(game, Reds((0, 0)));
        Play.Printed();

        // Reset while the piece slides, then with a piece selected: the new board takes taps and
        // starts with nothing selected.
        game.ChangeBoxPos(game.mBoxs[0, 0], new Vector2(5, 5), GameFindPath.FinPath(game.mBoxs, 0, 0, 5, 5));
        Play.Clicks("btn_reset");
        Assert.Equal(12, PieceCount(game));
        Assert.Contains("addGameEvent(StartGame, 1)", Play.Printed());
        Item_GameBox piece = game.mBoxs.Cast<Item_GameBox>().First(box => box != null);
        // Tapping the piece's own cell selects it.
        TapCell((int)piece.mBoxPos.x, (int)piece.mBoxPos.y);
        Assert.Same(piece, game.mSelectBox);
        Play.Clicks("btn_reset");
        Assert.Null(game.mSelectBox);

        Play.Clicks("btn_back");
        Play.Screen<UI_MainMenu>();
        OpenLevel1();
        Host.Key("escape");
        Play.Screen<UI_MainMenu>();
    }

    [Theory]
    [InlineData(2, 1, 0, 1)]
    [InlineData(0, 3, 1, 0)]
    [InlineData(1, 0, 1, 1)]
    [InlineData(0, 1, 1, 1)]
    [InlineData(1, 5, 1, -1)]
    [InlineData(0, 4, 1, -1)]
    public void FiveInALineClearInEachDirection(int x0, int y0, int dx, int dy)
    {
        Play.Start();
        UI_Game game = OpenLevel1();
        (int, int)[] line = Enumerable.Range(0, 5).Select(i => (x0 + i * dx, y0 + i * dy)).ToArray();
        SetBoard(game, Reds(line));

        Assert.True(game.CheckBox());
        Assert.Equal(0, PieceCount(game));
        // Five pieces score 10.
        Assert.Equal(10, game.mGameScore);
    }

    [Fact]
    public void CrossingLinesCountTheSharedPieceOnceAndShortRunsStay()
    {
        Play.Start();
        UI_Game game = OpenLevel1();
        // Red fills row 2 for x 0..4 and column 2 for y 0..4, nine pieces that share (2,2). Blue
        // has only four pieces in row 5.
        SetBoard(game, (x, y) => y == 2 && x < 5 || x == 2 && y < 5 ? Red : y == 5 && x < 4 ? Enum_BoxType.Blue : None);

        Assert.True(game.CheckBox());
        Assert.Equal(4, PieceCount(game));
        // The nine cleared pieces score 10 for the first five and 5 for each of the other four,
        // matching the 15 a row of six scores.
        Assert.Equal(10 + 4 * 5, game.mGameScore);
    }

    [Fact]
    public void NewPiecesThatCompleteALineClearWithoutEndingTheGame()
    {
        Play.Start();
        UI_Game game = OpenLevel1();
        // (4,4) is the only empty cell and ends a row of Red, a column of Orange and a diagonal
        // of Yellow, so any new piece of level 1 (Red, Orange or Yellow) completes a line.
        SetBoard(game, (x, y) =>
            x == 4 && y == 4 ? None :
            y == 4 && x < 4 ? Red :
            x == 4 && y < 4 ? Enum_BoxType.Orange :
            x == y && x < 4 ? Enum_BoxType.Yellow : Pattern(x, y));

        game.WaitStop();
        Host.Wait(1);

        Assert.Null(game.mBoxs[4, 4]);
        Assert.Equal(10, game.mGameScore);
        // 35 pieces plus one new piece at (4,4) make 36. The five-piece line through (4,4) then
        // clears, leaving 31.
        Assert.Equal(31, PieceCount(game));
        Play.Screen<UI_Game>();
    }
}
