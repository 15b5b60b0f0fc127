/*
 * Drives the ball by dragging the simulated mouse: Drag holds the button and moves the pointer a
 * set amount each frame, and Release lets go. The tests check that a tiny move does not start
 * play, and that the ball follows the finger within the lane and walls and keeps rolling after
 * release. They also check that reaching the level end passes only once and loads the next level.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class PlayTests
{
    [Fact]
    public void DragStartsPlayTheBallFollowsTheFingerAndRollsOnAfterRelease()
    {
        Boot();
        Drag(0, 0);
        // A 1-unit upward move is enough to start play, while the 0.2 move in the next test is
        // not.
        Drag(0, 1);
        Assert.Equal(EGameState.Playing, Game.GameState);
        Assert.Equal(1, Count("GameMode_Normal: Start"));
        Drag(50, 0, 4);
        Assert.True(Ball.transform.position.x > 0.5f);
        Release();
        // Read before the next frame, which is expected to set the rigidbody to half this stored
        // velocity.
        Vector3 stored = Ball._falseBody.velocity;
        Player.Frame();
        Assert.NotEqual(Vector3.zero, stored);
        Assert.Equal(stored * 0.5f, Ball.gameObject.GetComponent<Rigidbody>().velocity);
        float ballZ = Ball.transform.position.z, cameraZ = GL_Camera._instance.transform.position.z;
        Player.Run(1);
        // Over one second the camera is expected to advance about 8 units and the ball more than
        // 7.
        Assert.InRange(GL_Camera._instance.transform.position.z - cameraZ, 7.5f, 8.5f);
        Assert.True(Ball.transform.position.z > ballZ + 7);
    }

    [Fact]
    public void ASmallMoveDoesNotStartPlayAndTheBallStaysInTheLaneAndTheWalls()
    {
        Boot();
        Drag(0, 0);
        Drag(0.2f, 0.2f);
        Assert.Equal(EGameState.GameMain, Game.GameState);
        Drag(0, 0.4f);
        Assert.Equal(EGameState.Playing, Game.GameState);
        Drag(300, 500, 10);
        // Large drags clamp x at ±3.3 and hold z just inside the front or back wall.
        Assert.Equal(3.3f, Ball.transform.position.x, 3);
        Assert.InRange(Ball.transform.position.z, GL_Camera._instance.FrontWallZ - 0.6f, GL_Camera._instance.FrontWallZ - 0.4f);
        Drag(-900, -1500, 20);
        Assert.Equal(-3.3f, Ball.transform.position.x, 3);
        Assert.InRange(Ball.transform.position.z, GL_Camera._instance.BackWallZ + 0.2f, GL_Camera._instance.BackWallZ + 0.4f);
    }

    [Fact]
    public void PassingTheLevelEndPassesOnceAndLoadsTheNextLevel()
    {
        Boot();
        Data._archivedData._bestPer = 50;
        bool atSpawn = false;
        // Records whether the ball was at spawn whenever a state event fires, so the value checked
        // later comes from the last event.
        GL_GameEvent._instance.RegisterEvent(EEventID.GameState, p => atSpawn = Ball.isSpawnPos());
        StartPlay();
        // The 40-second limit ends the loop if the level never passes.
        while (Game.GameState == EGameState.Playing && Time.time < 40)
        {
            Player.Frame();
        }
        Assert.Equal(EGameState.PassLevel, Game.GameState);
        Assert.Contains("GameMode_Normal_Time", Log.ToString());
        Assert.Equal(1, Count("Vibrate"));
        // A hit after passing must not kill the ball, which keeps rolling forward.
        Ball.Collider_Dead();
        Assert.Equal(ECharacterState.Playing, Ball.CharacterState);
        float ballZ = Ball.transform.position.z;
        Player.Run(1);
        Assert.True(Ball.transform.position.z > ballZ);
        Player.Run(1.5f);
        Assert.Equal(EGameState.GameMain, Game.GameState);
        Assert.Equal(1, Count("GameMode_Normal: Succeed"));
        // The Normal best of 50 set before play is expected to be reset to 0 once the level is
        // passed.
        Assert.Equal(0, Data._archivedData._bestPer);
        Assert.True(atSpawn);
        Assert.Equal(GL_Camera._instance._spawnPoint, GL_Camera._instance.transform.position);
        Boot(newSave: false);
        Assert.Equal(2, Data.GetLevelNum());
    }
}
