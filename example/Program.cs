/*
 * Runs a game session from the console. Main opens the intro for the stage given as the first
 * argument, then passes each stdin line to Command and prints the status line it returns. Command
 * either moves the mouse or holds keys for some frames. Open installs Build as the scene loader,
 * so Build rebuilds every later scene change, and Status looks up the object names that Build
 * gives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// ホストの役: シーンのオブジェクトを並べ、標準入力のキーでフレームを進めて状態を表示する
/// </summary>
public static class Play
{
    /// <summary>
    /// Build makes one Text child of ResultPanel per name, and Status reads them back in this
    /// order.
    /// </summary>
    static readonly string[] resultTexts = { "SubjectText", "ClearTimeText", "CheckAreaBonusPointText", "VortexBonusPointText", "DeductPointText", "TimeBonusPointText", "TotalPointText", "ResultMessageText" };

    // 引数はステージ番号 (1から4)
    public static void Main(string[] args)
    {
        Open("Intro0" + (args.Length > 0 ? args[0] : "1"));
        string line;
        // The scene is checked before reading, so loading Opening ends the loop without waiting
        // for more input.
        while (SceneManager.GetActiveScene().name != "Opening" && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Command(line));
        }
    }

    // プロジェクトのレイヤー名を渡してシーンを開く
    public static void Open(string scene)
    {
        Engine.LayerNames = new[] { "Default", "FairyLayer", "Phantom" };
        Engine.SceneLoader = Build;
        Engine.Hold();
        Engine.Load(scene);
    }

    // 「KEYS [FRAMES]」か「mouse X Y」を1行実行し、状態の1行を返す
    public static string Command(string line)
    {
        // Extra spaces are skipped, but a blank line leaves no words[0] to index.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words[0] == "mouse")
        {
            Engine.Mouse = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
            return Status();
        }
        // Keys are joined with + and - holds none. For example, 'a+space 10' holds two keys for
        // ten frames, and '- 50' idles for one second at 0.02 s a frame. Only the first of those
        // frames sees the key-down edges.
        Engine.Hold(words[0] == "-" ? new string[0] : words[0].Split('+'));
        for (int i = words.Length > 1 ? int.Parse(words[1]) : 1; i > 0; i--)
        {
            Engine.Step();
        }
        // The next command's first frame sees these key-up edges, and a key held again there also
        // reads as newly pressed.
        Engine.Hold();  // 離す
        return Status();
    }

    static string Status()
    {
        string status = string.Format("{0:0.00}s {1}", Time.time, SceneManager.GetActiveScene().name);
        // Build makes Fairy only in stage scenes, together with StrayTurtle and Advice.
        GameObject fairy = GameObject.Find("Fairy");
        if (fairy != null)
        {
            Vector3 f = fairy.transform.position, t = GameObject.Find("StrayTurtle").transform.position;
            // Only x and z are printed, because Build lays everything at y 0. The layer number
            // maps back to its name through LayerNames.
            status += string.Format(" fairy ({0:0.00}, {1:0.00}) {2} turtle ({3:0.00}, {4:0.00}) advice: {5}", f.x, f.z, Engine.LayerNames[fairy.layer], t.x, t.z, GameObject.Find("Advice").GetComponent<Text>().text);
        }
        GameObject canvas = GameObject.Find("ResultCanvas");
        Transform panel = canvas == null ? null : canvas.transform.Find("ResultPanel");
        // Text starts null, so a non-null SubjectText on an enabled canvas means the results were
        // written.
        if (panel != null && canvas.GetComponent<Canvas>().enabled && panel.Find("SubjectText").GetComponent<Text>().text != null)  // 結果が出たら
        {
            status += " | " + string.Join(" | ", resultTexts.Select(name => panel.Find(name).GetComponent<Text>().text));
        }
        return status;
    }

    /// <summary>
    /// シーンを組み立てる: 各イントロ (Intro0N) と、4つが共有するステージ (Scenes/Stages/Stage0N)
    /// </summary>
    public static void Build(string scene)
    {
        Console.WriteLine("scene: " + scene);
        if (scene.StartsWith("Intro"))
        {
            // The seventh character picks the type, so Intro02 gives Stage2, taken from the
            // assembly that holds Stage1.
            Component intro = new GameObject("Intro").AddComponent(typeof(Stage1).Assembly.GetType("Stage" + scene[6]));
            Engine.Set(intro, "Camera", new GameObject("Main Camera"));
        }
        if (!scene.StartsWith("Scenes/Stages/Stage"))
        {
            return;
        }
        GameObject manager = Put("StageManager", 0, 0);
        manager.AddComponent<AudioSource>();
        // Substring(19) drops Scenes/Stages/Stage, so Scenes/Stages/Stage02 gives stageName 02.
        // The names must match the fields exactly, as Set finds them by reflection.
        Engine.Set(manager.AddComponent<StageManager>(), "stageName", scene.Substring(19), "checkAreaBonus", 100, "vortexBonus", 50,
            "expectedGoalTimeSecond", 60, "timeBonus", 10, "ClearSound", new AudioClip { name = "clear" });
        GameObject canvas = Put("ResultCanvas", 0, 0);
        canvas.AddComponent<Canvas>();
        GameObject panel = Put("ResultPanel", 0, 0);
        // Parenting lets Status reach the panel and its texts through Transform.Find.
        panel.transform.parent = canvas.transform;
        panel.AddComponent<Image>();
        foreach (string name in resultTexts)
        {
            GameObject text = Put(name, 0, 0);
            text.transform.parent = panel.transform;
            text.AddComponent<Text>();
        }
        GameObject advice = Put("Advice", 0, 0);
        advice.AddComponent<Text>();
        advice.AddComponent<Advisor>();
        Put("TimerManager", 0, 0).AddComponent<TimerManager>();
        Put("VortexManager", 0, 0).AddComponent<VortexManager>();
        // VortexManager collects these two by tag in its Start.
        Put("VortexLight1", 2, 8).tag = "Vortex";
        Put("VortexLight2", 6, 8).tag = "Vortex";

        // 壁は色ごとに1つ
        Material[] materials = { new Material { name = "Red" }, new Material { name = "Green" }, new Material { name = "Blue" }, new Material { name = "Yellow" } };
        List<GameObject> walls = new List<GameObject>();
        foreach (FairyWall.FairyWallColor color in Enum.GetValues<FairyWall.FairyWallColor>())
        {
            // Count is read before Add, so the walls stand at z 2, 4, 6 and so on in enum order.
            // walls[0] and walls[1] below are the first two colours.
            GameObject wall = Put(color + "Wall", 2, 2 + 2 * walls.Count);
            wall.AddComponent<Renderer>();
            Engine.Set(wall.AddComponent<FairyWall>(), "redMaterial", materials[0], "greenMaterial", materials[1], "blueMaterial", materials[2], "yellowMaterial", materials[3], "fairyWallColor", color);
            walls.Add(wall);
        }

        // 順路: チェックエリア(4, 0) → チェックエリア(4, 6) → ゴミ(8, 6) → ゴール(8, 0)
        GameObject checkAreas = Put("CheckAreaManager", 0, 0);
        checkAreas.AddComponent<AudioSource>();
        Engine.Set(checkAreas.AddComponent<CheckAreaManager>(), "CheckSound", new AudioClip { name = "check" }).nocheck = 1;
        Engine.Set(Box(Put("CheckArea1", 4, 0, "CheckArea"), 2, true).AddComponent<CheckArea>(), "disappears", new List<GameObject> { walls[0] }, "appears", new List<GameObject>());
        Engine.Set(Box(Put("CheckArea2", 4, 6, "CheckArea"), 2, true).AddComponent<CheckArea>(), "disappears", new List<GameObject>(), "appears", new List<GameObject> { walls[1] });
        GameObject sound = Put("GarbageSE", 0, 0);
        sound.AddComponent<AudioSource>().clip = new AudioClip { name = "garbage" };
        // Kept inactive, so its AudioSource never starts and plays nothing at load.
        sound.SetActive(false);  // プレハブ
        Engine.Set(Box(Put("Garbage", 8, 6), 1, false).AddComponent<Garbage>(), "GabegeSEManeger", sound, "deductPoint", 5);
        Box(Put("Goal", 8, 0), 2, true).AddComponent<Goal>();

        GameObject fairy = Put("Fairy", 0, 0);
        fairy.layer = LayerMask.NameToLayer("FairyLayer");
        Engine.Set(fairy.AddComponent<Fairy>(), "moveSpeed", 4f);  // 10マスを2.5秒
        Engine.Set(Box(Put("StrayTurtle", 0, 0, "Conductee"), 1, false).AddComponent<Conductee>(), "ry", 180f);
        Put("Arrow", 0, 0).AddComponent<Arrow>().transform.position = new Vector3(0, 2, 0);
    }

    // (x, 0, z) に置く
    static GameObject Put(string name, float x, float z, string tag = null)
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, 0, z);
        return o;
    }

    // 一辺sizeの箱を付ける
    static GameObject Box(GameObject o, float size, bool trigger)
    {
        Collider c = o.AddComponent<Collider>();
        // Size is the full edge. Two boxes meet when their centres are closer than half the summed
        // sizes on each axis, which is 1.5 for the turtle's 1 and a check area's 2.
        c.size = new Vector3(size, size, size);
        c.isTrigger = trigger;
        return o;
    }
}
