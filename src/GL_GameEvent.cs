using System;
using System.Collections.Generic;

/// <summary>
/// 游戏事件
/// </summary>
public class GL_GameEvent : Singleton<GL_GameEvent>
{
    private Dictionary<EEventID, Action<EventParam>> _callbacks = new Dictionary<EEventID, Action<EventParam>>();

    public void RegisterEvent(EEventID id, Action<EventParam> callback)
    {
        _callbacks.TryGetValue(id, out Action<EventParam> callbacks);
        _callbacks[id] = callbacks + callback;
    }

    /// <summary>
    /// Every event is handed on at once to all its callbacks.
    /// </summary>
    public void SendEvent(EEventID id, EventParam param, bool isDelay)
    {
        if (_callbacks.TryGetValue(id, out Action<EventParam> callbacks))
        {
            callbacks(param);
        }
    }
}
