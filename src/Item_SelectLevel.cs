/*
 * Drives one tile on the level-select screen. InitData shows the level number and, for a locked
 * level, removes the tile's click parts and greys its label. A click on an open tile starts that
 * level in UI_Game.
 */
using UnityEngine;

/// <summary>
/// 选择关卡
/// </summary>
public class Item_SelectLevel : UIItem
{
    public UILabel mLbLevel;
    public UISprite mSprLvBG;

    /// <summary>
    /// 关卡号
    /// </summary>
    public int mLevel;

    #region Function

    public void InitData(int lv,Enum_LevelType type)
    {
        mLevel = lv;
        mLbLevel.text = lv.ToString();

        switch(type)
        {
            case Enum_LevelType.Lock:
                // Without its collider and button a locked tile takes no clicks, so OnButtonClick
                // runs only for New and Open levels.
                Destroy(mSprLvBG.GetComponent<BoxCollider>());
                Destroy(mSprLvBG.GetComponent<UIButton>());
                mSprLvBG.spriteName = "guanqian_lock";
                mLbLevel.color = Color.gray;
                break;
            case Enum_LevelType.New:
            // New and Open levels look the same here.
            case Enum_LevelType.Open:
                mSprLvBG.spriteName = "guanqian_unlock";
                break;
        }
    }

    #endregion

    public override void OnButtonClick(string name, GameObject obj)
    {
        UIManager.ExitAllUI();
        // The level number, not the mode, is what sets up the board.
        UIManager.EnterUI<UI_Game>().InitData(Enum_GameMode.Level, mLevel);
    }

    public override void OnAssignNode(string name, GameObject obj)
    {
        switch(name)
        {
            case "lb_level":
                mLbLevel = obj.GetComponent<UILabel>();
                break;
            case "btn_go":
                mSprLvBG = obj.GetComponent<UISprite>();
                break;
        }
    }
}
