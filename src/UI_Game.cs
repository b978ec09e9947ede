/*
 * Plays one board of a connect-five game. InitData sizes a square grid from the level, fills it
 * with random boxes and clears any lines already formed. OnUpdate turns each tap into a cell: it
 * selects a box, or moves the selected box to an empty cell along a path from GameFindPath. A move
 * blocks taps until the box arrives, then WaitStop clears lines of five or more, or adds three
 * boxes if none formed. After a clear, a BoxDeadTime countdown re-enables taps and checks for a
 * result. The code keeps mBoxs and mNoneList in step, so a cell is empty in the grid exactly when
 * it is listed as empty.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 游戏界面
/// </summary>
public class UI_Game : UILayer
{
    #region UI

    /// <summary>
    /// 游戏模式
    /// </summary>
    public Enum_GameMode mGameMode;
    /// <summary>
    /// 当前分数
    /// </summary>
    public UILabel mLbScore;
    /// <summary>
    /// 游戏关卡
    /// </summary>
    public UILabel mLbGameLevel;
    /// <summary>
    /// 当前关卡最大得分
    /// </summary>
    public UILabel mLbGameMaxScore;
    /// <summary>
    /// 过关分数
    /// </summary>
    public UILabel mLbGameTotalScore;

    /// <summary>
    /// 背景
    /// </summary>
    public UISprite mSprGameBG;
    /// <summary>
    /// 基础砖块
    /// </summary>
    public GameObject mObjBaseBox;

    #endregion

    #region 子物体集合
    /// <summary>
    /// 砖块集合
    /// </summary>
    public Item_GameBox[,] mBoxs;

    #endregion

    #region Status
    /// <summary>
    /// 选择蘑菇
    /// </summary>
    public Item_GameBox mSelectBox;
    /// <summary>
    /// 空白格子列表
    /// </summary>
    public List<Vector2> mNoneList = new List<Vector2>();

    /// <summary>
    /// Screen position of the board's origin in logical units; OnEnter builds it and OnUpdate
    /// subtracts it from each scaled tap.
    /// </summary>
    private Vector3 mTouchOffset;

    /// <summary>
    /// 游戏关卡
    /// </summary>
    public int mGameLv;
    /// <summary>
    /// 得分
    /// </summary>
    public int mGameScore;
    /// <summary>
    /// 关卡最大积分
    /// </summary>
    public int mGameMaxScore;
    #endregion

    /// <summary>
    /// 等待动画完成的等待时间
    /// </summary>
    private float _waitTime = -1;

    /// <summary>
    /// Board size for the current level; the grid is indexed [column, row].
    /// </summary>
    private int mGameRowCount = 0;
    private int mGameColCount = 0;

    /// <summary>
    /// 记录砖块大小
    /// </summary>
    private int mGameBoxWidth = 0;

    #region Function

    /// <summary>
    /// Starts true so a new board accepts taps at once.
    /// </summary>
    private bool mIsTouch = true;

    /// <summary>
    /// 可消除的砖块列表
    /// </summary>
    private List<Item_GameBox> mScoreList = new List<Item_GameBox>();

    /// <summary>
    /// 准备移动砖块
    /// </summary>
    public void WaitMove()
    {
        // Blocks taps while a box is sliding. WaitStop, the countdown in OnUpdate or a reset turns
        // them back on.
        mIsTouch = false;
    }

    /// <summary>
    /// 完成移动
    /// </summary>
    public void WaitStop()
    {
        //消除方块
        if (CheckBox() == false)
        {
            //更新方块
            RandomAddBox(3);
            if (CheckBox())
            {
                // The boxes added after the move formed a line, so the turn waits for the removal
                // animation before taps and CheckResult.
                _waitTime = GameConfig.BoxDeadTime;
            }
            else
            {
                // Nothing was cleared at all, so taps resume now and the full-board or target
                // check runs.
                mIsTouch = true;
                CheckResult();
            }
        }
        else
        {
            // The move itself cleared a line, so no new boxes are added this turn; the countdown
            // in OnUpdate finishes the turn.
            _waitTime = GameConfig.BoxDeadTime;
        }
    }

    /// <summary>
    /// 计算当前分数
    /// </summary>
    /// <param name="boxCount"></param>
    public void AddScore(int boxCount)
    {
        // Each clear pays 10 plus 5 per box past five: 5 boxes give 10 and 7 give 20. Two crossing
        // lines that share a box count 9 unique boxes, so one call pays 30.
        int score = 10 + (boxCount - GameConfig.GameBoxMinCount) * 5;
        mGameScore += score;
        // Only the label shows the live best score here; UI_Result saves it.
        mGameMaxScore = Mathf.Max(mGameMaxScore, mGameScore);
        mLbScore.text = string.Format(GameConfig.Text_GameScore, mGameScore);
        mLbGameMaxScore.text = string.Format(GameConfig.Text_GameMaxScore, mGameMaxScore);
    }
    #endregion

    #region UILayer

    public override void OnUpdate()
    {
        //如果等待时间大于0,开始倒计时
        if (_waitTime > 0)
        {
            // While time remains, input is ignored for this frame.
            if (_waitTime > Time.deltaTime)
            {
                _waitTime -= Time.deltaTime;
                return;
            }
            else
            {
                // When the countdown ends, -1 marks it idle, taps resume and the result check
                // runs; a tap in this same frame is still handled below.
                _waitTime = -1;
                mIsTouch = true;
                CheckResult();
            }
        }

        // mUITouch comes from UILayer, and either flag being false skips input.
        if (mIsTouch == false || mUITouch == false)
            return;

        if ((Input.touchCount>0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
        {
            // The tap is scaled to the 640-wide layout, made relative to the board origin and
            // divided by the cell size. With 100-unit cells, a point at (250,130) becomes cell
            // (2,1).
            Vector2 touch = Input.mousePosition * GameConfig.ScreenScale - mTouchOffset;
            int i = (int)touch.x / mGameBoxWidth;
            int j = (int)touch.y / mGameBoxWidth;

            // Taps outside the grid are ignored.
            if (i >= 0 && j >= 0 && i < mBoxs.GetLength(0) && j < mBoxs.GetLength(1))
            {
                //点击的是一个砖块
                if (mBoxs[i, j] != null)
                {
                    // Tapping a box moves the selection to it; tapping the selected box again just
                    // reselects it.
                    if (mSelectBox != null)
                    {
                        mSelectBox.SetSelectState(false);
                    }
                    mSelectBox = mBoxs[i, j];
                    mSelectBox.SetSelectState(true);
                }
                else if (mSelectBox != null)
                {
                    // Tapping an empty cell while a box is selected asks for a path; an empty path
                    // leaves the selection in place.
                    List<Vector2> flist = GameFindPath.FinPath(mBoxs, (int)mSelectBox.mBoxPos.x, (int)mSelectBox.mBoxPos.y, i, j);
                    if (flist.Count > 0)
                    {
                        ChangeBoxPos(mSelectBox, new Vector2(i, j), flist);
                        mSelectBox = null;
                    }
                }
                else
                {
                    mSelectBox = null;
                }
            }
        }
    }

    public override void OnEnter()
    {
        // Starts from the screen centre, e.g. (320,480) at 640x960, then adds each local offset up
        // the parent chain. The walk stops at this layer, so the background must be its
        // descendant.
        mTouchOffset = new Vector3(GameConfig.ScreenWidth >> 1, GameConfig.ScreenHeight >> 1);
        //计算点击偏移
        Transform t = mSprGameBG.transform;
        while (t != this.transform)
        {
            mTouchOffset += t.localPosition;
            t = t.parent;
        }
        //关闭基础砖块
        mObjBaseBox.SetActive(false);
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="mode"></param>
    /// <param name="lv"></param>
    public void InitData(Enum_GameMode mode, int lv = 0)
    {
        // Sizes are set before anything is placed, since RandomAddBox and CheckBox loop over them.
        mGameRowCount = GameConfig.GetGameRowCount(lv);
        mGameColCount = GameConfig.GetGameColCount(lv);
        mGameBoxWidth = GameConfig.GetGameBoxWidth(lv);

        // The background is scaled by cell size over 60, e.g. 100/60 for 6x6, so boxes laid out 60
        // units apart fill 600 units.
        mSprGameBG.transform.localScale = new Vector3(mGameBoxWidth*1.0f / GameConfig.GameBoxWidth, mGameBoxWidth * 1.0f / GameConfig.GameBoxWidth);
        mSprGameBG.SetDimensions(mGameRowCount* GameConfig.GameBoxWidth, mGameColCount* GameConfig.GameBoxWidth);

        // GameCount is static, so it counts starts across every UI_Game; it starts at 0 and only
        // rises, so the ad call runs on each start.
        if (GameCount++ >= 0)
        {
           GameLib.ShowAD();
        }
        GameLib.AddGameEvent(Enum_GameLogEvent.StartGame, lv.ToString());

        mGameMode = mode;
        mGameLv = lv;
        mGameScore = 0;
        // A reset can come while a box slides or is selected, so taps start afresh.
        mIsTouch = true;
        mSelectBox = null;
        //获取最大积分
        if(mGameLv <= 0)
        {
            // Levels of 0 or below are endless, so neither a level number nor a target is shown.
            mLbGameLevel.text = GameConfig.Text_GameExists;
            mLbGameTotalScore.gameObject.SetActive(false);
        }
        else
        {
            mLbGameLevel.text = string.Format(GameConfig.Text_GameLevel, mGameLv);
            mLbGameTotalScore.text = string.Format(GameConfig.Text_GameTargetScore, GameConfig.GetTargetScore(mGameLv));
        }

        // The best score is stored per level number, e.g. key db_lv_max_score_3, and the endless
        // sizes use -4, -2 and 0.
        mGameMaxScore =Tools.GetData(string.Format(GameConfig.DB_MaxScore,lv),0);
        mLbGameMaxScore.text = string.Format(GameConfig.Text_GameMaxScore, mGameMaxScore);

        mLbScore.text = string.Format(GameConfig.Text_GameScore, mGameScore);

        mNoneList.Clear();
        // A new array replaces the old one without destroying its boxes, so a reset must call
        // ClearBox first.
        mBoxs = new Item_GameBox[mGameColCount, mGameRowCount];

        for (int i=0;i<mGameColCount;i++)
        {
            for(int j=0;j<mGameRowCount;j++)
            {
                // Every cell starts in the empty list before seeding.
                mNoneList.Add(new Vector2(i,j));
            }
        }
        // Seeding can form lines; CheckBox removes them and adds their points, so a board may
        // start with a score.
        RandomAddBox(GameConfig.GetInitBoxCount(lv));
        CheckBox();
    }

    public void CheckResult()
    {
        // A full board ends the game, won only if the target was reached; otherwise reaching the
        // target ends it as a win. Endless targets are unreachable, so those boards end only when
        // full and always lose.
        if(mNoneList.Count==0)
        {
            UI_Result o = UIManager.EnterUI<UI_Result>();
            o.InitData(mGameLv,mGameScore, mGameScore >= GameConfig.GetTargetScore(mGameLv));
        }
        else if(mGameScore>=GameConfig.GetTargetScore(mGameLv))
        {
            UI_Result o = UIManager.EnterUI<UI_Result>();
            o.InitData(mGameLv, mGameScore, true);
        }
    }

    /// <summary>
    /// 随机生成砖块
    /// </summary>
    /// <param name="count"></param>
    public void RandomAddBox(int count)
    {
        // Each pick takes a random empty cell and removes it from the list.
        for(int k=0;k<count;k++)
        {
            int i = Random.Range(0, mNoneList.Count);
            AddBox((int)mNoneList[i].x,(int)mNoneList[i].y);
            // When the last empty cell is used, the list is cleared and the loop stops, so asking
            // for more boxes than free cells just fills the board.
            if(mNoneList.Count>1)
            mNoneList.RemoveAt(i);
            else
            {
                mNoneList.Clear();
                break;
            }
        }
    }

    public void AddBox(int i,int j)
    {
        // The colour range depends on the score and level at the moment of placement.
        Enum_BoxType boxType = GameConfig.GetNewBoxType(mGameScore,mGameLv);

        // An occupied cell is left alone with a warning.
        if(mBoxs[i,j] != null)
        {
            Debug.LogWarning(string.Format("位置:({0},{1})已经有蘑菇了", i, j));
            return;
        }

        // Clones the template box under the background so it takes on the board's scale.
        mBoxs[i,j] = CreateUIItem<Item_GameBox>("item" + i + "_" + j, mObjBaseBox, mSprGameBG.transform);
        mBoxs[i,j].InitData(boxType, new Vector2(i, j));
    }

    /// <summary>
    /// 更改砖块位置
    /// </summary>
    /// <param name="box"></param>
    /// <param name="newPos"></param>
    public void ChangeBoxPos(Item_GameBox box,Vector2 newPos,List<Vector2> list)
    {
        // Taps stop before the grid changes, so none arrive mid-move.
        WaitMove();

        // The old cell becomes empty and the target cell leaves the empty list.
        mNoneList.Add(box.mBoxPos);
        mNoneList.Remove(newPos);

        // The grid changes now, not when the animation ends, so WaitStop's CheckBox sees the final
        // layout; the old cell is cleared before the new one is set.
        mBoxs[(int)box.mBoxPos.x, (int)box.mBoxPos.y] = null;
        box.MoveTarget(newPos,list, WaitStop);
        mBoxs[(int)newPos.x, (int)newPos.y] = box;
    }
    /// <summary>
    /// 检测能够消除的砖块
    /// </summary>
    public bool CheckBox()
    {
        // Collects every box in a line of five or more, scanning columns, rows and both diagonal
        // directions. A run grows while the next cell holds the same type, and is checked when it
        // breaks.
        mScoreList.Clear();
        //检测纵向砖块
        int checkj;

        List<Item_GameBox> botbox = new List<Item_GameBox>();

        //竖向检测
        for (int i=0;i<mGameColCount;i++)
        {
            for(int j=0;j<mGameRowCount;j++)
            {
                //后一个砖块存在，且类型等于前一个砖块类型
                if (j < mGameRowCount - 1 && mBoxs[i, j] != null && mBoxs[i, j + 1] != null && mBoxs[i, j].mItemBoxType == mBoxs[i, j + 1].mItemBoxType)
                {
                    botbox.Add(mBoxs[i, j]);
                }
                else
                {
                    // A run of five holds four links, and the box where it breaks is its last
                    // member, added here. E.g. reds in rows 0-4 add four links, then row 4 fails
                    // the next-cell test and joins as the fifth.
                    if (botbox.Count >= GameConfig.GameBoxMinCount - 1)
                    {
                        botbox.Add(mBoxs[i, j]);
                        mScoreList.AddRange(botbox);
                    }
                    // The bounds test fails at the end of each line, so a run never carries into
                    // the next column.
                    botbox.Clear();
                }
            }
        }
        botbox.Clear();

        //横向检测
        for (int j=0;j<mGameRowCount;j++)
        {
            for (int i = 0; i < mGameColCount; i++)
            {
                //后一个砖块存在，且类型等于前一个砖块类型
                if (i < mGameColCount - 1 && mBoxs[i, j] != null && mBoxs[i + 1, j] != null && mBoxs[i, j].mItemBoxType == mBoxs[i + 1, j].mItemBoxType)
                {
                    botbox.Add(mBoxs[i, j]);
                }
                else
                {
                    if (botbox.Count >= GameConfig.GameBoxMinCount - 1)
                    {
                        botbox.Add(mBoxs[i, j]);
                        mScoreList.AddRange(botbox);
                    }
                    botbox.Clear();
                }
            }
        }
        botbox.Clear();

        //正向右斜线检测
        for (int i = 0; i <= mGameColCount - GameConfig.GameBoxMinCount; i++)
        {
            // Up-right diagonals starting on the bottom row at columns 0 to cols-5; shorter
            // diagonals cannot hold five boxes.
            for (int j=0;j<mGameRowCount;j++)
            {
                checkj = i + j;
                //后一个砖块存在，且类型等于前一个砖块类型
                if (checkj < mGameColCount - 1 && j < mGameRowCount - 1 && mBoxs[checkj, j] != null && mBoxs[checkj + 1, j + 1] != null && mBoxs[checkj, j].mItemBoxType == mBoxs[checkj + 1, j + 1].mItemBoxType)
                {
                    botbox.Add(mBoxs[checkj, j]);
                }
                else
                {
                    if (botbox.Count >= GameConfig.GameBoxMinCount - 1)
                    {
                        botbox.Add(mBoxs[checkj, j]);
                        mScoreList.AddRange(botbox);
                    }
                    botbox.Clear();
                }
            }
        }
        botbox.Clear();

        //往上检测
        for (int j=1;j<=mGameRowCount - GameConfig.GameBoxMinCount;j++)
        {
            // Up-right diagonals starting on the left column at rows 1 to rows-5; the one from row
            // 0 was covered by the previous pass.
            for (int i = 0; i < mGameColCount; i++)
            {
                checkj = i + j;
                //后一个砖块存在，且类型等于前一个砖块类型
                if (i < mGameColCount - 1 && checkj < mGameRowCount-1 && mBoxs[i, checkj] != null && mBoxs[i + 1, checkj + 1] != null && mBoxs[i, checkj].mItemBoxType == mBoxs[i + 1, checkj + 1].mItemBoxType)
                {
                    botbox.Add(mBoxs[i, checkj]);
                }
                else
                {
                    if (botbox.Count >= GameConfig.GameBoxMinCount - 1)
                    {
                        botbox.Add(mBoxs[i, checkj]);
                        mScoreList.AddRange(botbox);
                    }
                    botbox.Clear();
                }
            }
        }
        botbox.Clear();

        //负反右斜线检测
        for (int j = 1; j <= mGameColCount - GameConfig.GameBoxMinCount; j++)
        {
            // Down-right diagonals, where the column rises as the row falls, starting on the top
            // row at column offsets 1 to cols-5.
            for (int i = mGameRowCount - 1; i >= 0; i--)
            {
                checkj = j + mGameRowCount - 1 -i;
                //后一个砖块存在，且类型等于前一个砖块类型
                if (checkj < mGameColCount - 1 && i > 0 && mBoxs[checkj, i] != null && mBoxs[checkj + 1, i - 1] != null && mBoxs[checkj, i].mItemBoxType == mBoxs[checkj + 1, i - 1].mItemBoxType)
                {
                    botbox.Add(mBoxs[checkj, i]);
                }
                else
                {
                    if (botbox.Count >= GameConfig.GameBoxMinCount - 1)
                    {
                        botbox.Add(mBoxs[checkj, i]);
                        mScoreList.AddRange(botbox);
                    }
                    botbox.Clear();
                }
            }
        }
        botbox.Clear();

        //往下检测
        for (int j = 4; j < mGameRowCount; j++)
        {
            // Down-right diagonals starting on the left column from row 4 up, so each holds at
            // least five cells; the one from the top-left corner is covered here.
            for (int i = 0; i < mGameColCount; i++)
            {
                checkj = j - i;
                //后一个砖块存在，且类型等于前一个砖块类型
                if (i < mGameColCount - 1 && checkj > 0 && mBoxs[i, checkj] != null && mBoxs[i + 1, checkj - 1] != null && mBoxs[i, checkj].mItemBoxType == mBoxs[i + 1, checkj - 1].mItemBoxType)
                {
                    botbox.Add(mBoxs[i, checkj]);
                }
                else
                {
                    if (botbox.Count >= GameConfig.GameBoxMinCount - 1)
                    {
                        botbox.Add(mBoxs[i, checkj]);
                        mScoreList.AddRange(botbox);
                    }
                    botbox.Clear();
                }
            }
        }

        if (mScoreList.Count > 0)
        {
            int scorecount = 0;
            //把砖块归为空
            for (int i = 0; i < mScoreList.Count; i++)
            {
                // Crossing lines can list a box twice; after its first removal the cell is null,
                // so the box is counted and removed once.
                if (mScoreList[i] != null && mBoxs[(int)mScoreList[i].mBoxPos.x, (int)mScoreList[i].mBoxPos.y] != null)
                {
                    scorecount++;
                    mNoneList.Add(mScoreList[i].mBoxPos);
                    // Dead animates and destroys the object later, while the cell is freed now.
                    mScoreList[i].Dead();
                    mBoxs[(int)mScoreList[i].mBoxPos.x, (int)mScoreList[i].mBoxPos.y] = null;
                }
            }
            AddScore(scorecount);
            return true;
        }

        return false;
    }
    /// <summary>
    /// 清空砖块
    /// </summary>
    public void ClearBox()
    {
        // Destroys every box still on the grid. mNoneList is left for InitData to rebuild, and
        // boxes already dying are no longer in the grid.
        for (int i = 0; i < mGameColCount; i++)
        {
            for (int j = 0; j < mGameRowCount; j++)
            {
                if (mBoxs[i, j] != null)
                {
                    Destroy(mBoxs[i, j].gameObject);
                    mBoxs[i, j] = null;
                }
            }
        }
    }

    public override void OnExit()
    {
        
    }

    public override void OnBack()
    {
        // Back leaves the board for the main menu without a result.
        UIManager.ExitAllUI();
        UIManager.EnterUI<UI_MainMenu>();
    }

    #endregion

    #region Overwrite

    private static int GameCount=0;
    public override void OnButtonClick(string name, GameObject obj)
    {
        switch(name)
        {
            case "btn_back":
                UIManager.ExitAllUI();
                UIManager.EnterUI<UI_MainMenu>();
                break;
            case "btn_reset":
                // ClearBox must run first, since InitData replaces mBoxs and would leave the old
                // boxes on screen.
                ClearBox();
                InitData(mGameMode,mGameLv);
                break;
        }
    }

    public override void OnAssignNode(string name, GameObject obj)
    {
        // Binds named child nodes to the fields that InitData and OnEnter use.
        switch(name)
        {
            case "box_bg":
                mSprGameBG = obj.GetComponent<UISprite>();
                break;
            case "item_box":
                mObjBaseBox = obj;
                break;
            case "lb_score":
                mLbScore = obj.GetComponent<UILabel>();
                break;
            case "lb_game_level":
                mLbGameLevel = obj.GetComponent<UILabel>();
                break;
            case "lb_max_score":
                mLbGameMaxScore = obj.GetComponent<UILabel>();
                break;
            case "lb_total_score":
                mLbGameTotalScore = obj.GetComponent<UILabel>();
                break;
        }
    }
    #endregion
}
