// Stand-in for Unity's player loop: the scene's objects, which behaviours are live, and one frame
// of scene loading, Start, Update, coroutines, tweens, audio and end of frame.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class World
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        // Live behaviours in the order they were enabled.
        internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static double time;
        internal static double unscaledTime;
        internal static int frameCount;

        internal static void Place(GameObject go)
        {
            go.inScene = true;
            if (go.transform.parent == null && !roots.Contains(go)) roots.Add(go);
            Refresh(go);
        }

        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
            {
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
            }
        }

        // Brings each behaviour under go in line with whether its object is active in the scene.
        internal static void Refresh(GameObject go)
        {
            foreach (MonoBehaviour b in Tree(go).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
            {
                bool want = b.gameObject.activeInHierarchy;
                if (want == b.live) continue;
                b.live = want;
                if (want)
                {
                    live.Add(b);
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        b.Send("Awake");
                    }
                    if (b.live) b.Send("OnEnable");
                }
                else
                {
                    live.Remove(b);
                    coroutines.ForEach(c => { if (c.owner == b) c.done = true; });
                    b.Send("OnDisable");
                }
            }
        }

        internal static void Destroy(GameObject go)
        {
            // Destroy here acts at once and sends only OnDisable, whereas Unity destroys at the
            // end of the frame and also sends OnDestroy.
            go.destroyed = true;
            Refresh(go);
            foreach (GameObject g in Tree(go)) g.destroyed = true;
            roots.Remove(go);
        }

        internal static void Frame()
        {
            frameCount++;
            // deltaTime here is a fixed frame length times timeScale, not the measured time since
            // the last frame as in Unity.
            Time.deltaTime = Time.FrameLength * Time.timeScale;
            time += Time.deltaTime;
            unscaledTime += Time.FrameLength;
            SceneManager.Step();
            foreach (MonoBehaviour b in live.ToList())
            {
                if (!b.live || b.started) continue;
                b.started = true;
                b.Send("Start");
            }
            foreach (MonoBehaviour b in live.ToList())
            {
                if (b.live) b.Send("Update");
            }
            RunCoroutines(false);
            DG.Tweening.DOTween.Step(Time.deltaTime);
            AudioSource.Step();
            RunCoroutines(true);
            coroutines.RemoveAll(c => c.done);
            Input.Clear();
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.done && c.atEndOfFrame == endOfFrame && (endOfFrame || c.ready())) c.Step();
            }
        }

        internal static void Clear()
        {
            foreach (GameObject go in roots.ToList()) Destroy(go);
            live.Clear();
            coroutines.Clear();
            time = unscaledTime = 0;
            frameCount = 0;
            Time.timeScale = 1;
        }
    }
}
