/*
 * Start-up entry point: gives the camera's audio source to Tools, logs app start, computes screen
 * scaling with GameConfig.InitData and opens the main menu.
 */
using UnityEngine;

/// <summary>
/// 游戏开始控制
/// </summary>
public class GameStart : MonoBehaviour
{
    #region Unity
    /// <summary>
    /// 初始化摄像机
    /// </summary>
    public Camera mMainCamera;

    void Start()
    {
        Tools.mAudioSource = mMainCamera.audio;
        Tools.SoundVolume = Tools.SoundVolume;
        
        //启动游戏日志
        GameLib.AddGameEvent(Enum_GameLogEvent.StartApp, string.Empty);

        //初始化游戏数据
        GameConfig.InitData();

        //进入主菜单
        UIManager.EnterUI<UI_MainMenu>();
    }
    #endregion
}
