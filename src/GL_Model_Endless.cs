using UnityEngine;

/// <summary>
/// 无尽模式地块
/// </summary>
public class GL_Model_Endless : MonoBehaviour
{
    public int _length = 50;
}
