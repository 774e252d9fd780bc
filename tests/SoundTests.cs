/*
 * Checks the sound button and the saved sound setting. FxPlays taps and looks at the AudioSource
 * on the first hit effect, and EffectPlays plays a named sound through soundResources, so each
 * test sees both paths before and after the button is pressed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests
{
    static bool FxPlays()
    {
        Play.Do("tap", "wait 0.5");
        return Engine.objects.First(g => g.name == "fxHit").GetComponent<AudioSource>().isPlaying;
    }

    static bool EffectPlays()
    {
        soundResources.Instance.play("hit");
        return soundResources.Instance.GetComponent<AudioSource>().isPlaying;
    }

    [Fact]
    public void ButtonTurnsMusicAndEffectsOffAndOnAndIsSaved()
    {
        Play.Start();
        soundResources sr = soundResources.Instance;
        Play.Do("sound");
        Assert.False(sr.on.activeSelf);
        Assert.True(sr.off.activeSelf);
        Assert.False(sr.bg.enabled);
        // The default of 1 keeps a missing key from passing as the off setting 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
        Assert.False(FxPlays());
        Play.Do("sound");
        Assert.True(sr.on.activeSelf);
        Assert.False(sr.off.activeSelf);
        Assert.True(sr.bg.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
    }

    [Fact]
    public void FreshSavePlaysEffectsAndSavedOffStaysSilentUntilOnePress()
    {
        Play.Start();
        Assert.True(EffectPlays());
        Assert.True(FxPlays());
        // A save with Sound at 0 starts muted, and one press of the button is enough to turn music
        // back on.
        Play.Start(("Sound", 0));
        Assert.True(soundResources.Instance.off.activeSelf);
        Assert.False(soundResources.Instance.bg.enabled);
        Assert.False(EffectPlays());
        Assert.False(FxPlays());
        Play.Do("sound");
        Assert.True(soundResources.Instance.on.activeSelf);
        Assert.True(soundResources.Instance.bg.enabled);
    }
}
