/*
 * A serializable skin entry pairing a model prefab with a material.
 */
using UnityEngine;

/// <summary>
/// 皮肤信息
/// </summary>
[System.Serializable]
public class SSkinInfo
{
    public GL_CharacterModel _modelPrefab;
    public Material _material;
}
