/*
 * The player: does the host's part that Unity's player does. It builds a scene, presses Play and
 * reads commands from standard input, one a line, until quit, end of input or Application.Quit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // UTF-8 output lets the Korean label text print as it is. The invariant culture makes
            // scene scripts that format or parse numbers without naming a culture behave the same
            // on every machine.
            Console.OutputEncoding = Encoding.UTF8;
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Host.Reset();
            // The first argument picks the scene: "samples" builds SampleScene, and any other
            // argument, or none, builds the PointAndClick scene.
            if (args.Length > 0 && args[0] == "samples")
                SampleScene.Build();
            else
                SceneBuilder.PointAndClick();
            // Both builders leave the scene in edit mode, so Play has to come after the build and
            // before the first command.
            Host.Play();
            string line;
            // QuitRequested is tested before each read. Once a command calls Application.Quit, no
            // further line is read. A null from ReadLine means end of input.
            while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line == "quit")
                    break;
                // Blank lines print nothing and skip EndCommand, so every other line gets exactly
                // one printed answer followed by EndCommand.
                if (line == "")
                    continue;
                Console.WriteLine(Run(line));
                Host.EndCommand();
            }
            return 0;
        }

        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>Runs one command and gives what it prints; errors give one line.</summary>
        public static string Run(string line)
        {
            // Runs of spaces count as one separator. Main never passes a blank line, but if one
            // reaches Run directly, parts is empty, parts[0] throws IndexOutOfRangeException, and
            // the catch below turns that into an error line.
            var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (parts[0])
                {
                    case "frames":
                        // "frames 3" runs three frames of 0.1 seconds each, and "frames 3 0.5"
                        // runs three frames of 0.5 seconds. A count of zero or less runs none. A
                        // Quit during the loop stops it early.
                        int n = int.Parse(parts[1]);
                        float seconds = parts.Length > 2 ? Number(parts[2]) : 0.1f;
                        for (int i = 0; i < n && !Host.QuitRequested; i++)
                            Host.Frame(seconds);
                        return "ok";
                    case "click":
                        Host.Click(Find(parts[1]));
                        return "ok";
                    case "mouse":
                        Host.SetMouse(Number(parts[1]), Number(parts[2]));
                        return "ok";
                    case "press":
                        Host.Press();
                        return "ok";
                    case "release":
                        Host.Release();
                        return "ok";
                    case "value":
                        var target = Find(parts[1]);
                        // The "&& slider" test uses Unity's bool conversion, so a destroyed Slider
                        // counts as absent. A Slider takes a float; anything else must have a
                        // TMP_Dropdown and takes an int, and Component throws if it has none.
                        if (target.GetComponent<Slider>() is Slider slider && slider)
                            slider.value = Number(parts[2]);
                        else
                            Component<TMP_Dropdown>(target).value = int.Parse(parts[2]);
                        return "ok";
                    case "type":
                        // The text is every word after the path joined by single spaces, so "type
                        // Input a  b" types "a b".
                        Host.Type(Component<TMP_InputField>(Find(parts[1])), string.Join(" ", parts.Skip(2)));
                        return "ok";
                    case "axis":
                        Host.SetAxis(parts[1], Number(parts[2]));
                        return "ok";
                    case "active":
                        // Only "1" activates the object; any other value, such as "true",
                        // deactivates it.
                        Find(parts[1]).SetActive(parts[2] == "1");
                        return "ok";
                    case "show":
                        var sb = new StringBuilder();
                        // With a path, the listing shows that object even if it is inactive.
                        // Without one, it shows every root active in the hierarchy. An empty scene
                        // gives an empty string.
                        if (parts.Length > 1)
                            Show(Find(parts[1]), 0, sb);
                        else
                            foreach (var root in Host.Roots.Where(g => g.activeInHierarchy))
                                Show(root, 0, sb);
                        return sb.ToString().TrimEnd('\n');
                    default:
                        return "error: unknown command " + parts[0];
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
            {
                return "error: " + e.Message;
            }
        }

        static T Component<T>(GameObject g)
        {
            // Throwing ArgumentException, rather than returning null, lets Run answer a missing
            // component with one error line.
            var c = g.GetComponent<T>();
            if (c == null)
                throw new ArgumentException(g.name + " has no " + typeof(T).Name);
            return c;
        }

        /// <summary>The object at a '/'-separated path of names from a scene root; NAME#N takes the N-th of that name.</summary>
        public static GameObject Find(string path)
        {
            // The first name is matched among the scene roots, and each later name among the
            // children of the previous match. For example, "Canvas/Panel#2" takes the second child
            // named Panel under the first root named Canvas. The search stops as soon as a step
            // finds nothing.
            var names = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            var t = Pick(Host.Roots.Select(g => g.transform), names[0]);
            for (int i = 1; i < names.Length && t != null; i++)
                t = Pick(Enumerable.Range(0, t.childCount).Select(t.GetChild), names[i]);
            if (t == null)
                throw new ArgumentException("no object at " + path);
            return t.gameObject;
        }

        static Transform Pick(IEnumerable<Transform> objects, string step)
        {
            // Only a suffix after the last '#' that parses as an int is taken as a count. "A#x"
            // therefore looks for an object named "A#x", and "A#0" or "A#-1" gives null.
            int mark = step.LastIndexOf('#');
            if (mark >= 0 && int.TryParse(step.Substring(mark + 1), out int n))
                step = step.Substring(0, mark);
            else
                n = 1;
            return n < 1 ? null : objects.Where(c => c.name == step).Skip(n - 1).FirstOrDefault();
        }

        /// <summary>
        /// Prints at most two decimals and drops trailing zeros, so 2f prints "2", 1.5f prints
        /// "1.5" and 1.234f prints "1.23".
        /// </summary>
        static string F(float v) => v.ToString("0.##", CultureInfo.InvariantCulture);
        static string F(Vector3 v) => "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")";
        static string F(Color c) => "rgba(" + F(c.r) + ", " + F(c.g) + ", " + F(c.b) + ", " + F(c.a) + ")";

        /// <summary>What a player would see of the object, then its active children, indented.</summary>
        static void Show(GameObject g, int depth, StringBuilder sb)
        {
            // Each level of depth indents by two spaces.
            sb.Append(' ', depth * 2).Append(g.name);
            if (g.transform.localPosition != Vector3.zero)
                sb.Append(" pos=").Append(F(g.transform.localPosition));
            if (g.GetComponent<TMP_Text>() is TMP_Text tmp && tmp)
                sb.Append(" text=\"").Append(tmp.text.Replace("\n", "\\n")).Append('"');
            if (g.GetComponent<Text>() is Text text && text)
                sb.Append(" text=\"").Append(text.text).Append('"');
            if (g.GetComponent<TMP_InputField>() is TMP_InputField input && input)
                sb.Append(" input=\"").Append(input.text).Append('"');
            if (g.GetComponent<Slider>() is Slider slider && slider)
                sb.Append(" value=").Append(F(slider.value));
            if (g.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown && dropdown)
                sb.Append(" value=").Append(dropdown.value);
            if (g.GetComponent<Image>() is Image image && image)
                sb.Append(" image=").Append(F(image.color));
            if (g.GetComponent<CanvasGroup>() is CanvasGroup group && group)
                sb.Append(" alpha=").Append(F(group.alpha));
            if (g.GetComponent<SpriteRenderer>() is SpriteRenderer sprite && sprite)
                sb.Append(" flipX=").Append(sprite.flipX);
            if (g.GetComponent<Tilemap>() is Tilemap map && map)
            {
                sb.Append(" color=").Append(F(map.color));
                // Tiles are grouped by tile asset, and each group prints its name followed by its
                // cells, for example " tiles DefaultSelect: (-6,-4) (-6,-3)".
                foreach (var kind in Host.Tiles(map).GroupBy(p => p.Value))
                    sb.Append(" tiles ").Append(kind.Key.name).Append(':').Append(string.Concat(kind.Select(p => " (" + p.Key.x + "," + p.Key.y + ")")));
            }
            sb.Append('\n');
            // Children are listed only if they are active themselves (activeSelf), and each
            // recursion adds one indent level.
            for (int i = 0; i < g.transform.childCount; i++)
                if (g.transform.GetChild(i).gameObject.activeSelf)
                    Show(g.transform.GetChild(i).gameObject, depth + 1, sb);
        }
    }
}
