using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game through the host on fresh settings and reads what it printed and shows.
/// </summary>
public static class Play
{
    private static StringWriter mOut = new StringWriter();

    public static void Start(int width = 640, int height = 960)
    {
        PlayerPrefs.DeleteAll();
        Restart(width, height);
    }

    /// <summary>
    /// A new scene that keeps the saved settings.
    /// </summary>
    public static void Restart(int width = 640, int height = 960)
    {
        UIManager.ExitAllUI();
        mOut = new StringWriter();
        Console.SetOut(mOut);
        Host.Start(width, height);
    }

    /// <summary>
    /// What was printed since the last call.
    /// </summary>
    public static string Printed()
    {
        string text = mOut.ToString();
        mOut.GetStringBuilder().Clear();
        return text;
    }

    public static void Clicks(params string[] names)
    {
        foreach (string name in names)
        {
            Assert.True(Host.Click(name), name);
        }
    }

    public static T Screen<T>() where T : UILayer
    {
        return Assert.IsType<T>(UIManager.UIList.Last());
    }

    public static string Label(string name)
    {
        return GameObject.Find(name).GetComponent<UILabel>().text;
    }
}
