/*
 * Moves a GameObject's local position through a queue of 2D waypoints at a fixed speed in units
 * per second, then runs an optional callback and removes itself. AddAction attaches a new
 * component with the speed, callback and points, and Update consumes the waypoints.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMoveAction : MonoBehaviour
{
    public List<Vector2> mPosList = new List<Vector2>();
    public float mMoveSpeed = 5;
    private VoidCall mCoidFunc;

    private Vector2 __cur;
    private Vector2 __target;
    private float __totalTime;
    private float __deltaTime;
    void Start()
    {
    }

    public static void AddAction(GameObject obj, float moveSpd, VoidCall call, params Vector2[] poss)
    {
        UIMoveAction effect = obj.AddComponent<UIMoveAction>();
        effect.mMoveSpeed = moveSpd;
        for (int i = 0; i < poss.Length; i++)
        {
            effect.mPosList.Add(poss[i]);
        }
        effect.mCoidFunc = call;
    }

    /// <summary>
    /// Frame time left over after reaching a waypoint carries on toward the next one. Example:
    /// speed 5 and deltaTime 0.1 give 0.5 units per frame; a waypoint 0.3 away is reached in 0.06,
    /// and the remaining 0.04 is spent on the next one. Writing a Vector2 to localPosition sets z
    /// to 0.
    /// </summary>
    void Update()
    {
        __deltaTime = Time.deltaTime;
        __cur = transform.localPosition;

        while (true)
        {
            if (mPosList.Count > 0)
            {
                __target = mPosList[0];
                __totalTime = Vector2.Distance(__cur, __target) / mMoveSpeed;
                if (__totalTime > __deltaTime)
                {
                    transform.localPosition = Vector2.Lerp(__cur, __target, __deltaTime / __totalTime);
                    break;
                }
                else
                {
                    __cur = __target;
                    transform.localPosition = __target;
                    mPosList.RemoveAt(0);
                    __deltaTime -= __totalTime;
                }
            }
            else
            {
                // With an empty waypoint list, this runs on the first Update.
                if (mCoidFunc != null)
                {
                    mCoidFunc();
                }
                Destroy(this);
                break;
            }
        }
    }
}
