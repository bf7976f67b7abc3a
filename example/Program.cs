// Plays the engine's part for the scripts in src/, on the engine's stand-in in stubs/: builds the
// scenes as the engine's scene files would, runs one frame a line of typed input, and prints what
// the scripts log and each scene that loads. The input's form is in README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Seconds per frame before Time.timeScale applies; wait:0.3 is Math.Round(0.3 / 0.02) = 15
    /// frames.
    /// </summary>
    public const float FrameTime = 0.02f;

    /// <summary>
    /// Any three-part word whose first part is not call or one of these four fails this lookup, and
    /// Main prints the error.
    /// </summary>
    static readonly Dictionary<string, string> Contacts = new Dictionary<string, string>
    {
        ["enter"] = "OnTriggerEnter2D", ["stay"] = "OnTriggerStay2D", ["exit"] = "OnTriggerExit2D", ["hit"] = "OnCollisionEnter2D",
    };

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "0");
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
        {
            try { Play(line); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }

    /// <summary>A fresh start of the program in the given scene: 0, 1, 2 or combat.</summary>
    public static void Start(string scene)
    {
        Engine.Reset();
        // The pause flag is static and Reset leaves it alone, so without this line a game left
        // paused would stay paused after a fresh start.
        PauseMenu.Gameispause = false;
        Load(scene);
    }

    static void Load(string scene)
    {
        // Clear must come first. Each new GameObject adds itself to Engine.objects, so clearing
        // after building would drop the new scene. Clear also resets sceneToLoad, so Frame won't
        // load the scene again in the next frame.
        Engine.Clear();
        Scenes.Build(scene);
        Console.WriteLine("scene " + scene);
    }

    /// <summary>One line of input, one frame: keys held, contacts and calls (a:b:c); wait:seconds goes on
    /// holding the keys that long, then show:name prints an object.</summary>
    public static void Play(string line)
    {
        // Words split at colons: "D" has one part, a key; "wait:0.3" and "show:player" have two;
        // "enter:feet:ground" and "call:startScreen:startGame" have three.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(w => w.Split(':')).ToList();
        // Only the first wait counts, and none gives 0; the invariant culture reads "0.3" the same
        // in any locale.
        var wait = words.Where(w => w[0] == "wait").Select(w => float.Parse(w[1], CultureInfo.InvariantCulture)).FirstOrDefault();
        // Keys match KeyCode names without regard to case; ToList parses them here, so an unknown
        // key throws before any frame runs.
        var keys = words.Where(w => w.Length == 1).Select(w => Enum.Parse<KeyCode>(w[0], true)).ToList();
        // At least one frame runs; wait:1 gives Math.Round(1 / 0.02) = 50 frames, and a quit ends
        // only later ones. Frames count unscaled time, so they pass while paused too.
        for (int i = 0; i == 0 || i < Math.Round(wait / FrameTime) && !Engine.quit; i++)
        {
            // Hold moves the last set to before, so a key held through the line is down only in
            // its first frame. Pressing it again needs a line without it in between, like the
            // tests' empty lines.
            Input.Hold(keys);
            // Calls and contacts run only in the first frame, in word order, between the Start and
            // Update passes.
            Frame(i > 0 ? null : () => words.Where(w => w.Length == 3).ToList().ForEach(Act));
        }
        foreach (var w in words.Where(w => w[0] == "show"))
            Console.WriteLine(Engine.Find(w[1]) is GameObject o ? Show(o) : "no " + w[1]);
    }

    static void Frame(Action contacts)
    {
        Engine.Frame(FrameTime, contacts);
        // The load waits until the frame is over, so every Update ran in the old scene; the rest
        // of a wait runs in the new one.
        if (Engine.sceneToLoad is int scene)
            Load(scene.ToString());
    }

    static void Act(string[] w)
    {
        // call sends the method without an argument to every script on the object, and reaches
        // nothing while the object is inactive; enter:feet:ground tells both feet and ground of
        // the other.
        if (w[0] == "call")
            Named(w[1]).SendMessage(w[2]);
        else
            Engine.Contact(Contacts[w[0]], Named(w[1]), Named(w[2]));
    }

    static GameObject Named(string name) => Engine.Find(name) ?? throw new ArgumentException("no object " + name);

    /// <summary>
    /// After the object's name, position, scale and active flag, each component but the Transform
    /// lists the public fields its own class declares, static ones too; DeclaredOnly leaves out
    /// inherited ones such as gameObject.
    /// </summary>
    static string Show(GameObject o) => $"{o.name} at {o.transform.position} scale={o.transform.localScale} active={o.activeSelf}" + string.Concat(
        o.components.Where(c => !(c is Transform)).Select(c => " | " + c.GetType().Name + string.Concat(
            c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)
                .Select(f => $" {f.Name}={Text(f.GetValue(c))}"))));

    /// <summary>
    /// The dictionary case must come before IEnumerable, which dictionaries also match; an
    /// Animator's values print as walking:True. Strings are kept out of IEnumerable so they don't
    /// print letter by letter.
    /// </summary>
    static string Text(object value) => value switch
    {
        null => "none",
        GameObject o => o.name,
        Component c => c.name,
        IDictionary d => string.Join(",", d.Keys.Cast<object>().Select(k => $"{k}:{d[k]}")),
        IEnumerable e and not string => "[" + string.Join(",", e.Cast<object>().Select(Text)) + "]",
        _ => value.ToString(),
    };
}

