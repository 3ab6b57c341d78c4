// The host's part: what the engine, its scene file and asset database, the touch screen, NGUI's
// buttons and the physics triggers would do. Builds the Data object, the scenes and the prefabs,
// and runs the typed commands; the tests build and drive the game through it too.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    // The package that this host declares installed: its own, not the game's.
    public const string PackageName = "example.host";
    /// <summary>
    /// Every panel made by Panel is kept here in making order, so Show can list where each one
    /// stands; BuildGame empties the list first, so reloading scene 0 drops the old panels.
    /// </summary>
    static readonly List<GameObject> panels = new List<GameObject>();

    // A first launch when the save file is missing (null: saved in memory only).
    public static void Start(string saveFile)
    {
        World.Reset();
        ObscuredPrefs.UseFile(saveFile);
        // AndroidAppInfoLoader.LoadPackageInfo hands this record to anyone who asks, so package
        // checks see the host's name and version code 1.
        AndroidAppInfoLoader.installed = new PackageAppInfo { packageName = PackageName, versionCode = "1" };
        // Four cats, cat0 to cat3, are registered, each with its own trail; the game scene makes
        // four display boxes to match.
        for (int i = 0; i < 4; i++)
        {
            Resources.Register("Cats/cat" + i, Cat(i));
            Resources.Register("trail" + i, new GameObject("trail" + i));
        }
        // These prefabs must be registered before scene 0 is built, since BuildGame's pools load
        // them by path.
        Prefab<csBlock>("Block");
        Prefab<csGem>("Gem");
        Resources.Register("Memory", new GameObject("Memory"));
        Prefab<UILabel>("HUD").gameObject.AddComponent<csHUD>();
        Prefab<ParticleSystem>("Particle").gameObject.AddComponent<csAutoDestructShuriken>();
        // These are builders by scene index: the scene command passes its number to
        // SceneManager.LoadScene, 0 for the game and 1 for the sample.
        World.scenes[0] = BuildGame;
        World.scenes[1] = BuildSample;
        // Linguist and csData sit on their own object, apart from the scene builders; Show reads
        // the gem count through csData.Inst.
        GameObject data = new GameObject("Data");
        data.AddComponent<Linguist>();
        data.AddComponent<csData>();
        Run("scene 0");
        World.Frame();
    }

    static GameObject Make(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    static T Add<T>(string name, Transform parent) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Makes a parentless object with one component and registers it under its own name, so
    /// Resources.Load with the same path finds it; for example, Prefab&lt;csGem&gt;("Gem") is what
    /// Pool("Gem", 3) later copies.
    /// </summary>
    static T Prefab<T>(string path) where T : Component, new()
    {
        T c = Add<T>(path, null);
        Resources.Register(path, c.gameObject);
        return c;
    }

    static GameObject Cat(int id)
    {
        GameObject cat = Make("cat" + id, null);
        cat.tag = "Player";
        cat.AddComponent<Animator>();
        cat.AddComponent<csUnit>();
        Make("cu_cat", cat.transform);
        Make("Tail", cat.transform).tag = "Tail";
        return cat;
    }

    /// <summary>
    /// Resources.Load must find a path registered in Start; csObjectPool's Fill makes amount copies
    /// of the loaded object.
    /// </summary>
    static csObjectPool.Pool Pool(string path, int amount)
    {
        return new csObjectPool.Pool { pooledObject = (GameObject)Resources.Load(path), amount = amount };
    }

    static GameObject Localized(string name, Transform parent, StringUID id)
    {
        GameObject go = Add<UILabel>(name, parent).gameObject;
        go.AddComponent<csLocalize>().id = id;
        return go;
    }

    /// <summary>
    /// Each panel goes into panels for Show; passing active as false makes a panel start hidden, as
    /// the ending panel does.
    /// </summary>
    static Transform Panel(string name, Transform parent, float x, float y, bool active = true)
    {
        GameObject go = Make(name, parent);
        go.transform.localPosition = new Vector3(x, y, 0f);
        go.SetActive(active);
        panels.Add(go);
        return go.transform;
    }

    static void BuildGame()
    {
        panels.Clear();
        GameObject cam = Make("Main Camera", null);
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(-3.5f, 3.66f, -4.03f);
        cam.AddComponent<Camera>();
        Transform ui = Make("UI Root", null).transform;
        Add<Camera>("UI Camera", ui).gameObject.AddComponent<UICamera>();

        // The menu; the other panels stand around it, and it slides to bring one in.
        Transform center = Panel("Center", ui, 0f, 0f);
        Localized("TapToStart", center, StringUID.START_STAIR);
        Add<UILabel>("LeftHandTutorLabel", center);
        Add<UILabel>("RightHandTutorLabel", center);
        Add<UILabel>("CurrentModeLbl", center);
        Transform boxes = Add<UIPanel>("CharaBoxScrollView", center).transform;
        // This makes four boxes named " (0)" to " (3)", each with one csDisplayer, under the
        // scroll view that becomes the game manager's charaHolder.
        for (int i = 0; i < 4; i++)
        {
            Transform box = Add<csDisplayer>(" (" + i + ")", boxes).transform;
            Make("cu_cat", box).transform.localScale = Vector3.one * 540f;
        }
        Localized("SelectLabel", Panel("SelectButton", center, 0f, -300f), StringUID.SELECT);
        Transform setting = Panel("SettingPanel", center, 0f, -2000f);
        Localized("SFXLabel", setting, StringUID.SFX);
        Localized("MusicLabel", setting, StringUID.MUSIC);
        Transform shop = Panel("ShopPanel", center, 0f, 2000f);
        Transform modes = Panel("ModePanel", center, 0f, 4000f);
        Transform quit = Panel("QuitPanel", center, 0f, -4000f);
        Localized("QuitLabel", quit, StringUID.QUIT);
        Localized("NeverShowAgainLabel", quit, StringUID.NEVERSHOWAGAIN);
        Transform left = Panel("LeftAnchor", ui, 0f, 0f);
        Transform right = Panel("RightAnchor", ui, 0f, 0f);
        Localized("LeaderboardLabel", right, StringUID.LEADERBOARD);
        Localized("VideoLabel", right, StringUID.VIDEO);
        // The ending panel starts hidden, and every child made under it later in this method is
        // hidden with it.
        Transform ending = Panel("EndingPanel", ui, 0f, 2000f, false);
        Add<UILabel>("NewLabel", ending).text = "NEW";
        Transform award = Panel("AwardLabel", ui, 0f, 1000f);

        GameObject detector = Make("Detector", null);
        detector.tag = "Detector";
        detector.AddComponent<Collider>();

        GameObject go = Make("GameManager", null);
        csGameManager m = go.AddComponent<csGameManager>();
        csGaugeManager gauge = go.AddComponent<csGaugeManager>();
        gauge.timeBarSpr = Add<UISprite>("TimeBar", ui);
        csSoundManager sound = go.AddComponent<csSoundManager>();
        // There are eleven clips, sound0 to sound10, and csSoundManager.PlaySound indexes this
        // array, so valid indices run from 0 to 10; zigzag mode plays 5 on a right turn and 7 on a
        // wrong one.
        sound.clips = Enumerable.Range(0, 11).Select(i => new AudioClip("sound" + i)).ToArray();
        sound.sfxSource = go.AddComponent<AudioSource>();
        sound.bgmSource = go.AddComponent<AudioSource>();
        sound.bgmSource.clip = new AudioClip("music");
        m.modeJump = go.AddComponent<csModeJump>();
        m.modeZigzag = go.AddComponent<csModeZigzag>();
        m.modeStepBack = go.AddComponent<csModeBackStep>();
        m.modeMemory = go.AddComponent<csModeMemory>();
        csObjectPool pool = go.AddComponent<csObjectPool>();
        // The starting sizes are 20 blocks, 3 each of gems, memory markers and HUD labels, and one
        // particle; a pool makes another copy when all of its copies are active.
        pool.blockPool = Pool("Block", 20);
        pool.gemPool = Pool("Gem", 3);
        pool.memoryPool = Pool("Memory", 3);
        pool.hudPool = Pool("HUD", 3);
        pool.particlePools = new[] { Pool("Particle", 1) };
        go.AddComponent<csInfo>();
        go.AddComponent<csGooglePlay>();
        go.AddComponent<csGooglePlusButton>();
        go.AddComponent<csPay>();
        go.AddComponent<csLicense>();
        go.AddComponent<csGajja>();
        go.AddComponent<csDeveloper>();

        m.charaHolder = boxes;
        m.leftAnchorGo = left.gameObject;
        m.rightAnchorGo = right.gameObject;
        m.centerGo = center.gameObject;
        // GameObject.Find looks objects up by name and finds only active ones; Panel left
        // SelectButton active.
        m.selectGo = GameObject.Find("SelectButton");
        m.endingGo = ending.gameObject;
        // FindChild searches the ending panel's own children, so it finds NewLabel even though the
        // panel is hidden.
        m.newGo = ending.FindChild("NewLabel").gameObject;
        m.newGo.SetActive(false);
        // The summon and review panels sit inside the ending panel and start hidden as well.
        m.summonGo = Panel("SummonPanel", ending, 0f, 0f, false).gameObject;
        m.reviewGo = Panel("ReviewPanel", ending, 0f, 0f, false).gameObject;
        Localized("ReviewLabel", m.reviewGo.transform, StringUID.REVIEW);
        m.warnGo = Localized("WarnLabel", quit, StringUID.WARNDELETE);
        m.recordlbl = Add<UILabel>("RecordLabel", ui);
        m.gemLbl = Add<UILabel>("GemLabel", left);
        m.curLbl = Add<UILabel>("CurrentScoreLabel", ending);
        m.bestLbl = Add<UILabel>("BestScoreLabel", ending);
        m.prizeToGoLbl = Add<UILabel>("PrizeToGoLabel", m.summonGo.transform);
        m.awardLbl = award.gameObject.AddComponent<UILabel>();
        m.payLbl = Add<UILabel>("PayLabel", shop);
        // Three mode labels, ModeLabel0 to ModeLabel2, go inside the mode panel.
        m.modeLbls = Enumerable.Range(0, 3).Select(i => Add<UILabel>("ModeLabel" + i, modes)).ToArray();
        m.followCam = cam.AddComponent<SmoothFollow>();
    }

    static void BuildSample()
    {
        // Scene 1 holds a player, which Show reports through its anim and rbody fields, and a cube
        // whose MaterialChange starts at index 1, the second of its two materials.
        GameObject player = Make("Player", null);
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<Player>();
        GameObject cube = Make("Cube", null);
        cube.AddComponent<Renderer>();
        MaterialChange change = cube.AddComponent<MaterialChange>();
        change.mats = new[] { new Material("custom"), new Material("unlit") };
        change.index = 1;
    }

    /// <summary>
    /// Frames run at sixty per second, rounded: wait 0.5 runs 30 frames, and wait 0.01 gives 0.6
    /// and so one frame; a Quit stops the loop early.
    /// </summary>
    static void Frames(float seconds)
    {
        for (int i = 0; i < System.Math.Round(seconds * 60f) && !Application.quitRequested; i++) World.Frame();
    }

    // One typed command; each but wait and show runs one frame.
    public static void Run(string line)
    {
        // The line splits into at most four words, so the last argument of send keeps its spaces:
        // "send Obj Method a b" gives w[3] as "a b". Runs of spaces give no empty words.
        string[] w = line.Trim().Split(new[] { ' ' }, 4, System.StringSplitOptions.RemoveEmptyEntries);
        // A blank line runs no frame and prints nothing.
        if (w.Length == 0) return;
        switch (w[0])
        {
            // wait and show return here and skip the frame at the end; wait runs its own frames
            // instead.
            case "wait": Frames(float.Parse(w[1], CultureInfo.InvariantCulture)); return;
            case "show": System.Console.Write(Show()); return;
            case "touch":
                // The number is a fraction of the screen width, at mid height: touch 0.25 on a
                // screen 800 wide lands at x 200, in the left half, which zigzag mode takes as a
                // turn toward +z.
                Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(float.Parse(w[1], CultureInfo.InvariantCulture) * Screen.width, Screen.height / 2f) });
                break;
            case "press": Input.mouseDown = Input.mouseHeld = true; break;
            case "release": Input.mouseHeld = false; Input.mouseUp = true; break;
            // Key names are lowered, so "key SPACE" and "key space" press the same key.
            case "key": Input.keysDown.Add(w[1].ToLowerInvariant()); break;
            case "hold": Input.keysHeld.Add(w[1].ToLowerInvariant()); break;
            case "let": Input.keysHeld.Remove(w[1].ToLowerInvariant()); break;
            case "axis":
                Input.axes["Horizontal"] = float.Parse(w[1], CultureInfo.InvariantCulture);
                Input.axes["Vertical"] = float.Parse(w[2], CultureInfo.InvariantCulture);
                break;
            case "send":
                // Objects under a hidden panel can't be found by name, so a message can't be sent
                // to them.
                GameObject go = GameObject.Find(w[1]);
                if (!go) { System.Console.WriteLine("No active object " + w[1]); return; }
                // Without a fourth word, the message goes with a null argument.
                go.SendMessage(w[2], w.Length > 3 ? w[3] : null);
                break;
            case "scene": SceneManager.LoadScene(int.Parse(w[1])); break;
            // An unknown command prints a message and runs no frame.
            default: System.Console.WriteLine("Unknown command: " + line); return;
        }
        // Every input command ends with one frame, so the game sees the touch, key or message
        // during that frame.
        World.Frame();
    }

    static string F(float value)
    {
        // Values print with up to two decimals, no trailing zeros and a point in any culture: 2
        // gives "2", 1.5 gives "1.5" and 3.14159 gives "3.14".
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }

    // The screen: game and UI state, the active labels, where the panels stand, the cat.
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        csGameManager m = csGameManager.Inst;
        // Only the game scene has a manager; in the sample scene this part is skipped, and only
        // the labels, player and cube are printed.
        if (m)
        {
            sb.AppendLine("game " + m.gState + ", ui " + m.uiState + ", mode " + m.mode + ", score " + m.Record + ", gems " + csData.Inst.Gem + ", time " + F(m.Guage.CurTime));
            foreach (GameObject p in panels)
                sb.AppendLine("panel " + p.name + (p.activeInHierarchy ? " at " + p.transform.position : " hidden"));
            float[] x = m.modeStepBack.XBlockList;
            BetterList<int> ahead = m.HeightList;
            // Step-back mode keeps two x positions where the other modes keep a height list.
            if (m.mode == csGameManager.MODE.STEP_BACK && x != null)
                sb.AppendLine("blocks at x " + F(x[0]) + " (the cat's) and " + F(x[1]) + " (the target)");
            // The memory route is seen only while its blocks show.
            else if (ahead != null && (m.mode != csGameManager.MODE.MEMORY || m.BlockList[0].activeSelf))
            {
                sb.Append(m.mode == csGameManager.MODE.JUMP ? "stair heights from the cat's block:" : "turns ahead:");
                // At most five entries print, and fewer when the list is shorter.
                for (int i = 0; i < System.Math.Min(5, ahead.size); i++)
                    sb.Append(m.mode == csGameManager.MODE.JUMP ? " " + ahead[i] : ahead[i] == 1 ? " +x" : " +z");
                sb.AppendLine();
            }
            Transform cat = m.unitSc.CatTf;
            // FindWithTag gives an active object tagged Summon, if there is one.
            GameObject pulled = GameObject.FindWithTag("Summon");
            if (pulled) sb.AppendLine("gacha cat " + pulled.name);
            sb.AppendLine("cat " + cat.name + " at " + cat.position + ", " + cat.GetComponent<Animator>().state + (cat.gameObject.activeSelf ? "" : " (hidden)"));
        }
        foreach (UILabel l in UnityEngine.Object.FindObjectsOfType<UILabel>())
            if (l.text != "") sb.AppendLine("label " + l.name + ": " + l.text.Replace("\r\n", " ").Trim());
        Player player = UnityEngine.Object.FindObjectOfType<Player>();
        // This reports the sample scene's player: its animator state, animator parameters and body
        // velocity.
        if (player && player.anim)
            sb.AppendLine("player " + player.anim.state + ", " + string.Join(", ", player.anim.parameters.Select(p => p.Key + " " + p.Value)) + ", velocity " + player.rbody.velocity);
        MaterialChange cube = UnityEngine.Object.FindObjectOfType<MaterialChange>();
        if (cube) sb.AppendLine("cube material " + cube.GetComponent<Renderer>().material.name);
        return sb.ToString();
    }
}
