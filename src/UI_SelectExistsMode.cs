/*
 * Lets the player pick an endless board size. Each button opens UI_Game with a non-positive level,
 * which GameConfig turns into an endless board. Back returns to mode selection.
 */
using UnityEngine;

/// <summary>
/// 选择无尽模式
/// </summary>
public class UI_SelectExistsMode : UILayer
{
    #region Overwrite

    public override void OnEnter()
    {
        base.OnEnter();
    }

    public override void OnExit()
    {
        base.OnExit();
    }

    public override void OnBack()
    {
        UIManager.ExitAllUI();
        UIManager.EnterUI<UI_SelectMode>();
    }

    public override void OnButtonClick(string name, GameObject obj)
    {
        switch(name)
        {
            case "btn_6x6":
                UIManager.ExitAllUI();
                // Levels -4, -2 and 0 give 6x6, 8x8 and 10x10 boards by GameConfig's 10-plus-level
                // rule; each starts with three boxes and has no reachable target.
                UIManager.EnterUI<UI_Game>().InitData(Enum_GameMode.Exist, -4);
                break;
            case "btn_8x8":
                UIManager.ExitAllUI();
                UIManager.EnterUI<UI_Game>().InitData(Enum_GameMode.Exist, -2);
                break;
            case "btn_10x10":
                UIManager.ExitAllUI();
                UIManager.EnterUI<UI_Game>().InitData(Enum_GameMode.Exist,0);
                break;
            case "btn_back":
                OnBack();
                break;
        }
    }

    /// <summary>
    /// No child nodes are bound; buttons are handled by name alone.
    /// </summary>
    public override void OnAssignNode(string name, GameObject obj)
    {
        
    }
    #endregion
}
