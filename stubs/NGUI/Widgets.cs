// Stand-in for NGUI's widgets, buttons, click listeners and panels: they hold what the game sets
// on them; the host's "show" prints labels and sprites.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width;
    public int height;

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }
}

public class UILabel : UIWidget
{
    public string text = "";
    public Color color;
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}

/// <summary>
/// Marks an object as a button.
/// </summary>
public class UIButton : MonoBehaviour
{
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;
}

public class UIPanel : MonoBehaviour
{
    public int depth;
    public UIDrawCall.Clipping clipping;
    public Vector2 clipSoftness;
    public Vector2 clipOffset;
    public Vector4 baseClipRegion;
}

public class UIDrawCall
{
    public enum Clipping
    {
        None,
        SoftClip,
    }
}
