/*
 * Level-select screen that lays out level tiles on the pages of a UIPage scroller. OnEnter builds
 * every page up front from the hidden template node, marks each level open, newest or locked
 * against the saved highest level, and jumps to the page holding that level. OnChangePage keeps
 * only the pages around the current one active. The three fields are filled by OnAssignNode while
 * the layer is parsed, before OnEnter runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_SelectLevel : UILayer
{
    public UIPage mPageLevel;
    public GameObject mObjBase;
    public UILabel mLbWorld;


    List<List<Item_SelectLevel>> mPagelist = new List<List<Item_SelectLevel>>();
    List<bool> mShowList = new List<bool>();
    //==================================================================================
    public override void OnEnter()
    {
        mObjBase.SetActive(false);
        int row = 4;
        int column = 5;
        int unitWidth = 120;
        int unitHeigth = 175;

        int maxlevel = Tools.GetData("db_max_level", 1);
        // Integer division plus one: maxlevel 20 gives 2 pages and 40 gives 3, so the page after a
        // full last page is entirely locked.
        int maxPage = maxlevel / (row * column) + 1;

        for (int i = 0; i < maxPage; i++)
        {
            List<Item_SelectLevel> pagelist = new List<Item_SelectLevel>();
            // Page i starts half a page to the left of i times the page width. PageY uses integer
            // division of the page height.
            float PageX = (i - 0.5f) * mPageLevel.mPageWidth;
            float PageY = mPageLevel.mPageHeight / 2;
            for (int j = 0, max = row * column; j < max; j++)
            {
                // 1-based level number; for example, i = 1 and j = 3 give level 24.
                int index = i * row * column + j + 1;
                Item_SelectLevel item = CreateUIItem<Item_SelectLevel>("level" + index, mObjBase, mPageLevel.transform);
                if (index < maxlevel)
                {
                    item.InitData(index, Enum_LevelType.Open);
                }
                else if (index == maxlevel)
                {
                    item.InitData(index, Enum_LevelType.New);
                }
                else
                {
                    item.InitData(index, Enum_LevelType.Lock);
                }

                // Slots fill five to a row from the top. Example: j = 7 sits in column 2 and row
                // 1, so x = 2.5*120 + PageX and y = 2.5*175 - PageY.
                float x = (j % column + 0.5f) * unitWidth + PageX;
                float y = (row - j / column % row - 0.5f) * unitHeigth - PageY;
                item.transform.localPosition = new Vector3(x, y);
                item.gameObject.SetActive(false);
                pagelist.Add(item);
            }
            mShowList.Add(false);
            mPagelist.Add(pagelist);
        }
        mPageLevel.InitData(maxPage, OnChangePage);
        // Opens on the page holding the highest level (20 opens page 1, 21 opens page 2) without
        // animation; SetPage then calls OnChangePage.
        mPageLevel.SetPage((maxlevel - 1) / (row * column) + 1, false);
    }

    public void OnChangePage(int page)
    {
        mLbWorld.text = string.Format("第{0}/{1}页", mPageLevel.mCurPage, mPageLevel.mMaxPage);

        // page is 1-based while mShowList is 0-based. With page 5 this loop visits indices 2 and 6
        // (pages 3 and 7) to hide them, and the next loop shows indices 3 to 5 (pages 4 to 6).
        // Near the start, a slot hidden here can be shown again by the next loop.
        for (int i = Mathf.Max(0, page - 3); i < Mathf.Min(mShowList.Count, page + 2); i += 4)
        {
            if (mShowList[i])
            {
                List<Item_SelectLevel> itemlist = mPagelist[i];
                for (int j = 0, max = itemlist.Count; j < max; j++)
                {
                    itemlist[j].gameObject.SetActive(false);
                }
                mShowList[i] = false;
            }
        }

        for (int i = Mathf.Max(0, page - 2); i < Mathf.Min(mShowList.Count, page + 1); i++)
        {
            if (!mShowList[i])
            {
                List<Item_SelectLevel> itemlist = mPagelist[i];
                for (int j = 0, max = itemlist.Count; j < max; j++)
                {
                    itemlist[j].gameObject.SetActive(true);
                }
                mShowList[i] = true;
            }
        }
    }
    public override void OnExit()
    {
    }

    public override void OnBack()
    {
        UIManager.ExitAllUI();
        UIManager.EnterUI<UI_MainMenu>();
    }

    public override void OnButtonClick(string name, GameObject obj)
    {
        switch (name)
        {
            case "btn_back":
                OnBack();
                break;
        }
    }

    public override void OnAssignNode(string name, GameObject obj)
    {
        switch (name)
        {
            case "page_info":
                mPageLevel = obj.GetComponent<UIPage>();
                break;
            case "level_info":
                mObjBase = obj;
                break;
            case "lb_world":
                mLbWorld = obj.GetComponent<UILabel>();
                break;
        }
    }

}
