// Stand-in for the Unity engine's SceneManager: scenes are built by the host's EngineHost.SceneBuilder from the build list.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string sceneName;

        public string name
        {
            get { return sceneName; }
        }
    }

    public class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { sceneName = Engine.activeScene };
        }

        // The switch happens at the end of the current frame, or at once when called between frames.
        public static void LoadScene(string sceneName)
        {
            if (Known(sceneName))
            {
                Engine.RequestScene(sceneName);
            }
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            string[] list = EngineHost.BuildList;
            if (list == null || sceneBuildIndex < 0 || sceneBuildIndex >= list.Length)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it is not in the build list.");
                return;
            }
            Engine.RequestScene(list[sceneBuildIndex]);
        }

        // Progress climbs to 0.9 over two frames and waits there until allowSceneActivation.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            SceneLoad op = new SceneLoad(sceneName);
            if (Known(sceneName))
            {
                Engine.operations.Add(op);
            }
            return op;
        }

        static bool Known(string sceneName)
        {
            string[] list = EngineHost.BuildList;
            // In this stub, a missing or empty build list accepts any scene name; Unity only loads
            // scenes that are in the build settings.
            if (list == null || list.Length == 0 || System.Array.IndexOf(list, sceneName) >= 0)
            {
                return true;
            }
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
            return false;
        }

        sealed class SceneLoad : AsyncOperation
        {
            readonly string sceneName;

            internal SceneLoad(string sceneName)
            {
                this.sceneName = sceneName;
            }

            internal override void Tick()
            {
                if (progressValue < 0.9f)
                {
                    progressValue = progressValue < 0.45f ? 0.45f : 0.9f;
                }
                else if (allowSceneActivation)
                {
                    progressValue = 1f;
                    done = true;
                    Engine.RequestScene(sceneName);
                }
            }
        }
    }
}
