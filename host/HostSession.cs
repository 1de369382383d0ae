// The start: builds the scene as Unity would load it, runs the frames, delivers typed clicks and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HostSession
{
    // a frame is 0.02 s: at speed 1 a day takes 20 frames (TurnBased steps Speed * 0.02 a frame up to 0.4)
    public const float FrameTime = 0.02f;

    /// <summary>
    /// Filled through Engine.Output, which Start points at its Add; Run clears it before each
    /// command, so it holds only what that command caused.
    /// </summary>
    readonly List<string> printed = new List<string>();

    public List<string> Printed { get { return printed; } }

    // the scene: a GameObject with Game (which brings GameDataManager and TurnBased) and one with MusicManager
    public void Start()
    {
        // Invariant culture makes numbers that the game formats or parses without naming a culture
        // look the same on every machine, so printed screens stay comparable.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        Engine.Output = printed.Add;
        new GameObject("Game").AddComponent<Game>();
        new GameObject("MusicManager").AddComponent<MusicManager>();
        Frames(1);
    }

    public void Frames(int count)
    {
        // The quit flag is checked before every frame, so count is an upper bound; zero or a
        // negative count runs no frame.
        for (int i = 0; i < count && !Engine.QuitRequested; i++)
        {
            Engine.Frame(FrameTime);
        }
    }

    // Runs one typed line and returns what the screen shows after it, with what was printed meanwhile.
    public string Run(string line)
    {
        // Lines starting with # are only echoed: nothing runs, printed is kept and no screen
        // follows.
        if (line.TrimStart().StartsWith("#"))
        {
            return "> " + line + Environment.NewLine;
        }
        printed.Clear();
        // Output order is the echoed command, an error line marked with !, the full screen, then
        // everything printed while the command ran.
        string error = Execute(line);
        StringBuilder sb = new StringBuilder();
        sb.Append("> ").AppendLine(line);
        if (error != null)
        {
            sb.AppendLine("! " + error);
        }
        sb.Append(Screen());
        foreach (string p in printed)
        {
            sb.AppendLine(p);
        }
        return sb.ToString();
    }

    /// <summary>
    /// Returns null on success and otherwise a message for Run to show; a blank line runs nothing,
    /// which lets Program show the first screen with Run(string.Empty).
    /// </summary>
    string Execute(string line)
    {
        List<string> words = Split(line);
        if (words.Count == 0)
        {
            return null;
        }
        switch (words[0])
        {
            case "click":
                if (words.Count < 3)
                {
                    return "click <path or component> <handler> [argument]";
                }
                return Click(words[1], words[2], words.Count > 3 ? words[3] : null);
            case "type":
                if (words.Count < 2)
                {
                    return "type <path> <text>";
                }
                // The words after the path are joined with single spaces, so runs of spaces
                // survive only inside quotes, as in type a "x  y".
                return Type(words[1], string.Join(" ", words.Skip(2)));
            case "frames":
                int n;
                if (words.Count < 2 || !int.TryParse(words[1], out n))
                {
                    return "frames <count>";
                }
                Frames(n);
                return null;
            default:
                return "unknown command: " + words[0];
        }
    }

    /// <summary>
    /// Splits on whitespace outside double quotes; quote marks are dropped but start a word, so ""
    /// gives an empty word and ab"c d" gives the single word abc d. An unclosed quote runs to the
    /// end of the line.
    /// </summary>
    static List<string> Split(string line)
    {
        List<string> words = new List<string>();
        StringBuilder cur = null;
        bool quoted = false;
        foreach (char ch in line.Trim())
        {
            if (ch == '"')
            {
                quoted = !quoted;
                cur = cur ?? new StringBuilder();
            }
            else if (char.IsWhiteSpace(ch) && !quoted)
            {
                if (cur != null)
                {
                    words.Add(cur.ToString());
                    cur = null;
                }
            }
            else
            {
                (cur = cur ?? new StringBuilder()).Append(ch);
            }
        }
        if (cur != null)
        {
            words.Add(cur.ToString());
        }
        return words;
    }

    // A click on an active object: it becomes the selected object, a Toggle there flips, and the handler runs on
    // the nearest component (on it or a parent) that has it. A component type alone names the one object that has it.
    public string Click(string target, string handler, string argument)
    {
        GameObject go = Resolve(target);
        if (go == null)
        {
            return "no such object: " + target;
        }
        if (!go.activeInHierarchy)
        {
            return "not shown: " + target;
        }
        // Only the first Selectable on the clicked object is checked; a disabled one stops the
        // click before anything changes.
        Selectable sel = go.Components.OfType<Selectable>().FirstOrDefault();
        if (sel != null && !sel.interactable)
        {
            return "not clickable: " + target;
        }
        // Walks from the clicked object up through its parents, and on each through its components
        // in order; the first public instance method with that name and no parameter (no argument
        // given) or one parameter (argument given) wins.
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            foreach (Component c in t.gameObject.Components)
            {
                MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .FirstOrDefault(x => x.Name == handler && x.GetParameters().Length == (argument == null ? 0 : 1));
                if (m == null)
                {
                    continue;
                }
                object[] args;
                try
                {
                    args = argument == null ? null : new object[] { Convert(argument, m.GetParameters()[0].ParameterType) };
                }
                catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException || e is InvalidCastException)
                {
                    return "not a " + m.GetParameters()[0].ParameterType.Name + " argument for " + handler + ": " + argument;
                }
                // Selection and the toggle flip happen only after a handler is found and its
                // argument converted, and the flip comes before the handler, so the handler reads
                // the new isOn.
                EventSystem.current.SetSelectedGameObject(go);
                Toggle toggle = sel as Toggle;
                if (toggle != null)
                {
                    toggle.isOn = !toggle.isOn;
                }
                Engine.Invoke(m, c, args);
                return null;
            }
        }
        return "no handler " + handler + " at " + target;
    }

    /// <summary>
    /// Strings pass through, enums parse by name or number with matching case, bool is true only
    /// for "1" or "true" with any other text false, and other types go through ChangeType with
    /// invariant culture, so "1.5" becomes a float.
    /// </summary>
    static object Convert(string argument, System.Type type)
    {
        if (type == typeof(string))
        {
            return argument;
        }
        if (type.IsEnum)
        {
            return Enum.Parse(type, argument);
        }
        if (type == typeof(bool))
        {
            return argument == "1" || argument == "true";
        }
        return System.Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Unlike Click, the object need not be shown or interactable: the text of the first InputField
    /// on it is replaced directly.
    /// </summary>
    public string Type(string path, string text)
    {
        GameObject go = Resolve(path);
        InputField field = go == null ? null : go.Components.OfType<InputField>().FirstOrDefault();
        if (field == null)
        {
            return "no input field at " + path;
        }
        field.text = text;
        return null;
    }

    // a path from a top object ("Game/funcUI/top/time"; name#k is the k-th of siblings with one name), or a component type
    public GameObject Resolve(string target)
    {
        // The first part is looked up among the roots only; when it misses and the target has no
        // slash, every object, shown or not, is searched for a component whose type name equals
        // the target, returned only if exactly one object has it. A root with that name wins.
        string[] parts = target.Split('/');
        GameObject node = Pick(Engine.Roots, parts[0]);
        if (node == null && parts.Length == 1)
        {
            List<GameObject> owners = Engine.Roots.SelectMany(Tree)
                .Where(g => g.Components.Any(c => c.GetType().Name == target)).ToList();
            return owners.Count == 1 ? owners[0] : null;
        }
        for (int i = 1; i < parts.Length && node != null; i++)
        {
            node = Pick(Children(node), parts[i]);
        }
        return node;
    }

    /// <summary>
    /// name#k skips the first k objects of that name, so time#1 is the second; the # must not be
    /// first and the rest must parse as an integer, otherwise the whole part is the name.
    /// </summary>
    static GameObject Pick(IEnumerable<GameObject> nodes, string part)
    {
        int k = 0;
        int hash = part.LastIndexOf('#');
        if (0 < hash && int.TryParse(part.Substring(hash + 1), out k))
        {
            part = part.Substring(0, hash);
        }
        return nodes.Where(x => x.name == part).Skip(k).FirstOrDefault();
    }

    static IEnumerable<GameObject> Children(GameObject go)
    {
        for (int i = 0; i < go.transform.childCount; i++)
        {
            yield return go.transform.GetChild(i).gameObject;
        }
    }

    static IEnumerable<GameObject> Tree(GameObject go)
    {
        return new[] { go }.Concat(Children(go).SelectMany(Tree));
    }

    // the panels (the game's components), buttons, texts, input fields and toggles of the active part of the scene, with their paths
    public string Screen()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject root in Engine.Roots)
        {
            Print(root, root.name, sb);
        }
        return sb.ToString();
    }

    static void Print(GameObject go, string path, StringBuilder sb)
    {
        // An object that is not active itself is left out with its whole subtree; roots are
        // checked here too, so only active branches appear.
        if (!go.activeSelf)
        {
            return;
        }
        foreach (Component c in go.Components)
        {
            Text text = c as Text;
            InputField input = c as InputField;
            Toggle toggle = c as Toggle;
            // Each component gives at most one line: a MonoBehaviour from outside the UI assembly
            // shows as a panel by its type name, then Buttons, non-empty Texts (newlines shown as
            // |), InputFields and Toggles in that priority.
            if (c is MonoBehaviour && c.GetType().Assembly != typeof(Text).Assembly)
            {
                sb.Append(path).Append(" [").Append(c.GetType().Name).AppendLine("]");
            }
            else if (c is Button)
            {
                sb.Append(path).AppendLine(((Button)c).interactable ? " [button]" : " [button, disabled]");
            }
            else if (text != null && !string.IsNullOrEmpty(text.text))
            {
                sb.Append(path).Append(": ").AppendLine(text.text.Replace("\n", " | "));
            }
            else if (input != null)
            {
                sb.Append(path).Append(" [input]: ").AppendLine(input.text);
            }
            else if (toggle != null)
            {
                sb.Append(path).Append(toggle.isOn ? " [on]" : " [off]").AppendLine();
            }
        }
        // Siblings get the same name#k numbering that Pick reads, first plain, then #1, #2, so a
        // printed path can be typed back into click or type.
        Dictionary<string, int> seen = new Dictionary<string, int>();
        List<GameObject> children = Children(go).ToList();
        foreach (GameObject child in children)
        {
            int k;
            seen.TryGetValue(child.name, out k);
            seen[child.name] = k + 1;
            string name = k == 0 ? child.name : child.name + "#" + k;
            Print(child, path + "/" + name, sb);
        }
    }
}
