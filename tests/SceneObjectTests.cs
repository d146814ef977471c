/*
 * Checks the scene's side objects: the airplane's timing, parsing and saving of the settings file,
 * the display switch kept in step with its toggle and the settings, an update notice shown once
 * per version, and a mesh object's own mesh. Several tests build a second GameScene over the files
 * the first one wrote, to see what carries across starts.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneObjectTests : SceneTest
{
    [Fact]
    public void OneAirplaneFliesOverAfterOneToThreeMinutes()
    {
        var seen = new System.Collections.Generic.List<(float Time, float X)>();
        for (var second = 0; second < 200; second++)
        {
            Run("wait 1");
            seen.AddRange(UnityEngine.Object.FindObjectsOfType<AirplaneMoves>().Select(p => (Time.time, p.transform.position.x)));
        }
        // Five or six once-a-second samples mean a single plane in view for about five seconds; a
        // second flight would add about as many again.
        Assert.InRange(seen.Count, 5, 6);
        Assert.InRange(seen[0].Time, 60f, 181f);
        Assert.True(seen.Last().X >= 200f);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<AirplaneMoves>());
    }

    [Fact]
    public void ATimedSessionsAirplaneComesInItsLastSecond()
    {
        // The 5 s session replaces the one-to-three-minute wait of the untimed test above.
        Run("set SessionTimeLimited true", "set SessionTime 5", "wait 4");
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<AirplaneMoves>());
        Run("wait 1");
        Assert.Single(UnityEngine.Object.FindObjectsOfType<AirplaneMoves>());
    }

    [Fact]
    public void SettingsAreLoadedReadAsTypesAndSaved()
    {
        // A repeated key keeps its last value, a line with two '=' is dropped, and values are read
        // on request as int, string or bool.
        File.WriteAllText(SettingsFile, "enableSecondScreenDisplay=False\ncount=3\nname=one\nname=two\nbroken=a=b\n");
        new GameScene();
        Assert.Equal(3, Settings.GetInt("count"));
        Assert.Equal("two", Settings.GetString("name"));
        Assert.False(Settings.GetBool("enableSecondScreenDisplay"));
        Assert.False(Settings.Exists("broken"));
        Assert.Throws<ArgumentException>(() => Settings.GetInt("missing"));
        Assert.Throws<FormatException>(() => Settings.GetInt("name"));

        // SetInt writes the file at once, while SetString with true as its third argument is
        // expected to keep the value out of the file.
        Settings.SetInt("count", 4);
        Settings.SetString("added", "x", true);
        Assert.Contains("count=4", File.ReadAllLines(SettingsFile));
        Assert.DoesNotContain("added=x", File.ReadAllLines(SettingsFile));
    }

    [Fact]
    public void TheDisplaySwitchToggleAndSettingsFileStayInStep()
    {
        Run("wait 0.1", "switch", "wait 0.02");
        Assert.True(Scene.Toggle.isOn);
        Assert.Contains("enableSecondScreenDisplay=True", File.ReadAllLines(SettingsFile));
        // After 0.02 s the cursor is partway through its slide, and by 0.2 s it fills the right
        // half, 0.5 to 1.
        Assert.InRange(Scene.Switch.cursor.anchorMin.x, 0.05f, 0.45f);
        Run("wait 0.2");
        Assert.Equal((0.5f, 1f), (Scene.Switch.cursor.anchorMin.x, Scene.Switch.cursor.anchorMax.x));

        // Turning the toggle off directly must move the switch back to 0 and save False, so the
        // two stay in step from either side.
        Scene.Toggle.isOn = false;
        Run("wait 0.2");
        Assert.Equal(0, Scene.Switch.value);
        Assert.Contains("enableSecondScreenDisplay=False", File.ReadAllLines(SettingsFile));

        // A settings file without the key must not make a new scene log an error.
        File.WriteAllText(SettingsFile, "");
        new GameScene().Command("wait 0.02");
        Assert.Equal(0, Printed("Error:"));
    }

    [Fact]
    public void TheUpdateNoticeShowsOnTheFirstStartOfAVersionOnly()
    {
        Run("wait 0.1");
        Assert.True(Scene.UpdateNotice.activeSelf);
        var again = new GameScene();
        again.Command("wait 0.1");
        Assert.False(again.UpdateNotice.activeSelf);
    }

    [Fact]
    public void AMeshObjectTakesItsOwnMeshOnEnable()
    {
        // The filter holds a copy named after the shared mesh with " Instance", not the shared
        // mesh itself.
        Assert.NotSame(Scene.SharedMesh, Scene.MeshFilter.sharedMesh);
        Assert.Equal("Cube Instance", Scene.MeshFilter.sharedMesh.name);
    }
}
