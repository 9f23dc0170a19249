/*
 * These tests drive the example game from its start through Game.Run: each run is a separate
 * process that reads a script of waits, taps, drags, typed text, keys and `show` commands, and its
 * output comes back as lines. The assertions pick out lines that start with camera, level, gui,
 * sound, url or purchase. Several tests pass the same data folder to two runs, so files that one
 * process writes (prefs.txt and the Saves tree) are what the next process starts from. Galaxy
 * seeds a saved galaxy on disk before a run, so a test does not have to create it through the UI.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

// Jobs 1 to 13: the splash and the main menu, driven from the start with typed commands.
public class MainMenuTests
{
    /// <summary>
    /// Writes the save layout that the tests expect the game to read: a folder for the galaxy under
    /// Saves, an index Saves.xml holding one save element with that name, and an empty Saves.xml
    /// inside the folder. The name is joined into the XML without escaping, so it must not contain
    /// quotes or angle brackets.
    /// </summary>
    static void Galaxy(string data, string name)
    {
        Directory.CreateDirectory(Path.Combine(data, "Saves", name));
        File.WriteAllText(Path.Combine(data, "Saves", "Saves.xml"), "<saves><save Name=\"" + name + "\" Icon=\"Galaxy Selection Icon\" /></saves>");
        File.WriteAllText(Path.Combine(data, "Saves", name, "Saves.xml"), "<saves></saves>");
    }

    [Fact]
    public void SplashFadesInHoldsFadesOutThenOpensTheMenu()
    {
        // The three shows fall at 0.5 s, 3 s and 5.5 s, and the run ends at 6.1 s, the same wait
        // that Game.Menu uses. The expected colours therefore rise to 0.5 during the hold and fall
        // back to 0.35, and the last level must be the menu.
        string[] output = Game.Run("wait 0.5\nshow\nwait 2.5\nshow\nwait 2.5\nshow\nwait 0.6\n");
        string[] colours = output.Where(l => l.StartsWith("guitexture Background")).ToArray();
        Assert.Equal(new[] { "guitexture Background color 0.35 0.35 0.35", "guitexture Background color 0.5 0.5 0.5", "guitexture Background color 0.35 0.35 0.35" }, colours);
        Assert.Equal("level 1", output.Last(l => l.StartsWith("level")));
    }

    [Fact]
    public void IndicatorsMoveTheCameraBetweenScreensAndEscapeQuits()
    {
        // Each tap on an indicator adds one camera line at the next show: x 21 after the right
        // indicator, -21 after the left one and 0 after the centre one. `quit` has to be the last
        // non-empty line, so escape ends the process.
        string[] output = Game.Run(Game.Menu + "tap 600 680\nshow\ntap 400 680\nshow\ntap 512 680\nshow\nkey escape\n");
        string[] cameras = output.Where(l => l.StartsWith("camera")).ToArray();
        Assert.Equal(new[] { "camera 21 0 -1.5 yaw 0 persp", "camera -21 0 -1.5 yaw 0 persp", "camera 0 0 -1.5 yaw 0 persp" }, cameras);
        Assert.Contains("gui button 358.4 652.8 81.92 81.92 \"\" buttonCreditsOn", output);
        Assert.Contains("gui button 583.68 652.8 81.92 81.92 \"\" buttonOptionsOn", output);
        Assert.Equal("quit", output.Last(l => l.Length > 0));
    }

    [Fact]
    public void SoundEffectsFlipFromTheObjectAndTheToggleAndThePrefIsKept()
    {
        // The second run reuses this folder, so its options screen starts from the pref that the
        // first run saved. Its first show must still be off, and tapping the object turns it back
        // on. Shows(output)[1] is the text of that first show.
        string data = Game.NewFolder();
        string[] shown = Game.LastShow(Game.Run(Game.Options + "tap 270 239\nwait 0.1\nshow\n", data));
        Assert.Contains(shown, l => l.EndsWith("SfxToggle off"));
        Assert.Contains(shown, l => l.StartsWith("object SFX Volume") && l.EndsWith("texture SFX_OFF"));
        string[] output = Game.Run(Game.Options + "wait 0.1\nshow\ntap 510 197\nwait 0.1\nshow\n", data);
        shown = Game.Shows(output)[1].Split('\n');
        Assert.Contains(shown, l => l.EndsWith("SfxToggle off"));
        Assert.Contains(shown, l => l.EndsWith("texture SFX_OFF"));
        Assert.Contains(Game.LastShow(output), l => l.EndsWith("texture SFX_ON"));
        Assert.Contains("Sfx=1", File.ReadAllLines(Path.Combine(data, "prefs.txt")));
    }

    [Fact]
    public void TutorialFlipsFromTheObjectAndTheToggle()
    {
        // The tutorial pref is saved as 0 or 1 in prefs.txt. The second run taps the object at 510
        // 420 instead of the toggle, so both routes are covered against the same folder.
        string data = Game.NewFolder();
        string[] shown = Game.LastShow(Game.Run(Game.Options + "tap 270 420\nwait 0.1\nshow\n", data));
        Assert.Contains(shown, l => l.EndsWith("TutorialToggle off"));
        Assert.Contains(shown, l => l.StartsWith("object Tutorial") && l.EndsWith("texture TUTORIAL_OFF"));
        Assert.Contains("Use Tutorial=0", File.ReadAllLines(Path.Combine(data, "prefs.txt")));
        shown = Game.LastShow(Game.Run(Game.Options + "tap 510 420\nwait 0.1\nshow\n", data));
        Assert.Contains(shown, l => l.EndsWith("texture TUTORIAL_ON"));
        Assert.Contains("Use Tutorial=1", File.ReadAllLines(Path.Combine(data, "prefs.txt")));
    }

    [Fact]
    public void DeletePromptBacksOutOrEmptiesTheSaves()
    {
        string data = Game.NewFolder();
        Galaxy(data, "Andromeda");
        // The first confirm tap backs out of the prompt, and the second, after the prompt is
        // reopened, deletes. Only the seeded galaxy is removed: the index is rewritten empty and
        // the Tutorial save still exists.
        string[] output = Game.Run(Game.Options + "tap 814 565\nshow\ntap 512 460\nshow\nwait 0.1\ntap 814 565\ntap 512 368\nshow\n", data);
        Assert.Contains("gui label 358.4 238.08 307.2 76.8 \"Are you sure you want to delete all your songs?\"", output);
        // Cutting the output at the deletion log keeps only the show taken after backing out, so
        // this checks that the options screen came back unchanged.
        Assert.Contains(Game.LastShow(output.Take(Array.IndexOf(output, "log Your files were deleted")).ToArray()), l => l.EndsWith("SfxToggle on"));
        Assert.Contains("gui label 358.4 268.8 307.2 76.8 \"All user data had been deleted.\"", output);
        Assert.False(Directory.Exists(Path.Combine(data, "Saves", "Andromeda")));
        Assert.Equal("<saves>\n</saves>", File.ReadAllText(Path.Combine(data, "Saves", "Saves.xml")));
        Assert.True(File.Exists(Path.Combine(data, "Saves", "Tutorial", "Saves.xml")));
    }

    [Fact]
    public void StartFliesToTheTutorialOrTurnsToTheGalaxySelection()
    {
        string data = Game.NewFolder();
        // A fresh folder has no tutorial pref, so Start flies forward. A camera line at x 0 whose
        // z is not -1.5 shows the flight, and the run must end in level 2 with an empty Tutorial
        // save and the pref switched off.
        string[] output = Game.Run(Game.Menu + "tap 512 493\nwait 1\nshow\nwait 1.5\nshow\n", data);
        Assert.Contains("sound Flight", output);
        Assert.Contains(output, l => l.StartsWith("camera 0 0 ") && l != "camera 0 0 -1.5 yaw 0 persp");
        Assert.Contains("level 2", output);
        Assert.Contains(Game.LastShow(output), l => l.EndsWith("Tutorial Step 1"));
        Assert.Equal("<saves>\n</saves>", File.ReadAllText(Path.Combine(data, "Saves", "Tutorial", "Saves.xml")));
        Assert.Contains("Use Tutorial=0", File.ReadAllLines(Path.Combine(data, "prefs.txt")));
        // With Use Tutorial=0 now stored in the folder, the same tap turns the camera round to yaw
        // 180 and shows the galaxy selection instead.
        string[] shown = Game.LastShow(Game.Run(Game.Menu + "tap 512 493\nwait 2.5\nshow\n", data));
        Assert.Contains("camera 0 0 3 yaw 180 persp", shown);
        Assert.Contains("object Galaxy 346 251 at 1.5 1.2 -3", shown);
    }

    [Fact]
    public void NewGalaxyIsMadeAndANameInUseIsRefused()
    {
        string data = Game.NewFolder();
        // A fresh folder accepts the name: level 2 loads, the galaxy's own Saves.xml exists, and
        // the index lists it.
        string[] output = Game.Run(Game.NewGalaxy, data);
        Assert.Equal("level 2", output.Last(l => l.StartsWith("level")));
        Assert.True(File.Exists(Path.Combine(data, "Saves", "Andromeda", "Saves.xml")));
        Assert.Contains("Name=\"Andromeda\"", File.ReadAllText(Path.Combine(data, "Saves", "Saves.xml")));
        data = Game.NewFolder();
        // With Andromeda already seeded, the same script must stay off level 2 and show the
        // refusal text.
        Galaxy(data, "Andromeda");
        output = Game.Run(Game.NewGalaxy + "show\n", data);
        Assert.DoesNotContain("level 2", output);
        Assert.Contains(Game.LastShow(output), l => l.Contains("Save with that name exists already!"));
        // Confirming without typing a name is expected to show the same refusal message.
        output = Game.Run(Game.GalaxySelection + "tap 678 251\ntap 512 518\nshow\n");
        Assert.Contains(Game.LastShow(output), l => l.Contains("Save with that name exists already!"));
    }

    [Fact]
    public void TappingAGalaxyInTheListLoadsIt()
    {
        string data = Game.NewFolder();
        Galaxy(data, "Andromeda");
        // Tapping 346 251 opens the list, where the seeded name appears as a label, and tapping
        // 290 384 picks it. After that label, Chime has to come before level 2.
        string[] output = Game.Run(Game.GalaxySelection + "tap 346 251\nshow\ntap 290 384\nwait 0.1\nshow\n", data);
        Assert.Contains("gui label 225 288 128 192 \"Andromeda\"", output);
        string[] after = output.SkipWhile(l => l != "gui label 225 288 128 192 \"Andromeda\"").ToArray();
        Assert.Equal(new[] { "sound Chime", "level 2" }, after.Where(l => l == "sound Chime" || l.StartsWith("level")).ToArray());
        Assert.Contains(Game.LastShow(output), l => l.Contains("Style_Bass"));
    }

    [Fact]
    public void BackClosesTheNameBoxThenTheListThenTurnsToTheMenu()
    {
        // Three taps on back close one layer each: the first show has no text field, the second
        // has no list box but still faces the selection, and the third faces the menu again.
        string[] output = Game.Run(Game.GalaxySelection + "tap 678 251\ntap 40 40\nshow\ntap 346 251\ntap 40 40\nshow\ntap 40 40\nshow\n");
        string[] shows = Game.Shows(output);
        Assert.DoesNotContain("gui field", shows[1]);
        Assert.Contains("camera 0 0 3 yaw 180", shows[1]);
        Assert.DoesNotContain("gui box 225 320", shows[2]);
        Assert.Contains("camera 0 0 3 yaw 180", shows[2]);
        Assert.Contains("camera 0 0 -1.5 yaw 0", shows[3]);
        Assert.Contains("buttonPlayOn", shows[3]);
    }

    [Fact]
    public void UnlockIsRefusedAndTheGameStaysLocked()
    {
        string data = Game.NewFolder();
        // The refused purchase leaves the unlock button on screen, and a second run with the same
        // folder must still show it, so no unlocked state was written.
        string[] output = Game.Run(Game.Menu + "tap 950 50\nshow\n", data);
        Assert.Contains("purchase unlock_full_version refused", output);
        Assert.Contains(Game.LastShow(output), l => l.EndsWith("HUD_Unlock"));
        Assert.Contains(Game.LastShow(Game.Run(Game.Menu + "show\n", data)), l => l.EndsWith("HUD_Unlock"));
    }

    [Fact]
    public void TwitterAndFacebookOpenTheirAddresses()
    {
        // Both addresses must be opened, and in the order of the taps.
        string[] output = Game.Run(Game.Menu + "tap 60 715\ntap 150 715\n");
        Assert.Equal(new[] { "url https://twitter.com/ExampleStudio", "url http://www.facebook.com/ExampleStudio" }, output.Where(l => l.StartsWith("url")).ToArray());
    }

    [Fact]
    public void RingOpensTheSynthesiser()
    {
        Assert.Equal("level 3", Game.Run(Game.Menu + "tap 512 239\n").Last(l => l.StartsWith("level")));
    }

    [Fact]
    public void SkyboxIsOneOfTheAssignedOnes()
    {
        // Single requires exactly one skybox line in the last show.
        string skybox = Game.LastShow(Game.Run(Game.Menu + "show\n")).Single(l => l.StartsWith("skybox"));
        Assert.Contains(skybox, new[] { "skybox Skybox Nebula", "skybox Skybox Stars", "skybox Skybox Dust" });
    }
}
