using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 无尽模式场景：the ground and the pieces placed end to end
/// </summary>
public class GL_SceneData : Singleton<GL_SceneData>
{
    private GameObject _ground;
    private List<GL_Model_Endless> _endlessList = new List<GL_Model_Endless>();

    public void Init()
    {
        _ground = new GameObject("EndlessGround");
        _ground.SetActive(false);
    }

    public void CreateGround()
    {
        _ground.transform.position = Vector3.zero;
        _ground.SetActive(true);
    }

    public void GroundUpdate(float z)
    {
        _ground.transform.position = Vector3.forward * z;
    }

    public GL_Model_Endless LoadEndless()
    {
        Debug.Log("Endless piece placed at " + GL_CoreData._instance._endLinePositionZ);
        GL_Model_Endless model = new GameObject("Endless").AddComponent<GL_Model_Endless>();
        _endlessList.Add(model);
        return model;
    }

    public void RefreshScene()
    {
        // Only a game from the start clears the last run; a revive further along keeps it.
        if (GL_Character._instance.transform.position.z > 0)
        {
            return;
        }
        foreach (GL_Model_Endless model in _endlessList)
        {
            Object.Destroy(model.gameObject);
        }
        _endlessList.Clear();
        _ground.SetActive(false);
    }
}
