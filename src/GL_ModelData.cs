using UnityEngine;

/// <summary>
/// 关卡数据
/// </summary>
public class GL_ModelData : MonoBehaviour
{
    public int _levelLength = 200;
}
