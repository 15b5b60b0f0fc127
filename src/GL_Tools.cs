using UnityEngine;

/// <summary>
/// 工具
/// </summary>
public static class GL_Tools
{
    /// <summary>
    /// Approaches the target independently of the frame rate.
    /// </summary>
    public static Vector3 SmoothApproach(Vector3 from, Vector3 to, float speed, float dt)
    {
        return Vector3.Lerp(from, to, 1f - (float)System.Math.Exp(-speed * dt));
    }

    public static void TransformMakeZero(Transform child, Transform parent)
    {
        child.parent = parent;
        child.localPosition = Vector3.zero;
    }
}
