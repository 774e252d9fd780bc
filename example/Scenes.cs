// The scenes "game" and "carUnlock" and the prefabs, built in code as the scene files would hold
// them, with the inspector values the scripts read. The prefabs are blank placeholders.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>Registers the prefabs and the scenes, then loads "game".</summary>
    public static void Start()
    {
        // One clip is both the "sounds/hit" asset and the clip of every fx prefab's AudioSource.
        AudioClip clip = new AudioClip { name = "hit" };
        Engine.Prefab("sounds/hit", clip);
        for (int n = 1; n <= 3; n++)
        {
            // car-1 to car-3 get carNum 1 to 3, and only car-2 has two parts; carSpecial's carNum
            // 0 gives it no carUnlock.
            Engine.Prefab("car/car-" + n, Car("car-" + n, n, n == 2 ? 2 : 1));
        }
        Engine.Prefab("car/carSpecial", Car("carSpecial", 0, 1));

        GameObject coinObj = Make("coin");
        coinObj.AddComponent<Rigidbody>();
        coinObj.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
        coin c = coinObj.AddComponent<coin>();
        c.coinCount = 1;
        c.coinCountSpecial = 5;
        Engine.Prefab("coin", coinObj);

        GameObject help = Make("destroyerHelp", null, "destroyerHelp");
        destroyerHelp h = help.AddComponent<destroyerHelp>();
        h.ani = help.AddComponent<Animator>();
        h.atkCount = 1;
        // Engine.Clone remaps these arrays' elements, so each copied helper's body and weapon
        // point at its own children.
        h.body = new[] { Make("body1", help.transform), Make("body2", help.transform) };
        h.weapon = new[] { Make("weapon1", help.transform), Make("weapon2", help.transform) };
        Make("fxHitHelpPoint", help.transform, "Untagged", 0, 1, 1);
        Engine.Prefab("destroyerHelp", help);

        foreach (string name in new[] { "fxHit", "fxHitHelp", "fxSpecialCar", "fxBreak" })
        {
            GameObject fx = Make(name);
            fx.AddComponent<AudioSource>().clip = clip;
            fx.AddComponent<FxSound>();
            fx.AddComponent<existTime>();
            Engine.Prefab(name, fx);
        }

        // Each load destroys the previous scene's unkept root objects and runs the builder again;
        // "game" is built here, but its scripts start only on the next frame.
        Engine.AddScene("game", Game);
        Engine.AddScene("carUnlock", CarUnlock);
        Engine.Load("game");
    }

    static void Game()
    {
        // Camera.main finds this camera by its MainCamera tag, and screen points are measured from
        // its position.
        Make("Main Camera", null, "MainCamera", 0, 1, -10).AddComponent<Camera>();
        GameObject canvas = Make("Canvas", null, "canvas");
        canvas.AddComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);
        Transform ui = canvas.transform;
        Label("coinAddText", ui, "coinAddText");

        GameObject sound = Make("soundResources");
        sound.AddComponent<AudioSource>();
        soundResources sr = sound.AddComponent<soundResources>();
        sr.bg = Make("bg", sound.transform).AddComponent<AudioSource>();
        sr.bg.clip = new AudioClip { name = "bg" };
        sr.bg.Play();
        sr.on = Make("soundOn", ui);
        sr.off = Make("soundOff", ui);

        Make("SDKManager").AddComponent<SDKManager>();
        adsShow ads = Make("adsShow").AddComponent<adsShow>();
        ads.adsShowCD = 10;
        ads.freeCoinBtnIma = Make("freeCoinBtn", ui).AddComponent<Image>();
        ads.adsTisUI = Panel("adsTis", ui);

        GameObject carPoint = Make("carPoint");
        Make("createCar").AddComponent<createCar>().carPoint = carPoint.transform;
        destroyer press = Make("destroyer", null, "Untagged", 0, 3, 0).AddComponent<destroyer>();
        press.smoothTime = 0.05f;
        press.startPosY = 3;
        // Its trigger is centred 1 above it, spanning world y 1.5 to 3.5 and x, z -2 to 2; the
        // strict overlap test lets a 0.05 point collider count when its centre lies up to 0.025
        // beyond these bounds.
        GameObject platform = Make("destroyPlatform", null, "destroyer", 0, 1.5f, 0);
        BoxCollider reach = platform.AddComponent<BoxCollider>();
        reach.isTrigger = true;
        reach.center = new Vector3(0, 1, 0);
        reach.size = new Vector3(4, 2, 4);
        platform.AddComponent<destroyPlatform>();
        // A 12 × 6 × 8 trigger around (0, -4, -5), spanning x -6 to 6, y -7 to -1 and z -9 to -1.
        BoxCollider check = Make("coinCheck", null, "coinCheck", 0, -4, -5).AddComponent<BoxCollider>();
        check.isTrigger = true;
        check.size = new Vector3(12, 6, 8);
        Make("helperPoint1", null, "helperPoint", -2, 0, 1);
        Make("helperPoint2", null, "helperPoint", 2, 0, 1);
        Make("helperPoint3", null, "helperPoint", 0, 0, 2);

        GameObject manager = Make("gameManage");
        manager.AddComponent<control>();
        manager.AddComponent<addMoneyInput>();
        gameManage gm = manager.AddComponent<gameManage>();
        gm.carCount = 3;
        gm.carHp = 20;
        gm.downPosYMAX = 0.3f;
        gm.atkCountPlayer_level = new float[] { 2, 3, 4, 6, 8 };
        gm.speedHelper = 0.5f;
        gm.speedHelperAdd = 0.25f;
        gm.scoreForLevel = 20;
        gm.carUnlockLevel = new int[] { 0, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
        gm.piece_powerUpgrade = 10;
        gm.piece_helperUpgrade = 20;
        gm.piece_speedUpgrade = 15;
        gm.carAni = carPoint.AddComponent<Animator>();
        gm.carHpSlider = Make("carHpSlider", ui).AddComponent<Slider>();
        gm.carHpText = Label("carHpText", ui);
        gm.scoreLevelText = Label("scoreLevelText", ui);
        gm.coinText = Label("coinText", ui);
        gm.unlockText = Label("unlockText", ui);
        // Each price label is a child of its button, whose Image colour Program.Price reads; that
        // Image starts white, which reads grey.
        gm.piece_powerUpgradeText = Label("price", Button("powerUpBtn", ui));
        gm.piece_helperUpgradeText = Label("price", Button("addHelperBtn", ui));
        gm.piece_speedUpgradeText = Label("price", Button("speedUpBtn", ui));
        // Hidden at first; Program lists a panel only while it is active.
        gm.createNewCarUI = Panel("createNewCarUI", ui);
        gm.noMoneyUI = Panel("noMoneyUI", ui);
    }

    static void CarUnlock()
    {
        GameObject point = Make("carUnlockPoint");
        Make("gameManageCarUnlock").AddComponent<gameManageCarUnlock>().carUnlockPoint = point.transform;
    }

    /// <summary>A car: carUnlock, an "upPoint" at its top and box-shaped "objPoint" parts.</summary>
    static GameObject Car(string name, int carNum, int parts)
    {
        GameObject car = Make(name);
        if (carNum > 0)
        {
            car.AddComponent<carUnlock>().carNum = carNum;
        }
        // upPoint marks the top of the parts: 0.75 up plus half their 1.5 height.
        Make("upPoint", car.transform, "Untagged", 0, 1.5f, 0);
        for (int i = 0; i < parts; i++)
        {
            // Parts are 1.2 apart around x 0 and 2 / parts wide: two parts sit at -0.6 and 0.6,
            // each 1 wide, with a 0.2 gap; one part is 2 wide. Each spans local y 0 to 1.5.
            GameObject part = Make("objPoint", car.transform, "objPoint", (i - (parts - 1) / 2f) * 1.2f, 0.75f, 0);
            part.AddComponent<MeshFilter>().mesh = Box(new Vector3(2f / parts, 1.5f, 3));
        }
        return car;
    }

    /// <summary>A box mesh around the origin with four vertices on each face, as Unity's cube.</summary>
    static Mesh Box(Vector3 size)
    {
        var vertices = new List<Vector3>();
        var triangles = new List<int>();
        for (int axis = 0; axis < 3; axis++)
        {
            for (int side = -1; side <= 1; side += 2)
            {
                int n = vertices.Count;
                for (int corner = 0; corner < 4; corner++)
                {
                    var p = new float[3];
                    p[axis] = side;
                    // Bits 0 and 1 of the corner number give -1 or +1 on the other two axes:
                    // corners 0 to 3 give (-1, -1), (1, -1), (-1, 1), (1, 1).
                    p[(axis + 1) % 3] = (corner & 1) * 2 - 1;
                    p[(axis + 2) % 3] = (corner & 2) - 1;
                    vertices.Add(new Vector3(p[0] * size.x / 2, p[1] * size.y / 2, p[2] * size.z / 2));
                }
                // Two triangles a face, corners 0-1-2 and 2-1-3: 6 faces give 24 vertices and 36
                // indices.
                triangles.AddRange(new[] { n, n + 1, n + 2, n + 2, n + 1, n + 3 });
            }
        }
        // Each of the box's 8 corners appears in 3 vertices, so ModelMeshEditor.begin makes 8
        // points of 3 vertices each; uv holds one zero entry per vertex.
        return new Mesh { name = "box", vertices = vertices.ToArray(), uv = new Vector2[vertices.Count], triangles = triangles.ToArray() };
    }

    static GameObject Make(string name, Transform parent = null, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name) { tag = tag };
        // Position is set after parenting, so x, y and z are local to the parent; a null parent
        // leaves a root object.
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static Text Label(string name, Transform parent, string tag = "Untagged") => Make(name, parent, tag).AddComponent<Text>();

    static Transform Button(string name, Transform parent)
    {
        GameObject button = Make(name, parent);
        button.AddComponent<Image>();
        return button.transform;
    }

    static GameObject Panel(string name, Transform parent)
    {
        GameObject panel = Make(name, parent);
        panel.SetActive(false);
        return panel;
    }
}
