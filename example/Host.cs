// Plays Unity's part from typed commands: keys, frames, button clicks, UI controls, and reading the scene back.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    readonly TextWriter output;
    /// <summary>
    /// The log line still waiting to be printed, null when none is pending; repeats counts how many
    /// times in a row it has come.
    /// </summary>
    string last;
    int repeats;

    public Host(TextWriter output) => this.output = output;

    /// <summary>
    /// Application.Quit sets this in the game; Frames stops stepping and Program stops reading
    /// commands once it is true.
    /// </summary>
    public bool Done => EngineHost.QuitRequested;

    /// <summary>Starts afresh and loads build index 0.</summary>
    public void Start()
    {
        // Reset comes first so the handlers set next don't run alongside leftovers from an earlier
        // run; the scenes must be registered before Load looks up build index 0.
        EngineHost.Reset();
        EngineHost.LogSink = Log;
        EngineHost.SceneStarting = scene => Log("scene " + scene);
        Scenes.Register();
        EngineHost.Load(0);
        Flush();
    }

    /// <summary>Prints a log line; a run of identical lines prints once with (xN).</summary>
    void Log(string line)
    {
        // A line is held until a different one arrives: logging a, a, b prints "a (x2)" when b
        // comes, and b waits for the next change or Flush.
        if (line == last) { repeats++; return; }
        Flush();
        last = line;
        repeats = 1;
    }

    void Flush()
    {
        if (last != null) output.WriteLine(repeats > 1 ? $"{last} (x{repeats})" : last);
        last = null;
    }

    public void Execute(string line)
    {
        // Everything from '#' on is a comment; the rest splits on runs of spaces, so "set X.f
        // hello  there # note" gives args X.f, hello, there and rest "hello there".
        int hash = line.IndexOf('#');
        var words = (hash >= 0 ? line.Substring(0, hash) : line).Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        var args = words.Skip(1).ToArray();
        string rest = string.Join(" ", args.Skip(1));
        try
        {
            // A missing argument throws IndexOutOfRangeException and a bad number or key name
            // throws a parse exception; both reach the catch below and are logged.
            switch (words[0])
            {
                case "hold": foreach (var k in args) EngineHost.Hold(Key(k)); break;
                case "release": foreach (var k in args) EngineHost.Release(Key(k)); break;
                // The key is held over one frame so GetKeyDown sees it, then released over another
                // so GetKeyUp does; Input.Step compares held keys with the previous frame's.
                case "press":
                    foreach (var k in args) EngineHost.Hold(Key(k));
                    Frames(1);
                    foreach (var k in args) EngineHost.Release(Key(k));
                    Frames(1);
                    break;
                // Seconds become whole frames: "wait 1" is 1 / 0.02 = 50 frames, and a negative
                // time steps nothing.
                case "wait": Frames((int)Math.Round(float.Parse(args[0], CultureInfo.InvariantCulture) / EngineHost.Frame)); break;
                case "click": Click(args[0], rest); break;
                case "set": Set(args[0], rest); break;
                case "show": Show(args[0]); break;
                // A number picks a build index and anything else a scene name; unlike
                // SceneManager.LoadScene, this loads at once instead of at the end of a frame.
                case "load": EngineHost.Load(int.TryParse(args[0], out int i) ? i : args[0]); break;
                default: Log("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e)
        {
            Log("cannot " + line.Trim() + ": " + e.Message);
        }
        Flush();
    }

    /// <summary>
    /// Names match KeyCode members without regard to case, so "space" and "Space" both work.
    /// </summary>
    static KeyCode Key(string name) => Enum.Parse<KeyCode>(name, true);

    void Frames(int n)
    {
        for (int i = 0; i < n && !Done; i++) EngineHost.Step();
    }

    /// <summary>
    /// Searches the game's assembly first and then the engine's, by simple name only; the first
    /// match wins.
    /// </summary>
    static Type TypeNamed(string name) =>
        new[] { typeof(GameManager).Assembly, typeof(EngineHost).Assembly }.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name)
        ?? throw new ArgumentException("no type " + name);

    static Component First(Type type) => EngineHost.Live<Component>().FirstOrDefault(type.IsInstanceOfType);

    static MemberInfo Member(Type type, string name)
    {
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        // GetField and GetProperty don't return private members declared on base classes, so each
        // base type is searched in turn; a field wins over a property of the same name.
        for (var t = type; t != null; t = t.BaseType)
        {
            var m = (MemberInfo)t.GetField(name, all) ?? t.GetProperty(name, all);
            if (m != null) return m;
        }
        throw new ArgumentException($"no {name} in {type.Name}");
    }

    static object Get(MemberInfo m, object target) => m is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)m).GetValue(target);

    /// <summary>Calls a method on the first active object of a type, as a UI button does.</summary>
    void Click(string what, string arg)
    {
        var parts = what.Split('.');
        var type = TypeNamed(parts[0]);
        var target = First(type) ?? throw new ArgumentException("no active " + parts[0]);
        var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == parts[1])
            ?? throw new ArgumentException($"no method {parts[1]} in {parts[0]}");
        var ps = method.GetParameters();
        // Only the first parameter is filled, converted from the rest of the command: with an int
        // parameter, "click T.M 3" passes 3. A method with more parameters fails to invoke, and
        // Execute logs the failure.
        var args = ps.Length == 0 ? null : new[] { Convert.ChangeType(arg, ps[0].ParameterType, CultureInfo.InvariantCulture) };
        EngineHost.Call(target, method, args);
    }

    /// <summary>Works a field's UI control as a person would.</summary>
    void Set(string what, string value)
    {
        var parts = what.Split('.');
        var type = TypeNamed(parts[0]);
        object control = Get(Member(type, parts[1]), First(type));
        if (control is Slider slider) slider.value = float.Parse(value, CultureInfo.InvariantCulture);
        else if (control is TMP_InputField input) input.text = value;
        else if (control is TMP_Dropdown dropdown) dropdown.value = int.Parse(value);
        else throw new ArgumentException(what + " is no UI control");
    }

    void Show(string what)
    {
        var parts = what.Split('.');
        var type = TypeNamed(parts[0]);
        if (parts.Length == 1)
        {
            var found = EngineHost.Live<Component>().Where(type.IsInstanceOfType).ToList();
            Log($"{parts[0]}: {found.Count} at " + string.Join(" ", found.Select(c => Position(c.transform.position))));
            return;
        }
        object value = First(type);
        var owner = type;
        foreach (var name in parts.Skip(1))
        {
            var m = Member(owner, name);
            value = Get(m, value);
            // Each next name is looked up on the runtime type of the value just read; after a
            // null, the lookup is on object and throws.
            owner = value?.GetType() ?? typeof(object);
        }
        Log($"{what} = {Format(value)}");
    }

    static string Position(Vector3 p) => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", p.x, p.y);

    static string Format(object value)
    {
        // Order matters: the text and UI cases come before Component, which they also are, and
        // string comes before IEnumerable, which would otherwise print it character by character.
        switch (value)
        {
            case null: return "null";
            case TMP_Text t: return t.text;
            case TMP_InputField i: return i.text;
            case Slider s: return Format(s.value);
            case TMP_Dropdown d: return d.value.ToString();
            case Animator a: return a.ToString();
            case float f: return f.ToString("0.###", CultureInfo.InvariantCulture);
            case string s: return s;
            case GameObject g: return Describe(g.transform);
            case Component c: return Describe(c);
            case IEnumerable list: return string.Join(", ", list.Cast<object>().Select(Format));
            default: return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    static string Describe(Component c)
    {
        var g = c.gameObject;
        string text = (g.activeInHierarchy ? "active " : "inactive ") + Position(c.transform.position);
        var sr = g.GetComponent<SpriteRenderer>();
        if (sr != null && sr.sprite != null) text += " sprite " + sr.sprite.name;
        if (c is Image image) text += (image.sprite != null ? " sprite " + image.sprite.name : "") + " color " + image.color;
        return text;
    }
}
