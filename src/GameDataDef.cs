using UnityEngine;

/// <summary>
/// 游戏数据定义
/// </summary>
public class GameDataDef
{
    /// <summary>
    /// 玩家昵称
    /// </summary>
    public const string Name = "db_nickname";
}

/// <summary>
/// 游戏日志事件
/// </summary>
public enum Enum_GameLogEvent
{
    StartApp,
    StartGame,
    GameOver,
    ShowAD,
}

/// <summary>
/// 游戏模式
/// </summary>
public enum Enum_GameMode
{
    Level,
    Exist,
}

/// <summary>
/// 关卡状态
/// </summary>
public enum Enum_LevelType
{
    Lock,
    New,
    Open,
}

/// <summary>
/// 砖块类型，名字即精灵名
/// </summary>
public enum Enum_BoxType
{
    None = 0,
    Red,
    Orange,
    Yellow,
    Green,
    Cyan,
    Blue,
    Purple,
    Pink,
    White,
}

/// <summary>
/// 无参回调
/// </summary>
public delegate void VoidCall();

/// <summary>
/// 带一个整数参数的回调，如翻页
/// </summary>
public delegate void VoidCall1(int value);
