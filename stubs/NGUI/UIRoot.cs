// Stand-in for NGUI's root, camera and tweens. The UI is 640 units wide and fills the screen width;
// UI units have their origin at the screen centre, y up. UICamera turns presses and releases on
// colliders into onClick calls.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();

    void Awake()
    {
        list.Add(this);
    }

    /// <summary>
    /// UI units per pixel for a screen of the given height.
    /// </summary>
    public float GetPixelSizeAdjustment(int height)
    {
        return PixelSize * Screen.height / height;
    }

    /// <summary>
    /// UI units per pixel on this screen.
    /// </summary>
    internal static float PixelSize
    {
        get { return 640f / Screen.width; }
    }

    internal static Vector3 ScreenToUI(Vector3 pixel)
    {
        return new Vector3((pixel.x - Screen.width / 2f) * PixelSize, (pixel.y - Screen.height / 2f) * PixelSize);
    }

    internal static Vector3 UIToScreen(Vector3 point)
    {
        return new Vector3(point.x / PixelSize + Screen.width / 2f, point.y / PixelSize + Screen.height / 2f);
    }
}

public class UICamera : MonoBehaviour
{
    public static GameObject hoveredObject;

    private GameObject mPressed;

    /// <summary>
    /// Finds the topmost active object whose enabled collider holds the screen point: the last in
    /// scene order, so later screens and children win.
    /// </summary>
    public static bool Raycast(Vector3 inPos)
    {
        Vector3 point = UIRoot.ScreenToUI(inPos);
        BoxCollider hit = Topmost(box => Hits(box, point));
        hoveredObject = hit != null ? hit.gameObject : null;
        return hoveredObject != null;
    }

    /// <summary>
    /// Whether a UI point on the screen lies in the box and inside the clip region of every
    /// clipping UIPanel on its object or above it.
    /// </summary>
    internal static bool Hits(BoxCollider box, Vector3 point)
    {
        Vector3 pixel = UIRoot.UIToScreen(point);
        if (pixel.x < 0 || pixel.x > Screen.width || pixel.y < 0 || pixel.y > Screen.height || !box.Contains(point))
        {
            return false;
        }
        for (Transform t = box.transform; t != null; t = t.parent)
        {
            UIPanel panel = t.GetComponent<UIPanel>();
            if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
            {
                Vector3 centre = new Vector3(panel.baseClipRegion.x + panel.clipOffset.x, panel.baseClipRegion.y + panel.clipOffset.y);
                if (!t.RectContains(centre, new Vector3(panel.baseClipRegion.z, panel.baseClipRegion.w), point))
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// The last enabled collider on an active object, in scene order, that match accepts.
    /// </summary>
    internal static BoxCollider Topmost(System.Predicate<BoxCollider> match)
    {
        BoxCollider found = null;
        foreach (GameObject obj in Engine.ActiveObjects(null))
        {
            BoxCollider box = obj.GetComponent<BoxCollider>();
            if (box != null && box.enabled && match(box))
            {
                found = box;
            }
        }
        return found;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            mPressed = Raycast(Input.mousePosition) ? hoveredObject : null;
        }
        else if (Input.GetMouseButtonUp(0) && mPressed != null)
        {
            GameObject pressed = mPressed;
            mPressed = null;
            if (Raycast(Input.mousePosition) && hoveredObject == pressed)
            {
                foreach (Component component in pressed.mComponents.ToArray())
                {
                    UIEventListener listener = component as UIEventListener;
                    if (listener != null && listener.onClick != null)
                    {
                        listener.onClick(pressed);
                    }
                }
            }
        }
    }
}

/// <summary>
/// Moves a value linearly from where it was to a target over a duration, then stops.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    private Vector3 mFrom;
    private Vector3 mTo;
    private float mDuration;
    private float mElapsed;

    protected static T Begin<T>(GameObject go, float duration, Vector3 from, Vector3 to) where T : UITweener
    {
        T tween = go.AddComponent<T>();
        tween.mFrom = from;
        tween.mTo = to;
        tween.mDuration = duration;
        return tween;
    }

    void Update()
    {
        mElapsed += Time.deltaTime;
        float t = mDuration > 0 ? Mathf.Min(1f, mElapsed / mDuration) : 1f;
        Apply(mFrom + (mTo - mFrom) * t);
        if (t >= 1f)
        {
            enabled = false;
        }
    }

    protected abstract void Apply(Vector3 value);
}

public class TweenScale : UITweener
{
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        return Begin<TweenScale>(go, duration, go.transform.localScale, scale);
    }

    protected override void Apply(Vector3 value)
    {
        transform.localScale = value;
    }
}

public class TweenPosition : UITweener
{
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        return Begin<TweenPosition>(go, duration, go.transform.localPosition, pos);
    }

    protected override void Apply(Vector3 value)
    {
        transform.localPosition = value;
    }
}
