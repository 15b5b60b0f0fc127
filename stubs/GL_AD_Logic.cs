// Stand-in for the ad service: no ad network here. Ads count as loaded at once; playing one is a line in
// the log.
using UnityEngine;

public class GL_AD_Logic : Singleton<GL_AD_Logic>
{
    public int _playReviveNum;
    private int _levelNum;

    public void Init()
    {
        GL_CoreData._instance._isLoadSucceedAD_DoubleReward = true;
    }

    // Ads are always loaded, but the revive ad only while fewer than number of them have played.
    public bool IsAvailableAD(string site, int number) => site != "Revive" || _playReviveNum < number;

    public void PlayAD(string site)
    {
        if (site == "Revive")
        {
            _playReviveNum++;
        }
        Debug.Log("AD played: " + site);
    }

    // Counts the levels played, for interstitials.
    public void CheckNumber(bool isPass) => Debug.Log("AD levels counted: " + ++_levelNum);
}
