/*
 * Drives the galaxy editor end to end. Each test feeds Game.Run a script of commands, most of them
 * built on shared prefixes such as Game.AddTwo or Game.Save. It then checks the printed lines, the
 * files left in a fresh folder from Game.NewFolder, or both. Positions in the scripts are pixels
 * from the top left of the 1024 by 768 screen. Game.Shows and Game.LastShow pick out what the show
 * commands printed, so each screen check refers to the state at one show.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

// Jobs 14 to 27: the galaxy editor in level 2, reached from the start with typed commands.
public class GalaxyEditorTests
{
    /// <summary>
    /// The galaxy's own folder; the file checks read each system's Star_N.xml and the ordered
    /// Saves.xml list from here.
    /// </summary>
    static string Galaxy(string data) { return Path.Combine(data, "Saves", "Andromeda"); }

    /// <summary>
    /// An object line reads name, screen x and y, "at", then the world position, so field 5 is the
    /// world x.
    /// </summary>
    static string[] Objects(string[] shown) { return shown.Where(l => l.StartsWith("object")).ToArray(); }

    [Fact]
    public void LibraryListsStylesThenSoundsScrollsLocksAndGoesBack()
    {
        // Tapping the top style at 972 72 lists nine sounds, none locked. The tap at 905 640 falls
        // inside the slider drawn from y 38.4 to 652.8, and the expected 0.98 equals (640 − 38.4)
        // / 614.4. The locked entry then spans y 583 to 649.56, so the tap at 972 610 hits it, the
        // purchase is refused and BaseLine_11 never plays. The tap at 972 690 brings the styles
        // back.
        string[] output = Game.Run(Game.NewGalaxy + "show\ntap 972 72\nshow\ntap 905 640\ntap 972 610\nwait 0.1\nshow\ntap 972 690\nwait 0.1\nshow\n");
        string[] shows = Game.Shows(output);
        Assert.Equal(7, shows[1].Split('\n').Count(l => l.Contains("\"\" Style_")));
        Assert.Equal(9, shows[2].Split('\n').Count(l => l.EndsWith("\"\" Planet_Red")));
        Assert.DoesNotContain("HUD_Lock", shows[2]);
        Assert.Contains("gui slider 890.88 38.4 30.72 614.4 \"\" 0.98", shows[3]);
        Assert.Contains("gui texture 930.82 583 82.94 66.56 \"\" HUD_Lock", shows[3]);
        Assert.Contains("purchase unlock_full_version refused", output);
        Assert.DoesNotContain(output, l => l.StartsWith("sound BaseLine_11"));
        Assert.Contains("gui texture 931 39 83 66 \"\" Style_Bass", shows[4]);
        // A tap below the last of the two Beats picks nothing.
        string[] below = Game.Run(Game.NewGalaxy + "tap 972 160\ntap 972 400\nwait 0.1\nshow\n");
        Assert.DoesNotContain(below, l => l.StartsWith("error"));
        Assert.DoesNotContain(Game.LastShow(below), l => l.StartsWith("object Planet_Blue"));
    }

    [Fact]
    public void PickingASoundShowsABigPreviewPlanetPlayingIt()
    {
        // After the style at 972 72 and the sound at 972 160, the preview planet sits at world
        // (12, 5.5, 0), drawn at 527 222, which is where later scripts press to drag a new planet
        // in.
        string[] shown = Game.LastShow(Game.Run(Game.NewGalaxy + "tap 972 72\ntap 972 160\nwait 0.1\nshow\n"));
        Assert.Contains("object Planet_Red 527 222 at 12 5.5 0 texture Planet_Red", shown);
        Assert.Contains("playing BaseLine_2 volume 1 pitch 1", shown);
    }

    [Fact]
    public void PlanetsGoToFreeOrbitsSwapAndFallIntoTheBlackHole()
    {
        // The expected lines put world x 0, 5 and 8 at pixels 172, 320 and 409, and world y −9 at
        // pixel 650. That is about 29.6 pixels per unit around the star at 172 384. Dropping the
        // orbit-5 planet on the orbit-8 one swaps them, so both orbits stay filled. Dropping one
        // on the black hole at 512 650 removes it.
        string[] output = Game.Run(Game.AddTwo + "wait 1\nshow\npress 320 384\nmove 409 330 0.5\nwait 0.2\nshow\nrelease\nwait 0.1\nshow\npress 320 384\nmove 512 650 0.5\nrelease\nwait 0.1\nshow\n");
        string[] shows = Game.Shows(output);
        Assert.Contains("object Planet_Red 320 384 at 5 0 0", shows[1]);
        Assert.Contains("object Planet_Red 409 384 at 8 0 0", shows[1]);
        Assert.Contains("object BlackHole 512 650 at 11.5 -9 0", shows[2]);
        Assert.DoesNotContain("object BlackHole", shows[1]);
        Assert.Equal(2, shows[3].Split('\n').Count(l => l.StartsWith("object Planet_Red 320 384") || l.StartsWith("object Planet_Red 409 384")));
        Assert.DoesNotContain("object Planet_Red 320 384", shows[4]);
        Assert.Contains("object Planet_Red 409 384 at 8 0 0", shows[4]);
    }

    [Fact]
    public void TappingAPlanetPlaysItsClip()
    {
        // The planet at pixel 409 384, on the orbit at world x 8, carries BaseLine_2.
        string[] shown = Game.LastShow(Game.Run(Game.AddTwo + "wait 4\ntap 409 384\nwait 0.1\nshow\n"));
        Assert.Contains("playing BaseLine_2 volume 1 pitch 1", shown);
    }

    [Fact]
    public void SelectedPlanetShowsItsClipAndVolumeStepsWithinBounds()
    {
        // Each tap at 650 50 lowers the selected planet's volume by ten points, and each tap at
        // 850 50 raises it. Three lowerings give 100 − 3 × 10 = 70%. Five raisings would reach 120
        // but stop at 100%.
        string[] output = Game.Run(Game.AddOne + "tap 320 384\nwait 0.1\nshow\ntap 650 50\ntap 650 50\ntap 650 50\nwait 0.1\nshow\n" + string.Concat(Enumerable.Repeat("tap 850 50\n", 5)) + "wait 0.1\nshow\n");
        string[] shows = Game.Shows(output);
        Assert.Contains("gui box 132.1 16.13 266.24 67.58 \"BaseLine_1\"", shows[1]);
        Assert.Contains("gui box 445.44 16.13 151.55 67.58 \"2 Seconds\"", shows[1]);
        Assert.Contains("\"VOLUME\\n100%\"", shows[1]);
        Assert.Contains("\"VOLUME\\n70%\"", shows[2]);
        Assert.Contains("\"VOLUME\\n100%\"", shows[3]);
    }

    [Fact]
    public void StarShowsItsNameLoopsWithinBoundsAndTotalSeconds()
    {
        // Dropping one planet leaves BaseLine_1, which other checks show as 2 seconds long. A new
        // system saves with Loops 1, so the tap at 650 50 cannot lower it, and the two taps at 850
        // 50 give 3 loops, or 3 × 2 = 6 seconds. Twenty more taps would reach 23 but stop at 20.
        string[] output = Game.Run(Game.AddTwo + "press 409 384\nmove 512 650 0.5\nrelease\nwait 0.1\ntap 600 500\ntap 260 50\ntype Vega\ntap 650 50\ntap 850 50\ntap 850 50\nwait 0.1\nshow\n" + string.Concat(Enumerable.Repeat("tap 850 50\n", 20)) + "wait 0.1\nshow\n");
        string[] shows = Game.Shows(output);
        Assert.Contains("gui field 132.1 16.13 266.24 67.58 \"Vega\"", shows[1]);
        Assert.Contains("\"Loops\\n3\"", shows[1]);
        Assert.Contains("\"6 Seconds\"", shows[1]);
        Assert.Contains("\"Loops\\n20\"", shows[2]);
    }

    [Fact]
    public void TappingTheStarLoopsItsPlanetsAroundItUntilTappedAgain()
    {
        // A second tap on the star stops every clip and puts the orbit-5 planet back at world (5,
        // 0, 0).
        string[] output = Game.Run(Game.AddTwo + "tap 172 384\nwait 0.5\nshow\ntap 172 384\nwait 0.1\nshow\n");
        string[] shows = Game.Shows(output);
        Assert.Contains("playing BaseLine_1 volume 1 pitch 1 loop", shows[1]);
        Assert.Contains("playing BaseLine_2 volume 1 pitch 1 loop", shows[1]);
        Assert.DoesNotContain("object Planet_Red 320 384", shows[1]);
        Assert.DoesNotContain("playing BaseLine", shows[2]);
        Assert.Contains("object Planet_Red 320 384 at 5 0 0", shows[2]);
    }

    [Fact]
    public void StarDroppedInTheBlackHoleDeletesTheSystemAndItsFile()
    {
        string data = Game.NewFolder();
        // Dragging the saved star into the black hole removes Star_1 from the disk and from the
        // list, and leaves a fresh star at the origin.
        string[] shown = Game.LastShow(Game.Run(Game.AddOne + Game.Save + "press 172 384\nmove 512 650 1\nrelease\nwait 0.1\nshow\n", data));
        Assert.False(File.Exists(Path.Combine(Galaxy(data), "Star_1.xml")));
        Assert.DoesNotContain("Star_1", File.ReadAllText(Path.Combine(Galaxy(data), "Saves.xml")));
        Assert.Contains("object Star 172 384 at 0 0 0 texture Star", shown);
        Assert.DoesNotContain(shown, l => l.StartsWith("object Planet"));
    }

    [Fact]
    public void SaveWritesTheSystemAndAddsItToTheList()
    {
        string data = Game.NewFolder();
        string[] shown = Game.LastShow(Game.Run(Game.AddOne + Game.Save + "show\n", data));
        // The match is exact, including the two-space indent, the newline line ends and the
        // attribute order.
        Assert.Equal("<system>\n  <star Name=\"Star_1\" Fade=\"0\" Loops=\"1\" />\n  <planets>\n    <planet Name=\"Planet_Red\" Orbit=\"0\" Clip=\"BaseLines/BaseLine_1\" Pitch=\"1\" Volume=\"1\" />\n  </planets>\n</system>",
            File.ReadAllText(Path.Combine(Galaxy(data), "Star_1.xml")));
        Assert.Contains("<save Name=\"Star_1\" Icon=\"DS_HUD_TrackButton-01\" />", File.ReadAllText(Path.Combine(Galaxy(data), "Saves.xml")));
        // The first row of the save list is a label at 15 301, 83 by 103 pixels; later taps at 57
        // 350 fall inside it.
        Assert.Contains("gui label 15 301 83 103 \"Star_1\"", shown);
        // Where the decimal separator is a comma, a volume of 90% is written and loaded back all the same.
        string comma = Game.NewFolder();
        // The game runs here under a German locale. New at 57 250 clears the editor before the
        // reload, so the 90% checked afterwards can only come from the file.
        string[] loaded = Game.Run(Game.AddOne + "tap 320 384\nwait 0.1\ntap 650 50\n" + Game.Save + "tap 57 250\nwait 0.1\ntap 57 350\nwait 0.1\ntap 320 384\nwait 0.1\nshow\n", comma, "de_DE.UTF-8");
        Assert.Contains("Volume=\"0.9\"", File.ReadAllText(Path.Combine(Galaxy(comma), "Star_1.xml")));
        Assert.Contains(Game.LastShow(loaded), l => l.EndsWith("\"VOLUME\\n90%\""));
    }

    [Fact]
    public void NewSavesTheSystemAndBringsAnEmptyStar()
    {
        string data = Game.NewFolder();
        string[] shown = Game.LastShow(Game.Run(Game.AddOne + "tap 57 250\nwait 0.1\nshow\n", data));
        Assert.True(File.Exists(Path.Combine(Galaxy(data), "Star_1.xml")));
        Assert.Contains("gui field 132.1 16.13 266.24 67.58 \"Star\"", shown);
        Assert.DoesNotContain(shown, l => l.StartsWith("object Planet"));
        // Named after New, the empty system's arrows belong to the selected save, Star_1, the last: no down arrow.
        string named = Game.NewFolder();
        string[] output = Game.Run(TwoSaves + "tap 57 250\nwait 0.1\ntap 260 50\ntype Orion\ntap 115 527\nwait 0.1\n", named);
        Assert.DoesNotContain(output, l => l.StartsWith("error"));
        string saves = File.ReadAllText(Path.Combine(Galaxy(named), "Saves.xml"));
        Assert.True(saves.IndexOf("Vega") < saves.IndexOf("Star_1"));
    }

    /// <summary>
    /// Saves the two-planet system as Vega. Then New, a sound at 972 250 and a drag of the preview
    /// planet from 527 222 build Star_1. Saves.xml thus lists Vega before Star_1.
    /// </summary>
    const string TwoSaves = Game.AddTwo + "tap 600 500\ntap 260 50\ntype Vega\n" + Game.Save + "tap 57 250\nwait 0.1\ntap 972 250\npress 527 222\nmove 300 300 0.5\nrelease\nwait 0.1\n" + Game.Save;

    [Fact]
    public void SaveListLoadsASaveAndTheArrowsReorderIt()
    {
        string data = Game.NewFolder();
        // A third system, Star_2, is saved by tapping Star_1; the up arrow is tapped where the down arrow lands after the move.
        string[] output = Game.Run(TwoSaves + "tap 57 250\nwait 0.1\ntap 972 250\npress 527 222\nmove 300 300 0.5\nrelease\nwait 0.1\ntap 57 468\nwait 0.1\nshow\ntap 115 420\nwait 0.1\nshow\n", data);
        string[] shows = Game.Shows(output);
        Assert.Contains("object Star_1 172 384", shows[1]);
        Assert.Contains("gui label 15 418 83 103 \"Star_1\"", shows[1]);
        Assert.Contains("gui button 97.28 417.29 36.86 44.54 \"\" buttonStyle", shows[1]);
        Assert.True(File.Exists(Path.Combine(Galaxy(data), "Star_2.xml")));
        Assert.Contains("gui label 15 301 83 103 \"Star_1\"", shows[2]);
        Assert.Contains("gui label 15 418 83 103 \"Vega\"", shows[2]);
        string saves = File.ReadAllText(Path.Combine(Galaxy(data), "Saves.xml"));
        Assert.True(saves.IndexOf("Star_1") < saves.IndexOf("Vega"));
    }

    [Fact]
    public void PlayRunsEverySaveInTurnWithGesturesThenStops()
    {
        // Play at 57 150 starts with Vega under a perspective camera at (0, 0, −40). A sideways
        // drag of 100 pixels must turn the camera to yaw 100, and the pinch from 100 to 400 pixels
        // must leave it 12 to 39 units from the origin. After 2.6 seconds BaseLine_3 plays instead
        // of BaseLine_1, and a second tap restores the orthographic editor camera.
        string[] output = Game.Run(TwoSaves + "tap 57 150\nwait 0.5\nshow\npress 600 400\nmove 700 400 0.5\nrelease\npinch 512 384 100 400 0.5\nwait 0.1\nshow\nwait 2.6\nshow\ntap 57 150\nwait 0.1\nshow\n");
        string[] shows = Game.Shows(output);
        Assert.Contains("camera 0 0 -40 yaw 0 persp", shows[1]);
        Assert.Contains("\"Touch to move / Pinch to Zoom.\"", shows[1]);
        Assert.Contains("\"\" Bar", shows[1]);
        Assert.Contains("playing BaseLine_1 volume 1 pitch 1 loop", shows[1]);
        string camera = shows[2].Split('\n').Single(l => l.StartsWith("camera"));
        Assert.Contains("yaw 100", camera);
        float[] at = camera.Split(' ').Skip(1).Take(3).Select(float.Parse).ToArray();
        Assert.InRange(Math.Sqrt(at.Sum(v => v * v)), 12, 39);
        Assert.Contains("playing BaseLine_3 volume 1 pitch 1 loop", shows[3]);
        Assert.DoesNotContain("playing BaseLine_1", shows[3]);
        Assert.Contains("camera 11.5 0 -20 yaw 0 ortho", shows[4]);
        Assert.Equal(new[] { "log Vega", "log Star_1" }, output.Where(l => l == "log Vega" || l == "log Star_1").ToArray());
    }

    [Fact]
    public void MenuTogglesSoundAndReturnsToTheMainMenuSaving()
    {
        string data = Game.NewFolder();
        // The taps open the menu at 57 50, turn the sound effects off at 510 335 (stored as Sfx=0
        // in prefs.txt) and leave at 512 480. Player sets its Escape flag for any key command, so
        // the word after key is not read.
        string[] output = Game.Run(Game.AddOne + "tap 57 50\nwait 0.1\nshow\ntap 510 335\nwait 0.1\nshow\ntap 512 480\nwait 0.1\n", data);
        Assert.Contains("gui box 430.08 230.4 163.84 84.48 \"SFX On\"", output);
        Assert.Contains("gui box 430.08 230.4 163.84 84.48 \"SFX Off\"", output);
        Assert.Contains("Sfx=0", File.ReadAllLines(Path.Combine(data, "prefs.txt")));
        Assert.Equal("level 1", output.Last(l => l.StartsWith("level")));
        Assert.True(File.Exists(Path.Combine(Galaxy(data), "Star_1.xml")));
        Assert.Equal("level 1", Game.Run(Game.NewGalaxy + "key escape\n").Last(l => l.StartsWith("level")));
    }

    [Fact]
    public void TutorialStepsAndHintsBringTheBlackHoleIn()
    {
        string steps = string.Concat(Enumerable.Repeat("tap 720 480\n", 8));
        // Eight taps on the next button reach step 9, which shows the black hole. The back button
        // at 290 480 returns to step 8 and hides it. Holding a press at 500 700 brings the hint
        // and the hole back.
        string[] output = Game.Run(Game.Menu + "tap 512 493\nwait 2.5\n" + steps + "wait 0.4\nshow\ntap 290 480\nwait 1\nshow\npress 500 700\nwait 1\nshow\n");
        string[] shows = Game.Shows(output);
        Assert.Contains("\"\" Tutorial Step 9", shows[1]);
        Assert.Contains("object BlackHole 512 ", shows[1]);
        Assert.Contains("\"\" Tutorial Step 8", shows[2]);
        Assert.DoesNotContain("object BlackHole", shows[2]);
        Assert.Contains("\"Drop a planet or the star into the black hole to delete it.\"", shows[3]);
        Assert.Contains("object BlackHole 512 650 at 11.5 -9 0", shows[3]);
    }

    [Fact]
    public void LoadedFadeRampsTheVolumeUpOverTheFirstTenthAndDownOverTheLastTenth()
    {
        string data = Game.NewFolder();
        Directory.CreateDirectory(Galaxy(data));
        // The saves are written by hand: the top list names the Andromeda galaxy, and the galaxy's
        // list names one system with fade 3, two loops and one planet at volume 0.8.
        File.WriteAllText(Path.Combine(data, "Saves", "Saves.xml"), "<saves><save Name=\"Andromeda\" Icon=\"Galaxy Selection Icon\" /></saves>");
        File.WriteAllText(Path.Combine(Galaxy(data), "Saves.xml"), "<saves><save Name=\"Faded\" Icon=\"DS_HUD_TrackButton-01\" /></saves>");
        File.WriteAllText(Path.Combine(Galaxy(data), "Faded.xml"), "<system><star Name=\"Faded\" Fade=\"3\" Loops=\"2\" /><planets>"
            + "<planet Name=\"Planet_Blue\" Orbit=\"0\" Clip=\"BaseLines/BaseLine_2\" Pitch=\"1\" Volume=\"0.8\" /></planets></system>");
        // The shows come 0.2, 1.2 and 7.7 seconds after the star tap. Of the 8 seconds, the first
        // tenth ends at 0.8 and the last tenth starts at 7.2, so only the middle show reads the
        // full 0.8.
        string[] output = Game.Run(Game.GalaxySelection + "tap 346 251\ntap 290 384\nwait 0.1\ntap 57 350\nwait 0.1\ntap 172 384\nwait 0.2\nshow\nwait 1\nshow\nwait 6.5\nshow\n", data);
        string[] shows = Game.Shows(output);
        Assert.Contains("\"8 Seconds\"", shows[1]);
        Assert.Contains("playing BaseLine_2 volume 0.47 pitch 1 loop", shows[1]);
        Assert.Contains("playing BaseLine_2 volume 0.8 pitch 1 loop", shows[2]);
        Assert.Contains("playing BaseLine_2 volume 0.53 pitch 1 loop", shows[3]);
    }

    [Fact]
    public void AnEighthPlanetFindsNoFreeOrbitAndIsDestroyed()
    {
        // Each round picks a sound at 972 235 and drags the preview in, so six rounds plus
        // AddTwo's two give eight planets.
        string more = string.Concat(Enumerable.Repeat("tap 972 235\npress 527 222\nmove 300 300 0.5\nrelease\nwait 0.1\n", 6));
        string[] shown = Game.LastShow(Game.Run(Game.AddTwo + more + "wait 1\nshow\n"));
        float[] xs = Objects(shown).Where(l => l.StartsWith("object Planet")).Select(l => float.Parse(l.Split(' ')[5])).OrderBy(x => x).ToArray();
        // Orbits lie 3 units apart from x 5, so the seventh orbit is at 5 + 6 × 3 = 23 and no
        // orbit is left for the eighth planet.
        Assert.Equal(new float[] { 5, 8, 11, 14, 17, 20, 23 }, xs);
    }

    [Fact]
    public void NamesWithSlashesAndAmpersandsSaveAndLoadBack()
    {
        string data = Game.NewFolder();
        // The slash becomes an underscore only in the file name, while Saves.xml keeps the name as
        // typed, with the ampersand escaped.
        string[] shown = Game.LastShow(Game.Run(Game.AddOne + "tap 600 500\ntap 260 50\ntype Rock & Roll/2\n" + Game.Save + "tap 57 250\nwait 0.1\ntap 57 350\nwait 0.1\nshow\n", data));
        Assert.True(File.Exists(Path.Combine(Galaxy(data), "Rock & Roll_2.xml")));
        Assert.Contains("<save Name=\"Rock &amp; Roll/2\"", File.ReadAllText(Path.Combine(Galaxy(data), "Saves.xml")));
        Assert.Contains("gui field 132.1 16.13 266.24 67.58 \"Rock & Roll/2\"", shown);
        Assert.Contains("object Planet_Red 320 384 at 5 0 0 texture Planet_Red", shown);
    }

    [Fact]
    public void NewPlanetHintShowsOnlyWhileASoundIsPicked()
    {
        // The same press at 972 300 shows no hint at first and shows the drag hint once the tap at
        // 972 72 comes before it.
        string[] output = Game.Run(Game.Menu + "tap 512 493\nwait 2.5\npress 972 300\nwait 0.1\nshow\nrelease\nwait 2.5\ntap 972 72\npress 972 300\nwait 0.1\nshow\n");
        string[] shows = Game.Shows(output);
        Assert.DoesNotContain("Hint 1", shows[1]);
        Assert.Contains("gui box 560 120 340 110 \"Drag the \u0332new planet onto the star to put it in orbit.\"", shows[2]);
    }
}
