/*
 * A skin's model, shown or hidden by switching its GameObject active.
 */
using UnityEngine;

/// <summary>
/// 角色皮肤模型
/// </summary>
public class GL_CharacterModel : MonoBehaviour
{
    public void ShowMesh(bool show)
    {
        gameObject.SetActive(show);
    }
}
