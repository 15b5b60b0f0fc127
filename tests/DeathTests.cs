/*
 * Drives the ball through deaths, revives, settlement, pause and the VIP and double-reward offers,
 * reading results from game state, open forms and counts of lines in the captured console log.
 * PlayAndDie is the shared sequence: start play, roll two seconds, hit, then wait 1.2 seconds so
 * the revive offer has time to appear. Each test calls Boot first, so singletons and the save
 * folder start fresh.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class DeathTests
{
    private static void PlayAndDie()
    {
        StartPlay();
        Player.Run(2);
        Ball.Collider_Dead();
        Player.Run(1.2f);
    }

    /// <summary>
    /// True when the last "Music stops" line comes after the last "Music starts"; LastIndexOf gives
    /// -1 for a missing line, so with neither logged it is false and with only a stop logged it is
    /// true.
    /// </summary>
    private static bool MusicStopped => Log.ToString().LastIndexOf("Music stops") > Log.ToString().LastIndexOf("Music starts");

    [Fact]
    public void AHitInPlayKillsTheBallAndAboutOneSecondLaterOffersARevive()
    {
        Boot();
        // A hit before play starts is expected to leave the ball in Spawn rather than kill it.
        Ball.Collider_Dead();
        Assert.Equal(ECharacterState.Spawn, Ball.CharacterState);
        StartPlay();
        Player.Run(1);
        Ball.Collider_Dead();
        // The second hit on an already dead ball must not log a second death or vibration, which
        // the counts of 1 below check.
        Ball.Collider_Dead();
        Assert.Equal(ECharacterState.Dead, Ball.CharacterState);
        Assert.Equal(1, Count("Analytics Death"));
        Assert.Equal(1, Count("Vibrate"));
        Assert.Null(Ball.gameObject.GetComponentInChildren<GL_CharacterModel>());
        Assert.True(Ball._debris.gameObject.activeSelf);
        Assert.Equal(0.5f, Time.timeScale);
        float best = Ball._levelPer;
        // Rebooting on the same folder checks that the level percentage reached was saved as the
        // best; the later hit right after starting play is expected not to change it.
        Boot(newSave: false);
        Assert.Equal(best, Data.GetBest());
        StartPlay();
        Ball.Collider_Dead();
        Assert.Equal(best, Data.GetBest());
    }

    [Fact]
    public void TheReviveOfferEndsInAReloadOrAcceptingItRevivesThreeUnitsBack()
    {
        Boot();
        PlayAndDie();
        Assert.Equal(EGameState.GameRevive, Game.GameState);
        Assert.Contains("Revive", UI_Diplomats._instance.GetUIManager()._openForms);
        // Eight seconds is not enough for the offer to lapse; 2.5 more is expected to end it, log
        // one Failure and return to the main state.
        Player.Run(8);
        Assert.Equal(EGameState.GameRevive, Game.GameState);
        Player.Run(2.5f);
        Assert.Equal(EGameState.GameMain, Game.GameState);
        Assert.Equal(1, Count("GameMode_Normal: Failure"));
        Assert.DoesNotContain("Revive", UI_Diplomats._instance.GetUIManager()._openForms);

        PlayAndDie();
        float cameraZ = GL_Camera._instance.transform.position.z;
        AcceptRevive();
        Assert.Equal(EGameState.GameMain, Game.GameState);
        // The camera is expected to move back 3 units and the ball to keep its spawn offset from
        // the camera: with camera spawn z 0, ball spawn z 1 and camera z 20, the ball lands at 1 +
        // 20 - 3 - 0 = 18.
        Assert.Equal(cameraZ - 3, GL_Camera._instance.transform.position.z, 3);
        Assert.Equal(Ball._spawnPoint.z + cameraZ - 3 - GL_Camera._instance._spawnPoint.z, Ball.transform.position.z, 3);
    }

    [Fact]
    public void WithTheReviveAdUsedTheNextDeathSettlesAndRestartReloads()
    {
        Boot();
        PlayAndDie();
        AcceptRevive();
        PlayAndDie();
        // After one accepted revive the next death goes to Settlement with _playReviveNum at 0,
        // rather than offering another revive.
        Assert.Equal(EGameState.Settlement, Game.GameState);
        Assert.True(MusicStopped);
        Assert.Equal(0, GL_AD_Logic._instance._playReviveNum);
        Game.RefreshLevel();
        Assert.Equal(EGameState.GameMain, Game.GameState);
        Assert.True(Ball.isSpawnPos());
        PlayAndDie();
        Assert.Equal(EGameState.GameRevive, Game.GameState);
    }

    [Fact]
    public void PauseStopsTheMusicAndResumeReturnsToTheStateBefore()
    {
        Boot();
        StartPlay();
        Game.GamePause(true);
        Assert.Equal(EGameState.Pause, Game.GameState);
        Assert.True(MusicStopped);
        Game.GamePause(false);
        Assert.Equal(EGameState.Playing, Game.GameState);
        Assert.False(MusicStopped);
        Game.GamePause(true);
        // A second pause while already paused is expected to make the single resume return to
        // Pause, not Playing.
        Game.GamePause(true);
        Game.GamePause(false);
        Assert.Equal(EGameState.Pause, Game.GameState);
    }

    [Fact]
    public void ANoAdsBuyerHasOneVipReviveAGame()
    {
        Boot();
        // The VIP revive needs _isNoAds set before StartNewGame, and each game grants one: the
        // second check in the same game is false.
        Assert.False(Data._curGameData.CheckVipRevive());
        GL_IAP_Logic._instance._isNoAds = true;
        Data.StartNewGame();
        Assert.True(Data._curGameData.CheckVipRevive());
        Assert.False(Data._curGameData.CheckVipRevive());
        Data.StartNewGame();
        Assert.True(Data._curGameData.CheckVipRevive());
    }

    [Fact]
    public void TheDoubleRewardNeedsANetworkAndALoadedAd()
    {
        Boot();
        Assert.True(Data.IsShow_GameSettlementDouble());
        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.False(Data.IsShow_GameSettlementDouble());
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        // With the network back, a double-reward ad that has not loaded still hides the offer.
        Data._isLoadSucceedAD_DoubleReward = false;
        Assert.False(Data.IsShow_GameSettlementDouble());
    }
}
