// The host's side of the stand-in player (not Unity's API): runs simulated frames, taps a
// behaviour's public method, clicks a button, presses a key, prints the screen, and resets the
// world for tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace StandIn
{
    public static class Player
    {
        public static bool HasQuit
        {
            get { return Application.hasQuit; }
        }

        // Runs the given simulated seconds at 30 frames a second, no sleeping.
        public static void Frames(float seconds)
        {
            int count = (int)Math.Round(seconds / Time.FrameLength);
            for (int i = 0; i < count && !HasQuit; i++) World.Frame();
        }

        public static void RegisterScene(int buildIndex, Action build)
        {
            SceneManager.builders[buildIndex] = build;
        }

        // Calls the public method of that name on the most recently enabled active behaviour that
        // has one; the argument is read as an int, a bool, an enum name or a string.
        public static bool Tap(string method, string arg = null)
        {
            for (int i = World.live.Count - 1; i >= 0; i--)
            {
                MonoBehaviour behaviour = World.live[i];
                foreach (MethodInfo m in behaviour.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
                {
                    if (m.Name != method || m.DeclaringType.Assembly == typeof(Player).Assembly) continue;
                    ParameterInfo[] parameters = m.GetParameters();
                    if (parameters.Skip(arg == null ? 0 : 1).Any(p => !p.IsOptional)) continue;
                    if (arg != null && parameters.Length == 0) continue;
                    object[] args = parameters.Select(p => p.DefaultValue).ToArray();
                    if (arg != null) args[0] = Read(arg, parameters[0].ParameterType);
                    m.Invoke(m.IsStatic ? null : behaviour, args);
                    return true;
                }
            }
            return false;
        }

        static object Read(string arg, Type type)
        {
            if (type.IsEnum) return Enum.Parse(type, arg);
            if (type == typeof(int)) return int.Parse(arg);
            if (type == typeof(bool)) return bool.Parse(arg);
            return arg;
        }

        // Invokes the onClick of the active button whose path is, or ends with, the given path;
        // nothing when it is not interactable.
        public static bool Click(string path)
        {
            Button button = Shown<Button>().Where(b => b.Item1 == path || b.Item1.EndsWith("/" + path)).Select(b => b.Item2).FirstOrDefault();
            if (button == null) return false;
            if (button.interactable) button.onClick.Invoke();
            return true;
        }

        // Input.GetKey(name) is true for the next frame.
        public static void Key(string name)
        {
            Input.pressed.Add(Enum.Parse<KeyCode>(name));
        }

        // The app goes to the background (true) or comes back (false).
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in World.live.ToList()) b.Send("OnApplicationPause", paused);
        }

        // Each active Text as path = text, each Button with listeners, each Image with a sprite
        // (and its fill when not full), each AudioSource playing, and the Debug lines since the
        // last screen.
        public static string Screen()
        {
            StringBuilder screen = new StringBuilder();
            foreach (var (path, text) in Shown<Text>().Where(t => t.Item2.text.Length > 0)) screen.AppendLine(path + " = " + text.text);
            foreach (var (path, button) in Shown<Button>().Where(b => b.Item2.onClick.Count > 0))
            {
                screen.AppendLine("[button] " + path + (button.interactable ? "" : " (not interactable)"));
            }
            foreach (var (path, image) in Shown<Image>().Where(i => i.Item2.sprite != null))
            {
                screen.AppendLine("[image] " + path + " = " + image.sprite.name + (image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("0.00") : ""));
            }
            foreach (var (path, source) in Shown<AudioSource>().Where(s => s.Item2.isPlaying))
            {
                screen.AppendLine("[playing] " + path + " = " + (source.clip != null ? source.clip.name : ""));
            }
            foreach (string line in Debug.lines) screen.AppendLine("[log] " + line);
            Debug.lines.Clear();
            return screen.ToString();
        }

        static IEnumerable<(string, T)> Shown<T>() where T : Component
        {
            foreach (GameObject root in World.roots.ToList())
            {
                foreach (GameObject go in World.Tree(root).Where(g => g.activeInHierarchy))
                {
                    foreach (T component in go.components.OfType<T>()) yield return (PathOf(go.transform), component);
                }
            }
        }

        // Names from the root down; a name that its siblings share gets its place among them.
        static string PathOf(Transform t)
        {
            List<Transform> siblings = t.parent != null ? t.parent.children : World.roots.Select(r => r.transform).ToList();
            List<Transform> same = siblings.FindAll(s => s.name == t.name);
            string name = same.Count > 1 ? t.name + "[" + same.IndexOf(t) + "]" : t.name;
            return t.parent != null ? PathOf(t.parent) + "/" + name : name;
        }

        // Clears the world, the time, the scenes and PlayerPrefs (for tests).
        public static void Reset()
        {
            World.Clear();
            SceneManager.Clear();
            DG.Tweening.DOTween.Clear();
            Input.Clear();
            Debug.lines.Clear();
            Application.hasQuit = false;
            File.Delete(PlayerPrefs.FileName);
            PlayerPrefs.Forget();
        }
    }
}
