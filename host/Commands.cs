// The typed commands of the console host, one a line (listed in the README); the tests use them too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Runs console command lines against the engine host, finding scene objects by name and reaching
/// their components and bound contexts through reflection. Execute splits a line into words, Run
/// picks the action from the first word, and faults are turned into a single printed "! " line. The
/// input-like commands (click, tab, slot, send) first register a tap and one engine step, and most
/// commands end with one more step. Show builds a text snapshot of the open panels, bound values,
/// audio, fonts, rig, player and tutorial, which Values and Text format.
/// </summary>
public static class Commands
{
    /// <summary>Forgets everything, points the save at dataPath and starts scene Level0.</summary>
    public static void Boot(string dataPath)
    {
        // Reset comes first; the data path and scene table are set afterwards, so Level0 is loaded
        // with both in place.
        EngineHost.Reset();
        EngineHost.DataPath = dataPath;
        Scenes.Register();
        EngineHost.LoadScene("Level0");
    }

    /// <summary>Runs one command line and returns what it printed ("" for none); a faulty command prints one "! " line.</summary>
    public static string Execute(string line)
    {
        // Splitting on spaces and tabs and dropping empty entries turns "click  A   B" into three
        // words; a blank line or a first word starting with # yields "".
        string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return "";
        // Rejoins the arguments with single spaces as free text for answer and debug, so "answer
        // Yes  please" passes "Yes please".
        string rest = string.Join(" ", w.Skip(1)), result;
        try
        {
            result = Run(w, rest);
        }
        catch (TargetInvocationException e)
        {
            // This exception wraps one thrown inside a reflective Invoke; the inner error is
            // logged with its stack as a Debug error, and nothing is printed or returned.
            Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
            return "";
        }
        catch (Exception e)
        {
            // Reading a word that is not there, such as "wait" with no number, surfaces as
            // IndexOutOfRangeException and is reported as "missing argument".
            result = "! " + line.Trim() + ": " + (e is IndexOutOfRangeException ? "missing argument" : e.Message);
        }
        // Only non-empty text is printed; the same text is returned either way.
        if (result != "") EngineHost.Print(result);
        return result;
    }

    static string Run(string[] w, string rest)
    {
        string result = "";
        // a button is a touch too, but letting go of a held button is not a new one
        if (w[0] == "click" && !w[2].EndsWith("Release") || w[0] == "tab" || w[0] == "slot" || w[0] == "send") { EngineHost.Tap(); EngineHost.Step(); }
        switch (w[0])
        {
            // Advances the engine by the given seconds and returns without the closing step.
            case "wait": EngineHost.Run(Num(w[1])); return "";
            case "press": case "release": EngineHost.SetKey(w[1], w[0] == "press"); break;
            case "tap": EngineHost.Tap(); break;
            case "click": result = Click(Find(w[1]), w[2], w.Skip(3).ToArray()); break;
            case "tab":
                // The btn_ prefix is optional, so "tab Shop" and "tab btn_Shop" find the same
                // object.
                UIToggle t = Find(w[1].StartsWith("btn_") ? w[1] : "btn_" + w[1]).GetComponent<UIToggle>();
                t.value = true;
                t.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                break;
            case "slot":
                // Slots match on exact local position with z set to 0, so "slot 1.5 -2" needs a
                // slot at (1.5, -2, 0). On a miss, the error lists the slots that exist.
                Vector3 at = new Vector3(Num(w[1]), Num(w[2]), 0);
                ExtensionControl slot = Live<ExtensionControl>().FirstOrDefault(s => s.transform.localPosition == at);
                if (slot == null) throw new Exception("no slot there; slots: " + SlotList());
                slot.OnClickExtensio();
                break;
            case "send":
                GameObject go = Find(w[1]);
                // The receiving method is looked up only to learn its first parameter's type for
                // converting w[3]; words after w[3] are ignored.
                MethodInfo m = go.GetComponents<MonoBehaviour>().Select(c => EngineHost.FindMethod(c.GetType(), w[2])).FirstOrDefault(x => x != null);
                if (m == null) throw new Exception("no receiver " + w[2]);
                go.SendMessage(w[2], w.Length > 3 ? Arg(w[3], m.GetParameters()[0].ParameterType) : null, SendMessageOptions.DontRequireReceiver);
                break;
            case "answer": EtceteraAndroid.Answer(rest); break;
            case "debug": EngineHost.QueueGuiClick(rest); break;
            // show, load and quit return at once, skipping the closing step.
            case "show": return Show();
            case "load": EngineHost.LoadScene(w[1]); return "";
            case "quit": Application.Quit(); return "";
            default: throw new Exception("unknown command; commands: wait press release tap click tab slot send answer debug show load quit");
        }
        // Every command that breaks out of the switch ends with one engine step, so its effects
        // are visible before the next line runs.
        EngineHost.Step();
        return result;
    }

