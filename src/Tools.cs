/*
 * Keeps the sound volume and integer game data in PlayerPrefs and plays one-shot sounds on a
 * shared AudioSource. The volume is stored under GameConfig.DB_SoundVolume and is pushed to
 * mAudioSource only when that source exists. Sounds are loaded by Resources path and played on
 * that same source, so mAudioSource must be assigned before ShowSE is called.
 */
using UnityEngine;

/// <summary>
/// 工具类：声音与本地数据
/// </summary>
public class Tools
{
    #region Sound

    /// <summary>
    /// 播放音效的音源
    /// </summary>
    public static AudioSource mAudioSource;

    /// <summary>
    /// 声音大小，未设置时为1；设置时保存并应用到音源
    /// </summary>
    public static float SoundVolume
    {
        get
        {
            return PlayerPrefs.GetFloat(GameConfig.DB_SoundVolume, 1);
        }
        set
        {
            PlayerPrefs.SetFloat(GameConfig.DB_SoundVolume, value);
            if (mAudioSource != null)
            {
                mAudioSource.volume = value;
            }
        }
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="path">Resources下的路径</param>
    public static void ShowSE(string path)
    {
        // Resources.Load returns null for a path with no asset, and the as cast also gives null
        // for an asset that is not an AudioClip.
        mAudioSource.PlayOneShot(Resources.Load(path) as AudioClip);
    }

    #endregion

    #region Data

    /// <summary>
    /// 读取整数数据
    /// </summary>
    public static int GetData(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    /// <summary>
    /// 保存整数数据
    /// </summary>
    public static void SetData(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    #endregion
}
