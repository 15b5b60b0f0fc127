/*
 * Boots the scene twice on one save folder: first on a fresh folder, expecting the policy form,
 * level one with ball and camera at spawn, the first skin worn and a CharacterData file; then
 * reusing that folder, expecting no first-game flag and no open forms.
 */
using System.IO;
using Xunit;
using static Scene;

public class BootTests
{
    [Fact]
    public void FirstBootShowsPolicyLoadsLevelOneAndWritesASave()
    {
        Boot();
        Assert.True(Data._isFirstGame);
        Assert.Contains("UserPolicy", UI_Diplomats._instance.GetUIManager()._openForms);
        Assert.Equal(EGameState.GameMain, Game.GameState);
        Assert.Equal(1, Data.GetLevelNum());
        Assert.True(Ball.isSpawnPos());
        Assert.Equal(GL_Camera._instance._spawnPoint, GL_Camera._instance.transform.position);
        Assert.Equal("Skin0(Clone)", Worn);
        Assert.True(File.Exists(Path.Combine(Folder, "CharacterData")));

        Boot(newSave: false);
        Assert.False(Data._isFirstGame);
        Assert.Empty(UI_Diplomats._instance.GetUIManager()._openForms);
        Assert.Equal(EGameState.GameMain, Game.GameState);
    }
}
