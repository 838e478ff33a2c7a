// The host's part (Unity's): loads the scene, runs its frames and feeds it the player's taps, the
// stick, contacts and time, one typed command a line, then prints what changed on the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
    public static void Main()
    {
        // Switches the whole run to the invariant culture, so culture-sensitive formatting and
        // parsing do not depend on the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var host = new Host();
        string line;
        while ((line = Console.ReadLine()) != null) host.Run(line);
    }
}

/// <summary>
/// Holds the last snapshot of the screen; each command runs, then one frame runs, then only the
/// differences from that snapshot are printed.
/// </summary>
public class Host
{
    /// <summary>
    /// One frame of a sixtieth of a second is used for every frame, and wait turns its seconds into
    /// a count of these frames.
    /// </summary>
    public const float Step = 1f / 60;
    /// <summary>
    /// Keys are an object's name for its on or off entry, or its name plus a suffix such as " text"
    /// for a detail; the owner is kept so Run can tell whether a vanished key should print as
    /// hidden.
    /// </summary>
    Dictionary<string, (GameObject owner, string value)> screen;

    /// <summary>
    /// One frame runs before the first snapshot so that Start and the first Update have already set
    /// the texts; the listing then skips each object's own on/off entry and anything owned by an
    /// inactive object.
    /// </summary>
    public Host()
    {
        Scene.Load();
        Engine.Frame(Step);
        screen = Screen();
        Console.WriteLine("Scene loaded. On screen:");
        foreach (var entry in screen.Where(e => e.Key != e.Value.owner.name && e.Value.owner.activeInHierarchy))
            Console.WriteLine($"{entry.Key}: {entry.Value.value}");
    }

    /// <summary>
    /// Looks up by exact name in the order the objects were made, so with a duplicate name the
    /// earlier object wins and null means no match.
    /// </summary>
    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    // Runs one command; after it, one frame and the changes on the screen.
    public void Run(string line)
    {
        // A null separator array splits on any whitespace, and RemoveEmptyEntries collapses runs
        // of it.
        var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # do nothing at all, not even a frame.
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        string error;
        // Reflection wraps an exception from an invoked method in TargetInvocationException, so
        // its inner type and message are reported; a FormatException from parsing a number is
        // reported as its message.
        try { error = Execute(words); }
        catch (TargetInvocationException e) { error = $"{e.InnerException.GetType().Name}: {e.InnerException.Message}"; }
        catch (FormatException e) { error = e.Message; }
        // On any error no frame runs and the old snapshot stays, so the next command's changes are
        // still measured against it.
        if (error != null)
        {
            Console.WriteLine(error);
            return;
        }
        Engine.Frame(Step);
        var now = Screen();
        // Prints keys that are new and keys whose value changed.
        foreach (var entry in now.Where(e => !screen.TryGetValue(e.Key, out var old) || old.value != e.Value.value))
            Console.WriteLine($"{entry.Key}: {entry.Value.value}");
        // A vanished key prints as hidden only while its owner is still active, for instance a
        // Text that was disabled; an object switched off shows up instead through its own entry
        // turning to off.
        foreach (var entry in screen.Where(e => !now.ContainsKey(e.Key) && e.Value.owner.activeInHierarchy))
            Console.WriteLine($"{entry.Key}: hidden");
        screen = now;
    }

