// The host's part, standing in for the Unity player: builds the start scene, runs frames and turns
// typed commands (click, tap, drag, key, wait, show) into the mouse and back-key input the game
// reads. Screen pixels have their origin at the bottom left, y up.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Frames run after each click, tap, drag and key.
    /// </summary>
    private const float SettleSeconds = 2;

    public static void Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        if (args.Length >= 2)
        {
            Start(int.Parse(args[0]), int.Parse(args[1]));
        }
        else
        {
            Start();
        }
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>
    /// Builds a new start scene: "UI Root" and "Main Camera" with GameStart, then runs a frame.
    /// </summary>
    public static void Start(int width = 640, int height = 960)
    {
        Engine.Reset();
        Screen.width = width;
        Screen.height = height;
        new GameObject("UI Root").AddComponent<UIRoot>();
        GameObject cameraObject = new GameObject("Main Camera");
        Camera camera = cameraObject.AddComponent<Camera>();
        cameraObject.AddComponent<AudioSource>();
        cameraObject.AddComponent<UICamera>();
        cameraObject.AddComponent<GameStart>().mMainCamera = camera;
        Engine.RunFrame();
    }

    /// <summary>
    /// Plays one typed command.
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        float[] numbers = new float[words.Length - 1];
        bool numeric = true;
        for (int i = 1; i < words.Length; i++)
        {
            numeric &= float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i - 1]);
        }
        switch (words[0])
        {
            case "click" when words.Length == 2:
                Click(words[1]);
                return;
            case "tap" when words.Length == 3 && numeric:
                Tap(numbers[0], numbers[1]);
                return;
            case "drag" when words.Length == 5 && numeric:
                Drag(numbers[0], numbers[1], numbers[2], numbers[3]);
                return;
            case "key" when words.Length == 2:
                Key(words[1]);
                return;
            case "wait" when words.Length == 2 && numeric:
                Wait(numbers[0]);
                return;
            case "show" when words.Length == 1:
                Console.Write(Show());
                return;
        }
        Console.WriteLine("unknown command: " + line.Trim());
    }

    /// <summary>
    /// Clicks the centre of the topmost active object so named (or so ending, for a path such as
    /// level3/btn_go) with an enabled collider whose centre is on the screen and not clipped away;
    /// false, with a line saying so, when there is none.
    /// </summary>
    public static bool Click(string name)
    {
        BoxCollider target = UICamera.Topmost(box => PathMatches(box.transform, name.Split('/')) && UICamera.Hits(box, box.transform.UIPoint(box.center)));
        if (target == null)
        {
            Console.WriteLine("nothing to click named " + name);
            return false;
        }
        Vector3 pixel = UIRoot.UIToScreen(target.transform.UIPoint(target.center));
        Tap(pixel.x, pixel.y);
        return true;
    }

    private static bool PathMatches(Transform t, string[] parts)
    {
        for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
        {
            if (t == null || t.name != parts[i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Press and release at a screen pixel, one frame each.
    /// </summary>
    public static void Tap(float x, float y)
    {
        Press(x, y, true);
        Press(x, y, false);
        Wait(SettleSeconds);
    }

    /// <summary>
    /// Press at x1,y1, move to x2,y2 over 5 frames, release.
    /// </summary>
    public static void Drag(float x1, float y1, float x2, float y2)
    {
        Press(x1, y1, true);
        for (int i = 1; i <= 5; i++)
        {
            Press(x1 + (x2 - x1) * i / 5, y1 + (y2 - y1) * i / 5, true);
        }
        Press(x2, y2, false);
        Wait(SettleSeconds);
    }

    private static void Press(float x, float y, bool held)
    {
        Input.mMousePosition = new Vector3(x, y);
        Input.mMouseHeld = held;
        Engine.RunFrame();
    }

    /// <summary>
    /// The back key ("escape") for one frame; false, with a line saying so, for another key.
    /// </summary>
    public static bool Key(string key)
    {
        if (key != "escape")
        {
            Console.WriteLine("unknown key: " + key);
            return false;
        }
        Input.mEscape = true;
        Engine.RunFrame();
        Wait(SettleSeconds);
        return true;
    }

    public static void Wait(float seconds)
    {
        for (int frames = (int)Math.Round(seconds / Time.deltaTime); frames > 0; frames--)
        {
            Engine.RunFrame();
        }
    }

    /// <summary>
    /// The active interface, a line a node: name, screen position, label text, sprite, [button].
    /// </summary>
    public static string Show()
    {
        StringBuilder text = new StringBuilder();
        GameObject root = GameObject.Find("UI Root");
        if (root != null)
        {
            ShowNode(root, 0, text);
        }
        return text.ToString();
    }

    private static void ShowNode(GameObject obj, int depth, StringBuilder text)
    {
        Vector3 pixel = UIRoot.UIToScreen(obj.transform.UIPoint(Vector3.zero));
        text.Append(' ', depth * 2).Append(obj.name).AppendFormat(" ({0:F0}, {1:F0})", pixel.x, pixel.y);
        UILabel label = obj.GetComponent<UILabel>();
        if (label != null)
        {
            text.Append(" \"").Append(label.text).Append('"');
        }
        UISprite sprite = obj.GetComponent<UISprite>();
        if (sprite != null && sprite.spriteName != "")
        {
            text.Append(" sprite=").Append(sprite.spriteName);
        }
        BoxCollider box = obj.GetComponent<BoxCollider>();
        if (box != null && box.enabled && obj.GetComponent<UIEventListener>() != null)
        {
            text.Append(" [button]");
        }
        text.AppendLine();
        foreach (Transform child in obj.transform.mChildren)
        {
            if (child.gameObject.mActiveSelf)
            {
                ShowNode(child.gameObject, depth + 1, text);
            }
        }
    }
}
