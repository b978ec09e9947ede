/*
 * Page-snapping scroller for an NGUI panel. Awake sets up a soft-clipped UIPanel and a BoxCollider
 * sized to one page. Update turns touch or mouse drags over this object into offsets and records
 * each frame's velocity; on release it picks a page from a fast flick or from the nearest page
 * boundary. SetPage turns a page into a pending offset that Update eases toward, and MoveOffice
 * applies each shift to the clip offset, the panel position and the collider together.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 挂在UIPanel上的滚动类
/// </summary>
[ExecuteInEditMode]
public class UIPage : MonoBehaviour
{
    /// <summary>
    /// 操作状态
    /// </summary>
    public enum Mode
    {
        Begin = 0,
        Move = 1,
        End = 2,
    }
    public enum MoveMode
    {
        Horizontal = 0,
        Vertical = 1
    }

    #region 组件变量
    [HideInInspector]
    public UIPanel mPanel;		// 主底层
    [HideInInspector]
    public BoxCollider mBoxCollider;	// 边界碰撞盒子
    #endregion

    #region 滚动参数
    public int mPageWidth = 300;	// 每页大小
    public int mPageHeight = 200;	// 每页大小

    public int mMaxPage = 3;	    // 总页数
    public int mCurPage = 1;	    // 当前页数

    /// <summary>
    /// Called with the new page number after every SetPage.
    /// </summary>
    public VoidCall1 mChangePageFunc;

    /// <summary>
    /// Offset still to apply to reach the chosen page. Update drains it gradually in End mode and
    /// all at once otherwise.
    /// </summary>
    private Vector2 mMoveOffset = new Vector2(0, 0);

    public MoveMode mMoveMode = MoveMode.Horizontal;		// 滚动模式
    private Mode mMode = Mode.End;								// 操作模式

    /// <summary>
    /// Converts screen pixels to UI units, using the first UIRoot's pixel size adjustment, or 1
    /// when there is none.
    /// </summary>
    private float mScreenScale; 			// 滚动放大系数
    private Vector2 __lastPos;
    private Vector2 __offsetPos;

    /// <summary>
    /// Per-frame drag velocities in UI units per second, cleared once the release has been handled.
    /// </summary>
    private List<Vector2> __touchList = new List<Vector2>();
	#endregion


    #region 方法
    #region Unity方法
    public void Awake()
    {
        mPanel = GetComponent<UIPanel>();
        if (mPanel == null) mPanel = gameObject.AddComponent<UIPanel>();	// 添加主面板
        mPanel.clipping = UIDrawCall.Clipping.SoftClip;
        mPanel.clipSoftness = new Vector2(0, 0);
        mPanel.clipOffset = Vector2.zero;
        mPanel.baseClipRegion = new Vector4(0, 0, mPageWidth, mPageHeight);	// 设置剪裁大小

        mBoxCollider = GetComponent<BoxCollider>();
        if (mBoxCollider == null) mBoxCollider = gameObject.AddComponent<BoxCollider>();	// 添加边界碰撞
        mBoxCollider.size = new Vector3(mPageWidth, mPageHeight);

        // 获取放大系数
        if (UIRoot.list.Count > 0)
        {
            mScreenScale = UIRoot.list[0].GetPixelSizeAdjustment(Screen.height);
        }
        else
        {
            mScreenScale = 1.0f;
        }

    }

    /// <summary>
    /// 数据初始化
    /// </summary>
    public void InitData(int maxPage, VoidCall1 call)
    {
        mMaxPage = maxPage;
        mChangePageFunc = call;
    }

    protected void Update()
    {
        if (Input.touchCount > 0)
        {
            // 拖动中
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                // 如果点击的object是这个对象
                if (UICamera.Raycast(Input.GetTouch(0).position) && UICamera.hoveredObject == gameObject)
                {
                    // A touch move counts as a drag only while the ray hits this object. Moves
                    // elsewhere add zero offset but do not end a drag already in progress.
                    mMode = Mode.Move;
                    __offsetPos = Input.GetTouch(0).deltaPosition;
                }
                else
                {
                    __offsetPos = new Vector2(0, 0);
                }
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                mMode = Mode.End;
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                mMode = Mode.Begin;
            }
            else
            {
                // A finger that pauses keeps the drag but does not move it.
                __offsetPos = new Vector2(0, 0);
            }

        }
        else if (Input.GetMouseButton(0))
        {
            // The mouse path tracks its own position. A press sets Begin and __lastPos further
            // down, so the press frame only starts tracking. Once in Move, the drag continues even
            // after the pointer leaves the object.
            if (mMode != Mode.End)
            {
                // 如果点击的object是这个对象
                if (mMode == Mode.Move || (UICamera.Raycast(Input.mousePosition) && UICamera.hoveredObject == gameObject))
                {
                    mMode = Mode.Move;
                    __offsetPos = (Vector2)Input.mousePosition - __lastPos;
                    __lastPos = Input.mousePosition;
                }
                else
                {
                    __offsetPos = new Vector2(0, 0);
                    __lastPos = Input.mousePosition;
                }
            }
        }
        else
        {
            mMode = Mode.End;
        }

        // While dragging, the scaled offset moves the content immediately and its velocity is
        // stored. Example: a 10 pixel move in a 0.02 s frame at scale 1 stores 500.
        if (mMode == Mode.Move)
        {
            __offsetPos *= mScreenScale;
            // 拖动到一定速度就会改变页数
            __touchList.Add(__offsetPos / Time.deltaTime);
            MoveOffice(__offsetPos);
        }
        else if (__touchList.Count > 0)// 抬起后就有速度计算座标
        {
            // 循环到最后一个势大为王
            if (__touchList.Count > 3)
            {
                // Uses the third-from-last sample, skipping the final two frames of the drag. A
                // velocity of 500 or more goes back one page and -500 or less goes forward one,
                // because a positive drag lowers clipOffset.
                float curVelocity;
                if (mMoveMode == MoveMode.Horizontal)
                {
                    curVelocity = __touchList[__touchList.Count - 3].x;
                }
                else
                {
                    curVelocity = __touchList[__touchList.Count - 3].y;
                }

                if (curVelocity >= 500)
                {
                    SetPage(mCurPage - 1);
                }
                else if (curVelocity <= -500)
                {
                    SetPage(mCurPage + 1);
                }
                else
                {
                    if (mMoveMode == MoveMode.Horizontal)
                    {
                        // Picks the nearest page from the clip offset. With mPageWidth 300 and
                        // clipOffset.x 400, 400/300 + 1.5 = 2.83, which truncates to page 2; a
                        // result below 1 is clamped by SetPage.
                        SetPage((int)(mPanel.clipOffset.x / mPageWidth + 1.5f));
                    }
                    else
                    {
                        SetPage((int)(mPanel.clipOffset.y / mPageHeight + 1.5f));
                    }
                }
            }
            else
            {
                // With three or fewer samples there is no flick check, and the page comes from the
                // clip offset alone.
                if (mMoveMode == MoveMode.Horizontal)
                {
                    SetPage((int)(mPanel.clipOffset.x / mPageWidth + 1.5f));
                }
                else
                {
                    SetPage((int)(mPanel.clipOffset.y / mPageHeight + 1.5f));
                }
            }
            __touchList.Clear();
        }

        // Press and release are handled after the drag code, so a new mouse drag is measured from
        // the next frame.
        if (Input.GetMouseButtonDown(0))
        {
            mMode = Mode.Begin;
            __lastPos = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            mMode = Mode.End;
        }

        // 移动归位
        if (mMode == Mode.End)
        {
            // 结束时的偏移值，如果刚好是扭矩距离，就没有位移
            if (mMoveOffset != Vector2.zero)
            {
                float singleOffset;
                // 移动界面归位
                if (mMoveMode == MoveMode.Horizontal)
                {
                    // Each easing step is twice the larger of the remaining distance and one page,
                    // scaled by deltaTime. Example: 100 left with mPageWidth 300 and deltaTime
                    // 0.02 gives 12 per frame, and a remainder smaller than the step is applied
                    // exactly, leaving zero.
                    singleOffset = Mathf.Max(Mathf.Abs(mMoveOffset.x), mPageWidth) * Time.deltaTime * 2;
                    if (mMoveOffset.x >= singleOffset)
                    {
                        MoveOffice(new Vector2(singleOffset, 0));
                        mMoveOffset.x -= singleOffset;
                    }
                    else if (mMoveOffset.x <= -singleOffset)
                    {
                        MoveOffice(new Vector2(-singleOffset, 0));
                        mMoveOffset.x += singleOffset;
                    }
                    else
                    {
                        MoveOffice(mMoveOffset);
                        mMoveOffset = Vector2.zero;
                    }
                }
                else
                {
                    singleOffset = Mathf.Max(Mathf.Abs(mMoveOffset.y), mPageHeight) * Time.deltaTime * 2;
                    if (mMoveOffset.y >= singleOffset)
                    {
                        MoveOffice(new Vector2(0, singleOffset));
                        mMoveOffset.y -= singleOffset;
                    }
                    else if (mMoveOffset.y <= -singleOffset)
                    {
                        MoveOffice(new Vector2(0, -singleOffset));
                        mMoveOffset.y += singleOffset;
                    }
                    else
                    {
                        MoveOffice(mMoveOffset);
                        mMoveOffset = Vector2.zero;
                    }
                }
            }
        }
        else
        {
            // 不管任何情况 记录归位坐标
            if (mMoveOffset != Vector2.zero)
            {
                // During a press or drag, any offset still pending from SetPage is applied in one
                // step, so dragging starts from the target page position.
                MoveOffice(mMoveOffset);
                mMoveOffset = Vector2.zero;
            }
        }
    }

    public void SetPage(int page, bool isAnim = true)
    {
        // The page is clamped to 1..mMaxPage, and the pending offset is the distance from the
        // current clip offset to that page's start. Example: clipOffset.x 400, page 2 and width
        // 300 give 100, and moving by 100 brings clipOffset to 300.
        mCurPage = Mathf.Clamp(page, 1, mMaxPage);
        if (mMoveMode == MoveMode.Horizontal)
        {
            mMoveOffset.x = mPanel.clipOffset.x - (mCurPage - 1) * mPageWidth;
            mMoveOffset.y = 0;
        }
        else
        {
            mMoveOffset.x = 0;
            mMoveOffset.y = mPanel.clipOffset.y - (mCurPage - 1) * mPageHeight;
        }
        // 判断不是动画过程
        if (!isAnim)
        {
            // Without animation the offset is applied at once; the callback fires in either case.
            MoveOffice(mMoveOffset);
            mMoveOffset = Vector2.zero;
        }

        if (mChangePageFunc != null)
        {
            mChangePageFunc(mCurPage);
        }
    }

    /// <summary>
    /// 移动节点
    /// </summary>
    /// <param name="officePos"></param>
    public void MoveOffice(Vector2 officePos)
    {
        // Only the active axis moves. The panel shifts by the offset while clipOffset and the
        // collider center shift back by the same amount, so at unit scale the children move while
        // the clip window and hit area stay put in the parent's space.
        if (mMoveMode == MoveMode.Horizontal)
        {
            officePos.y = 0;
        }
        else
        {
            officePos.x = 0;
        }
        mPanel.clipOffset -= officePos;
        mPanel.transform.localPosition += (Vector3)officePos;
        mBoxCollider.center -= (Vector3)officePos;
    }
	#endregion
}
#endregion
