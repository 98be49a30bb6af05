/*
 * Plays one second of a new game and checks the printed scenes: the director scene's objects and
 * the gameplay scene holding PlayerDataSystem.
 */
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheBootSceneOpensTheGameplayScene()
        {
            using var run = new GameRun();
            string output = run.Play("wait 1", "show");
            Assert.Contains("scene DirectorScene: RVPlugin, ScenesDirector", output);
            Assert.Contains("scene GameplayScene: PlayerDataSystem", output);
        }
    }
}
