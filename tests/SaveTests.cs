/*
 * Checks what survives a reboot on the same save folder: level, bests, game count, sound, music,
 * language and skin, and that ClearData_Character resets level and bests. Also checks the minute
 * and play-time analytics and the banner ad timing, using counts of lines in the captured log.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class SaveTests
{
    [Fact]
    public void LevelsBestsAndGamesOutliveARestartAndClearingResetsThem()
    {
        Boot();
        Data.PassLevel();
        Data._archivedData._bestPerHard = 7;
        int games = Data._archivedData._gameNumber;
        Data.SaveData();
        Boot(newSave: false);
        Assert.Equal(2, Data.GetLevelNum());
        Assert.Equal(7, Data._archivedData._bestPerHard);
        // The game count is expected to be one higher than before the save and reboot.
        Assert.Equal(games + 1, Data._archivedData._gameNumber);
        Data.ClearData_Character();
        Boot(newSave: false);
        Assert.Equal(1, Data.GetLevelNum());
        Assert.Equal(0, Data._archivedData._bestPerHard);
    }

    [Fact]
    public void SoundMusicAndLanguageAreSavedAndAppliedAtStart()
    {
        Boot();
        string language = null;
        GL_GameEvent._instance.RegisterEvent(EEventID.EID_ChangeLanguage, p => language = ((EventParam<ELanguage>)p)._value.ToString());
        Data.Language = ELanguage.Chinese;
        Assert.Equal("Chinese", language);
        Data.AudioOn = false;
        Data.BGMAudioOn = false;
        // Only one music stop is logged across both settings.
        Assert.Equal(1, Count("Music stops"));
        Boot(newSave: false);
        Assert.Equal(SUIFW.Language.Chinese, SUIFW.LanguageMgr.GetInstance().Language);
        Assert.False(Data.AudioOn);
        StartPlay();
        // With music saved as off, starting play logs no music start until BGMAudioOn is set back
        // to true.
        Assert.Equal(0, Count("Music starts"));
        Data.BGMAudioOn = true;
        Assert.Equal(1, Count("Music starts"));
    }

    [Fact]
    public void TheSavedSkinIsWornAtBootAndANewOneAtTheNextLevel()
    {
        Boot();
        // Nulling the skin record and rebooting checks that a missing record is rebuilt at load.
        Data._archivedData._skinArchivedData = null;
        Data.SaveData();
        Boot(newSave: false);
        Assert.NotNull(Data._archivedData._skinArchivedData);
        Data._archivedData._skinArchivedData._curSkinIndex = 1;
        Data.SaveData();
        // Changing the saved index does not change the worn skin until the level reloads.
        Assert.Equal("Skin0(Clone)", Worn);
        Game.RefreshLevel();
        Assert.Equal("Skin1(Clone)", Worn);
        Assert.Equal("Skin1", Ball._debris._material.name);
        Boot(newSave: false);
        Assert.Equal("Skin1(Clone)", Worn);
    }

    [Fact]
    public void MinuteEventsGoOnceEachAndPlayTimeIsRoundedToTenSeconds()
    {
        Boot();
        Player.Run(125);
        // After 125 seconds minutes 1 and 2 are logged but not 3; the newline keeps "1" from also
        // matching 10 or 12.
        Assert.Equal(1, Count("TotalGameTime: 1\n"));
        Assert.Equal(1, Count("TotalGameTime: 2\n"));
        Assert.Equal(0, Count("TotalGameTime: 3\n"));
        Data._theGameTime = 34;
        Game.GameModeAnalytics("Failure");
        Data._theGameTime = 35;
        Game.GameModeAnalytics("Failure");
        // Play time is rounded to the nearest ten: 34 logs 30 and 35 logs 40.
        Assert.Contains("Time: 30\nAnalytics GameMode_Normal: Failure\nAnalytics GameMode_Normal_Time: 40\n", Log.ToString());
    }

    [Fact]
    public void AfterThePolicyABannerPlaysEvery30SecondsUntilNoAdsIsBought()
    {
        Boot();
        // Boot counts ad levels once, and the reload below counts them a second time.
        Assert.Equal(1, Count("AD levels counted"));
        Game.FirstGuideLoadAD();
        Player.Run(0.5f);
        Assert.Equal(1, Count("AD played: Banner"));
        Game.FirstGuideLoadAD();
        // Over 30 more seconds exactly one more banner plays, and once _isNoAds is set no more
        // play.
        Player.Run(30);
        Assert.Equal(2, Count("AD played: Banner"));
        GL_IAP_Logic._instance._isNoAds = true;
        Player.Run(60);
        Assert.Equal(2, Count("AD played: Banner"));
        Game.RefreshLevel();
        Assert.Equal(2, Count("AD levels counted"));
    }
}
