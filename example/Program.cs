// The start: plays the engine's part on the stand-in in stubs/, loads "game", then reads typed
// commands and prints the screen after each one. The save file is the first argument.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using com.unity3d.player;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>The buttons of each scene, as the player presses them.</summary>
    static readonly Dictionary<string, (string scene, Action press)> buttons = new Dictionary<string, (string, Action)>
    {
        // Each button names its scene, and Command presses it only while that scene is loaded; the
        // objects are found at press time, as each load builds new ones.
        ["power"] = ("game", () => gameManage.Instance.powerUpBtn(1)),
        ["helper"] = ("game", () => gameManage.Instance.addHelperBtn()),
        ["speed"] = ("game", () => gameManage.Instance.speedUpBtn()),
        ["free"] = ("game", () => GameObject.FindObjectOfType<adsShow>().freeCoinBtn()),
        ["sound"] = ("game", () => soundResources.Instance.OnBtnSoundClick()),
        ["unlock"] = ("carUnlock", () => GameObject.FindObjectOfType<gameManageCarUnlock>().tapToUnlockBtn()),
    };

    static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
    {
        ["insert"] = KeyCode.Insert, ["delete"] = KeyCode.Delete, ["back"] = KeyCode.Escape,
    };

    public static void Main(string[] args)
    {
        // Opened before the scene is built, so PlayerPrefs holds the file's values when the
        // scripts first run; save.txt is used when no argument is given.
        Engine.SaveFile(args.Length > 0 ? args[0] : "save.txt");
        Scenes.Start();
        // Load builds "game" without starting its scripts; as the scene goes from null to "game",
        // Settle runs one frame that calls every Start before the first screen is printed.
        Settle(null);
        Console.WriteLine(Show());
        string line;
        while ((line = Console.ReadLine()) != null && Command(line) && !UnityPlayer.quit)
        {
            Console.WriteLine(Show());
        }
    }

    /// <summary>Plays one typed command; false for quit.</summary>
    public static bool Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string word = words.FirstOrDefault() ?? "";
        // A blank line matches nothing and prints the help line; with no count, "tap" taps once
        // and "wait" waits one second.
        string arg = words.Length > 1 ? words[1] : "1";
        string scene = Engine.scene;
        if (word == "quit")
        {
            return false;
        }
        if (word == "tap")
        {
            for (int i = 0; i < int.Parse(arg); i++)
            {
                // Frame clears the click at its end, so "tap 3" is three frames with one click
                // each.
                Engine.Click();
                Engine.Frame();
            }
        }
        else if (word == "wait")
        {
            // Parsed with the invariant culture, so "0.5" reads the same in every locale; at 0.02
            // s a frame, "wait 1" runs 50 frames.
            Engine.Wait(float.Parse(arg, CultureInfo.InvariantCulture));
        }
        else if (keys.ContainsKey(word))
        {
            Engine.Key(keys[word]);
            Engine.Frame();
        }
        else if (buttons.ContainsKey(word) && buttons[word].scene == Engine.scene)
        {
            buttons[word].press();
            Engine.Frame();
        }
        else
        {
            Console.WriteLine("commands: tap [N], wait S, power, helper, speed, free, sound (game); unlock (carUnlock); insert, delete, back, quit");
        }
        Settle(scene);
        return true;
    }

    /// <summary>After a scene load, one more frame runs its scripts' Start, so that its texts are set.</summary>
    static void Settle(string scene)
    {
        // A load runs at the end of a frame, after that frame's Start pass, so without this frame
        // the new scene's texts stay unset until the next command.
        if (Engine.scene != scene)
        {
            Engine.Frame();
        }
    }

    /// <summary>What the player sees: texts, the car and its height, prices, helpers, sound and panels.</summary>
    public static string Show()
    {
        if (Engine.scene != "game")
        {
            // Any scene but "game" is taken as carUnlock; with no child under the point, the car
            // name shows as empty.
            Transform point = GameObject.FindObjectOfType<gameManageCarUnlock>().carUnlockPoint;
            return "[carUnlock] new car: " + point.Cast<Transform>().FirstOrDefault()?.name + " (unlock to play)";
        }
        gameManage gm = gameManage.Instance;
        adsShow ads = GameObject.FindObjectOfType<adsShow>();
        Transform car = createCar.Instance.carPoint.Cast<Transform>().FirstOrDefault();
        var panels = new[] { (gm.createNewCarUI, "new car"), (gm.noMoneyUI, "no money"), (ads.adsTisUI, "ad tip") }
            .Where(p => p.Item1.activeSelf).Select(p => p.Item2);
        // Only this first part uses the invariant culture: P0 shows a slider value of 0.5 as "50
        // %", and F2 shows a height of 1.5 as "1.50".
        return FormattableString.Invariant($"[game] {gm.scoreLevelText.text} | coins {gm.coinText.text} | car {car?.name ?? "-"} hp {gm.carHpText.text} ({gm.carHpSlider.value:P0}) height {Height():F2} | {gm.unlockText.text}\n")
            + $"  power {Price(gm.piece_powerUpgradeText)}, helper {Price(gm.piece_helperUpgradeText)}, speed {Price(gm.piece_speedUpgradeText)}"
            + $" | helpers {GameObject.FindGameObjectsWithTag("destroyerHelp").Length} | sound {(soundResources.Instance.on.activeSelf ? "on" : "off")}, music {(soundResources.Instance.bg.enabled ? "on" : "off")}"
            + $" | panels: {string.Join(", ", panels.DefaultIfEmpty("none"))}";
    }

    /// <summary>The car's highest mesh vertex, in world y.</summary>
    public static float Height() => GameObject.FindGameObjectsWithTag("objPoint")
        .SelectMany(p => p.GetComponent<MeshFilter>().mesh.vertices.Select(v => p.transform.TransformPoint(v).y)).DefaultIfEmpty().Max();

    /// <summary>
    /// Green only when the button's Image, the label's parent, has a blue of exactly 0; the default
    /// white (1, 1, 1) reads grey.
    /// </summary>
    static string Price(Text price) => price.text + (price.transform.parent.GetComponent<Image>().color.b == 0 ? " green" : " grey");
}
