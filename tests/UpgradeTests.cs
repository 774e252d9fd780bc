/*
 * Checks the three upgrade buttons, which are power, helper and speed: the price each one charges,
 * what is saved, the button colour for a price the player can pay, and the no-money panel. It also
 * checks how the helpers attack and that they pause while the next car is built. Helper finds the
 * first object tagged destroyerHelp.
 */
using UnityEngine;
using Xunit;

public class UpgradeTests
{
    static destroyerHelp Helper() => GameObject.FindGameObjectWithTag("destroyerHelp").GetComponent<destroyerHelp>();

    [Fact]
    public void EachButtonChargesThePriceShownAndIsSaved()
    {
        gameManage gm = Play.Start(("coin", 1000));
        Play.Do("power");
        Assert.Equal("985", gm.coinText.text);
        Play.Do("helper");
        Assert.Equal("955", gm.coinText.text);
        Play.Do("speed");
        // Coins go 1000 - 15 = 985, - 30 = 955, - 22 = 933, each matching the price shown before
        // that purchase.
        Assert.Equal("933", gm.coinText.text);
        Assert.Equal(new[] { "30", "60", "45" }, Play.Prices(gm));
        Assert.Equal(0.75f, Helper().speed);
        Play.Do("tap");
        // One power level makes a tap take 3 of the fresh car's 20 points, leaving 17.
        Assert.Equal("17", gm.carHpText.text);
        Assert.Equal(933, PlayerPrefs.GetInt("coin"));
        Assert.Equal(1, PlayerPrefs.GetInt("levelAtk"));
        Assert.Equal(1, PlayerPrefs.GetInt("helperCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("speedHelperLevel"));
    }

    [Fact]
    public void ButtonIsGreenAtThePriceShownAndTooFewCoinsShowTheNoMoneyPanel()
    {
        gameManage gm = Play.Start(("coin", 15));
        Assert.Equal(new Color(0.34901962f, 0.61960787f, 0), gm.piece_powerUpgradeText.transform.parent.GetComponent<UnityEngine.UI.Image>().color);
        // With 15 coins only the power button, at a price of 15, is expected to be green; the
        // helper costs 30.
        Assert.NotEqual(new Color(0.34901962f, 0.61960787f, 0), gm.piece_helperUpgradeText.transform.parent.GetComponent<UnityEngine.UI.Image>().color);
        Play.Do("power");
        Assert.Equal("0", gm.coinText.text);
        Assert.False(gm.noMoneyUI.activeSelf);
        Play.Do("power");
        // The second press finds no coins, so it opens the panel and levelAtk stays at 1.
        Assert.True(gm.noMoneyUI.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("levelAtk"));
    }

    [Fact]
    public void AttackPastTheTableAddsThirtyPercentOfTheLastEntryPerLevel()
    {
        gameManage gm = Play.Start(("levelAtk", 6));
        Play.Do("tap");
        // At levelAtk 6 a single tap takes 13 of the 20 points.
        Assert.Equal("7", gm.carHpText.text);
    }

    [Fact]
    public void BoughtHelperAttacksOnItsOwnAtItsSpeed()
    {
        gameManage gm = Play.Start(("coin", 1000));
        Play.Do("helper", "wait 4.5");
        // With no tap at all, the bought helper takes 2 points within 4.5 seconds.
        Assert.Equal("18", gm.carHpText.text);
    }

    [Fact]
    public void HelpersPauseWhileTheNextCarIsBuiltAndResumeOneCooldownAfter()
    {
        gameManage gm = Play.Start(("coin", 1000), ("car-2", 1));
        Play.Do("wait 60", "tap 10", "helper");
        Assert.True(Play.Until(() => !gm.createNewCarUI.activeSelf));
        Assert.Equal("40", gm.carHpText.text);
        Play.Do("wait 2.3");
        // The new car has 40 points, and one helper hit lands within 2.3 seconds after it is
        // built.
        Assert.Equal("39", gm.carHpText.text);
        Play.Do("tap 20");
        Assert.True(gm.createNewCarUI.activeSelf);
        // The trigger is cleared first, so a null afterwards shows the helper triggered no
        // animation while the next car was built.
        Helper().ani.lastTrigger = null;
        Assert.True(Play.Until(() => !gm.createNewCarUI.activeSelf));
        Assert.Null(Helper().ani.lastTrigger);
    }
}