    /// <summary>The named live object, active ones first; null when none.</summary>
    public static GameObject Named(string name)
    {
        // Inactive objects are still found, but an active object with the same name wins.
        return EngineHost.Objects.Where(g => g.name == name).OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();
    }

    static GameObject Find(string name)
    {
        GameObject go = Named(name);
        if (go == null) throw new Exception("no object " + name);
        return go;
    }

    static float Num(string s)
    {
        // The invariant culture makes "0.5" parse with a dot whatever the machine's locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static object Arg(string s, Type t)
    {
        // Enum names match ignoring case; other types go through Convert, so "3" becomes an int
        // and "true" a bool.
        return t.IsEnum ? Enum.Parse(t, s, true) : Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

    /// <summary>Calls path (members and [index]es, then a public method) on a component of go or on its Context (bound
    /// commands only while the panel is shown); a button's object also gets OnClick.</summary>
    static string Click(GameObject go, string path, string[] args)
    {
        // The last part of the path is the method name, and the earlier parts are members walked
        // from the root: "Items[2].Buy" reads Items, takes item 2, then calls Buy.
        string[] parts = path.Split('.');
        foreach (Component c in go.GetComponents<Component>())
            foreach (object root in new[] { c, Member(c, "Context") })
            {
                object target = root;
                for (int i = 0; i < parts.Length - 1 && target != null; i++) target = Member(target, parts[i]);
                // A method matches on name and argument count, and property setters are excluded.
                // When overloads share a count, the first in GetMethods order is taken.
                MethodInfo m = target == null ? null : target.GetType().GetMethods().FirstOrDefault(x => x.Name == parts.Last() && x.GetParameters().Length == args.Length && !(x.IsSpecialName && x.Name.StartsWith("set_")));
                if (m == null) continue;
                // A method reached through Context counts only while no ancestor panel's tween is
                // out.
                if (root != c && !Open(c.transform)) throw new Exception(go.name + " is not brought in");
                ParameterInfo[] ps = m.GetParameters();
                object r = m.Invoke(target, args.Select((a, i) => Arg(a, ps[i].ParameterType)).ToArray());
                // An object carrying ButtonAudio also gets OnClick, as a real press would send it,
                // unless OnClick was the method just called.
                if (m.Name != "OnClick" && go.GetComponent<ButtonAudio>() != null) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                return r == null ? "" : "= " + Text(r);
            }
        throw new Exception("no " + path + " with " + args.Length + " argument(s) on " + go.name);
    }

    /// <summary>A public field or property, with an optional [index] into a list or an NData collection; null when missing.</summary>
    static object Member(object o, string part)
    {
        if (o == null) return null;
        int b = part.IndexOf('[');
        string name = b < 0 ? part : part.Substring(0, b);
        PropertyInfo p = o.GetType().GetProperty(name);
        FieldInfo f = o.GetType().GetField(name);
        // Indexed properties are ignored, and a property takes precedence over a field with the
        // same name.
        object v = p != null && p.GetIndexParameters().Length == 0 ? p.GetValue(o) : f != null ? f.GetValue(o) : null;
        if (v == null || b < 0) return v;
        // With "Items[3]", the index is 3. A value with GetItem is asked directly; otherwise it is
        // read as an IList, where an index past the end gives null.
        int index = int.Parse(part.Substring(b + 1).TrimEnd(']'));
        MethodInfo get = v.GetType().GetMethod("GetItem");
        return get != null ? get.Invoke(v, new object[] { index }) : index < ((IList)v).Count ? ((IList)v)[index] : null;
    }

    static IEnumerable<T> Live<T>()
    {
        return EngineHost.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>());
    }

    /// <summary>The extension slots on offer, "x,y" each.</summary>
    public static string SlotList()
    {
        return string.Join(" ", Live<ExtensionControl>().Select(s => Pos(s.transform)));
    }

    static string Pos(Transform t)
    {
        // Only x and y are shown, formatted by Text, so (1.5, -2, 0) prints "1.5,-2".
        return Text(t.localPosition.x) + "," + Text(t.localPosition.y);
    }

    /// <summary>True unless the object or a parent carries a tween that is out (its panel is not shown).</summary>
    static bool Open(Transform t)
    {
        // Any ancestor with an out tween closes the whole chain below it.
        for (; t != null; t = t.parent)
            if (t.GetComponent<UIPlayTween>() != null && !t.GetComponent<UIPlayTween>().isIn) return false;
        return true;
    }

    /// <summary>What the open panels show: every bound view not inside a tween that is out, then music, fonts, the rig, the saved player and the tutorial step.</summary>
    static string Show()
    {
        List<string> lines = new List<string>();
        string head = "[" + Application.loadedLevelName + (Time.timeScale == 0 ? ", time stopped" : "") + "] open: " + string.Join(" ", Live<UIPlayTween>().Where(t => t.isIn).Select(t => t.name));
        if (EtceteraAndroid.pendingButtons != null) head += "; alert waits for: " + string.Join(" | ", EtceteraAndroid.pendingButtons);
        lines.Add(head);
        foreach (NguiRootContext v in Live<NguiRootContext>())
        {
            // A view is listed only when it is bound and sits inside no out tween.
            if (v.Context != null && Open(v.transform)) lines.Add(v.name + ": " + Values(v.Context));
        }
        AudioManager audio = Live<AudioManager>().FirstOrDefault();
        if (audio != null && audio.BgmSource.clip != null)
            lines.Add("music: " + audio.BgmSource.clip.name + (audio.BgmSource.isPlaying ? " playing" : " stopped") + "; sounds on: "
                + string.Join(" ", audio.GetComponentsInChildren<AudioSource>().Where(a => a != audio.BgmSource && a.isPlaying).Select(a => a.name)));
        // Each font is named by its first font name, falling back to the asset name, and
        // duplicates are dropped.
        string fonts = string.Join(" ", Live<LabelControl>().Select(l => l.GetComponent<UILabel>().trueTypeFont).Where(f => f != null)
            .Select(f => f.fontNames.FirstOrDefault() ?? f.name).Distinct());
        if (fonts != "") lines.Add("fonts: " + fonts);
        if (EngineHost.guiLabels.Count > 0) lines.Add("overlay: " + string.Join(" ", EngineHost.guiLabels));
        DrillerControl d = Live<DrillerControl>().FirstOrDefault();
        if (d != null)
            lines.Add("rig: heat=" + Text(d.CurrentHeat) + "/" + DrillerControl.MaxHeat + " ore=" + d.CurrentOre + " sum=" + d.SumOre + " distance=" + d.Distance
                + " level=" + d.Level + " units=[" + string.Join(" ", d.Units.Concat(d.Engins).Select(u => u.name + "@" + Pos(u.transform))) + "]"
                + (Live<ExtensionControl>().Any() ? " slots=[" + SlotList() + "]" : ""));
        PlayerInfo pi = Live<PlayerInfo>().FirstOrDefault();
        if (pi != null) lines.Add("player: " + Values(pi.player));
        TutorialManager tm = Live<TutorialManager>().FirstOrDefault();
        if (tm != null && tm.CurrentStep != TutorialSteps.none) lines.Add("tutorial: " + tm.CurrentStep);
        return string.Join("\n", lines);
    }

    /// <summary>A context's bound values: name=value, a true flag as its name; false, empty and null left out; collection items one a line.</summary>
    static string Values(object ctx)
    {
        List<string> parts = new List<string>();
        // Sorting on GetItem puts plain values first and collections last, because a collection's
        // items spill onto the following lines.
        foreach (PropertyInfo p in ctx.GetType().GetProperties().OrderBy(x => x.PropertyType.GetMethod("GetItem") != null))
        {
            if (p.GetIndexParameters().Length > 0 || p.PropertyType.Name.StartsWith("Property")) continue;
            object v = p.GetValue(ctx);
            // A true flag shows as its bare name; false, null and "" are left out.
            if (v is bool flag) { if (flag) parts.Add(p.Name); }
            else if (v != null && !"".Equals(v)) parts.Add(p.Name + "=" + Text(v));
        }
        return string.Join(" ", parts);
    }

    static string Text(object v)
    {
        // Floats keep at most two decimals: 3.14159 gives "3.14" and 2 gives "2".
        if (v is float f) return f.ToString("0.##", CultureInfo.InvariantCulture);
        // Strings containing a space or newline are quoted with newlines escaped, so that a line
        // of show stays a line.
        if (v is string s) return s.Contains(" ") || s.Contains("\n") ? "\"" + s.Replace("\n", "\\n") + "\"" : s;
        MethodInfo get = v.GetType().GetMethod("GetItem");
        if (get == null) return v.ToString();
        List<string> items = new List<string>();
        // Items are fetched from index 0 until GetItem returns null, so the output is the count
        // followed by indented lines, e.g. "2\n  [0] …\n  [1] …".
        for (object item; (item = get.Invoke(v, new object[] { items.Count })) != null; ) items.Add("\n  [" + items.Count + "] " + Values(item));
        return items.Count + string.Concat(items);
    }
}
