/*
 * Checks GameConfig's per-level board rules against a table, and checks the routes GameFindPath
 * gives on 3x3 grids. The assembly attribute below makes every test run one at a time, since tests
 * share the static scene roots and the PlayerPrefs file.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameConfigTests
{
    /// <summary>
    /// Levels 0 and below expect no target (int.MaxValue) and 3 first pieces. Each size and width
    /// pair spans about 600 units: 6x100, 7x85=595 and 10x60.
    /// </summary>
    [Theory]
    [InlineData(-4, 6, 100, int.MaxValue, 3)]
    [InlineData(0, 10, 60, int.MaxValue, 3)]
    [InlineData(1, 6, 100, 66, 12)]
    [InlineData(21, 7, 85, 70, 16)]
    [InlineData(81, 10, 60, 138, 32)]
    public void BoardRulesFollowTheLevel(int lv, int size, int boxWidth, int target, int firstBoxes)
    {
        Assert.Equal(size, GameConfig.GetGameRowCount(lv));
        Assert.Equal(size, GameConfig.GetGameColCount(lv));
        Assert.Equal(boxWidth, GameConfig.GetGameBoxWidth(lv));
        Assert.Equal(target, GameConfig.GetTargetScore(lv));
        Assert.Equal(firstBoxes, GameConfig.GetInitBoxCount(lv));
    }

    /// <summary>
    /// A non-null cell counts as a wall. A fresh Object is not destroyed, so it compares unequal to
    /// null.
    /// </summary>
    private static Object[,] Grid(params (int x, int y)[] walls)
    {
        Object[,] grid = new Object[3, 3];
        foreach ((int x, int y) in walls)
        {
            grid[x, y] = new Object();
        }
        return grid;
    }

    [Fact]
    public void PathGoesAroundAWallFromTargetBackToStart()
    {
        Object[,] grid = Grid((1, 0), (1, 1));
        // The walls block row 0, so the only route is (0,0),(0,1),(0,2),(1,2),(2,2),(2,1),(2,0):
        // seven cells, listed from the target back to the start.
        List<Vector2> path = GameFindPath.FinPath(grid, 0, 0, 2, 0);

        Assert.Equal(7, path.Count);
        Assert.Equal(new Vector2(2, 0), path[0]);
        Assert.Equal(new Vector2(0, 0), path[6]);
        for (int i = 1; i < path.Count; i++)
        {
            Assert.Equal(1, Mathf.Abs(path[i].x - path[i - 1].x) + Mathf.Abs(path[i].y - path[i - 1].y));
            Assert.Null(grid[(int)path[i].x, (int)path[i].y]);
        }
    }

    [Fact]
    public void OccupiedOrWalledOffTargetHasNoPath()
    {
        Assert.Empty(GameFindPath.FinPath(Grid((2, 0)), 0, 0, 2, 0));
        Assert.Empty(GameFindPath.FinPath(Grid((1, 2), (2, 1)), 0, 0, 2, 2));
    }
}
