// Stand-in for UnityEngine.SceneManagement: one active scene at a time, loaded by name from the host's
// build list. A load takes effect at the end of the frame: the old scene's objects are destroyed
// (except those kept with DontDestroyOnLoad), the host fills the new one, then sceneLoaded fires.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int handle;
        public string name { get; internal set; }
        public int buildIndex => Array.IndexOf(Engine.buildScenes, name);
        public bool isLoaded => handle != 0 && handle == SceneManager.activeHandle;
    }

    public static class SceneManager
    {
        internal const int persistentHandle = -1;
        internal static int activeHandle;
        static Scene active;
        static string pending;
        static AsyncOperation pendingOperation;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCount => active.handle == 0 ? 0 : 1;
        public static Scene GetActiveScene() => active;
        /// <summary>
        /// The index is ignored and the one active scene comes back.
        /// </summary>
        public static Scene GetSceneAt(int index) => active;
        public static Scene GetSceneByName(string name) => active.name == name ? active : new Scene { name = name };

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(sceneName, mode);

        /// <summary>
        /// The mode is ignored, so Additive also replaces the active scene as Single does, while
        /// Unity would load the new scene alongside it.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (Array.IndexOf(Engine.buildScenes, sceneName) < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            pending = sceneName;
            pendingOperation = new AsyncOperation { progress = 0.9f };
            return pendingOperation;
        }

        internal static void Activate(string name)
        {
            activeHandle++;
            active = new Scene { name = name, handle = activeHandle };
        }

        internal static void RaiseLoaded()
        {
            Engine.Log("[scene] " + active.name);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            AsyncOperation operation = pendingOperation;
            pending = null;
            Engine.UnloadScene(activeHandle);
            Activate(name);
            Engine.BuildScene(name, null);
            operation.progress = 1;
            operation.isDone = true;
            RaiseLoaded();
        }
    }
}
