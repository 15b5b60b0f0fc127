/*
 * Checks mode switching and endless mode. A switch raises SwitchMode then GameMain state events,
 * loads that mode's own level and keeps its own best. Endless mode chains pieces ahead of the
 * ball, keeps a ground under it and never reaches the end line, and its level picks skip a fixed
 * set.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Scene;

public class ModeTests
{
    [Fact]
    public void SwitchingModeLoadsThatModesLevelAndKeepsItsOwnBest()
    {
        Boot();
        List<EGameState> states = new List<EGameState>();
        GL_GameEvent._instance.RegisterEvent(EEventID.GameState, p => states.Add(((EventParam<EGameState>)p)._value));
        // Setting the hard level number before switching checks that Challenge loads from its own
        // counter, level 3, and not from the Normal level.
        Data._archivedData._levelNumberHard = 3;
        Game.SwitchGameMode(EGameMode.Challenge);
        Assert.Equal(new[] { EGameState.SwitchMode, EGameState.GameMain }, states);
        Assert.Equal(1, Count("Level 3 loaded"));
        Assert.Equal(10f, GL_Camera._instance._speed);
        // Switching to the mode already active is expected to raise no further state events.
        Game.SwitchGameMode(EGameMode.Challenge);
        Assert.Equal(2, states.Count);
        StartPlay();
        Player.Run(1);
        Ball.Collider_Dead();
        Assert.Equal(Ball._levelPer, Data._archivedData._bestPerHard);
        Assert.Equal(0, Data._archivedData._bestPer);
    }

    [Fact]
    public void EndlessPlacesPiecesEndToEndWithTheGroundUnderTheBallAndNeverPasses()
    {
        Boot();
        Game.SwitchGameMode(EGameMode.EndLess);
        StartPlay();
        Player.Run(30);
        Assert.Equal(EGameState.Playing, Game.GameState);
        float z = Ball.transform.position.z;
        Assert.True(z > 250);
        // The trailing newline keeps "200" from also matching a longer number such as 2000.
        Assert.Equal(1, Count("Endless piece placed at 200\n"));
        Assert.Equal(1, Count("Endless piece placed at 250\n"));
        // The end line is expected to stay 60 to 110 units ahead of the ball, so an endless run
        // never passes.
        Assert.InRange(Data._endLinePositionZ - z, 60, 110);
        Assert.InRange(GameObject.Find("EndlessGround").transform.position.z, z - 1, z);
        Ball.Collider_Dead();
        // In endless mode the best is the whole-number z the ball reached.
        Assert.Equal((int)z, Data.GetBest());
        Player.Run(1.2f);
        AcceptRevive();
        Assert.NotNull(GameObject.Find("Endless"));
        StartPlay();
        Ball.Collider_Dead();
        Player.Run(1.2f);
        Assert.Equal((int)z, Data.GetBest());
        // Reloading removes the endless pieces but keeps the ground until the mode is switched
        // back to Normal.
        Game.RefreshLevel();
        Assert.Null(GameObject.Find("Endless"));
        Assert.NotNull(GameObject.Find("EndlessGround"));
        Game.SwitchGameMode(EGameMode.Normal);
        Assert.Null(GameObject.Find("EndlessGround"));
    }

    [Fact]
    public void EndlessNeverPicksTheSkippedLevels()
    {
        Boot();
        Game.SwitchGameMode(EGameMode.EndLess);
        // 3000 draws make it very likely that a skipped level would turn up if it could be picked.
        for (int i = 0; i < 3000; i++)
        {
            int level = Data.GetLevelNum();
            Assert.InRange(level, 1, 59);
            Assert.DoesNotContain(level, new[] { 40, 42, 49, 51, 54 });
        }
    }
}