/// <summary>The scenes that the scripts name, with the inspector's values as plain numbers.</summary>
public static class Scenes
{
    /// <summary>
    /// Scene 2 builds no objects; any name but 0, 1, 2 and combat throws.
    /// </summary>
    public static void Build(string scene)
    {
        if (scene == "0")
            Make("startScreen", "Untagged", 0, 0, null, typeof(startScreen));
        else if (scene == "1")
            Level();
        else if (scene == "combat")
            Combat();
        else if (scene != "2")
            throw new ArgumentException("no scene " + scene);
    }

    /// <summary>
    /// The GameObject constructor adds the object to Engine.objects, so Make need not.
    /// </summary>
    static GameObject Make(string name, string tag, float x, float y, GameObject parent, params Type[] components)
    {
        var o = new GameObject(name, components) { tag = tag };
        // Position is set while there is no parent, so it becomes localPosition and x, y count
        // from the parent: walkerSensor at 1 under walker at 16 stands at 17.
        o.transform.position = new Vector3(x, y, 0);
        o.transform.parent = parent?.transform;
        return o;
    }

    /// <summary>A prefab is no scene object: it is only copied by Instantiate.</summary>
    static GameObject Prefab(GameObject o)
    {
        // The prefab keeps its components for Instantiate to copy. Outside Engine.objects it gets
        // no Start, Update or contacts, and Find can't reach it.
        Engine.objects.Remove(o);
        return o;
    }

