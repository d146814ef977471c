/*
 * Plays whole sessions through text commands and checks the game's state: play and pause, where
 * the active box slides, the counting of successful holds, the weight limits, the score text, a
 * timed session's end and the result handed on when a session ends. Each test reads
 * Scene.Variables, the box positions from Boxes, or counts of printed lines.
 */
using System.Linq;
using Xunit;

public class GameTests : SceneTest
{
    [Fact]
    public void PlayAndPauseSetTheStateAndTheirSoundsAlternate()
    {
        Run("wait 0.1", "play", "wait 1");
        Assert.True(Scene.GameManager.GameState.IsPlaying);
        Run("play", "wait 1", "pause", "wait 1");
        Assert.False(Scene.GameManager.GameState.IsPlaying);
        Run("pause", "wait 1", "play", "wait 1");
        // Three play and two pause commands print two StartGame and one PauseGame, so a command
        // that repeats the current state is expected to stay silent.
        Assert.Equal(2, Printed("sound: StartGame"));
        Assert.Equal(1, Printed("sound: PauseGame"));
    }

    [Fact]
    public void TheActiveBoxSlidesInRangeAndEasesBackOutOfRangeOrPaused()
    {
        // One transition of waiting, then half of the HoldTime slide from -8 to the platform at -3.
        Run("weights 70 30", "play", "wait 2");
        // Half of the five-unit slide from -8 is -5.5, inside this range.
        Assert.InRange(Boxes()[0].x, -6f, -5f);
        Run("weights 50 50", "wait 1");
        // At 50 of 100 the left foot is under the band, and within a second the box is back at its
        // start.
        Assert.Equal(-8f, Boxes()[0].x, 1);
        Run("weights 70 30", "wait 2", "pause", "wait 1");
        Assert.Equal(-8f, Boxes()[0].x, 1);
    }

    [Fact]
    public void ASuccessfulHoldCountsSwitchesTheFootAndSendsTheOldBoxAway()
    {
        Run("weights 70 30", "play", "wait 3.1");
        Assert.Equal(1, Scene.Variables.HoldTimeSucceeded);
        Assert.Equal(1f, Scene.Variables.Reward);
        Assert.Equal(FootDirection.RIGHT, Scene.GameManager.FootDirection.CurrentFootDirection);
        Assert.Equal(3, Boxes().Length);
        Assert.Contains(Boxes(), b => b.x == -8f);

        // The old box leaves along its way and is destroyed at its end.
        Run("wait 2");
        Assert.Contains(Boxes(), b => b.z > 0);
        Run("wait 4");
        // Two boxes remain, one at x -8 and one at x 8.
        Assert.Equal(new[] { -8f, 8f }, Boxes().Select(b => b.x).OrderBy(x => x));
    }

    [Fact]
    public void ABrokenHoldStartsItsCountAgain()
    {
        // The 0.1 s at 50 of 100 breaks the hold, and the count starts over: 2 s more are not
        // enough, but 2 + 1.1 s match the 3.1 s of a fresh hold.
        Run("weights 70 30", "play", "wait 2", "weights 50 50", "wait 0.1", "weights 70 30", "wait 2");
        Assert.Equal(0, Scene.Variables.HoldTimeSucceeded);
        Run("wait 1.1");
        Assert.Equal(1, Scene.Variables.HoldTimeSucceeded);
    }

    [Fact]
    public void ATotalWeightOutOfRangeHoldsNothing()
    {
        // In the band, but 10 kg is under StaticVRData's MinWeight.
        Run("weights 7 3", "play", "wait 4");
        Assert.Equal(0, Scene.Variables.HoldTimeSucceeded);
        Assert.Equal(-8f, Boxes()[0].x);
    }

    [Fact]
    public void TheScoreShowsTheHoldsAndTheRewardTowardsTheGoal()
    {
        Scene.Variables.Reward = 7;
        Run("weights 70 30", "play", "wait 3.1");
        Assert.Equal("1", Scene.Total.text);
        // The preset 7 plus this hold's 1 makes 8, which the score shows as 3/5 against a goal of
        // 5.
        Assert.Equal("3/5", Scene.Reward.text);
    }

    [Fact]
    public void ATimedSessionCountsOnlyWhilePlayingAndQuitsAtItsEnd()
    {
        Run("set SessionTimeLimited true", "set SessionTime 2", "wait 1");
        Assert.False(Scene.GameManager.SessionTime.Timer.HasStartedOnce);
        // One second of play and five paused use only 1 of the 2 s, so 1.5 s more of play ends the
        // session, quits and prints FinishSession once.
        Run("play", "wait 1", "pause", "wait 5");
        Assert.False(Scene.GameManager.SessionTime.Timer.IsFinished);
        Run("play", "wait 1.5");
        Assert.True(Scene.GameManager.SessionTime.Timer.IsFinished);
        Assert.True(UnityEngine.Engine.HasQuit);
        Assert.Equal(1, Printed("sound: FinishSession"));
    }

    [Fact]
    public void AnUntimedSessionHandsItsElapsedTimeToTheCommunicationModule()
    {
        Run("play", "wait 2", "pause", "wait 1", "end", "end");
        // The paused second is left out of the 2 s, and two end commands print the time twice yet
        // leave a single parameter on the first module.
        Assert.Equal(2, Printed("result: Elapsed time = 2 s"));
        Assert.Single(Scene.Communication.CommunicationModules[0].Parameters);

        Scene.Communication.CommunicationModules[0].Parameters.Clear();
        Run("set SessionTimeLimited true", "end");
        // A timed session hands over no parameter at the end.
        Assert.Empty(Scene.Communication.CommunicationModules[0].Parameters);
    }
}
