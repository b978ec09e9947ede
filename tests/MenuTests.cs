/*
 * Walks the menus: the mode and survival menus with their back buttons and escape key, and the
 * level picker. The picker shows 20 levels a page, unlocked up to the saved db_max_level. Tests
 * that save a level first call PlayerPrefs.DeleteAll, because the settings file in the current
 * folder outlives each test, and then restart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Screen pixel y of the gap between the picker's second and third rows.
    /// </summary>
    private const float PageGapY = 480;

    [Fact]
    public void PlayOpensTheModeMenuAndBackReturns()
    {
        Play.Start();
        Play.Clicks("btn_play");
        Play.Screen<UI_SelectMode>();
        Play.Clicks("btn_back");
        Play.Screen<UI_MainMenu>();

        Play.Clicks("btn_play");
        Host.Key("escape");
        Play.Screen<UI_MainMenu>();
    }

    [Fact]
    public void SurvivalMenuOpensEachBoardSizeAndBackReturns()
    {
        Play.Start();
        Play.Clicks("btn_play", "btn_exist");
        Play.Screen<UI_SelectExistsMode>();
        Play.Clicks("btn_back");
        Play.Screen<UI_SelectMode>();
        Play.Clicks("btn_exist");
        Host.Key("escape");
        Play.Screen<UI_SelectMode>();

        // Each size button opens a survival board with that many rows and columns and no target
        // score label. Back, then play, returns to the mode menu for the next button.
        foreach ((string button, int size) in new[] { ("btn_6x6", 6), ("btn_8x8", 8), ("btn_10x10", 10) })
        {
            Play.Clicks("btn_exist", button);
            UI_Game game = Play.Screen<UI_Game>();
            Assert.Equal(size, game.mBoxs.GetLength(0));
            Assert.Equal(size, game.mBoxs.GetLength(1));
            Assert.Equal("生存模式", Play.Label("lb_game_level"));
            Assert.Null(GameObject.Find("lb_total_score"));
            Play.Clicks("btn_back", "btn_play");
        }
    }

    private static string LevelSprite(int level)
    {
        // A level's lock state shows as the sprite name on its first child.
        return GameObject.Find("level" + level).transform.GetChild(0).GetComponent<UISprite>().spriteName;
    }

    [Fact]
    public void PickerUnlocksLevelsUpToTheSavedOne()
    {
        Play.Start();
        Play.Clicks("btn_play", "btn_level");
        Assert.Equal("第1/1页", Play.Label("lb_world"));
        Assert.Equal("guanqian_unlock", LevelSprite(1));
        Assert.All(Enumerable.Range(2, 19), lv => Assert.Equal("guanqian_lock", LevelSprite(lv)));
        Assert.Null(GameObject.Find("level21"));

        Tools.SetData("db_max_level", 25);
        Play.Restart();
        Play.Clicks("btn_play", "btn_level");
        // With the saved level at 25, the picker has two pages, so levels run up to 40, and it
        // opens on the second page.
        Assert.Equal("第2/2页", Play.Label("lb_world"));
        Assert.All(Enumerable.Range(1, 25), lv => Assert.Equal("guanqian_unlock", LevelSprite(lv)));
        Assert.All(Enumerable.Range(26, 15), lv => Assert.Equal("guanqian_lock", LevelSprite(lv)));
    }

    [Fact]
    public void DragsTurnPagesWithinTheRange()
    {
        PlayerPrefs.DeleteAll();
        Tools.SetData("db_max_level", 25);
        Play.Restart();
        Play.Clicks("btn_play", "btn_level");

        // A rightward drag across the gap between rows goes back a page, and a leftward drag goes
        // forward. A second leftward drag stays on the last page.
        Host.Drag(100, PageGapY, 500, PageGapY);
        Assert.Equal("第1/2页", Play.Label("lb_world"));
        Assert.Contains("level1 (80, 742)", Host.Show());

        Host.Drag(500, PageGapY, 100, PageGapY);
        Assert.Equal("第2/2页", Play.Label("lb_world"));
        Host.Drag(500, PageGapY, 100, PageGapY);
        Assert.Equal("第2/2页", Play.Label("lb_world"));
        // level1 and level21 each take the first slot of their page, at (80, 742).
        Assert.Contains("level21 (80, 742)", Host.Show());

        Host.Drag(100, PageGapY, 500, PageGapY);
        Play.Clicks("level3/btn_go");
        Assert.Equal(3, Play.Screen<UI_Game>().mGameLv);
    }

    [Fact]
    public void OpenLevelsStartAndLockedOnesDoNot()
    {
        PlayerPrefs.DeleteAll();
        Tools.SetData("db_max_level", 25);
        Play.Restart();
        Play.Clicks("btn_play", "btn_level");

        // Level 26 is locked, and level 3 is on page 1 while the picker shows page 2, so neither
        // button takes the click.
        Assert.False(Host.Click("level26/btn_go"));
        Assert.False(Host.Click("level3/btn_go"));
        // A tap at (80, 568), in the same column as the first slot, leaves the picker open.
        Host.Tap(80, 568);
        Play.Screen<UI_SelectLevel>();
        Play.Clicks("btn_back");
        Play.Screen<UI_MainMenu>();

        Play.Clicks("btn_play", "btn_level");
        Host.Key("escape");
        Play.Screen<UI_MainMenu>();

        Play.Clicks("btn_play", "btn_level", "level22/btn_go");
        Assert.Equal(22, Play.Screen<UI_Game>().mGameLv);
        Assert.Equal("关卡：22", Play.Label("lb_game_level"));
    }
}
