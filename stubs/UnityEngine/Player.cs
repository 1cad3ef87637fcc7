// Stand-in for the Unity player: runs a scene's scripts frame by frame as Unity does (Start, Update,
// coroutines, OnApplicationPause and OnApplicationQuit), and reads typed commands in place of touches.
// Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Player
    {
        /// <summary>
        /// Each frame counts as this many seconds, so deltaTime never varies and time passes only
        /// as commands run frames; Unity measures every real frame.
        /// </summary>
        private const float FrameTime = 0.05f;

        private readonly List<GameObject> roots;
        private readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        public Player(List<GameObject> roots)
        {
            this.roots = roots;
            Time.deltaTime = FrameTime;
            Coroutine.running.Clear();
            PlayerPrefs.Load();
        }

        private void Frame()
        {
            Time.frameCount++;
            List<MonoBehaviour> active = Behaviours();
            foreach (MonoBehaviour behaviour in active)
            {
                // Start is the first call a script gets here; Awake and OnEnable, which Unity
                // calls earlier, are never sent.
                if (started.Add(behaviour))
                {
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in active)
            {
                Send(behaviour, "Update");
            }
            foreach (Coroutine coroutine in Coroutine.running.ToArray())
            {
                coroutine.Step();
            }
            Coroutine.running.RemoveAll(coroutine => coroutine.done);
        }

        // Runs one typed command, then one frame; returns what it prints.
        public string Command(string line)
        {
            string[] words = line.Trim().Split(' ', 3);
            string path = words.Length > 1 ? words[1] : "";
            GameObject target = Find(path);
            string output = "";
            switch (words[0])
            {
                case "click":
                    Button button = target?.GetComponent<Button>();
                    output = button == null ? path + " is no button" : !target.activeInHierarchy ? path + " is not active"
                        : !button.interactable ? path + " is disabled" : Call(button.onClick.Invoke);
                    break;
                case "type":
                    TMP_InputField input = target?.GetComponent<TMP_InputField>();
                    string text = words.Length > 2 ? words[2] : "";
                    output = input == null ? path + " is no input field" : !target.activeInHierarchy ? path + " is not active"
                        : Call(() => { input.text = text; input.onEndEdit.Invoke(text); });
                    break;
                case "toggle":
                    Toggle toggle = target?.GetComponent<Toggle>();
                    output = toggle == null ? path + " is no toggle" : !target.activeInHierarchy ? path + " is not active"
                        : Call(() => toggle.isOn = !toggle.isOn);
                    break;
                case "wait":
                    // Frames run on demand: wait 0.1 gives 0.1 / 0.05 = 2, so this loop runs once
                    // and the frame every command ends with makes two.
                    for (int frame = 1; frame < float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime; frame++)
                    {
                        Frame();
                    }
                    break;
                case "show":
                    output = Show();
                    break;
                case "pause":
                case "resume":
                    Broadcast("OnApplicationPause", words[0] == "pause");
                    break;
                default:
                    output = "unknown command: " + words[0];
                    break;
            }
            Frame();
            return output == "" ? "" : output + "\n";
        }

        public void Quit()
        {
            Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        public void Run(TextReader input)
        {
            // the scene's first frames, before a touch can land
            Command("wait 0.1");
            string line;
            while ((line = input.ReadLine()) != null && line.Trim() != "quit")
            {
                if (line.Trim() != "")
                {
                    Console.Write(Command(line));
                }
            }
            Quit();
        }

        private GameObject Find(string path)
        {
            List<GameObject> level = roots;
            GameObject found = null;
            foreach (string name in path.Split('/'))
            {
                found = level.FirstOrDefault(gameObject => gameObject.name == name);
                if (found == null)
                {
                    return null;
                }
                level = found.children;
            }
            return found;
        }

        private List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            roots.ForEach(root => AddBehaviours(root, behaviours));
            return behaviours;
        }

        private static void AddBehaviours(GameObject gameObject, List<MonoBehaviour> behaviours)
        {
            if (gameObject.activeSelf)
            {
                behaviours.AddRange(gameObject.components.OfType<MonoBehaviour>());
                gameObject.children.ForEach(child => AddBehaviours(child, behaviours));
            }
        }

        private void Broadcast(string message, params object[] arguments)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                Send(behaviour, message, arguments);
            }
        }

        private static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                arguments.Select(argument => argument.GetType()).ToArray());
            if (method != null)
            {
                Call(() => method.Invoke(behaviour, arguments));
            }
        }

        // A script's exception is logged, as Unity logs it, and the player goes on.
        private static string Call(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return "";
        }

        private string Show()
        {
            StringBuilder shown = new StringBuilder();
            foreach (GameObject screen in roots.Where(root => root.activeSelf && root.children.Count > 0))
            {
                shown.Append("[" + screen.name + "]\n");
                foreach (GameObject gameObject in screen.children.Where(child => child.activeSelf))
                {
                    shown.Append(screen.name + "/" + gameObject.name + Describe(gameObject) + "\n");
                }
            }
            return shown.ToString().TrimEnd('\n');
        }

        private static string Describe(GameObject gameObject)
        {
            List<string> parts = new List<string>();
            TextMeshProUGUI text = gameObject.GetComponent<TextMeshProUGUI>();
            TMP_InputField input = gameObject.GetComponent<TMP_InputField>();
            Button button = gameObject.GetComponent<Button>();
            Toggle toggle = gameObject.GetComponent<Toggle>();
            CanvasGroup canvasGroup = gameObject.GetComponent<CanvasGroup>();
            Animator animator = gameObject.GetComponent<Animator>();
            if (text != null)
            {
                parts.Add("\"" + (text.text ?? "").Replace("\n", "\\n") + "\"");
            }
            if (input != null)
            {
                bool masked = input.contentType == TMP_InputField.ContentType.Password;
                parts.Add("input \"" + (masked ? new string('*', input.text.Length) : input.text) + "\"");
            }
            if (button != null)
            {
                parts.Add(button.interactable ? "button" : "button (disabled)");
            }
            if (toggle != null)
            {
                parts.Add(toggle.isOn ? "toggle on" : "toggle off");
            }
            if (canvasGroup != null && canvasGroup.alpha < 1f)
            {
                parts.Add("alpha " + canvasGroup.alpha.ToString("0.00", CultureInfo.InvariantCulture));
            }
            if (animator != null && animator.triggers.Count > 0)
            {
                parts.Add("triggers " + string.Join(", ", animator.triggers));
            }
            return parts.Count > 0 ? ": " + string.Join(", ", parts) : "";
        }
    }
}
