using UnityEngine;

/// <summary>
/// 声音播放：there is no sound device here, so it keeps the state and logs the music starting and stopping
/// </summary>
public class GL_AudioPlayback : Singleton<GL_AudioPlayback>
{
    private bool _isAudio;
    private bool _isBGM;
    private bool _isPlayingBGM;

    public void Init()
    {
        _isAudio = true;
        _isBGM = true;
        _isPlayingBGM = false;
    }

    public void AudioOnOff(bool on)
    {
        _isAudio = on;
    }

    public void BGMOnOff(bool on, bool refresh)
    {
        _isBGM = on;
        if (on == false)
        {
            BGM_Stop();
        }
        else if (refresh)
        {
            BGM_Refresh();
        }
    }

    public void BGM_Refresh()
    {
        if (_isBGM && _isPlayingBGM == false)
        {
            _isPlayingBGM = true;
            Debug.Log("Music starts");
        }
    }

    public void BGM_Stop()
    {
        if (_isPlayingBGM)
        {
            _isPlayingBGM = false;
            Debug.Log("Music stops");
        }
    }
}
