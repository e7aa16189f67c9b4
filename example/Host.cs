// The host's commands: what a user does to the running game (DESIGN.md, "The host").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Stateless command layer: every public method returns text for the user, and an empty string
    /// means there is nothing to print. Program's loop checks for that before writing a line.
    /// Exceptions from bad numbers, names or missing words are not caught here; they reach that
    /// loop, which prints them as errors.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Parses with the invariant culture so "0.5" reads the same on any locale; a malformed
        /// number throws FormatException.
        /// </summary>
        static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        // 执行一行命令, 返回要给用户看的结果 (可以是空)
        public static string Command(string line)
        {
            // Removing empty entries lets words be separated by runs of spaces. An empty line
            // would leave words empty, and Program skips such lines before calling.
            var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // rest is the line from the second word on, with its spacing kept, found by searching
            // past the first word. For "type Box/Name  a  b" it is "Box/Name  a  b"; it is empty
            // when there is only one word.
            string rest = words.Length > 1 ? line.Substring(line.IndexOf(words[1], words[0].Length, StringComparison.Ordinal)) : "";
            switch (words[0])
            {
                case "wait": Engine.Run(F(words[1])); return "";
                case "click": return Click(words[1]);
                case "call":
                {
                    var go = Find(words[1]);
                    if (go == null) return "no active object " + words[1];
                    // Only the fourth word is passed as the message argument, or null when absent;
                    // any later words are ignored. The step afterwards lets the scene react before
                    // the command returns.
                    go.SendMessage(words[2], words.Length > 3 ? words[3] : null);
                    Engine.Step();
                    return "";
                }
                case "tap":
                {
                    // Both coordinates are needed to override the default. With none, or only one,
                    // the tap lands at the screen centre, for example (540, 960) on a 1080 by 1920
                    // screen.
                    float x = words.Length > 2 ? F(words[1]) : Screen.width / 2f, y = words.Length > 2 ? F(words[2]) : Screen.height / 2f;
                    // Press and release are separated by a step so the touch down and the touch up
                    // fall in different steps. hold, drag and up split the same gesture into
                    // separate commands.
                    Engine.Press(x, y); Engine.Step(); Engine.Release(x, y); Engine.Step();
                    return "";
                }
                case "hold": Engine.Press(F(words[1]), F(words[2])); Engine.Step(); return "";
                case "drag": Engine.Move(F(words[1]), F(words[2])); Engine.Step(); return "";
                case "up": Engine.Release(F(words[1]), F(words[2])); Engine.Step(); return "";
                // The key name must match a KeyCode member exactly, such as Escape; Enum.Parse
                // throws on any other name.
                case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); Engine.Step(); return "";
                case "type":
                {
                    var go = Find(words[1]);
                    // Strips the object path from rest so the text keeps its inner spaces: "type
                    // Canvas/Name Ann Lee" gives "Ann Lee".
                    string text = rest.Substring(words[1].Length).TrimStart();
                    // 滑动条: 拖到 0 到 1 之间的这个值
                    var bar = go?.GetComponent<tk2dUIScrollbar>();
                    // A scrollbar is preferred over an InputField when the object has both. The
                    // value is clamped, so "1.5" sets 1.
                    if (bar != null) { bar.Value = Mathf.Clamp01(F(text)); Engine.Step(); return ""; }
                    var field = go?.GetComponent<InputField>();
                    if (field == null) return "no InputField or tk2dUIScrollbar at " + words[1];
                    // A characterLimit of 0 means unlimited; otherwise the text is cut to fit, so
                    // a limit of 4 turns "hello" into "hell".
                    if (field.characterLimit > 0 && text.Length > field.characterLimit) text = text.Substring(0, field.characterLimit);
                    field.text = text;
                    // Assigning text does not raise onEndEdit, so it is invoked by hand to run the
                    // handlers a finished edit would run.
                    field.onEndEdit.Invoke(text);
                    Engine.Step();
                    return "";
                }
                // No step is taken here, so the game only sees the new level once a later command
                // advances it.
                case "mic": Microphone.level = Mathf.Clamp01(F(words[1])); return "";
                case "show": return Show(words.Length > 1 ? words[1] : null);
                case "prefs": return string.Join("\n", Engine.PrefsLines());
                default: return "unknown command " + words[0];
            }
        }

        // 路径的最后一段可以是 名字#N: 同名的活着的兄弟里的第 N 个 (从 0 数起)
        public static GameObject Find(string path)
        {
            // Only a '#' after the last '/' selects by index: "Canvas/Item#2" splits into parent
            // "Canvas", name "Item" and index 2. A path with no '/', or with its '#' earlier, goes
            // to GameObject.Find unchanged.
            int mark = path.LastIndexOf('#'), slash = path.LastIndexOf('/');
            if (slash < 0 || mark < slash) return GameObject.Find(path);
            var parent = GameObject.Find(path.Substring(0, slash));
            // A missing parent or a non-numeric index yields null, which callers report as "no
            // active object".
            if (parent == null || !int.TryParse(path.Substring(mark + 1), out int n)) return null;
            string name = path.Substring(slash + 1, mark - slash - 1);
            // Only direct children are searched, and inactive siblings are dropped before
            // counting. An index past the last match gives null: with three active "Item"
            // children, #2 is the third and #3 is null.
            return parent.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.name == name && g.activeSelf).ElementAtOrDefault(n);
        }

        /// <summary>
        /// Tries Button, then Toggle, then tk2dUIItem, and acts on the first one that is enabled
        /// and, for the UI types, interactable. A toggle is flipped, which raises its
        /// onValueChanged. The game is stepped only when a click happened.
        /// </summary>
        public static string Click(string path)
        {
            var go = Find(path);
            if (go == null) return "no active object " + path;
            var button = go.GetComponent<Button>();
            var toggle = go.GetComponent<Toggle>();
            var item = go.GetComponent<tk2dUIItem>();
            if (button != null && button.enabled && button.IsInteractable()) button.onClick.Invoke();
            else if (toggle != null && toggle.enabled && toggle.IsInteractable()) toggle.isOn = !toggle.isOn;
            else if (item != null && item.enabled) item.SimulateClick();
            else return path + " is not clickable";
            Engine.Step();
            return "";
        }

        // 活着的物体, 一行一个, 带上它显示的东西
        public static string Show(string path)
        {
            var sb = new StringBuilder();
            // With no path, every root transform is listed. FindObjectsOfType returns only active
            // objects, and the roots come in whatever order it returns them.
            if (path == null)
                foreach (var root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) Show(root, root.name, sb);
            else
            {
                var go = Find(path);
                if (go == null) return "no active object " + path;
                // Lines begin with the path exactly as given, with each child's name appended
                // below it.
                Show(go.transform, path, sb);
            }
            // Drops the final newline so Program does not print a blank line after the listing.
            return sb.ToString().TrimEnd('\n');
        }

        static void Show(Transform t, string path, StringBuilder sb)
        {
            // An inactive object hides its whole subtree, since its children are not active in the
            // hierarchy either.
            if (!t.gameObject.activeInHierarchy) return;
            sb.Append(path).Append(Describe(t.gameObject)).Append('\n');
            foreach (Transform child in t) Show(child, path + "/" + child.name, sb);
        }

        /// <summary>
        /// Builds the bracketed suffix from each enabled component in order, taking the first
        /// matching case for each component. An object with a red Text reading Play gives  [text
        /// "Play", colour #FF0000FF].
        /// </summary>
        public static string Describe(GameObject go)
        {
            var parts = new List<string>();
            foreach (var c in go.GetComponents<Component>())
            {
                // Renderers are not Behaviours, so a disabled MeshRenderer is not skipped here;
                // tk2d sprites report that case separately as "not drawn".
                if (c is Behaviour b && !b.enabled) continue;
                switch (c)
                {
                    case Text text: parts.Add("text \"" + text.text + "\""); AddColor(parts, text.color); break;
                    case TextMesh mesh: parts.Add("text \"" + mesh.text + "\""); AddColor(parts, mesh.color); break;
                    case GUIText gui: parts.Add("text \"" + gui.text + "\""); break;
                    case InputField field: parts.Add("input \"" + field.text + "\""); break;
                    case Image image:
                        // overrideSprite wins over sprite, and nothing is listed when neither is
                        // set.
                        if (image.overrideSprite ?? image.sprite) parts.Add("sprite " + Name(image.overrideSprite ?? image.sprite));
                        // Fill is shown only when it is not full, to two decimals: 0.333 prints as
                        // 0.33.
                        if (image.fillAmount != 1) parts.Add("fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
                        AddColor(parts, image.color);
                        break;
                    case SpriteRenderer sprite: parts.Add("sprite " + Name(sprite.sprite)); AddColor(parts, sprite.color); break;
                    case tk2dBaseSprite tk:
                        parts.Add("sprite " + (tk.CurrentSpriteName ?? "-")); AddColor(parts, tk.color);
                        if (go.GetComponent<Renderer>() is Renderer r && !r.enabled) parts.Add("not drawn");
                        break;
                    case tk2dUIScrollbar bar: parts.Add("value " + bar.Value.ToString("0.##", CultureInfo.InvariantCulture)); break;
                    case CanvasGroup group: parts.Add("alpha " + group.alpha.ToString("0.##", CultureInfo.InvariantCulture)); break;
                    case Toggle toggle: parts.Add(toggle.isOn ? "on" : "off"); if (!toggle.IsInteractable()) parts.Add("locked"); break;
                    case Button button: parts.Add(button.IsInteractable() ? "button" : "button (disabled)"); break;
                    case tk2dUIItem _: parts.Add("button"); break;
                    // Only a MeshRenderer whose shared material has a main texture is listed; any
                    // other renderer adds nothing.
                    case MeshRenderer mesh when mesh.sharedMaterial?.mainTexture != null: parts.Add("texture " + mesh.sharedMaterial.mainTexture.name); break;
                    case Camera cam: parts.Add("background " + Hex(cam.backgroundColor)); break;
                }
            }
            // Objects with nothing to show get an empty suffix, so their line is just the path.
            return parts.Count == 0 ? "" : "  [" + string.Join(", ", parts) + "]";
        }

        static string Name(UnityEngine.Object o) => o == null ? "-" : o.name;
        /// <summary>
        /// White is the default tint, so only other colours are listed.
        /// </summary>
        static void AddColor(List<string> parts, Color c) { if (c != Color.white) parts.Add("colour " + Hex(c)); }
        /// <summary>
        /// Color32 scales each channel to 0 through 255, giving RGBA hex: Color(1, 0, 0, 1) becomes
        /// #FF0000FF.
        /// </summary>
        static string Hex(Color c) { Color32 k = c; return "#" + k.r.ToString("X2") + k.g.ToString("X2") + k.b.ToString("X2") + k.a.ToString("X2"); }
    }
}
