/*
 * Checks the main game loop through the example's scenes: what a fresh or restored save shows,
 * what a tap does to the car's hit points, the platform and the car's mesh, how score turns into
 * levels, how coins are credited and saved, and how a broken car leads to the next one. Each test
 * calls Play.Start, which wipes the saved prefs, writes the given save and runs two seconds, then
 * drives the game with Play.Do commands and checks the on-screen texts, the objects counted by
 * name, and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    [Fact]
    public void FreshSaveStartsAtTheFirstCar()
    {
        gameManage gm = Play.Start();
        Assert.Equal("LV 1", gm.scoreLevelText.text);
        Assert.Equal("0", gm.coinText.text);
        Assert.Equal("20", gm.carHpText.text);
        Assert.Equal("2级解锁新车", gm.unlockText.text);
        // These are the prices on the power, helper and speed buttons, in that order, for a save
        // with no upgrades.
        Assert.Equal(new[] { "15", "30", "22" }, Play.Prices(gm));
        Assert.Equal(1, Play.Count("car-1"));
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void SavedGameIsRestoredWithHitPointsByLevel()
    {
        gameManage gm = Play.Start(("coin", 500), ("scoreLevel", 3), ("level", 2), ("car-2", 1), ("levelAtk", 1),
            ("helperCount", 2), ("speedHelperLevel", 1));
        Assert.Equal("LV 3", gm.scoreLevelText.text);
        Assert.Equal("500", gm.coinText.text);
        Assert.Equal(1, Play.Count("car-2"));
        Assert.Equal("3级解锁新车", gm.unlockText.text);
        // With one power level, two helpers and one speed level bought, the prices are 30, 90 and
        // 45, against 15, 30 and 22 on a fresh save.
        Assert.Equal(new[] { "30", "90", "45" }, Play.Prices(gm));
        Assert.All(GameObject.FindGameObjectsWithTag("destroyerHelp"), h => Assert.Equal(0.75f, h.GetComponent<destroyerHelp>().speed));
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("destroyerHelp").Length);
        float hp = float.Parse(gm.carHpText.text);
        Play.Do("tap");
        // With levelAtk 1 one tap takes 3 points, against 2 on a fresh save.
        Assert.Equal(hp - 3, float.Parse(gm.carHpText.text));
    }

    [Fact]
    public void TapDamagesTheCarAndStepsThePlatformDown()
    {
        gameManage gm = Play.Start();
        Play.Do("tap");
        Assert.Equal("18", gm.carHpText.text);
        Assert.Equal(0.9f, gm.carHpSlider.value, 3);
        Assert.Equal("play", gm.carAni.lastTrigger);
        // The platform runs from 1.02 down to 0.3 over the car's 20 points, so a 2-point tap
        // lowers it by 0.72 / 20 * 2 = 0.072, to 0.948.
        Assert.Equal(1.02f - (1.02f - 0.3f) / 20 * 2, destroyPlatform.Instance.transform.position.y, 3);
        Play.Do("wait 0.5");
        Assert.Equal(1, Play.Count("fxHit"));
        Play.Start(("levelAtk", 1));
        Play.Do("tap 6");
        // Six taps of 3 take 18 of the 20 points, leaving 2, so the platform sits at 0.3 + 0.72 *
        // 2 / 20 = 0.372.
        Assert.Equal(0.3f + (1.02f - 0.3f) * 2 / 20, destroyPlatform.Instance.transform.position.y, 3);
    }

    [Fact]
    public void LevelComesAtScoreForLevelPlusFiftyAPerLevel()
    {
        // The save sits just short of the next level, so the first tap keeps LV 2, the second
        // crosses into LV 3, and the new level is written to the save.
        gameManage gm = Play.Start(("scoreLevel", 2), ("scoreCount", 67f));
        Play.Do("tap");
        Assert.Equal("LV 2", gm.scoreLevelText.text);
        Play.Do("tap");
        Assert.Equal("LV 3", gm.scoreLevelText.text);
        Assert.Equal(3, PlayerPrefs.GetInt("scoreLevel"));
    }

    [Fact]
    public void CoinsAreCreditedAtTheCollectorWithTheirLabelAndSaved()
    {
        gameManage gm = Play.Start();
        Play.Do("tap 2");
        // Two taps drop four coins, and each is credited only when it reaches the collector, shown
        // there with a "+1" label.
        Assert.Equal(4, Play.Count("coin"));
        Assert.True(Play.Until(() => Engine.objects.Any(g => g.GetComponent<Text>()?.text == "+1")));
        Play.Do("wait 2");
        Assert.Equal(0, Play.Count("coin"));
        Assert.Equal("4", gm.coinText.text);
        Assert.Equal(4, PlayerPrefs.GetInt("coin"));
    }

    [Fact]
    public void TheCarIsDentedUnderThePlatform()
    {
        Play.Start();
        Assert.Equal(1.02f, Program.Height(), 3);
        Play.Do("tap 2");
        // After two taps the car's top is lower than the platform line traced in
        // TapDamagesTheCarAndStepsThePlatformDown, so the mesh itself has been pressed down.
        Assert.True(Program.Height() < 1.02f - (1.02f - 0.3f) / 20 * 2);
        Vector3[] vertices = GameObject.FindGameObjectWithTag("objPoint").GetComponent<MeshFilter>().mesh.vertices;
        // No vertex is left at the top height of 0.75, while the twelve vertices at -0.75 are
        // expected to stay where they were.
        Assert.DoesNotContain(vertices, v => v.y == 0.75f);
        Assert.Equal(12, vertices.Count(v => v.y == -0.75f));
    }

    [Fact]
    public void ReachingTheLevelUnlocksTheNextCarShownOnceInItsScene()
    {
        gameManage gm = Play.Start();
        // Ten taps of 2 break the first car's 20 points, which gives LV 2, the new-car panel and
        // one break effect.
        Play.Do("tap 10");
        Assert.Equal("LV 2", gm.scoreLevelText.text);
        Assert.True(gm.createNewCarUI.activeSelf);
        Assert.Equal(1, Play.Count("fxBreak"));
        Play.Do("wait 1.1");
        Assert.Equal("carUnlock", Engine.scene);
        Assert.Equal(1, Play.Count("car-2"));
        // The unlock scene shows car-2 once; after the unlock command and two seconds the game
        // scene is back with the level kept and car-2 at 40 points.
        Play.Do("unlock", "wait 2");
        Assert.Equal("game", Engine.scene);
        Assert.Equal("LV 2", gameManage.Instance.scoreLevelText.text);
        Assert.Equal("40", gameManage.Instance.carHpText.text);
        Assert.Equal(1, Play.Count("car-2"));
    }

    [Fact]
    public void BreakingBelowTheUnlockLevelBringsAnUnlockedCar()
    {
        gameManage gm = Play.Start(("level", 2), ("scoreLevel", 2), ("car-2", 1));
        // Twenty taps of 2 break car-2's 40 points, and since the level is not above the unlock
        // level, the game stays in its scene and brings a car that is already unlocked.
        Play.Do("tap 20", "wait 1.1");
        Assert.Equal("game", Engine.scene);
        Assert.Equal("LV 2", gm.scoreLevelText.text);
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        Assert.Equal("40", gm.carHpText.text);
        Assert.Equal(1, Play.Count("car-1") + Play.Count("car-2"));
        // The manager's mesh list holds exactly the objects tagged objPoint, in the same order.
        Assert.Equal(GameObject.FindGameObjectsWithTag("objPoint"), gm.mme.Select(m => m.gameObject));
    }

    [Fact]
    public void LevelsPastTheCarCountReuseAnExistingCar()
    {
        gameManage gm = Play.Start(("level", 4), ("scoreLevel", 4), ("car-2", 1), ("car-3", 1));
        // In these saves a car's hit points are 20 per level: 20 at level 1, 40 at 2, 80 at 4 and
        // 180 at 9.
        Assert.Equal("80", gm.carHpText.text);
        Assert.Equal(1, Play.Count("car-1") + Play.Count("car-2") + Play.Count("car-3"));
        gm = Play.Start(("level", 9), ("scoreLevel", 10), ("levelAtk", 20), ("car-2", 1), ("car-3", 1));
        // At levelAtk 20, four taps break the level-9 car; the level stays 9 and the next car
        // again has 180 points.
        Play.Do("tap 4", "wait 1.1");
        Assert.Equal(9, PlayerPrefs.GetInt("level"));
        Assert.Equal("180", gm.carHpText.text);
        Assert.Equal(1, Play.Count("car-1") + Play.Count("car-2") + Play.Count("car-3"));
    }

    [Fact]
    public void InsertAddsCoinsToTheSaveAndDeleteWipesIt()
    {
        Play.Start(("coin", 5));
        // The save holds 5 coins, so the insert command raises it to 1005.
        Play.Do("wait 0.5", "insert");
        Assert.Equal(1005, PlayerPrefs.GetInt("coin"));
        Play.Do("delete");
        Assert.Equal(0, PlayerPrefs.GetInt("coin"));
        // After delete, GetInt gives its default of 0 for both keys.
        Assert.Equal(0, PlayerPrefs.GetInt("level"));
    }
}
