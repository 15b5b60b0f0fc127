/*
 * True when Unity reports carrier data or local network reachability.
 */
using UnityEngine;

/// <summary>
/// 网络状态
/// </summary>
public static class GL_NetworkReachability
{
    public static bool IsNetwork()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
