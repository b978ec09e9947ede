/*
 * Represents one box on the board, holding its grid cell, colour and selection state and animating
 * its moves and removal. UI_Game clones it from a template and calls InitData. It then calls
 * SetSelectState on taps, MoveTarget along a path from GameFindPath, and Dead when the box is part
 * of a cleared line.
 */
using UnityEngine;

/// <summary>
/// 个体砖块
/// </summary>
public class Item_GameBox : UIItem
{
    #region UIItem

    /// <summary>
    /// 砖块类型
    /// </summary>
    public Enum_BoxType mItemBoxType;

    #endregion

    #region Status

    /// <summary>
    /// 砖块所在位置
    /// </summary>
    public Vector2 mBoxPos;

    /// <summary>
    /// 记录是否被选中
    /// </summary>
    public bool mIsSelect;

    #endregion

    #region UI

    /// <summary>
    /// 砖块
    /// </summary>
    private UISprite mSprBox;

    /// <summary>
    /// 砖块的边框
    /// </summary>
    private UISprite mSprBoxFrame;

    #endregion

    #region Unity

    /// <summary>
    /// 初始化砖块数据
    /// </summary>
    /// <param name="type"></param>
    /// <param name="pos"></param>
    public void InitData(Enum_BoxType type,Vector2 pos)
    {
        mBoxPos = pos;
        // The local position is the cell times 60; the parent board background is scaled so the
        // shown size matches the level's box width.
        transform.localPosition = pos * GameConfig.GameBoxWidth;
        mIsSelect = false;
        mItemBoxType = type;
        mSprBox.spriteName = type.ToString();
        mSprBoxFrame.gameObject.SetActive(false);
    }

    /// <summary>
    /// 设置为选中状态
    /// </summary>
    /// <param name="isSelect"></param>
    public void SetSelectState(bool isSelect)
    {
        // The click sound plays on both select and deselect, including the deselect inside
        // MoveTarget.
        Tools.ShowSE("audio/se/click");
        mIsSelect = isSelect;
        mSprBoxFrame.gameObject.SetActive(mIsSelect);
    }

    /// <summary>
    /// 移动砖块
    /// </summary>
    /// <param name="target"></param>
    /// <param name="list"></param>
    public void MoveTarget(Vector2 target,System.Collections.Generic.List<Vector2> list,VoidCall moveCall)
    {
        // The cell is updated at once, before the animation ends.
        mBoxPos = target;
        SetSelectState(false);

        Vector2[] vlist = new Vector2[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            // Path cells are reversed and turned into local units, e.g. cell (2,3) becomes
            // (120,180); moveCall goes to UIMoveAction with them, and UI_Game passes WaitStop.
            vlist[i] = list[list.Count-i-1] * GameConfig.GameBoxWidth;
        }
        UIMoveAction.AddAction(gameObject, GameConfig.GameBoxMoveSpeed, moveCall, vlist);
    }

    /// <summary>
    /// 销毁砖块
    /// </summary>
    public void Dead()
    {
        Tools.ShowSE("audio/se/destroy");
        // The box shrinks to zero while shifting half a cell on both axes over BoxDeadTime, and
        // the object is destroyed after the same delay; UI_Game frees its grid slot beforehand.
        TweenScale.Begin(gameObject, GameConfig.BoxDeadTime, new Vector3(0, 0));
    
        TweenPosition.Begin(gameObject, GameConfig.BoxDeadTime, transform.localPosition + new Vector3(GameConfig.GameBoxWidth / 2, GameConfig.GameBoxWidth / 2));

        Destroy(gameObject, GameConfig.BoxDeadTime);
    }
    #endregion

    #region Overwrite

    public override void OnButtonClick(string name, GameObject obj)
    {

    }

    public override void OnAssignNode(string name, GameObject obj)
    {
        // Binds the box sprite and frame by child node name; the frame's active state shows
        // selection.
        switch(name)
        {
            case "spr_box":
                mSprBox = obj.GetComponent<UISprite>();
                break;
            case "box_frame":
                mSprBoxFrame = obj.GetComponent<UISprite>();
                break;
        }
    }
    #endregion
}
