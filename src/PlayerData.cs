using UnityEngine;

/// <summary>
/// Holds gold in static state only; nothing in this class saves it.
/// </summary>
internal class PlayerData
{
    /// <summary>
    /// 玩家金币
    /// </summary>
    public static int Gold;

    #region Public Methods

    /// <summary>
    /// 设置金币
    /// </summary>
    /// <param name="gold"></param>
    public static void SetGold(int gold)
    {
        Gold = gold;
    }

    /// <summary>
    /// 加金币
    /// </summary>
    /// <param name="gold"></param>
    public static void AddGold(int gold)
    {
        // Routes through SetGold so that every change passes through one setter.
        SetGold(Gold + gold);
    }
    #endregion

}
