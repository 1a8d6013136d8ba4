// Stand-in for Unity's engine: the typed commands that play the player's part (click, drag, key, wait, screen).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// Runs the typed commands that play the player's part: click PATH, drag X1 Y1 X2 Y2, key NAME,
    /// wait S and screen. Shared by the host and the tests.
    /// </summary>
    public static class CommandInterpreter
    {
        private const int DragFrames = 10;

        /// <summary>Runs one command line; blank and # lines do nothing.</summary>
        public static void Execute(string line, TextWriter output)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
            {
                return;
            }

            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            string[] args = rest.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);

            switch (command.ToLowerInvariant())
            {
                case "click":
                    Click(rest, output);
                    break;
                case "drag":
                    float x1, y1, x2, y2;
                    if (args.Length != 4 || !TryFloat(args[0], out x1) || !TryFloat(args[1], out y1)
                        || !TryFloat(args[2], out x2) || !TryFloat(args[3], out y2))
                    {
                        output.WriteLine("usage: drag X1 Y1 X2 Y2");
                        break;
                    }
                    Drag(new Vector3(x1, y1, 0), new Vector3(x2, y2, 0));
                    break;
                case "key":
                    KeyCode key;
                    if (args.Length != 1 || !Enum.TryParse(args[0], true, out key) || int.TryParse(args[0], out _))
                    {
                        output.WriteLine("unknown key: " + rest);
                        break;
                    }
                    Input.PressKey(key);
                    Engine.Step();
                    break;
                case "wait":
                    float seconds;
                    if (args.Length != 1 || !TryFloat(args[0], out seconds) || seconds < 0)
                    {
                        output.WriteLine("usage: wait SECONDS");
                        break;
                    }
                    Engine.Run(seconds);
                    break;
                case "screen":
                    PrintScreen(output);
                    break;
                default:
                    output.WriteLine("unknown command: " + command);
                    break;
            }
        }

        private static bool TryFloat(string s, out float value)
        {
            return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>Press at from for a frame, move to to over DragFrames frames, release, one more frame.</summary>
        private static void Drag(Vector3 from, Vector3 to)
        {
            Input.SetMouse(from, true);
            Engine.Step();
            for (int i = 1; i <= DragFrames; i++)
            {
                Input.SetMouse(Vector3.Lerp(from, to, (float)i / DragFrames), true);
                Engine.Step();
            }
            Input.SetMouse(to, false);
            Engine.Step();
            Engine.Step();
        }

        private static void Click(string path, TextWriter output)
        {
            if (path.Length == 0)
            {
                output.WriteLine("usage: click PATH");
                return;
            }
            // Unity picks the click target by raycasting from the pointer position; here it is
            // looked up by hierarchy path, so an object covered by another panel can still be
            // clicked.
            GameObject target = Find(path);
            if (target == null)
            {
                output.WriteLine("click failed: " + path + " not found");
                return;
            }
            if (!target.activeInHierarchy)
            {
                output.WriteLine("click refused: " + path + " is inactive");
                return;
            }

            Button button = target.GetComponent<Button>();
            Toggle toggle = target.GetComponent<Toggle>();
            IPointerDownHandler[] pointerDown = target.GetComponents<IPointerDownHandler>();
            Selectable selectable = button != null ? button : toggle;
            if (selectable == null && pointerDown.Length == 0)
            {
                output.WriteLine("click failed: " + path + " has no Button or Toggle");
                return;
            }
            if (selectable != null && !selectable.IsInteractable())
            {
                output.WriteLine("click refused: " + path + " is not interactable");
                return;
            }

            // As Unity's event system, a listener's exception is logged and the click goes on.
            try
            {
                // Unlike Unity, where pointer-down handlers run on press and a button's click only
                // on release over the same object, both run here in one call before a single frame
                // step, and the event data carries no pointer position.
                PointerEventData data = new PointerEventData();
                foreach (IPointerDownHandler handler in pointerDown)
                {
                    handler.OnPointerDown(data);
                }
                if (button != null)
                {
                    button.onClick.Invoke();
                }
                else if (toggle != null)
                {
                    toggle.isOn = !toggle.isOn;
                }
            }
            catch (Exception e)
            {
                Engine.ReportException(e);
            }
            Engine.Step();
        }

        /// <summary>
        /// The object at PATH: names from a root object joined by '/', "name#N" the N-th (from 0) of
        /// same-named siblings; roots are searched active ones first. Null when there is none.
        /// </summary>
        public static GameObject Find(string path)
        {
            string[] segments = path.Split('/');
            GameObject current = null;
            foreach (string segment in segments)
            {
                string name;
                int index;
                if (!ParseSegment(segment, out name, out index))
                {
                    return null;
                }
                List<GameObject> candidates = current == null ? OrderedRoots() : Children(current);
                current = null;
                int seen = 0;
                foreach (GameObject candidate in candidates)
                {
                    if (candidate.name != name)
                    {
                        continue;
                    }
                    if (seen++ == index)
                    {
                        current = candidate;
                        break;
                    }
                }
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        private static bool ParseSegment(string segment, out string name, out int index)
        {
            name = segment;
            index = 0;
            int hash = segment.LastIndexOf('#');
            if (hash >= 0 && int.TryParse(segment.Substring(hash + 1), NumberStyles.None, CultureInfo.InvariantCulture, out index))
            {
                name = segment.Substring(0, hash);
            }
            return name.Length > 0;
        }

        private static List<GameObject> OrderedRoots()
        {
            List<GameObject> active = new List<GameObject>();
            List<GameObject> inactive = new List<GameObject>();
            foreach (GameObject root in Engine.rootObjects)
            {
                if (!root)
                {
                    continue;
                }
                (root.activeSelf ? active : inactive).Add(root);
            }
            active.AddRange(inactive);
            return active;
        }

        private static List<GameObject> Children(GameObject parent)
        {
            List<GameObject> list = new List<GameObject>();
            Transform t = parent.transform;
            for (int i = 0; i < t.childCount; i++)
            {
                list.Add(t.GetChild(i).gameObject);
            }
            return list;
        }

        /// <summary>The path segment of obj among its siblings, with #N only when a name repeats.</summary>
        private static string Segment(GameObject obj, List<GameObject> siblings)
        {
            int count = 0;
            int index = 0;
            foreach (GameObject sibling in siblings)
            {
                if (sibling.name != obj.name)
                {
                    continue;
                }
                if (ReferenceEquals(sibling, obj))
                {
                    index = count;
                }
                count++;
            }
            return count > 1 ? obj.name + "#" + index : obj.name;
        }

        /// <summary>Prints each active panel (a root with any Graphic, Button or Toggle) and its shown UI.</summary>
        private static void PrintScreen(TextWriter output)
        {
            List<GameObject> roots = OrderedRoots();
            foreach (GameObject root in roots)
            {
                if (!root.activeInHierarchy)
                {
                    continue;
                }
                if (root.GetComponentsInChildren<Graphic>(true).Length == 0
                    && root.GetComponentsInChildren<Button>(true).Length == 0
                    && root.GetComponentsInChildren<Toggle>(true).Length == 0)
                {
                    continue;
                }
                string path = Segment(root, roots);
                output.WriteLine("[" + path + "]");
                PrintTree(root, path, output);
            }
        }

        private static void PrintTree(GameObject obj, string path, TextWriter output)
        {
            foreach (Text text in obj.GetComponents<Text>())
            {
                if (text.enabled)
                {
                    output.WriteLine("  text " + path + " \"" + Escape(text.text) + "\"");
                }
            }
            foreach (Button button in obj.GetComponents<Button>())
            {
                output.WriteLine("  button " + path + (button.IsInteractable() ? "" : " (disabled)"));
            }
            foreach (Toggle toggle in obj.GetComponents<Toggle>())
            {
                output.WriteLine("  toggle " + path + (toggle.isOn ? " on" : " off") + (toggle.IsInteractable() ? "" : " (disabled)"));
            }

            List<GameObject> children = Children(obj);
            foreach (GameObject child in children)
            {
                if (child.activeSelf)
                {
                    PrintTree(child, path + "/" + Segment(child, children), output);
                }
            }
        }

        private static string Escape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                switch (c)
                {
                    case '\n': sb.Append("\\n"); break;
                    case '\r': break;
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }
    }
}
