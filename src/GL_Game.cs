/*
 * Acts as the central state machine and per-frame driver. Start initialises the subsystems in a
 * fixed order and loads the first level. The level manager's callbacks, CB_LoadLevelFinish and
 * CB_PassLevel, then spawn the ball and return the game to GameMain. Update and FixedUpdate hand
 * time to the character, camera, input and effects according to GameState, whose setter runs each
 * state's setup once per change, resets the shared _timer and broadcasts the new state. Changing
 * GameMode reloads the level. A death goes from the character into CharacterDead, which picks
 * either the revive screen or settlement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏数据相关：GameState状态切换
/// </summary>
public class GL_Game : Mono_Singleton_DontDestroyOnLoad<GL_Game>
{
    /// <summary>
    /// Changes go through the GameState property. The one exception is the resume in GamePause,
    /// which writes this field directly.
    /// </summary>
    private EGameState _gameState;
    /// <summary>
    /// Looked up again from the scene object named Model each time GameMain is entered.
    /// </summary>
    [HideInInspector]
    public GL_ModelData _modelData;
    /// <summary>
    /// Shared by all states and reset on every state change. In GameRevive it measures the revive
    /// window.
    /// </summary>
    private float _timer;
    private float _reviveTimer;

    private EGameMode _gameMode;

    [HideInInspector]
    public EGameVersions _gameVersions;

    [HideInInspector]
    public bool _isGDPR;
    private GL_Audio _bgm;
    private GL_Audio _goldMode;

    /// <summary>
    /// The state remembered while paused, restored on resume.
    /// </summary>
    private EGameState _tempState;


    public void Start()
    {
        // Caps rendering at 40 frames per second.
        Application.targetFrameRate = 40;

        IAPManager._instance.Init();
        GL_AD_Logic._instance.Init();
        DataModule.DataModuleManager._instance.LoadAllDataModule();
        GL_Time._instance.Init();
        GL_CoreData._instance.Init();
        UI_Diplomats._instance.Init();

        _gameVersions = EGameVersions.Foreign;

        GL_Camera._instance.Init();
        GL_Character._instance.Init();
        GL_Light_Logic._instance.Init();

        #region 新手引导
        if (GL_CoreData._instance._isFirstGame)
        {
            UI_Diplomats._instance.ShowUI("UserPolicy");
        }
        #endregion

        GL_AudioPlayback._instance.Init();
        AudioSettingsInit();
        PlayAudio(EAudioType.BGM);

        GL_SceneData._instance.Init();

        GL_LevelManager._instance.LoadLevel(false);
        Debug.LogError("~~~游戏主进程 初始化成功");
    }

    public void Update()
    {
        float dt = Time.deltaTime;
        GL_CoreData._instance.DoUpdate(dt);
        GL_Input._instance.DoUpdate();
        if (GameState == EGameState.GameMain)
        {
            // Play starts on the first drag longer than 0.3, whose squared length is more than
            // 0.09.
            if (GL_Input._instance._inputInfo._mouseMove.sqrMagnitude > 0.09f)
            {
                GameState = EGameState.Playing;
            }
        }
        else if (GameState == EGameState.PassLevel)
        {
            // During the level-pass state the ball advances on each frame while the camera runs at
            // half speed.
            GL_Character._instance.PassUpdate(dt);
            GL_Camera._instance.DoUpdate(dt / 2f);
        }
        else if (GameState == EGameState.GameRevive)
        {
            // The camera runs at quarter speed while the revive offer is shown.
            GL_Camera._instance.DoUpdate(dt / 4f);
            // Time counts at double speed against the death's slow motion (timeScale 0.5), so the
            // revive window ends after 10 real seconds and reloads the level.
            _timer += dt * 2f;
            if (_timer > 10.0f)
            {
                RefreshLevel();
                UI_Diplomats._instance.GetUIManager().CloseUIForms("Revive");
                // Setting the timer to float.MinValue stops the check from firing again until the
                // next state change resets it to 0.
                _timer = float.MinValue;
            }
        }
        Gl_EffectManager._instance.DoUpdate(dt);
    }
    private void FixedUpdate()
    {
        float dt = Time.fixedDeltaTime;
        // Character physics runs only in Playing and PassLevel. The dead character's one-second
        // delay also runs here, because the game state stays Playing until CharacterDead changes
        // it.
        if (GameState == EGameState.Playing)
        {
            GL_Character._instance.DoFixedUpdate(dt);
            GL_Camera._instance.DoUpdate(dt);

            // Play time in fixed steps, reported to analytics in ten-second buckets.
            GL_CoreData._instance._theGameTime += dt;
        }
        else if (GameState == EGameState.PassLevel)
        {
            GL_Character._instance.DoFixedUpdatePass(dt);
        }
    }

    public void PassLevel()
    {
        GameModeAnalytics("Succeed");

        GL_SDK._instance.Vibrate(500, 1);
        // PassLevel is set before the save advances the level and the next load begins, and
        // GL_Character.Collider_Dead ignores hits from this point on.
        GameState = EGameState.PassLevel;
        GL_CoreData._instance.PassLevel();
        GL_LevelManager._instance.PassLoadLevel();
    }

    public void CB_PassLevel()
    {
        // The ball is reset before GameMain, as after a load.
        GL_Character._instance.SetCharacterState(ECharacterState.Spawn);
        GameState = EGameState.GameMain;

        GL_SkinUnlock._instance.CheckSkin();
        GL_AD_Logic._instance.CheckNumber(true);
        GL_Camera._instance.RefreshSpawnPoint();

        GL_Camera._instance.TriggerCameraTransition();
    }

    public void RefreshLevel()
    {
        this.GameModeAnalytics("Failure");
        GL_Input._instance._inputInfo.Clear();
        GL_LevelManager._instance.LoadLevel(false);
    }

    public void GameOver()
    {
    }

    public void CharacterReviveSucceed()
    {
        GL_CoreData._instance._curGameData.ChangeReviveNum();
        // Example: a camera 40 ahead of its spawn gives dis 37. The camera and the ball both
        // restart 37 ahead of their own spawn points, 3 units behind where the camera had been.
        float dis = GL_Camera._instance.transform.position.z - GL_Camera._instance._spawnPoint.z;
        dis = dis - 3f;
        GL_Camera._instance.transform.position = GL_Camera._instance._spawnPoint;
        GL_Camera._instance.transform.position = GL_Camera._instance.transform.position + (Vector3.forward * dis);
        GL_Character._instance.CharacterReviveSucceed(dis);
        GameState = EGameState.GameMain;
        GL_Camera._instance.ReviveSucceed();
    }

    public void SwitchGameMode(EGameMode mode)
    {
        // Choosing the current mode does nothing. Otherwise the game enters SwitchMode, and the
        // GameMode setter reloads the level.
        if (mode == this.GameMode) { return; }
        this.GameState = EGameState.SwitchMode;
        this.GameMode = mode;
    }

    public void CharacterDead()
    {
        ClearInput();
        // Shows the revive offer when a revive ad is available and none has been used; otherwise
        // it goes straight to settlement.
        if (GL_CoreData._instance._curGameData.CheckRevive())
        {
            GameState = EGameState.GameRevive;
            return;
        }
        StartSettlement();
    }

    public void StartSettlement()
    {
        ClearInput();
        GameState = EGameState.Settlement;

        // Clears the ad logic's revive play count when the run is settled.
        GL_AD_Logic._instance._playReviveNum = 0;
        GL_CoreData._instance.GameDataSettlement();
    }

    /// <summary>
    /// Follows the double-speed timer, so under the death's slow motion it counts down from 10 in
    /// 10 real seconds.
    /// </summary>
    public float ResurrectionCountdown { get { return 10 - _timer; } }

    public GL_Audio PlayAudio(EAudioType type)
    {
        return null;
    }

    /// <summary>
    /// 声音开关的初始化设置
    /// </summary>
    private void AudioSettingsInit()
    {
        // Writing the saved values back through the properties pushes them to audio playback,
        // which also saves again.
        GL_CoreData._instance.BGMAudioOn = GL_CoreData._instance._archivedData._isAudioBGM;
        GL_CoreData._instance.AudioOn = GL_CoreData._instance._archivedData._isAudio;
    }

    public void ClearInput()
    {
        GL_Input._instance._inputInfo.Clear();
    }

    /// <summary>
    /// 暂停游戏
    /// </summary>
    /// <param name="set"></param>
    public void GamePause(bool set)
    {
        if (set)
        {
            // Remembers the running state, so that resume can return to it.
            _tempState = GameState;
            GameState = EGameState.Pause;
        }
        else
        {
            // Resuming goes back to the kept state without running its setup again; the music
            // comes back where that state plays it.
            _gameState = _tempState;
            GL_CoreData._instance._curGameData.SetPlayBGM(_gameState == EGameState.GameMain || _gameState == EGameState.Playing);
            GL_GameEvent._instance.SendEvent(EEventID.GameState, new EventParam<EGameState>(_gameState), false);
        }
    }
    #region 关卡加载完成
    public void CB_LoadLevelFinish()
    {
        // The ball is spawned before GameMain, so the GameMain setup, including StartNewGame's z
        // check, sees the spawn position.
        GL_Character._instance.SetCharacterState(ECharacterState.Spawn);

        GameState = EGameState.GameMain;
        GL_SkinUnlock._instance.CheckSkin();

        GL_AD_Logic._instance.CheckNumber(false);
        GL_Camera._instance.RefreshSpawnPoint();
        GL_Camera._instance.TriggerCameraTransition();

        if (GameMode == EGameMode.EndLess)
        {
            // Endless ground is created only after GameMain has refreshed the scene.
            GL_SceneData._instance.CreateGround();
        }
    }
    #endregion

    #region 开屏广告
    /// <summary>
    /// 第一局广告的banner
    /// </summary>
    public void FirstGuideLoadAD()
    {
        // Runs once: the first-game flag is cleared before the banner loop starts.
        if (GL_CoreData._instance._isFirstGame)
        {
            GL_CoreData._instance._isFirstGame = false;
            StartCoroutine(PlayLaunchBanner(true));
        }
    }

    /// <summary>
    /// 播放开屏广告
    /// </summary>
    public IEnumerator PlayLaunchBanner(bool isFirst = false)
    {
        // Every 30 seconds a banner is played if one is available, until ads are removed; after
        // that the loop exits.
        if (GL_IAP_Logic._instance._isNoAds == false)
        {
            yield return new WaitForSeconds(0.2f);
            while (true)
            {
                if (GL_IAP_Logic._instance._isNoAds == false)
                {
                    if (GL_AD_Logic._instance.IsAvailableAD("Banner", 1))
                    {
                        GL_AD_Logic._instance.PlayAD("Banner");
                    }
                    yield return new WaitForSeconds(30);
                }
                else
                {
                    break;
                }
            }
        }
        yield return null;
    }
    #endregion

    public void GameModeAnalytics(string str)
    {
        EAnalyticsType type = EAnalyticsType.GameMode_Normal;
        EAnalyticsType timeType = EAnalyticsType.GameMode_Normal_Time;
        if (GameMode == EGameMode.Challenge)
        {
            type = EAnalyticsType.GameMode_Challenge;
            timeType = EAnalyticsType.GameMode_Challenge_Time;
        }
        else if (GameMode == EGameMode.EndLess)
        {
            type = EAnalyticsType.GameMode_Endless;
            timeType = EAnalyticsType.GameMode_Endless_Time;
        }
        GL_Analytics_Logic._instance.SendLogEvent(type, str);

        if (str != "Start")
        {
            // Rounds to the nearest ten seconds. 47 s gives 4.7, which rounds to 5 and is sent as
            // 50; 44 s is sent as 40.
            float sec = GL_CoreData._instance._theGameTime / 10.0f;
            sec = Mathf.Round(sec) * 10.0f;
            GL_Analytics_Logic._instance.SendLogEvent(timeType, (int)sec);
        }

    }

    public EGameState GameState
    {
        get { return _gameState; }
        set
        {
            if (_gameState != value)
            {
                _gameState = value;
                switch (value)
                {
                    case EGameState.None:
                        break;
                    case EGameState.GameMain:
                        // Entering GameMain clears input, recolours the scene, refreshes the
                        // music, re-finds the level model, starts a new run and resets the camera
                        // and scene for the current mode.
                        GL_Input._instance._inputInfo.Clear();
                        GL_Scene_Color._instance.SwitchSceneColor();
                        GL_AudioPlayback._instance.BGM_Refresh();
                        _modelData = GameObject.Find("Model").GetComponent<GL_ModelData>();
                        GL_CoreData._instance.StartNewGame();
                        GL_Camera._instance.SwitchGameMode(GameMode);
                        GL_SceneData._instance.RefreshScene();
                        break;
                    case EGameState.Playing:
                        // A start is logged only when play begins behind z 0, so play resumed
                        // further along the level logs no new start.
                        if (GL_Character._instance.transform.position.z < 0)
                        {
                            GameModeAnalytics("Start");
                        }
                        GL_Character._instance.SetCharacterState(ECharacterState.Playing);
                        GL_CoreData._instance._curGameData.SetPlayBGM(true);
                        break;
                    case EGameState.Pause:
                        GL_CoreData._instance._curGameData.SetPlayBGM(false);
                        break;
                    case EGameState.GameRevive:
                        GL_CoreData._instance._curGameData.SetPlayBGM(false);
                        break;
                    case EGameState.Settlement:
                        GL_CoreData._instance._curGameData.SetPlayBGM(false);
                        break;
                    default:
                        break;
                }
                // Every real state change resets the shared timer before the new state is
                // broadcast.
                _timer = 0;
                GL_GameEvent._instance.SendEvent(EEventID.GameState, new EventParam<EGameState>(value), false);
            }
        }
    }

    public EGameMode GameMode
    {
        get { return _gameMode; }
        set
        {
            if (value != _gameMode)
            {
                _gameMode = value;
                switch (_gameMode)
                {
                    case EGameMode.None:
                        break;
                    case EGameMode.Normal:
                        break;
                    case EGameMode.EndLess:
                        break;
                    default:
                        break;
                }
                // The new mode is stored before the reload, so the level number and the best score
                // are read for that mode.
                GL_LevelManager._instance.LoadLevel(false);
                GL_GameEvent._instance.SendEvent(EEventID.GameMode, new EventParam<EGameMode>(value), false);
            }
        }
    }
}
