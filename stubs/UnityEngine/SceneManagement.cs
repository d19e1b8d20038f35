// Stand-in for Unity's scene loading. LoadSceneAsync's progress rises to 1 over four frames; then
// the root objects not kept by DontDestroyOnLoad are destroyed, the host's builder for that index
// (if any) runs, and sceneLoaded is raised.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }

        public bool isDone
        {
            get { return progress >= 1f; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        /// <summary>
        /// Unity's LoadSceneMode also has Additive; this stub has only Single.
        /// </summary>
        Single
    }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();

        static AsyncOperation loading;
        static int loadingIndex;

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            loading = new AsyncOperation();
            loadingIndex = sceneBuildIndex;
            return loading;
        }

        internal static void Step()
        {
            if (loading == null) return;
            loading.progress = Math.Min(1f, loading.progress + 0.25f);
            if (!loading.isDone) return;
            loading = null;
            foreach (GameObject root in World.roots.Where(r => !r.dontDestroyOnLoad).ToList()) World.Destroy(root);
            if (builders.TryGetValue(loadingIndex, out Action build)) build();
            sceneLoaded?.Invoke(new Scene { buildIndex = loadingIndex }, LoadSceneMode.Single);
        }

        internal static void Clear()
        {
            loading = null;
            builders.Clear();
            sceneLoaded = null;
        }
    }
}
