using System.Collections;
using UnityEngine;

/// <summary>
/// 关卡加载
/// </summary>
public class GL_LevelManager : Mono_Singleton_DontDestroyOnLoad<GL_LevelManager>
{
    private GameObject _level;

    public void LoadLevel(bool isPass)
    {
        PlaceLevel();
        GL_Game._instance.CB_LoadLevelFinish();
    }

    public void PassLoadLevel()
    {
        StartCoroutine(PassLoad());
    }

    private IEnumerator PassLoad()
    {
        // The pass sequence runs for two seconds before the next level is placed.
        yield return new WaitForSeconds(2f);
        PlaceLevel();
        GL_Game._instance.CB_PassLevel();
    }

    /// <summary>
    /// Levels are blank placeholders: an object named Model with the level data.
    /// </summary>
    private void PlaceLevel()
    {
        if (_level != null)
        {
            Destroy(_level);
        }
        int levelNum = GL_CoreData._instance.GetLevelNum();
        _level = new GameObject("Model");
        _level.AddComponent<GL_ModelData>();
        Debug.Log("Level " + levelNum + " loaded");
    }
}
