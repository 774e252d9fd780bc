/*
 * Checks how the game asks the host for ads: the free button's rewarded video, the ad tip that
 * appears on a timer, and each ad type and the back key reaching their host calls. Host captures
 * the console while an action runs and keeps only the host's lines, so the asserts compare exactly
 * what the host was asked to show. Each test starts a fresh save with Play.Start and drives the
 * game with Play.Do commands.
 */
using System;
using System.IO;
using System.Linq;
using com.unity3d.player;
using UnityEngine;
using Xunit;

public class AdTests
{
    /// <summary>The host's lines printed while the action runs.</summary>
    static string[] Host(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        // The previous writer is restored in finally, so a failing action does not leave later
        // tests writing into this buffer.
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        // Splitting on '\n' and trimming each line also drops a trailing '\r' when lines end in
        // "\r\n".
        return output.ToString().Split('\n').Where(l => l.StartsWith("[host]")).Select(l => l.Trim()).ToArray();
    }

    [Fact]
    public void FreeButtonGivesOneSpecialCar()
    {
        gameManage gm = Play.Start(("scoreCount", 19f));
        adsShow ads = GameObject.FindObjectOfType<adsShow>();
        Assert.Equal(new[] { "[host] rewarded video 0 watched" }, Host(() => Play.Do("free", "wait 3")));
        Assert.Equal(1, Play.Count("carSpecial"));
        Assert.Equal("40", gm.carHpText.text);
        // The special car starts at 40 hit points and two taps of 2 each leave 36.
        Play.Do("tap 2", "wait 2.5");
        Assert.Equal("36", gm.carHpText.text);
        Assert.Equal("20", gm.coinText.text);
        Assert.Equal("LV 1", gm.scoreLevelText.text);
        // A second press reaches the host with no ad, and the button is left with equal channels,
        // a grey.
        Assert.Empty(Host(() => Play.Do("free", "wait 1.1")));
        Assert.False(gm.createNewCarUI.activeSelf);
        Assert.Equal(new Color(0.39607844f, 0.39607844f, 0.39607844f), ads.freeCoinBtnIma.color);
    }

    [Fact]
    public void AdTipComesForOneSecondEachIntervalTripledBelowLevelFour()
    {
        Play.Start();
        GameObject tip = GameObject.FindObjectOfType<adsShow>().adsTisUI;
        // Until covers only ten seconds, so the test first waits 26: Play.Start has already run 2
        // seconds, which puts the clock at 28, and the tip is then expected between 29 and 29.1.
        Play.Do("wait 26");
        Assert.True(Play.Until(() => tip.activeSelf));
        Assert.InRange(Time.time - Play.started, 29f, 29.1f);
        Assert.True(Play.Until(() => !tip.activeSelf));
        Assert.InRange(Time.time - Play.started, 30f, 30.1f);
        Play.Start(("scoreLevel", 4));
        tip = GameObject.FindObjectOfType<adsShow>().adsTisUI;
        Assert.True(Play.Until(() => tip.activeSelf));
        // At level 4 the tip comes within Until's ten seconds, between 9 and 9.1 seconds after the
        // scene loaded.
        Assert.InRange(Time.time - Play.started, 9f, 9.1f);
    }

    [Fact]
    public void EachAdTypeReachesItsHostCallAndBackQuitsThroughTheHost()
    {
        Play.Start();
        string[] lines = Host(() =>
        {
            // Types 1 to 7 are expected to map in order onto the seven host lines asserted below,
            // each with the id 2 passed through.
            for (ushort type = 1; type <= 7; type++) SDKManager.GetInstance().AdShowRequest_Unity(type, 2);
            SDKManager.GetInstance().ShowToast("hello");
        });
        Assert.Equal(new[] { "[host] banner shown", "[host] banner closed", "[host] interstitial ad 2", "[host] second interstitial ad 2",
            "[host] rewarded video 2 watched", "[host] native interstitial ad 2", "[host] multiple native interstitial ad 2",
            "[host] toast: hello" }, lines);
        Play.Do("back");
        Assert.True(UnityPlayer.quit);
    }
}
