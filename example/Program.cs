// The start of the game outside Unity: it plays the host's part on the stand-in engine in stubs/.
// It loads the saved preferences, builds scene 0, then reads commands from standard input, one a
// line, in place of taps, collisions and touches, until quit, the end of input or
// Application.Quit, and saves the preferences.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Load has to come before LoadScene, because scripts such as MetirialPicker read the
        // preferences in their Awake, which runs while scene 0 is loaded.
        PlayerPrefs.FilePath = "game.prefs";
        PlayerPrefs.Load();
        Scenes.Register();
        Engine.LoadScene(0);
        Engine.Frame(Commands.FrameLength);
        string line;
        // QuitRequested is tested before reading, so no line is read after Application.Quit; a
        // line that trims to quit ends the loop just as the end of input does.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // Only malformed lines are caught: a bad number (FormatException), a missing third or
            // fourth word (IndexOutOfRangeException) or an absent argument given to a parser
            // (ArgumentNullException). Any other exception leaves Main without saving the
            // preferences.
            try { Commands.Run(line); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentNullException)
            {
                Console.WriteLine("bad command: " + line);
            }
        }
        PlayerPrefs.Save();
    }
}

public static class Commands
{
    public const float FrameLength = 1f / 60;

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "wait":
                // The seconds are turned into whole frames by rounding seconds / FrameLength: wait
                // 0.5 runs 30 frames, wait 0.01 runs 1 (0.6 rounded) and wait 0.005 runs none.
                // Application.Quit stops the count early, and wait skips the frame after the
                // switch.
                for (int i = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / FrameLength); i > 0 && !Engine.QuitRequested; i--)
                    Engine.Frame(FrameLength);
                return;
            case "touch":
                Touch(Scenes.Find(arg), Scenes.Find(words[2]), line);
                return;
            case "hit":
                var hitter = Scenes.Find(arg);
                // Only A's scripts get OnCollisionEnter, with B as the other object and the third
                // number as the x of the relative velocity; unlike touch, neither a collider nor
                // an active object is required.
                var hit = new Collision { gameObject = Scenes.Find(words[2]), relativeVelocity = new Vector3(float.Parse(words[3], CultureInfo.InvariantCulture), 0, 0) };
                if (hitter && hit.gameObject) foreach (var c in hitter.GetComponents<MonoBehaviour>()) Engine.Send(c, "OnCollisionEnter", hit);
                else Console.WriteLine("unknown name: " + line);
                break;
            case "drag":
                // The moving touch lasts exactly one frame and is then cleared, so a script
                // reading Input.touches in Update sees the drag once.
                Input.touches = new[] { new UnityEngine.Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(float.Parse(arg, CultureInfo.InvariantCulture), 0) } };
                Engine.Frame(FrameLength);
                Input.touches = new UnityEngine.Touch[0];
                return;
            case "pick":
                var picker = (ColorPicker)UnityEngine.Object.FindObjectOfType(typeof(ColorPicker));
                if (picker && ColorUtility.TryParseHtmlString("#" + arg, out var color)) picker.CurrentColor = color;
                else Console.WriteLine("no colour picker or colour: " + line);
                break;
            case "show":
                Show(arg);
                return;
            default:
                // Any other word names a public instance method, matched case-sensitively. The
                // first script on an active object that has it receives the call, taking objects
                // in order and then components in order.
                var (target, method) = Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>())
                    .Select(c => (c, c.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance)))
                    .FirstOrDefault(found => found.Item2 != null);
                if (method == null) { Console.WriteLine("unknown command or name: " + line); return; }
                var parameters = method.GetParameters();
                // Only the first parameter is filled: an int parameter gets int.Parse of the
                // second word, and any other type gets the word itself, which may be null. Foo 2
                // calls Foo(2) when Foo takes an int.
                Engine.Send(target, words[0], parameters.Length == 0 ? new object[0]
                    : new[] { parameters[0].ParameterType == typeof(int) ? int.Parse(arg) : (object)arg });
                break;
        }
        Engine.Frame(FrameLength);
    }

    /// <summary>A enters B's trigger: each side's OnTriggerEnter gets the other's collider.</summary>
    static void Touch(GameObject a, GameObject b, string line)
    {
        var ca = a ? a.GetComponent<Collider>() : null;
        var cb = b ? b.GetComponent<Collider>() : null;
        if (!ca || !cb) Console.WriteLine("unknown name: " + line);
        else if (!a.activeInHierarchy || !b.activeInHierarchy || !ca.enabled || !cb.enabled) Console.WriteLine("no contact: " + line);
        else
        {
            // Contact needs both objects active and both colliders enabled. A's scripts hear first
            // and get B's collider, then B's scripts get A's.
            foreach (var c in a.GetComponents<MonoBehaviour>()) Engine.Send(c, "OnTriggerEnter", cb);
            foreach (var c in b.GetComponents<MonoBehaviour>()) Engine.Send(c, "OnTriggerEnter", ca);
        }
        Engine.Frame(FrameLength);
    }

    static void Show(string name)
    {
        if (name != null)
        {
            var go = Scenes.Find(name);
            if (!go) { Console.WriteLine("unknown name: " + name); return; }
            Console.WriteLine(Describe(go) + (go.activeInHierarchy ? "" : " (inactive)") + " at " + go.transform.position);
            foreach (var c in go.GetComponents<MonoBehaviour>())
                foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    if (f.FieldType.IsPrimitive || f.FieldType == typeof(string) || f.FieldType == typeof(Material))
                        Console.WriteLine("  " + f.Name + " = " + (f.GetValue(c) is Material m ? m.color : f.GetValue(c)));
            return;
        }
        foreach (var go in Engine.Objects.Where(o => o.activeInHierarchy))
            Console.WriteLine(Describe(go));
        Console.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)));
    }

    static string Describe(GameObject go)
    {
        // The first matching arm wins, so the specific components are matched before the Behaviour
        // arm, which only names a disabled type. A disabled Camera therefore still shows its field
        // of view, and a Transform or an enabled plain script adds nothing.
        var parts = go.GetComponents<Component>().Select(c => c switch
        {
            Text t => "\"" + t.text + "\" " + t.color + (t.enabled ? "" : " hidden"),
            Image i => "image " + i.color + " fill " + i.fillAmount.ToString("F3", CultureInfo.InvariantCulture),
            Button b => b.interactable ? "" : "not interactable",
            Animator an => string.Join(" ", an.bools.Where(p => p.Value).Select(p => p.Key)),
            Camera cam => "camera fov " + cam.fieldOfView.ToString("F1", CultureInfo.InvariantCulture),
            Light l => "light " + l.intensity,
            Rigidbody r => r.isKinematic ? "held" : "",
            Collider col => col.enabled ? "" : "collider off",
            MapMarker mm => mm.isActive ? "" : "marker off",
            RCC_CarControllerV3 car => car.engineRunning ? "engine on" : "engine off",
            MetirialPicker mp => "paint " + mp.carMat.color,
            Behaviour be => be.enabled ? "" : be.GetType().Name + " off",
            _ => "",
        });
        // Empty parts are dropped: a kinematic PlayerCar with its engine off and everything else
        // enabled reads PlayerCar held engine off.
        return string.Join(" ", new[] { (go.transform.parent ? go.transform.parent.name + "/" : "") + go.name }.Concat(parts.Where(p => p != "")));
    }
}
