// Stands in for the player's screen and fingers (no Unity counterpart by this name): reads commands one
// a line, runs frames of the game clock between them and writes what the screen shows.
//   call [<object>:] <Class>.<method> [argument]
//                                      a scene button: that public method on the scene's object of that class, or
//                                      with <object> (a path or name as show prints it, e.g. one row of a list) on
//                                      the script of that object or of the nearest object above it
//                                      (or on its GameObject, e.g. SetActive false; <Class> may also name an object)
//   set <object> <value>               a Toggle's isOn, a Slider's or Dropdown's value
//   tap [x y]                          press and release at a screen point (default: the middle)
//   press [x y]                        the finger goes down there (default: the middle) and stays; no moment after
//                                      it, so a wait holds it
//   release [x y]                      the finger goes up there (default: where it is); press then release at
//                                      another point is a swipe
//   key <KeyCode>                      a key press, e.g. key Escape (the back key)
//   click <object>                     OnMouseDown on that object's scripts
//   wait <seconds>                     run that much game time
//   show                               every active, non-empty Text with its object's path
//   pref <key>                         a PlayerPrefs value
//   quit                               pause and quit handlers, PlayerPrefs saved, end (also at the end of input)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Runner
    {
        // Game time before the first command (the intro, as a player waits for the home screen), and
        // after every other command but wait and press (a moment for the screen to react).
        const float StartUp = 3f;
        const float Settle = 0.5f;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static void Run(TextReader input, TextWriter output)
        {
            Engine.RunFor(StartUp);
            string line;
            while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                output.WriteLine("> " + line);
                int sp = line.IndexOf(' ');
                string cmd = sp < 0 ? line : line.Substring(0, sp);
                string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
                if (cmd == "quit") break;
                try { Do(cmd, rest, output); }
                catch (Exception e) { output.WriteLine("! " + cmd + ": " + Describe(e)); }
                if (cmd != "wait" && cmd != "press" && !Engine.QuitRequested) Engine.RunFor(Settle);
                output.Flush();
            }
            Engine.Quit();
            output.Flush();
        }

        static void Do(string cmd, string rest, TextWriter output)
        {
            switch (cmd)
            {
                case "call": Call(rest, output); break;
                case "set": Set(rest, output); break;
                case "tap": Touch(rest, true); Touch(rest, false); break;
                case "press": Touch(rest, true); break;
                case "release": Touch(rest, false); break;
                case "key": Input.SetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
                case "click":
                    var go = FindObject(rest);
                    if (go == null) output.WriteLine("! no object " + rest);
                    else Engine.SendMouseDown(go);
                    break;
                case "wait": Engine.RunFor(float.Parse(rest, Inv)); break;
                case "show": Show(output); break;
                case "pref": output.WriteLine(rest + " = " + Pref(rest)); break;
                default: output.WriteLine("! unknown command " + cmd); break;
            }
        }

        static void Call(string rest, TextWriter output)
        {
            GameObject named = null;
            int colon = rest.IndexOf(": ");
            if (colon > 0)
            {
                named = FindObject(rest.Substring(0, colon).Trim());
                if (named == null) { output.WriteLine("! no object " + rest.Substring(0, colon)); return; }
                rest = rest.Substring(colon + 2).Trim();
            }
            int sp = rest.IndexOf(' ');
            string target = sp < 0 ? rest : rest.Substring(0, sp);
            string arg = sp < 0 ? null : rest.Substring(sp + 1).Trim();
            int dot = target.LastIndexOf('.');
            if (dot <= 0) { output.WriteLine("! call needs <Class>.<method>"); return; }
            string cls = target.Substring(0, dot), method = target.Substring(dot + 1);

            Component obj = null;
            foreach (var g in Engine.AllGameObjects)
                foreach (var c in g.GetComponents<Component>())
                    if (c.GetType().Name == cls && (named == null || named.transform.IsChildOf(g.transform))
                        && (obj == null || (!obj.gameObject.activeInHierarchy && g.activeInHierarchy))) obj = c;
            // A button can also target a GameObject (SetActive): the script's own, or an object by name.
            var go = obj != null ? obj.gameObject : named ?? FindObject(cls);
            if (go == null) { output.WriteLine("! no object of class " + cls); return; }
            string answer = obj == null ? "no method" : Invoke(obj, method, arg, output, target);
            if (answer == "no method") answer = Invoke(go, method, arg, output, target);
            if (answer == "no method") output.WriteLine("! no method " + target);
            else if (answer == "bad argument") output.WriteLine("! " + target + " takes no such argument: " + (arg ?? "(none)"));
        }

        // Calls the public method of that name whose parameter fits arg ("" once called), else says why not.
        static string Invoke(object obj, string method, string arg, TextWriter output, string target)
        {
            int argc = arg == null ? 0 : 1;
            bool named = false;
            foreach (var m in obj.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                if (m.Name != method || m.IsGenericMethodDefinition) continue;
                named = true;
                var ps = m.GetParameters();
                if (ps.Length != argc) continue;
                object[] args = null;
                if (argc == 1)
                {
                    object v;
                    if (!Parse(arg, ps[0].ParameterType, out v)) continue;
                    args = new[] { v };
                }
                object r;
                try { r = m.Invoke(obj, args); }
                catch (TargetInvocationException e) { output.WriteLine("! " + target + ": " + Describe(e.InnerException ?? e)); return ""; }
                if (r is IEnumerator routine && obj is MonoBehaviour mb) mb.StartCoroutine(routine);
                else if (m.ReturnType != typeof(void)) output.WriteLine(r == null ? "null" : Convert.ToString(r, Inv));
                return "";
            }
            return named ? "bad argument" : "no method";
        }

        static bool Parse(string s, Type t, out object v)
        {
            v = null;
            if (t == typeof(string)) { v = s; return true; }
            if (t == typeof(int)) { int x; if (!int.TryParse(s, NumberStyles.Integer, Inv, out x)) return false; v = x; return true; }
            if (t == typeof(long)) { long x; if (!long.TryParse(s, NumberStyles.Integer, Inv, out x)) return false; v = x; return true; }
            if (t == typeof(float)) { float x; if (!float.TryParse(s, NumberStyles.Float, Inv, out x)) return false; v = x; return true; }
            if (t == typeof(double)) { double x; if (!double.TryParse(s, NumberStyles.Float, Inv, out x)) return false; v = x; return true; }
            if (t == typeof(bool)) { bool x; if (!TryBool(s, out x)) return false; v = x; return true; }
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                var go = FindObject(s);
                if (go == null) return false;
                v = t == typeof(GameObject) ? (object)go : go.GetComponent(t);
                return v != null;
            }
            return false;
        }

        static bool TryBool(string s, out bool b)
        {
            switch (s.ToLowerInvariant())
            {
                case "true": case "1": case "on": b = true; return true;
                case "false": case "0": case "off": b = false; return true;
            }
            b = false;
            return false;
        }

        static void Set(string rest, TextWriter output)
        {
            int sp = rest.LastIndexOf(' ');
            if (sp <= 0) { output.WriteLine("! set needs <object> <value>"); return; }
            string name = rest.Substring(0, sp).Trim(), val = rest.Substring(sp + 1);
            var go = FindObject(name);
            if (go == null) { output.WriteLine("! no object " + name); return; }
            var toggle = go.GetComponent<Toggle>();
            var slider = go.GetComponent<Slider>();
            var dropdown = go.GetComponent<Dropdown>();
            bool b;
            if (toggle != null && TryBool(val, out b)) toggle.isOn = b;
            else if (slider != null) slider.value = float.Parse(val, Inv);
            else if (dropdown != null) dropdown.value = int.Parse(val, Inv);
            else output.WriteLine("! " + name + " is no toggle, slider or dropdown");
        }

        // The finger down or up at a screen point (default: a press in the middle, a release where it is), then a frame.
        static void Touch(string rest, bool down)
        {
            var pos = down ? new Vector3(Screen.width / 2f, Screen.height / 2f, 0f) : Input.mousePosition;
            var parts = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length >= 2) pos = new Vector3(float.Parse(parts[0], Inv), float.Parse(parts[1], Inv), 0f);
            Input.SetPointer(pos, down);
            Engine.Frame();
        }

        static void Show(TextWriter output)
        {
            foreach (var g in Engine.AllGameObjects)
            {
                if (!g.activeInHierarchy) continue;
                foreach (var t in g.GetComponents<Text>())
                    if (t.enabled && !string.IsNullOrEmpty(t.text))
                        output.WriteLine(Path(g.transform) + ": " + t.text.Replace("\r", "").Replace("\n", " | "));
            }
        }

        static string Path(Transform t)
        {
            string p = t.name;
            for (var x = t.parent; x != null; x = x.parent) p = x.name + "/" + p;
            return p;
        }

        // An object by name or by path (Parent/Child); an active one before an inactive one.
        static GameObject FindObject(string name)
        {
            GameObject found = null;
            foreach (var g in Engine.AllGameObjects)
                if ((g.name == name || Path(g.transform) == name || Path(g.transform).EndsWith("/" + name))
                    && (found == null || (!found.activeInHierarchy && g.activeInHierarchy)))
                    found = g;
            return found;
        }

        static string Pref(string key)
        {
            if (!PlayerPrefs.HasKey(key)) return "(not set)";
            const string none = "\u0001";
            var s = PlayerPrefs.GetString(key, none);
            if (s != none) return s;
            int i = PlayerPrefs.GetInt(key, int.MinValue);
            if (i != int.MinValue || PlayerPrefs.GetFloat(key, float.NaN).Equals(float.NaN)) return i.ToString(Inv);
            return PlayerPrefs.GetFloat(key).ToString("R", Inv);
        }

        // The exception and the script line it came from.
        static string Describe(Exception e)
        {
            string at = "";
            foreach (var l in (e.StackTrace ?? "").Split('\n'))
                if (l.Contains(" in ") && !l.Contains("UnityEngine.")) { at = " (" + System.IO.Path.GetFileName(l.Substring(l.LastIndexOf(" in ") + 4).Trim()) + ")"; break; }
            return e.GetType().Name + ": " + e.Message + at;
        }
    }
}
