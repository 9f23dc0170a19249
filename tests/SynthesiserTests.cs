/*
 * Opens the synthesiser from the menu ring, drags a finger across it, and checks the playing
 * sources and the drawn wave at each show. Each position gives a different mix of volumes and
 * pitch, and after release nothing plays and the wave is flat.
 */
using System.Linq;
using Xunit;

// Job 28: the wave synthesiser in level 3, reached from the main menu's ring.
public class SynthesiserTests
{
    [Fact]
    public void DragSetsTonesFromTheFingerDrawsTheWaveAndBackReturns()
    {
        string[] output = Game.Run(Game.Menu + "tap 512 239\nwait 0.1\npress 800 200\nmove 900 100 0.3\nshow\nmove 200 600 0.3\nshow\nrelease\nwait 0.1\nshow\ntap 512 30\nwait 0.1\ntap 512 239\nwait 0.1\nkey escape\n");
        string[] shows = Game.Shows(output);
        Assert.Contains("playing Saw volume 0.37 pitch 1.69 loop", shows[1]);
        Assert.Contains("playing Sine volume 0.13 pitch 1.69 loop", shows[1]);
        Assert.Contains("playing Square volume 0 pitch 1.69 loop", shows[1]);
        Assert.Contains("gl quads 512 y 0.2 0.8", shows[1]);
        Assert.Contains("playing Saw volume 0 pitch 0.66 loop", shows[2]);
        Assert.Contains("playing Square volume 0.28 pitch 0.66 loop", shows[2]);
        Assert.DoesNotContain("playing", shows[3]);
        Assert.Contains("gl quads 512 y 0.5 0.5", shows[3]);
        // The expected level order covers the splash, the menu, the synthesiser, back to the menu
        // at 512 30, the synthesiser again, and escape back to the menu.
        Assert.Equal(new[] { "level 0", "level 1", "level 3", "level 1", "level 3", "level 1" }, output.Where(l => l.StartsWith("level")).ToArray());
    }
}
