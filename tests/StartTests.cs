/*
 * Checks that the intro logs its movie within 0.18 seconds and then loads MainMenu only 0.06
 * seconds later.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void IntroPlaysTheMovieAndLoadsTheMainMenu()
    {
        Scene.New();
        Scene.Add<IntroVideoScript>("IntroVideo");
        Engine.Run(0.18f);
        Assert.Contains("Movie: croped.mp4", Debug.Lines);
        Assert.Equal("", Application.loadedLevelName);
        Engine.Run(0.06f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}
