using SUIFW;

/// <summary>
/// 界面管理
/// </summary>
public class UI_Diplomats : Singleton<UI_Diplomats>
{
    public void Init()
    {
        GL_GameEvent._instance.RegisterEvent(EEventID.GameState, OnGameState);
    }

    private void OnGameState(EventParam param)
    {
        // The revive offer shows while the countdown runs; GL_Game closes it when time is up.
        if (((EventParam<EGameState>)param)._value == EGameState.GameRevive)
        {
            ShowUI("Revive");
        }
    }

    public void ShowUI(string name)
    {
        GetUIManager().ShowUIForms(name);
    }

    public UIManager GetUIManager()
    {
        return UIManager.GetInstance();
    }
}
