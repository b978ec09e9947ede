/*
 * Runs the main menu. OnEnter shows whether sound is on, and the music button flips the volume
 * between 0 and 1. Play opens mode selection and back quits through GameLib.
 */
using UnityEngine;
/// <summary>
/// 主菜单界面
/// </summary>
public class UI_MainMenu : UILayer
{
    #region UI

    /// <summary>
    /// 声音开关
    /// </summary>
    public UILabel mLbMusic;

    #endregion

    #region UILayer

    public override void OnEnter()
    {
        // Any volume above 0 counts as on.
        if (Tools.SoundVolume > 0)
        {
            mLbMusic.text = GameConfig.Text_Music_On;
        }
        else
        {
            mLbMusic.text = GameConfig.Text_Music_Off;
        }
    }

    public override void OnExit()
    {
        
    }

    public override void OnBack()
    {
        GameLib.ExitGame();
    }
    #endregion

    #region Overwrite

    public override void OnButtonClick(string name, GameObject obj)
    {
        switch(name)
        {
            case "btn_play":
                UIManager.ExitAllUI();
                UIManager.EnterUI<UI_SelectMode>();
                break;
            case "btn_music":
                // The toggle only sets 0 or 1, so a partial volume becomes 0 on the first press.
                if(Tools.SoundVolume>0)
                {
                    Tools.SoundVolume = 0;
                    mLbMusic.text = GameConfig.Text_Music_Off;
                }
                else
                {
                    Tools.SoundVolume = 1;
                    mLbMusic.text = GameConfig.Text_Music_On;
                }
                break;
            case "btn_feedback":
                GameLib.Feedback();
                break;
        }
    }

    public override void OnAssignNode(string name, GameObject obj)
    {
        // Only the music label is bound; the buttons are handled by name in OnButtonClick.
        if(name == "lb_music")
        {
            mLbMusic = obj.GetComponent<UILabel>();
        }
    }
    #endregion
}
