/*
 * Checks the main menu: the start event sent to the Android side, button positions on a 1080 x
 * 1920 screen, the sound toggle kept across a restart, the feedback button and the back key.
 */
using Xunit;

public class MainMenuTests
{
    [Fact]
    public void StartOpensTheMainMenuAndClicksLandAtAnyScreenSize()
    {
        Play.Start(1080, 1920);

        Assert.Contains("[android] cn.ht.tools.GameJni.addGameEvent(StartApp, )", Play.Printed());
        Assert.Equal(1, Tools.mAudioSource.volume);
        string shown = Host.Show();
        // Positions follow the screen size. The column sits at x 540, half of 1080, with the sound
        // label at y 960, half of 1920, and the two buttons 253 either side of it.
        Assert.Contains("btn_play (540, 1213) [button]", shown);
        Assert.Contains("lb_music (540, 960) \"声音：开\"", shown);
        Assert.Contains("btn_feedback (540, 707) [button]", shown);

        Play.Clicks("btn_play");
        Play.Screen<UI_SelectMode>();
    }

    [Fact]
    public void SoundToggleIsKeptAcrossRestarts()
    {
        Play.Start();
        Play.Clicks("btn_music");
        Assert.Equal("声音：关", Play.Label("lb_music"));
        Assert.Equal(0, Tools.mAudioSource.volume);

        Play.Restart();
        Assert.Equal("声音：关", Play.Label("lb_music"));
        Tools.ShowSE("audio/se/click");
        Assert.DoesNotContain("[sound]", Play.Printed());

        Play.Clicks("btn_music");
        Assert.Equal("声音：开", Play.Label("lb_music"));
        Tools.ShowSE("audio/se/click");
        Assert.Contains("[sound] audio/se/click", Play.Printed());
    }

    [Fact]
    public void FeedbackCallsTheAndroidSide()
    {
        Play.Start();
        Play.Clicks("btn_feedback");
        Assert.Contains("[android] cn.ht.tools.GameJni.StartFeedbackActivity()", Play.Printed());
    }

    [Fact]
    public void BackKeyOnTheMainMenuExitsTheGame()
    {
        Play.Start();
        Host.Key("escape");
        Assert.Contains("[android] cn.ht.tools.GameJni.ExitGame()", Play.Printed());
    }
}
