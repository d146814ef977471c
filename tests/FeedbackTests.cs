/*
 * Feeds foot weights to the scene and checks what the player sees and hears: pressure bars and
 * percentages, arrow materials, too-hard warnings and how often each sound is printed. A wait
 * follows every weight change before anything is read.
 */
using Xunit;

public class FeedbackTests : SceneTest
{
    [Fact]
    public void ThePressureBarsFollowTheLivePressure()
    {
        Run("weights 60 40", "wait 0.1");
        // Band 0.7 +- 0.05; under below it, too high above it; under pressure, arrow, text.
        Assert.Equal(0.65f, Scene.LeftBar[0].anchorMax.y, 3);
        Assert.Equal(0.75f, Scene.LeftBar[1].anchorMin.y, 3);
        Assert.Equal(0.65f, Scene.LeftBar[2].anchorMin.y, 3);
        Assert.Equal(0.75f, Scene.LeftBar[2].anchorMax.y, 3);
        // Indices 3 and 4 sit at each foot's share of the total: 60 of 100 gives 0.6 and 40 of 100
        // gives 0.4.
        Assert.Equal(0.6f, Scene.LeftBar[3].anchorMin.y, 3);
        Assert.Equal(0.4f, Scene.RightBar[4].anchorMax.y, 3);
        Assert.Equal("60%", Scene.LeftText.text);
        Run("weights 0 0", "wait 0.1");
        Assert.Equal("0%", Scene.RightText.text);
    }

    [Fact]
    public void TheActiveArrowShowsItsRangeAndTheOtherIsReset()
    {
        Run("weights 70 30", "wait 0.1");
        Assert.Equal("IsInInterval", Arrows().Left);
        Assert.Equal("Default", Arrows().Right);
        Run("weights 90 10", "wait 0.1");
        Assert.Equal("TooHigh", Arrows().Left);
        Run("weights 50 50", "wait 0.1");
        Assert.Equal("UnderValue", Arrows().Left);
        // The 3.1 s wait lets the hold succeed and the foot switch, so the left arrow resets and
        // the right one, at 0.3 against the 0.65 lower edge, reads UnderValue.
        Run("weights 70 30", "play", "wait 3.1");
        Assert.Equal(("Default", "UnderValue"), Arrows());
    }

    [Fact]
    public void EachFootsWarningShowsOnlyWhileItPressesTooHard()
    {
        Run("weights 90 10", "wait 0.1");
        Assert.True(Scene.LeftPopup.gameObject.activeSelf);
        Assert.False(Scene.RightPopup.gameObject.activeSelf);
        Run("weights 10 90", "wait 0.1");
        Assert.False(Scene.LeftPopup.gameObject.activeSelf);
        Assert.True(Scene.RightPopup.gameObject.activeSelf);
    }

    [Fact]
    public void SoundsPlayOncePerEvent()
    {
        Run("wait 0.1");
        var ambient = Scene.AudioManager.GetComponent<UnityEngine.AudioSource>();
        Assert.True(ambient.loop && ambient.isPlaying);
        Assert.Equal(0.5f, ambient.volume);

        // Two separate too-hard spells, split by a return to the band, must print the sound twice,
        // not once per frame of pressing.
        Run("weights 90 10", "wait 1", "weights 70 30", "wait 0.1", "weights 90 10", "wait 1");
        Assert.Equal(2, Printed("sound: PressTooHard"));

        Run("weights 70 30", "play", "wait 3.1", "weights 30 70", "wait 3.1");
        Assert.Equal(2, Scene.Variables.HoldTimeSucceeded);
        Assert.Equal(2, Printed("sound: HoldTimeSucceeded"));
    }

    private (string Left, string Right) Arrows() =>
        (Scene.LevelDatas.LeftArrow.GetComponent<UnityEngine.MeshRenderer>().material.name,
            Scene.LevelDatas.RightArrow.GetComponent<UnityEngine.MeshRenderer>().material.name);
}
