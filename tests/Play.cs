using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game on the example's scenes with a given save, as the program does.</summary>
static class Play
{
    /// <summary>The time at which the game scene was last loaded.</summary>
    public static float started;

    public static gameManage Start(params (string key, object value)[] save)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in save)
        {
            if (value is float f) PlayerPrefs.SetFloat(key, f);
            else PlayerPrefs.SetInt(key, (int)value);
        }
        Scenes.Start();
        started = Time.time;
        Engine.Wait(2);
        return gameManage.Instance;
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Command(command);
    }

    public static int Count(string name) => Engine.objects.Count(g => g.name == name);

    /// <summary>Runs frames until the condition holds, for at most ten seconds.</summary>
    public static bool Until(System.Func<bool> condition)
    {
        for (int i = 0; i < 500 && !condition(); i++) Engine.Frame();
        return condition();
    }

    public static string[] Prices(gameManage gm) =>
        new[] { gm.piece_powerUpgradeText.text, gm.piece_helperUpgradeText.text, gm.piece_speedUpgradeText.text };
}
