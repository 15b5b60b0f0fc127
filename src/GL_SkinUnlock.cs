using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 皮肤
/// </summary>
public class GL_SkinUnlock : Mono_Singleton_DontDestroyOnLoad<GL_SkinUnlock>
{
    [GL_Name("皮肤列表")]
    public List<SSkinInfo> _skinList = new List<SSkinInfo>();
    private ArchivedData_Skin _skinData;
    private int _wearIndex;

    public void Init(ArchivedData_Skin skinData)
    {
        // A save without skin data (every new save) gets a new one, kept in the save.
        if (skinData == null)
        {
            skinData = new ArchivedData_Skin();
            GL_CoreData._instance._archivedData._skinArchivedData = skinData;
        }
        _skinData = skinData;
        Wear(_skinData._curSkinIndex);
    }

    /// <summary>
    /// Puts on the saved current skin when the ball wears another.
    /// </summary>
    public void CheckSkin()
    {
        if (_skinData._curSkinIndex != _wearIndex)
        {
            Wear(_skinData._curSkinIndex);
        }
    }

    private void Wear(int index)
    {
        _wearIndex = index;
        GL_Character._instance.RefreshSkin(_skinList[index]);
        Debug.Log("Skin " + index + " worn");
    }
}
