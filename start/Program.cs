// The start: does the engine's part. It registers the scenes, runs the frames from "Logo" on, and takes a
// player's input as typed commands, one a line, from the keyboard or a file (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Start
{
    public static class Program
    {
        /// <summary>
        /// Each simulated frame moves time on by a thirtieth of a second, and every input command
        /// steps at least one such frame.
        /// </summary>
        public const float Frame = 1f / 30f;

        public static int Main(string[] args)
        {
            TextReader input = Console.In;
            // "--script FILE" takes commands from FILE. Any other word, with its leading dashes
            // dropped, is a setting name followed by its value, e.g. "--seed 7". A last name with
            // no value gets an empty string.
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--script") input = new StreamReader(args[++i]);
                else Setting(args[i].TrimStart('-'), i + 1 < args.Length ? args[++i] : "");
            }
            Host.Echo = true;
            Boot();
            Console.WriteLine("Ready. Commands: wait S, press, release, hold S, tap, click PATH METHOD [ARG...], type PATH TEXT, key escape, push KEY VALUE, show, quit");
            string line;
            // The loop ends at quit, at the end of the input, or once Application.HasQuit is set.
            while (!Application.HasQuit && (line = input.ReadLine()) != null)
            {
                // Blank lines and lines starting with # are skipped, so scripts can carry notes.
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                // Commands from a script are echoed with "> " so each output follows the command
                // that caused it.
                if (input != Console.In) Console.WriteLine("> " + line);
                // An ArgumentException carries the commands' own messages, so only its text is
                // printed. A method invoked through Click wraps its exception in
                // TargetInvocationException, so the inner one is printed instead.
                try { if (!Do(line)) break; }
                catch (ArgumentException e) { Console.WriteLine("error: " + e.Message); }
                catch (Exception e) { Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e)); }
            }
            return 0;
        }

        /// <summary>Registers the scenes and starts at the Logo, as the player launching the game.</summary>
        public static void Boot()
        {
            // The scenes must be registered before Start can look up "Logo".
            Host.Reset();
            Scenes.Register();
            Host.Start("Logo");
        }

        /// <summary>The settings: random seed, saved-data file, system language, network reachability, the scripts' log, the proxy that leads the game's requests to a server on this machine.</summary>
        public static void Setting(string name, string value)
        {
            switch (name)
            {
                case "seed": UnityEngine.Random.InitState(int.Parse(value)); break;
                case "prefs": PlayerPrefs.FilePath = value; break;
                // Case is ignored, so "korean" selects SystemLanguage.Korean.
                case "language": Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), value, true); break;
                case "network":
                    // Any value but "off" counts as reachable over a local network.
                    Application.internetReachability = value == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                    break;
                case "log": Host.EchoLogs = value == "on"; break;
                case "proxy": System.Net.Http.HttpClient.DefaultProxy = new System.Net.WebProxy(value); break;
                // Do also sends any unknown command word here, so a typo ends as "error: unknown
                // setting ..." from Main's loop.
                default: throw new ArgumentException("unknown setting " + name);
            }
        }

        /// <summary>Runs one command; false on quit.</summary>
        public static bool Do(string line)
        {
            // Runs of spaces are dropped, so w[0] is the command word. A command that lacks its
            // argument fails on the index, and Main prints that as an error.
            string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            switch (w[0])
            {
                case "wait": Host.Run(F(w[1]), Frame); break;
                case "press": Input.Press(); Host.Step(Frame); break;
                case "release": Input.Release(); Host.Step(Frame); break;
                // hold S keeps the press down for S seconds, then releases it and steps one more
                // frame.
                case "hold": Input.Press(); Host.Run(F(w[1]), Frame); Input.Release(); Host.Step(Frame); break;
                case "tap": Input.Press(); Host.Step(Frame); Input.Release(); Host.Step(Frame); break;
                // Whatever follows "key", the key sent is Escape.
                case "key": Input.Key(KeyCode.Escape); Host.Step(Frame); break;
                case "click": Click(w[1], w[2], w.Skip(3).ToArray()); Host.Step(Frame); break;
                case "push": Push(w[1], w[2]); Host.Step(Frame); break;
                // The rest of the line, rejoined with single spaces, is the text, so "type PATH a
                // b" types "a b".
                case "type": Type(w[1], w.Length > 2 ? string.Join(" ", w.Skip(2)) : ""); Host.Step(Frame); break;
                case "show": Console.Write(Show()); break;
                case "quit": return false;
                // Any other first word is a setting, so "network off" can change reachability in
                // the middle of a script.
                default: Setting(w[0], w.Length > 1 ? w[1] : ""); break;
            }
            return true;
        }

        /// <summary>
        /// Invariant culture keeps "0.5" readable whatever the machine's locale.
        /// </summary>
        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        /// <summary>What the button at PATH does: its message to the object, with each argument made to its parameter's type.</summary>
        public static void Click(string path, string method, params string[] args)
        {
            // GameObject.Find sees only active objects, so a button in a hidden window is reported
            // as missing.
            GameObject go = GameObject.Find(path);
            if (go == null) throw new ArgumentException("no active object " + path);
            UIButton button = go.GetComponent<UIButton>();
            BoxCollider box = go.GetComponent<BoxCollider>();
            // A click is refused when the UIButton is not enabled or is switched off, or when the
            // BoxCollider is switched off.
            if ((button != null && (!button.isEnabled || !button.enabled)) || (box != null && !box.enabled))
                throw new ArgumentException("the button " + path + " is disabled");
            GameObject target;
            // Buttons made by Build.Button send their message to their target; any other object
            // receives it on its own components.
            if (Build.Targets.TryGetValue(go, out target)) go = target;
            // The first component with a method of that name and argument count wins, whether
            // public or not.
            foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m == null) continue;
                m.Invoke(c, args.Select((a, i) => Arg(a, m.GetParameters()[i].ParameterType)).ToArray());
                return;
            }
            throw new ArgumentException(path + " has no " + method);
        }

        static object Arg(string arg, Type type)
        {
            // Object and component arguments are paths found the same way. int and float are
            // parsed, and any other type receives the string as it is.
            if (type == typeof(GameObject)) return GameObject.Find(arg);
            if (typeof(Component).IsAssignableFrom(type)) return GameObject.Find(arg).GetComponent(type);
            if (type == typeof(int)) return int.Parse(arg);
            if (type == typeof(float)) return F(arg);
            return arg;
        }

        /// <summary>Types into the input field at PATH: what NGUI's UIInput puts in its label.</summary>
        public static void Type(string path, string text)
        {
            GameObject go = GameObject.Find(path);
            go.GetComponent<UIInput>().value = text;
            go.GetComponent<UILabel>().text = text;
        }

        /// <summary>Opens a push notification whose data holds KEY = VALUE (Coin, Gem or Hero).</summary>
        public static void Push(string key, string value)
        {
            // Builds what opening a notification yields: action "open" and a data table of one
            // entry, whose value stays a string.
            var result = new OSNotificationOpenedResult
            {
                action = new OSNotificationAction { actionID = "open" },
                notification = new OSNotification { payload = new OSNotificationPayload { additionalData = new Dictionary<string, object> { { key, value } } } },
            };
            OneSignal.Open(result);
        }

        /// <summary>The active windows of the UI and every active label's text.</summary>
        public static string Show()
        {
            var sb = new System.Text.StringBuilder();
            sb.AppendLine("scene " + Host.SceneName + ", time " + Time.time.ToString("F1", CultureInfo.InvariantCulture) + "s, timeScale " + Time.timeScale);
            GameObject ui = GameObject.Find("UI");
            if (ui != null)
                sb.AppendLine("windows: " + string.Join(", ", ui.GetComponentsInChildren<Transform>().Where(t => t.parent == ui.transform && t.childCount > 0
                    || t.GetComponent<Android_Back>() != null).Select(t => PathOf(t).Substring(3))));
            // Labels with empty text are skipped, and line breaks show as " / " so each label
            // stays on one line.
            foreach (UILabel l in UnityEngine.Object.FindObjectsOfType<UILabel>())
                if (!string.IsNullOrEmpty(l.text)) sb.AppendLine("  " + PathOf(l.transform) + " = " + l.text.Replace("\r\n", "\n").Replace("\n", " / "));
            return sb.ToString();
        }

        /// <summary>
        /// Builds the path root first, joined by "/", the form that GameObject.Find and Click take.
        /// </summary>
        public static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }
    }
}
