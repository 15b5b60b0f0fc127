public enum EGameState { None, GameMain, Playing, Pause, GameRevive, Settlement, PassLevel, SwitchMode }

// Normal is the default: nothing sets the mode before the first level loads.
public enum EGameMode { None = -1, Normal, Challenge, EndLess }

public enum ECharacterState { None, Spawn, Playing, Dead }

public enum EGameVersions { Foreign }

public enum EAudioType { BGM, Failure }

public enum EAnalyticsType
{
    TotalGameTime,
    Death,
    GameMode_Normal,
    GameMode_Normal_Time,
    GameMode_Challenge,
    GameMode_Challenge_Time,
    GameMode_Endless,
    GameMode_Endless_Time,
}

public enum EEventID { GameState, GameMode, EID_ChangeLanguage }

// Same members in the same order as SUIFW.Language.
public enum ELanguage { English, Chinese }
