/*
 * Shows the end-of-game panel that UI_Game.CheckResult opens. InitData logs the result, unlocks
 * the next level on a win, keeps the best score for the level and hides the button that does not
 * fit the outcome. The buttons then replay the same level, start the next one or return to the
 * main menu.
 */
using UnityEngine;
/// <summary>
/// 结算面板
/// </summary>
public class UI_Result : UILayer
{
    public UILabel mLbResult;
    public UILabel mLbScore;

    public UISprite mSprGrayBG;

    public UIButton mBtnReset;
    public UIButton mBtnNext;
    public UIButton mBtnExit;
    /// <summary>
    /// 游戏关卡
    /// </summary>
    public int mGamelevel;

    #region Function

    public void InitData(int level,int score, bool isWin)
    {
        // The score is logged rounded down to hundreds, e.g. level 3 with 257 logs 3_200.
        GameLib.AddGameEvent(Enum_GameLogEvent.GameOver, level + "_" + score / 100 * 100);
       
        if(isWin)
        {
            // A win at level 3 stores 4 unless a higher level is already unlocked, with 1 as the
            // default; endless boards never win, so they never change it.
            Tools.SetData(GameConfig.DB_MaxLevel, Mathf.Max(level + 1, Tools.GetData(GameConfig.DB_MaxLevel, 1)));
        }
        string sn = string.Format(GameConfig.DB_MaxScore, level);
        // The best score for a level only ever rises.
        Tools.SetData(sn, Mathf.Max(Tools.GetData(sn, 0), score));

        mGamelevel = level;

        mLbResult.text = isWin ? GameConfig.Text_Win : GameConfig.Text_Lose;
        mLbScore.text = string.Format(GameConfig.Text_GameScore, score);

        if (isWin)
        {
            Tools.ShowSE("audio/se/win");
            // Winning hides replay and losing hides next, so each outcome shows one way forward
            // plus exit.
            mBtnReset.gameObject.SetActive(false);
        }
        else
        {
            Tools.ShowSE("audio/se/gameover");
            mBtnNext.gameObject.SetActive(false);
        }
    }
    #endregion

    #region UILayer

    public override void OnEnter()
    {
       // The gray cover fills the logical screen size computed by GameConfig.InitData.
       mSprGrayBG.SetDimensions(GameConfig.ScreenWidth, GameConfig.ScreenHeight);
    }

    public override void OnExit()
    {
        
    }

    public override void OnBack()
    {
        UIManager.ExitAllUI();
        UIManager.EnterUI<UI_MainMenu>();
    }
    #endregion

    #region Overwrite

    public override void OnButtonClick(string name, GameObject obj)
    {
        switch(name)
        {
            case "btn_reset":
                UIManager.ExitAllUI();
                UI_Game o = UIManager.EnterUI<UI_Game>();
                // Positive levels replay in Level mode, while 0 and below replay the same endless
                // size, e.g. -4 stays 6x6.
                o.InitData(mGamelevel>0?Enum_GameMode.Level:Enum_GameMode.Exist,mGamelevel);
                break;
            case "btn_next":
                UIManager.ExitAllUI();
                // Next is shown only after a win, and that win has already unlocked this level.
                UIManager.EnterUI<UI_Game>().InitData(Enum_GameMode.Level, mGamelevel + 1);
                break;
            case "btn_exit":
                OnBack();
                break;
        }
    }

    public override void OnAssignNode(string name, GameObject obj)
    {
        switch (name)
        {
            case "lb_result":
                mLbResult = obj.GetComponent<UILabel>();
                break;
            case "lb_score":
                mLbScore = obj.GetComponent<UILabel>();
                break;
            case "spr_gray_bg":
                mSprGrayBG = obj.GetComponent<UISprite>();
                break;
            case "btn_reset":
                mBtnReset = obj.GetComponent<UIButton>();
                break;
            case "btn_next":
                mBtnNext = obj.GetComponent<UIButton>();
                break;
            case "btn_exit":
                mBtnExit = obj.GetComponent<UIButton>();
                break;
        }
    }
    #endregion
}
