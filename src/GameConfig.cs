/*
 * Holds the fixed sizes, storage keys, UI strings and per-level formulas for a connect-five board
 * game. A level number drives the rules. A value of 1 or more is a campaign level, whose board
 * grows by one row and column every 20 levels up to 10. A value of 0 or below is an endless board
 * of 10 plus the level. UI_Game reads the row, column and box-width values to build a board, the
 * target score to decide a win, and a box type for each new box. InitData must run once at
 * start-up so the screen-based values are right.
 */
using UnityEngine;

/// <summary>
/// 游戏配置
/// </summary>
public class GameConfig
{
    #region Const

    /// <summary>
    /// 最少消除数量
    /// </summary>
    public const int GameBoxMinCount = 5;
    /// <summary>
    /// 关卡行数
    /// </summary>
    public const int GameBoxRowCount = 10;
    /// <summary>
    /// 关卡列数
    /// </summary>
    public const int GameBoxColCount = 10;
    /// <summary>
    /// 每个砖块的大小
    /// </summary>
    public const int GameBoxWidth = 60;

    /// <summary>
    /// 最小行数
    /// </summary>
    public const int GameMinBoxRowCount = 6;
    /// <summary>
    /// 最小列数
    /// </summary>
    public const int GameMinBoxColCount = 6;
    /// <summary>
    /// 最小宽高
    /// </summary>
    public const int GameMinBoxWidth = 100;

    /// <summary>
    /// Seconds a cleared box takes to shrink away; UI_Game waits the same time before accepting
    /// taps again.
    /// </summary>
    public const float BoxDeadTime = 0.2f;
    /// <summary>
    /// 每几关增加地图大小
    /// </summary>
    public const int GameMinMapLv = 20;

    public const int GameBoxMoveSpeed = 1000;
    #endregion

    #region DBValue

    /// <summary>
    /// 当前解锁的最大关卡数
    /// </summary>
    public const string DB_MaxLevel = "db_max_level";

    /// <summary>
    /// 当前n关获取的最大分数
    /// </summary>
    public const string DB_MaxScore = "db_lv_max_score_{0}";

    /// <summary>
    /// 声音大小
    /// </summary>
    public const string DB_SoundVolume = "db_sound_volume";

    #endregion

    #region UI

    /// <summary>
    /// Background sprite names for locked and unlocked level tiles.
    /// </summary>
    public const string Img_LevelLockBG = "guanqian_lock";

    public const string Img_LevelUnLockBG = "guanqian_unlock";

    /// <summary>
    /// Format strings where {0} takes the number shown, e.g. Text_GameScore with 120 gives the
    /// score label text.
    /// </summary>
    public const string Text_GameMaxScore = "最高分：{0}";

    public const string Text_GameTargetScore = "目标分：{0}";

    public const string Text_GameScore = "分数：{0}";

    public const string Text_GameLevel = "关卡：{0}";

    public const string Text_GameExists = "生存模式";

    public const string Text_WorldNo = "第{0}/{1}页";

    public const string Text_Win = "胜利";

    public const string Text_Lose = "失败";

    public const string Text_Music_On = "声音：开";

    public const string Text_Music_Off = "声音：关";
    #endregion

    /// <summary>
    /// 缩放比例
    /// </summary>
    public static float ScreenScale = 1;

    /// <summary>
    /// Logical screen size in UI units; the width stays 640 and InitData rescales the height to
    /// match the device aspect.
    /// </summary>
    public static int ScreenWidth = 640;

    public static int ScreenHeight = 960;

    /// <summary>
    /// 初始化手机屏幕的数据
    /// </summary>
    public static void InitData()
    {
        //以默认的640宽分辨率为标准 手机分辨率/640为缩放比例
        ScreenScale = 640.0f / Screen.width;
        // The scale maps device pixels to the 640-wide layout, e.g. a 1080x1920 screen gives 0.593
        // and a logical height of 1137.
        ScreenHeight = (int)(Screen.height * ScreenScale);
    }

    /// <summary>
    /// 获取砖块行数
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public static int GetGameRowCount(int lv)
    {
       // Endless boards: levels -4, -2 and 0 give 6, 8 and 10 rows.
       if(lv<=0)
        {
            return GameBoxRowCount + lv;
        }

        lv--;
        // After the decrement, level 1 gives 6 rows, level 21 gives 7 and level 81 reaches 10;
        // higher levels stay capped at 10.
        return Mathf.Min(GameBoxRowCount, GameMinBoxRowCount + lv / GameMinMapLv);
    }

    /// <summary>
    /// 获取砖块列数
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public static int GetGameColCount(int lv)
    {
        if (lv <= 0)
        {
            return GameBoxColCount + lv;
        }

        lv--;

        // Columns follow the same steps with the same numbers as rows, so every board is square.
        return Mathf.Min(GameBoxColCount, GameMinBoxRowCount + lv / GameMinMapLv);
    }

    public static int GetGameBoxWidth(int lv)
    {
        // Cell size chosen so the board spans 600 units: 6 rows give 100, 8 give 75 and 10 give
        // 60, while 7 rows give 85 after integer division.
        return GameBoxRowCount * GameBoxWidth / GetGameRowCount(lv);
    }

    /// <summary>
    /// 每关的目标分数
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public static int GetTargetScore(int lv)
    {
        // Endless boards get an unreachable target, so they end only when the board is full.
        if(lv<=0)
        {
            return int.MaxValue;
        }

        lv = System.Math.Max(0, lv-1);

        // Within each 20-level band the target rises with the square of the level, then drops back
        // when the board grows: level 1 needs 66, level 20 needs 66+361/2=246 and level 21 needs
        // 70.
        int temp = lv - lv / (GameMinMapLv) * 17;

        return 66 + temp * temp / 2;
    }

    /// <summary>
    /// 获取每关需要初始化的砖块数量
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public static int GetInitBoxCount(int lv)
    {
        if (lv <= 0)
        {
            // Endless boards start with three boxes.
            return 3;
        }

        //总的砖块个数
        int rowCount = GetGameRowCount(lv);
        int colCount = GetGameColCount(lv);

        lv = System.Math.Max(0, lv-1);

        // Starting boxes are a quarter of the cells plus a level term capped at half the cells:
        // level 1 on 6x6 gives min(3,18)+9=12, level 20 gives min(22,18)+9=27, and level 21 on 7x7
        // gives min(4,24)+12=16.
        return Mathf.Min(lv - lv / GameMinMapLv * 19 + 3, rowCount * colCount >> 1) + (rowCount * colCount >> 2);
    }
    /// <summary>
    /// 获取随机生成的砖块
    /// </summary>
    /// <returns></returns>
    public static Enum_BoxType GetNewBoxType(int score,int lv)
    {
        lv = System.Math.Max(0, lv - 1);
        // Random.Range with ints excludes the upper bound, so types run from Red up to one below
        // the cap. Score 0 at level 1 gives Red to Yellow, and each 300 points or 20 levels adds
        // one colour. The cap of 10 stops at White, and None is never picked.
        return (Enum_BoxType)UnityEngine.Random.Range(1, Mathf.Min(GameBoxMinCount * 2, 4 + score / 300 + lv / GameMinMapLv));
    }
}
