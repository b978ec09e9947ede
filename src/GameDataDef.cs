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
