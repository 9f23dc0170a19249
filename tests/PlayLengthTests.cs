/*
 * Checks that StateScript.calculatePlayLength grows the static playLength to a common multiple of
 * each clip length it is given. A 1.5 s clip at pitch 2 leaves 6 unchanged, and a 4 s clip moves 6
 * to 12.
 */
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class PlayLengthTests
{
    static AudioSource Source(float seconds, float pitch)
    {
        AudioSource source = new GameObject("Planet").AddComponent<AudioSource>();
        source.clip = new AudioClip { name = "Clip", length = seconds };
        source.pitch = pitch;
        return source;
    }

    [Fact]
    public void PlayLengthGrowsToACommonMultipleOfTheClipLengths()
    {
        // playLength is static, so it is reset first.
        StateScript.playLength = 1;
        StateScript.calculatePlayLength(Source(2, 1));
        Assert.Equal(2, StateScript.playLength);
        StateScript.calculatePlayLength(Source(3, 1));
        Assert.Equal(6, StateScript.playLength);
        StateScript.calculatePlayLength(Source(1.5f, 2));
        Assert.Equal(6, StateScript.playLength);
        StateScript.calculatePlayLength(Source(4, 1));
        Assert.Equal(12, StateScript.playLength);
    }
}