    /// <summary>
    /// Fields set here are in place before the first frame, so each script's Start already sees
    /// them.
    /// </summary>
    static void Level()
    {
        var player = Make("player", "Player", 0, 0, null, typeof(Rigidbody2D), typeof(Animator), typeof(Collider2D), typeof(MoveControl));
        player.GetComponent<Rigidbody2D>().drag = 1;
        var mc = player.GetComponent<MoveControl>();
        mc.hitRecoverTime = 0.5f;
        mc.bdelay = 1;
        Make("feet", "Untagged", 0, -1, player, typeof(Collider2D), typeof(groundCheck)).GetComponent<groundCheck>().mControl = mc;
        Make("front", "Untagged", 0.5f, 0, player, typeof(Collider2D), typeof(ForwardSensor)).GetComponent<ForwardSensor>().mControl = mc;
        mc.health = Make("health", "Untagged", 0, 0, null, typeof(Slider)).GetComponent<Slider>();
        mc.spawnpoint = Make("spawnpoint", "Untagged", 0, 0, null).transform;
        mc.corpseSpawns = new[] { Make("corpseSpawn1", "Untagged", -10, 0, null).transform, Make("corpseSpawn2", "Untagged", 20, 0, null).transform };

        var corpseObject = Make("corpse", "Untagged", -10, 0, null, typeof(corpse));
        mc.corps = corpseObject.GetComponent<corpse>();
        mc.corps.bomb = Make("bombDrop", "Untagged", -1, 0, corpseObject).transform;
        mc.corps.claw = Make("clawDrop", "Untagged", 0, 0, corpseObject).transform;
        mc.corps.boots = Make("bootsDrop", "Untagged", 1, 0, corpseObject).transform;
        // Each pick-up is built twice under one name and tag: a prefab that a drop copies, and a
        // scene copy at x 5, 6 or 7 to walk into.
        mc.corps.bom = Prefab(Make("bomb", "bomb", 0, 0, null, typeof(Collider2D)));
        mc.corps.cla = Prefab(Make("claw", "claw", 0, 0, null, typeof(Collider2D)));
        mc.corps.boot = Prefab(Make("boots", "boots", 0, 0, null, typeof(Collider2D)));
        Make("bomb", "bomb", 5, 0, null, typeof(Collider2D));
        Make("claw", "claw", 6, 0, null, typeof(Collider2D));
        Make("boots", "boots", 7, 0, null, typeof(Collider2D));

        Make("ground", "surface", 0, -2, null, typeof(Collider2D));
        Make("wall", "surface", 10, 0, null, typeof(Collider2D));
        Make("ladder", "ladder", 12, 0, null, typeof(Collider2D));
        Make("spikes", "dangerouse", 3, -1, null, typeof(Collider2D));
        Make("block", "bombable", 8, 0, null, typeof(Collider2D), typeof(Bombable));
        Make("crate", "Untagged", 14, 0, null, typeof(Collider2D), typeof(Destrucltable)).GetComponent<Destrucltable>().currenthealth = 2;
        Make("shot", "playerShot", 13, 0, null, typeof(Collider2D));

        var blast = Prefab(Make("blast", "Untagged", 0, 0, null, typeof(Collider2D), typeof(bombeffect)));
        blast.GetComponent<bombeffect>().delay = 0.5f;
        mc.Bombb = Prefab(Make("Bomb", "Untagged", 0, 0, null, typeof(Bomb)));
        mc.Bombb.GetComponent<Bomb>().delay = 2;
        // Instantiate copies fields memberwise, so each Bomb clone refers to this same blast
        // prefab.
        mc.Bombb.GetComponent<Bomb>().bombeffect = blast;

        Make("camera", "MainCamera", 0, 0, null, typeof(Camera), typeof(CameraFollow)).GetComponent<CameraFollow>().target = player.transform;

        var walker = Make("walker", "dangerouse", 16, 0, null, typeof(Collider2D), typeof(enemyWalker));
        Make("walkerSensor", "Untagged", 1, 0, walker, typeof(Collider2D), typeof(EnemySensor)).GetComponent<EnemySensor>().ew = walker.GetComponent<enemyWalker>();
        Make("waypoint", "waypoint", 19, 0, null, typeof(Collider2D));

        var batObject = Make("bat", "dangerouse", 20, 5, null, typeof(Collider2D), typeof(Animator), typeof(enemyBat));
        var bat = batObject.GetComponent<enemyBat>();
        bat.speed = 5;
        bat.myAnim = batObject.GetComponent<Animator>();
        bat.lowPoint = Make("lowPoint", "Untagged", 22, 1, null).transform;
        bat.wayPoints = new[] { Make("batPoint0", "Untagged", 20, 5, null).transform, Make("batPoint1", "Untagged", 24, 5, null).transform };
        bat.targetPoint = 1;
        Make("batSensor", "Untagged", 22, 0, null, typeof(Collider2D), typeof(batSensor)).GetComponent<batSensor>().bat = bat;

        var menu = Make("pauseMenu", "Untagged", 0, 0, null, typeof(PauseMenu)).GetComponent<PauseMenu>();
        menu.pauseMenueUI = Make("panel", "Untagged", 0, 0, null);
        menu.pauseMenueUI.SetActive(false);
        Make("end", "Untagged", 40, 0, null, typeof(Collider2D), typeof(endScreen));
    }

    static void Combat()
    {
        var fighter = Make("fighter", "Player", 0, 0, null, typeof(Rigidbody2D), typeof(Animator), typeof(Collider2D), typeof(PlayerControl));
        var pc = fighter.GetComponent<PlayerControl>();
        pc.myAnimator = fighter.GetComponent<Animator>();
        pc.isGrounded = true;
        pc.CenterPoint = new Vector3(1, 0.5f, 0);
        pc.lPunchFrame = Make("hitbox", "Untagged", 1, 0, fighter, typeof(Collider2D), typeof(punch));
        pc.lPunchFrame.SetActive(false);
        pc.debug = Make("marker", "Untagged", 0, 0, null).transform;
        pc.enemy = Make("dummy", "Untagged", 2, 0, null, typeof(Collider2D)).transform;
        Make("camera", "MainCamera", 0, 0, null, typeof(Camera), typeof(followCombat)).GetComponent<followCombat>().pControl = pc;
    }
}
