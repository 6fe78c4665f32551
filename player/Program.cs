// The console player: does the Unity player's part for this game. It builds the scene in code, runs
// frames, feeds touches, keys and clicks, and shows the screen as text. Commands come one a line on
// standard input; see README.md.
using System;
using System.Linq;
using UnityEngine;
using Xft;

/// <summary>
/// Launch fills these static fields, and Run and Show read them, so Launch must run before any
/// command.
/// </summary>
public static class Program
{
    public static GameManager game;
    public static StartScreen start;
    public static CubeControl pair;
    public static BlockControl[] rows;
    public static XffectComponent chain;

    public static void Main()
    {
        // Commands are read until standard input ends or the game sets Application.quit, which the
        // wait loop also checks between frames.
        Launch();
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null) Run(line);
        // Broadcast reaches only behaviours on objects active at this moment, so a hidden screen
        // or cube gets no OnApplicationQuit.
        Engine.Broadcast("OnApplicationQuit");
    }

    /// <summary>Builds the scene, loads it and runs its first frame.</summary>
    public static void Launch()
    {
        // Reset destroys any earlier scene and clears timers, trigger contacts and input, so
        // Launch can build the scene again from nothing.
        Engine.Reset();
        GameObject cameraObj = Make("Main Camera");
        cameraObj.AddComponent<Camera>();

        GameObject screen = Make("StartScreen");
        start = screen.AddComponent<StartScreen>();
        start.start_B = Make("start", screen).AddComponent<tk2dUIItem>();
        start.mute_B = Make("mute", screen).AddComponent<tk2dUIItem>();
        start.share_B = Make("share", screen).AddComponent<tk2dUIItem>();
        start.feed_B = Make("feedback", screen).AddComponent<tk2dUIItem>();
        start.logo = Make("logo", screen);
        start.bestBoard = Make("bestBoard", screen);
        start.bestText = Make("best", start.bestBoard).AddComponent<tk2dTextMesh>();
        start.FinalText = Make("final", start.bestBoard).AddComponent<tk2dTextMesh>();

        GameObject tip = Make("tip");
        // The tip starts flat on y and hidden.
        tip.transform.localScale = new Vector3(1, 0, 1);
        tip.SetActive(false);

        // The pair sits at y -5 and its cubes at x -0.3 and 0.3, so the left cube's box spans x
        // -0.5 to -0.1 and the right one's 0.1 to 0.5.
        GameObject pairObj = Make("Cubes", null, 0, -5);
        pair = pairObj.AddComponent<CubeControl>();
        pairObj.AddComponent<AudioSource>();
        Box(pairObj, 3, 0.6f, "Untagged");
        pair.orgPos = 1;
        pair.moveSpeed = 5;
        pair.moveClip = new[] { Clip("move1"), Clip("move2"), Clip("move3") };
        pair.leftCube = MakeCube("LeftCube", pairObj, -0.3f);
        pair.rightCube = MakeCube("RightCube", pairObj, 0.3f);
        Cube left = pair.leftCube.GetComponent<Cube>(), right = pair.rightCube.GetComponent<Cube>();
        // These effects were created inside MakeCube, so they can only be read after both cubes
        // exist.
        pair.LUpPar = left.UpPar;
        pair.LDownPar = left.LowPar;
        pair.RUpPar = right.UpPar;
        pair.RDownPar = right.LowPar;

        GameObject chainObj = Make("Chain", pair.leftCube);
        chain = chainObj.AddComponent<XffectComponent>();
        ChainController chainController = chainObj.AddComponent<ChainController>();
        chainController.magicChain = chain;
        chainController.target = pair.rightCube.transform;
        // The chain's parent, the left cube, is also inactive, so the chain stays off until both
        // are switched on.
        chainObj.SetActive(false);

        rows = new BlockControl[5];
        for (int i = 0; i < rows.Length; i++)
        {
            // The rows stand at y 10, 15, 20, 25 and 30, above the cubes at y -5.
            GameObject row = Make("Row" + i, null, 0, 10 + 5 * i);
            Box(Make("Line", row), 6, 0.1f, "Line");
            rows[i] = row.AddComponent<BlockControl>();
            rows[i].cameraObj = cameraObj;
            // The shapes by x extent: big -0.8 to 0.8, little -0.05 to 0.05, left -3 to 0.3, right
            // -0.3 to 3, and double -3 to -0.7 plus 0.7 to 3.
            rows[i].bigBlock = Shape(row, "big", 1.6f, 0);
            rows[i].littleBolck = Shape(row, "little", 0.1f, 0);
            rows[i].leftBlock = Shape(row, "left", 3.3f, -1.35f);
            rows[i].rightBlock = Shape(row, "right", 3.3f, 1.35f);
            rows[i].doubleBlock = Shape(row, "double", 2.3f, -1.85f, 1.85f);
        }

        GameObject manager = Make("GameManager");
        game = manager.AddComponent<GameManager>();
        manager.AddComponent<AudioSource>();
        // The mute icon's sprite lives on the mute button's own object.
        game.muteImage = start.mute_B.gameObject.AddComponent<tk2dSlicedSprite>();
        // The rows go in the order that they were built, lowest first.
        game.blocks = rows.Select(r => r.gameObject).ToArray();
        game.leftCube = pair.leftCube;
        game.rightCube = pair.rightCube;
        game.chain = chainObj;
        game.startScreen = screen;
        game.tip = tip;
        game.cameraObj = cameraObj;
        game.scoreText = Make("score").AddComponent<tk2dTextMesh>();
        game.scoreText.gameObject.SetActive(false);
        game.accNum = -0.5f;
        game.Speed = -3;
        // The music clips last 60 seconds, so their AudioSource counts as playing for 3600 frames.
        game.menu = Clip("menu", 60);
        game.game = Clip("game", 60);
        game.tenGoal = Clip("tenGoal");

        // Everything must be added before Engine.Load, because Load gives Awake,
        // OnApplicationPause(false) and OnEnable only to behaviours already on active objects.
        Make("EasySDK").AddComponent<EasySDK>();
        Make("Demo").AddComponent<Demo>();
        GameObject par = Make("ParContorol");
        par.AddComponent<ParContorol>().parEffect = par.AddComponent<EffectLayer>();

        // The cubes, the chain and the tip are inactive here, so their behaviours wake only when
        // the game switches them on.
        Engine.Load();
        // The music's AudioSource plays on awake, as its clip is set in the scene.
        game.audio.clip = game.menu;
        game.audio.Play();
        // The first frame sends Start and then Update to every live behaviour, before any command
        // is read.
        Engine.Frame();
    }

    public static void Run(string command)
    {
        // Repeated spaces are dropped. An empty line gives null here, and null falls to the
        // default branch.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "wait":
                // Stops early when the game quits, so a long wait ends with it.
                for (int i = int.Parse(words[1]); i > 0 && !Application.quit; i--) Engine.Frame();
                break;
            case "touch":
                // Each word is a finger at a quarter of the screen's height: "L" is at x 120 of
                // 480, and any other word is at x 360. For example, "touch L R" gives two fingers.
                // Fingers stay in phase Began until the next frame ends and then stay Stationary,
                // so the game sees them on the frames that a later wait runs.
                Input.Press(words.Skip(1).Select(side => new Vector2(Screen.width * (side == "L" ? 0.25f : 0.75f), Screen.height * 0.25f)).ToArray());
                break;
            case "key":
                // Any word other than left or right presses Escape.
                Input.Press(words[1] == "left" ? KeyCode.LeftArrow : words[1] == "right" ? KeyCode.RightArrow : KeyCode.Escape);
                break;
            case "release":
                // Lifted fingers stay for one frame in phase Ended and are then dropped; held keys
                // report up for that frame.
                Input.Release();
                break;
            case "click":
                // Only a button on the screen can be clicked.
                GameObject button = GameObject.Find(words[1]);
                if (button != null) button.GetComponent<tk2dUIItem>().Click();
                break;
            case "gui":
                // The press holds for this one OnGUI pass only; clearing it keeps each frame's own
                // OnGUI from seeing it again.
                GUI.pressed = words[1];
                Engine.Broadcast("OnGUI");
                GUI.pressed = null;
                break;
            case "pause":
                Engine.Broadcast("OnApplicationPause", true);
                break;
            case "resume":
                Engine.Broadcast("OnApplicationPause", false);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + command);
                break;
        }
    }

    static void Show()
    {
        // Each screen name appears only while its object is active, so one line can show several
        // screens or none.
        Console.WriteLine("screens:" + (start.gameObject.activeSelf ? " start" : "") + (game.tip.activeSelf ? " tip" : "")
            + (game.scoreText.gameObject.activeSelf ? " game" : ""));
        Console.WriteLine("score " + game.scoreText.text + ", best " + start.bestText.text + ", final " + start.FinalText.text
            + ", mute icon " + game.muteImage.spriteName);
        Console.WriteLine("cubes " + (pair.leftCube.activeSelf ? "" : "(off) ") + F(pair.leftCube.transform.position.x) + " "
            + F(pair.rightCube.transform.position.x) + ", speed " + GameManager.speed);
        Console.WriteLine("rows " + string.Join(", ", rows.Select(r => F(r.transform.position.y) + " "
            + new[] { r.bigBlock, r.littleBolck, r.leftBlock, r.rightBlock, r.doubleBlock }.First(s => s.activeSelf).name)));
        Vector2 scale;
        // If no "line" scale was ever set, scale keeps its default and prints 0.00 x 0.00.
        chain.scales.TryGetValue("line", out scale);
        Console.WriteLine("sparks " + string.Join(" ", new[] { pair.LUpPar, pair.LDownPar, pair.RUpPar, pair.RDownPar }.Select(s => s.state))
            + ", chain " + chain.state + " scale " + F(scale.x) + " x " + F(scale.y));
    }

    static string F(float value) { return value.ToString("0.00"); }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        // The offset is relative to the parent, and z is always 0.
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static void Box(GameObject go, float width, float height, string tag)
    {
        // The box is centred on the object: for example, width 3 reaches 1.5 to each side.
        go.AddComponent<Collider2D>().size = new Vector2(width, height);
        go.tag = tag;
    }

    /// <summary>
    /// Sound effects default to 0.3 seconds; only a playing AudioSource uses the length.
    /// </summary>
    static AudioClip Clip(string name, float length = 0.3f) { return new AudioClip { name = name, length = length }; }

    static GameObject MakeCube(string name, GameObject pairObj, float x)
    {
        GameObject go = Make(name, pairObj, x);
        Cube cube = go.AddComponent<Cube>();
        go.AddComponent<AudioSource>();
        go.AddComponent<ParticleSystem>();
        go.AddComponent<MeshRenderer>();
        Box(go, 0.4f, 0.4f, "Cube");
        cube.lightRenderer = Make("light", go).AddComponent<MeshRenderer>();
        cube.lightShadowRenderer = Make("lightShadow", go).AddComponent<MeshRenderer>();
        cube.UpPar = Make("UpPar", go).AddComponent<XffectComponent>();
        cube.LowPar = Make("LowPar", go).AddComponent<XffectComponent>();
        cube.cicici = new[] { Clip("cicici1", 2), Clip("cicici2", 2), Clip("cicici3", 2) };
        cube.bombClip = Clip("bomb");
        // The cube is returned inactive, so Awake on its Cube and its effects waits until the game
        // activates it.
        go.SetActive(false);
        return go;
    }

    /// <summary>A shape of a row: a Block at each centre, each with a Slide margin around it.</summary>
    static GameObject Shape(GameObject row, string name, float width, params float[] centres)
    {
        // Each centre adds a pair of boxes at the same x, so "double" gets two Blocks and two
        // Slides.
        GameObject shape = Make(name, row);
        foreach (float x in centres)
        {
            Box(Make("Block", shape, x), width, 0.5f, "Block");
            // The Slide box is 0.8 wider, which adds 0.4 on each side. For example, big has a 1.6
            // Block inside a 2.4 Slide.
            Box(Make("Slide", shape, x), width + 0.8f, 0.5f, "Slide");
        }
        return shape;
    }
}
