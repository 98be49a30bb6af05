using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheStartOpensTheBootScene()
        {
            using var run = new GameRun();
            string output = run.Play("wait 1", "show");
            Assert.Contains("scene DirectorScene: ScenesDirector", output);
        }
    }
}