    /// <summary>
    /// Returns null on success or a message to print; a guard that fails, or a break out of the
    /// switch, ends in the usage message.
    /// </summary>
    string Execute(string[] words)
    {
        // Index of the first word after the command; Take moves it past each name it consumes.
        int next = 1;
        switch (words[0])
        {
            // For example, "click PlayButton" leaves next at 2, which equals the length, so it
            // presses; "click Shop1 M 2" stops the name at Shop1 and calls M with "2".
            case "click" when words.Length > 1:
                var target = Take(words, ref next);
                if (target == null) return "no object named " + words[1];
                if (next == words.Length) return Press(target);
                // Three or more words after the name mean too many arguments, and the command
                // falls through to the usage message.
                if (next + 2 < words.Length) break;
                return Call(target, words[next], next + 1 < words.Length ? words[next + 1] : null);
            // Both names may contain spaces; the first Take consumes the longest matching run, and
            // the second must end exactly at the last word.
            case "hit" when words.Length > 2:
                var a = Take(words, ref next);
                var b = Take(words, ref next);
                if (a == null || b == null || next != words.Length) return "no object named " + (a == null ? words[1] : words[words.Length - 1]);
                return Engine.Contact(a, b) ? null : $"no contact: {a.name} or {b.name} is off";
            case "stick" when words.Length == 3:
                // The axis name is a single word; invalid number text throws a FormatException,
                // which Run reports.
                CrossPlatformInputManager.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                return null;
            case "touch" when words.Length == 2 && (words[1] == "down" || words[1] == "up"):
                Input.Touch(words[1] == "down");
                return null;
            case "wait" when words.Length == 2:
                // For example, wait 0.5 gives 0.5 / (1/60) = 30 frames, and wait 0.01 gives 0.6,
                // which rounds to 1; zero or a negative number runs none. Run then adds its own
                // frame.
                for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Step); i > 0; i--) Engine.Frame(Step);
                return null;
            case "inspect" when words.Length > 1:
                var o = Take(words, ref next);
                // The error quotes every word after the command, because extra words after a valid
                // name also fail here.
                if (o == null || next != words.Length) return "no object named " + string.Join(" ", words.Skip(1));
                Inspect(o);
                return null;
        }
        // Also reached when a known command has the wrong number of words.
        return "unknown command: " + string.Join(" ", words) + " (click, hit, stick, touch, wait, inspect)";
    }

    // The longest run of words from next that names an object (names may hold spaces).
    static GameObject Take(string[] words, ref int next)
    {
        // Tries the longest run first: for "hit Main Camera Blood" with next = 1, "Main Camera
        // Blood" fails, then "Main Camera" matches and next becomes 3. On no match, next is left
        // unchanged.
        for (int end = words.Length; end > next; end--)
        {
            var o = Find(string.Join(" ", words, next, end - next));
            if (o == null) continue;
            next = end;
            return o;
        }
        return null;
    }

    /// <summary>
    /// Checks in order that the object has a button, that it is active in the hierarchy, and that
    /// the button is interactable; onClick runs only if all three pass.
    /// </summary>
    static string Press(GameObject o)
    {
        var button = o.GetComponent<Button>();
        if (button == null) return o.name + " is not a button";
        if (!o.activeInHierarchy) return o.name + " is not on the screen";
        if (!button.interactable) return o.name + " is not usable";
        button.onClick.Invoke();
        return null;
    }

    // A button's onClick: the public method of the object or of its first component that has it.
    static string Call(GameObject o, string method, string arg)
    {
        // Accepts at most one argument, so only methods with zero or one parameter can match.
        int count = arg == null ? 0 : 1;
        // The GameObject itself is searched first, then its components in order; the first type
        // with a public instance method of that name and parameter count wins.
        foreach (object target in new object[] { o }.Concat(o.GetComponents<Component>()))
        {
            var m = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == method && !x.IsGenericMethodDefinition && x.GetParameters().Length == count);
            if (m == null) continue;
            // The single argument is converted to whatever type the chosen method's parameter has.
            m.Invoke(target, count == 0 ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) });
            return null;
        }
        return $"{o.name} has no public method {method} taking {count} value{(count == 1 ? "" : "s")}";
    }

    static object Convert(string text, Type type)
    {
        // Vectors are given as comma-separated numbers, and missing parts are padded with zeros:
        // "1,2" as a Vector3 is (1, 2, 0), "3" as a Vector2 is (3, 0). Any extra parts are
        // ignored.
        if (type == typeof(Vector2) || type == typeof(Vector3))
        {
            var v = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).Concat(new[] { 0f, 0f }).ToArray();
            return type == typeof(Vector2) ? new Vector2(v[0], v[1]) : (object)new Vector3(v[0], v[1], v[2]);
        }
        // Types that cannot be converted from text raise InvalidCastException, which is rethrown
        // as FormatException so that Run prints it; ChangeType's own FormatException passes
        // through unchanged.
        try { return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture); }
        catch (InvalidCastException) { throw new FormatException($"cannot read {text} as {type.Name}"); }
    }

    // The public fields of each component, as the editor's inspector shows them; for the engine's
    // own components, their public values.
    static void Inspect(GameObject o)
    {
        // Shows activeSelf, the object's own flag, even when a parent is off; "in" followed by the
        // parent's name appears only when the object has a parent.
        Console.WriteLine($"{o.name}: {(o.activeSelf ? "on" : "off")}, tag {o.tag}{(o.transform.parent ? ", in " + o.transform.parent.name : "")}");
        foreach (var c in o.GetComponents<Component>())
        {
            var type = c.GetType();
            // Public instance fields are listed for every component, including scripts.
            var values = type.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => (f.Name, value: f.GetValue(c)));
            // Only types from the engine's own assembly also get their public, non-indexed
            // properties, leaving out those declared on Component and Object themselves.
            if (type.Assembly == typeof(Component).Assembly)
                values = values.Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object) && p.GetIndexParameters().Length == 0)
                    .Select(p => (p.Name, value: p.GetValue(c))));
            Console.WriteLine($"  {type.Name}: " + string.Join(", ", values.Select(v => v.Name + " = " + Show(v.value))));
        }
    }

    /// <summary>
    /// Cases are tried in order, so a string is quoted before the IEnumerable case could split it
    /// into characters. Floats keep at most three decimals, so 1.23456 shows as 1.235, and lists
    /// print their items recursively.
    /// </summary>
    static string Show(object value) => value switch
    {
        null => "None",
        string s => "\"" + s + "\"",
        float f => f.ToString("0.###", CultureInfo.InvariantCulture),
        IEnumerable list => "[" + string.Join(", ", list.Cast<object>().Select(Show)) + "]",
        _ => value.ToString(),
    };

    // What the screen shows: objects on or off, and for active ones their texts, sprites, images,
    // buttons, sounds, the camera's mask and size and the rig's position.
    static Dictionary<string, (GameObject owner, string value)> Screen()
    {
        var s = new Dictionary<string, (GameObject owner, string value)>();
        foreach (var o in Engine.Objects)
        {
            // Every object gets an on or off entry from its own flag, even under an inactive
            // parent; with a repeated name, the later object overwrites the earlier one.
            s[o.name] = (o, o.activeSelf ? "on" : "off");
            // Details are collected only for objects active in the hierarchy, so switching an
            // object off drops them.
            if (!o.activeInHierarchy) continue;
            foreach (var c in o.GetComponents<Component>())
            {
                switch (c)
                {
                    // A disabled Text adds no key, which is how its text comes to print as hidden.
                    case Text t when t.enabled: s[o.name + " text"] = (o, "\"" + t.text + "\""); break;
                    case SpriteRenderer r: s[o.name + " sprite"] = (o, $"{r.sprite?.name ?? "none"} {r.color}"); break;
                    case Image i: s[o.name + " image"] = (o, i.enabled ? "on" : "off"); break;
                    case Button b: s[o.name + " button"] = (o, b.interactable ? "usable" : "not usable"); break;
                    case Camera cam:
                        s[o.name + " mask"] = (o, cam.cullingMask.ToString());
                        s[o.name + " size"] = (o, cam.orthographicSize.ToString(CultureInfo.InvariantCulture));
                        break;
                    case CameraControl: s[o.name + " position"] = (o, o.transform.position.ToString()); break;
                    case AudioSource a:
                        s[o.name + " sound"] = (o, a.mute ? "muted" : "on");
                        // Showing the count as well as the name makes a repeat of the same clip
                        // still count as a change.
                        if (a.played.Count > 0) s[o.name + " played"] = (o, $"{a.played.Last()?.name} (#{a.played.Count})");
                        break;
                }
            }
        }
        return s;
    }
}
