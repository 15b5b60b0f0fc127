/*
 * Holds the saved player record and the counters for each run. Init loads the save named
 * CharacterData; when nothing is read it keeps the defaults and marks this as the first game, then
 * applies the saved language and initialises skin unlocks. Several getters and setters choose
 * between the normal, challenge and endless fields using GL_Game's current mode, so calls made
 * after a mode switch act on the new mode. Most writers save the whole record through SaveData,
 * which needs the file handler that LoadArchivedData creates. DoUpdate adds up run time, an ad
 * timer and total play time, logging every full minute.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 存放游戏相关数据
/// </summary>
public class GL_CoreData : Singleton<GL_CoreData>
{
    /// <summary>
    /// Set when no save could be read. GL_Game.FirstGuideLoadAD clears it.
    /// </summary>
    public bool _isFirstGame;
    public SCurrentGameData _curGameData = new SCurrentGameData();
    public float _theGameTime;
    public float _totalGameTime;
    public float _adTimer;
    /// <summary>
    /// The z at which the next endless piece is placed. It is reset to the level length by
    /// StartNewGame and advanced as pieces are added.
    /// </summary>
    public int _endLinePositionZ;
    private GL_FileReadWrite _fileReadWrite_Character;

    private ELanguage _language;

    /// <summary>
    /// The next minute mark to log. A value of -1 stops both the total-time counting and its
    /// logging.
    /// </summary>
    private int _willMin = 1;

    public ArchivedData_Character _archivedData = new ArchivedData_Character();

    public bool _isLoadSucceedAD_DoubleReward;

    public void Init()
    {
        LoadArchivedData();
    }

    private void Init_CharacterData()
    {
        GL_SkinUnlock._instance.Init(_archivedData._skinArchivedData);
    }

    public void DoUpdate(float dt)
    {
        if (_curGameData != null && GL_Game._instance.GameState == EGameState.Playing)
        {
            _curGameData._gameTime += dt;
        }
        _adTimer += dt;
        if (_willMin != -1)
        {
            _totalGameTime += dt;
            // Example: at 61 s with _willMin 1, minute 1 is logged and the mark moves to 2, so the
            // next log comes after 120 s. At most one minute is logged per call.
            if (_totalGameTime > _willMin * 60)
            {
                GL_Analytics_Logic._instance.SendLogEvent(EAnalyticsType.TotalGameTime, _willMin);
                _willMin++;
            }
        }

    }

    #region 战斗数据

    public void GameDataSettlement()
    {

    }
    #endregion
    #region GameData
    /// <summary>
    /// 增加游戏正常开始次数
    /// </summary>
    public void AddGameNormalNumber()
    {
        _archivedData._gameNumber += 1;
        SaveData();
    }
    /// <summary>
    /// 跨越赛博日
    /// </summary>
    public void TheDayPassed()
    {
    }
    /// <summary>
    /// 获取存档关卡数
    /// </summary>
    /// <returns></returns>
    public int GetLevelNum()
    {
        // Stays 1 when the mode is none of the three.
        int value = 1;
        if (GL_Game._instance.GameMode == EGameMode.Normal)
        {
            value = _archivedData._levelNumber;
        }
        else if (GL_Game._instance.GameMode == EGameMode.Challenge)
        {
            value = _archivedData._levelNumberHard;
        }
        else if (GL_Game._instance.GameMode == EGameMode.EndLess)
        {
            // The integer overload gives 1 to 59. The values 40, 42, 49, 51 and 54 move down by
            // one, so they are never returned; for example 42 becomes 41.
            value = Random.Range(1, 60);
            if (value == 40 || value == 42 || value == 49 || value == 51 || value == 54)
            {
                value = value - 1;
            }
        }
        return value;
    }
    public void AddLevelNum()
    {
        if (GL_Game._instance.GameMode == EGameMode.Normal)
        {
            _archivedData._levelNumber++;
        }
        else if (GL_Game._instance.GameMode == EGameMode.Challenge)
        {
            _archivedData._levelNumberHard++;
        }
    }
    #endregion

    #region 存档
    /// <summary>
    /// 存储最佳 关卡进度
    /// </summary>
    /// <returns></returns>
    public float GetBest()
    {
        // Stays 1 when the mode is none of the three.
        float value = 1f;
        if (GL_Game._instance.GameMode == EGameMode.Normal)
        {
            value = _archivedData._bestPer;
        }
        else if (GL_Game._instance.GameMode == EGameMode.Challenge)
        {
            value = _archivedData._bestPerHard;
        }
        else if (GL_Game._instance.GameMode == EGameMode.EndLess)
        {
            value = _archivedData._bestEndless;
        }
        return value;
    }
    /// <summary>
    /// 设置最佳 关卡进度
    /// </summary>
    /// <param name="value"></param>
    public void SetBest(float value)
    {
        if (GL_Game._instance.GameMode == EGameMode.Normal)
        {
            if (value > _archivedData._bestPer)
            {
                _archivedData._bestPer = value;
            }
        }
        else if (GL_Game._instance.GameMode == EGameMode.Challenge)
        {
            if (value > _archivedData._bestPerHard)
            {
                _archivedData._bestPerHard = value;
            }
        }
        else if (GL_Game._instance.GameMode == EGameMode.EndLess)
        {
            if (value > _archivedData._bestEndless)
            {
                // The endless best is stored as whole metres, truncated; 123.8 is saved as 123.
                _archivedData._bestEndless = (int)value;
            }
        }
    }

    #endregion


    public void StartNewGame()
    {
        _theGameTime = 0;

        AddGameNormalNumber();
        _curGameData = new SCurrentGameData();
        _curGameData.InitData();

        // The end line is reset only when the ball is at or behind z 0. A ball further ahead keeps
        // the current line.
        if (GL_Character._instance.transform.position.z <= 0)
        {
            _endLinePositionZ = GL_Game._instance._modelData._levelLength;
        }

    }
    #region 网络数据
    public void ClearData_Character()
    {
        // Replaces the whole record with defaults and saves it at once.
        _archivedData = new ArchivedData_Character();
        SaveData();
    }
    #endregion

    public bool AudioOn
    {
        get { return _archivedData._isAudio; }
        set
        {
            _archivedData._isAudio = value;
            // Each audio setter first pushes the switch to playback and then saves.
            GL_AudioPlayback._instance.AudioOnOff(value);
            SaveData();
        }
    }

    public bool BGMAudioOn
    {
        get { return _archivedData._isAudioBGM; }
        set
        {
            _archivedData._isAudioBGM = value;
            GL_AudioPlayback._instance.BGMOnOff(value, true);
            SaveData();
        }
    }

    public void PassLevel()
    {
        // The passing mode's progress is cleared, before the level number moves on.
        if (GL_Game._instance.GameMode == EGameMode.Challenge)
        {
            _archivedData._bestPerHard = 0f;
        }
        else
        {
            _archivedData._bestPer = 0f;
        }
        AddLevelNum();
        SaveData();
    }

    public ELanguage Language
    {
        get { return _language; }
        set
        {
            _language = value;
            // The value is cast to the UI framework's language by its number, so the two enums
            // must list their languages in the same order.
            SUIFW.LanguageMgr.GetInstance().Language = (SUIFW.Language)value;

            _archivedData._languageIndex = (int)value;
            SaveData();
            GL_GameEvent._instance.SendEvent(EEventID.EID_ChangeLanguage, new EventParam<ELanguage>(value), false);
        }
    }



    /// <summary>
    /// 加载存档数据
    /// </summary>
    private void LoadArchivedData()
    {
        _fileReadWrite_Character = new GL_FileReadWrite();
        _fileReadWrite_Character.Init("CharacterData");
        // A null read means there is no usable save, so the default record is kept.
        ArchivedData_Character data = (ArchivedData_Character)_fileReadWrite_Character.Read();
        if (data != null)
        {
            _archivedData = data;
        }
        else
        {
            _isFirstGame = true;
        }

        // Going through the property pushes the saved language to the UI, saves again and fires
        // the change event at startup.
        Language = (ELanguage)_archivedData._languageIndex;
        Init_CharacterData();

        _totalGameTime = 0;
        GL_Analytics_Logic._instance.SendLogEvent(EAnalyticsType.TotalGameTime, 0);

    }

    /// <summary>
    /// 保存存档数据
    /// </summary>
    public void SaveData()
    {
        // Needs the handler created in LoadArchivedData, so Init must have run first.
        _fileReadWrite_Character.Write(_archivedData);
    }

    public bool IsShow_GameSettlementDouble()
    {
        // The double reward is offered only with a network connection and a loaded reward ad.
        if (GL_NetworkReachability.IsNetwork() == false) { return false; }
        return _isLoadSucceedAD_DoubleReward;
    }

}
/// <summary>
/// The persisted record, written and read as one object by SaveData and LoadArchivedData.
/// </summary>
[System.Serializable]
public class ArchivedData_Character
{
    public float _bestPer;
    public int _languageIndex;
    /// <summary>
    /// 正常游戏进度
    /// </summary>
    public int _levelNumber = 1;
    public bool _isAudio = true;
    public bool _isAudioBGM = true;
    public int _gameNumber;
    public int _windowsNumber;
    public float _bestPerHard;
    /// <summary>
    /// 无尽模式最佳米数
    /// </summary>
    public int _bestEndless;
    public string _windowsADIdentifier;
    /// <summary>
    /// 挑战模式关卡
    /// </summary>
    public int _levelNumberHard = 1;

    public ArchivedData_Skin _skinArchivedData;

    public bool _isNoAds;


    public ArchivedData_Character()
    {

    }

}
[System.Serializable]
public class ArchivedData_Skin
{
    public int _curSkinIndex;
    public long _timestamp;
    /// <summary>
    /// Starts as an empty list, so a new skin record never holds a null list.
    /// </summary>
    public List<int> _unlockList = new List<int>();
}
/// <summary>
/// Per-run state. StartNewGame replaces it with a fresh instance each time.
/// </summary>
public class SCurrentGameData
{
    public float _gameTime;
    /// <summary>
    /// 内购复活次数
    /// </summary>
    public int _vipReviveNum;
    /// <summary>
    /// 复活次数
    /// </summary>
    public int _reviveNum;
    public bool _isPlayBGM;
    public SCurrentGameData() { }
    public void InitData()
    {
        _gameTime = 0;
        _reviveNum = 0;
        // One purchased revive per run when ads have been removed, and none otherwise.
        this._vipReviveNum = GL_IAP_Logic._instance._isNoAds ? 1 : 0;
        _isPlayBGM = true;

    }

    /// <summary>
    /// 是否复活
    /// </summary>
    /// <returns></returns>
    public bool CheckRevive()
    {
        // Requires an available revive ad and no earlier revive. This check does not count the
        // revive; ChangeReviveNum does that.
        if (GL_AD_Logic._instance.IsAvailableAD("Revive", 1) == false) { return false; }

        if (_reviveNum >= 1) { return false; }
        return true;

    }
    /// <summary>
    /// 是否复活  内购
    /// </summary>
    /// <returns></returns>
    public bool CheckVipRevive()
    {
        // Unlike CheckRevive, a successful check here uses up one purchased revive.
        if (GL_IAP_Logic._instance._isNoAds == false) { return false; }
        if (this._vipReviveNum > 0)
        {
            this._vipReviveNum--;
            return true;
        }
        return false;
    }

    public void ChangeReviveNum()
    {
        _reviveNum++;
    }
    /// <summary>
    /// Passing true refreshes the background music; passing false stops it.
    /// </summary>
    public void SetPlayBGM(bool set)
    {
        _isPlayBGM = set;
        if (set)
        {
            GL_AudioPlayback._instance.BGM_Refresh();
        }
        else
        {
            GL_AudioPlayback._instance.BGM_Stop();
        }
    }
}
