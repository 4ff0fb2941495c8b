// Stand-in for Unity's scene management (UnityEngine.SceneManagement) and for the project settings
// it reads: the build's scenes and the layers come from the project's own ProjectSettings files,
// embedded into this assembly. No scene content is loaded: the host builds a loaded scene's objects
// from the sceneLoaded event.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
    }

    internal static class ProjectSettings
    {
        public static readonly string[] Layers = Entries("TagManager.asset", "layers:", l => l.StartsWith("  - ") || l == "  -")
            .Select(l => l.Substring(3).Trim()).ToArray();

        public static readonly string[] Scenes = Entries("EditorBuildSettings.asset", "m_Scenes:", l => l.StartsWith("  "))
            .Where(l => l.Trim().StartsWith("path:")).Select(l => Path.GetFileNameWithoutExtension(l.Trim().Substring(5).Trim())).ToArray();

        /// <summary>The lines of a YAML list, from its key to the next line that leaves it.</summary>
        static IEnumerable<string> Entries(string file, string key, Func<string, bool> inList)
        {
            using var reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(file));
            var lines = reader.ReadToEnd().Replace("\r", "").Split('\n');
            return lines.SkipWhile(l => l.Trim() != key).Skip(1).TakeWhile(inList).ToList();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name => ProjectSettings.Scenes[buildIndex];
    }

    public static class SceneManager
    {
        static int active;
        static int? pending;
        static readonly List<(AsyncOperation op, int index)> loading = new List<(AsyncOperation, int)>();

        /// <summary>Raised after a load, so that the host can build the scene's objects.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        /// <summary>The load happens at the end of the first frame in which allowSceneActivation is true.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new AsyncOperation();
            loading.Add((op, sceneBuildIndex));
            return op;
        }

        internal static void EndOfFrame()
        {
            var ready = loading.FirstOrDefault(l => l.op.allowSceneActivation);
            if (ready.op != null)
            {
                loading.Remove(ready);
                pending = ready.index;
            }
            if (pending is int index)
            {
                pending = null;
                Engine.UnloadScene();
                active = index;
                sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
            }
        }

        internal static void Reset()
        {
            active = 0;
            pending = null;
            loading.Clear();
            sceneLoaded = null;
        }
    }
}
