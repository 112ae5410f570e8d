// Stand-in for the Unity engine's Application, Screen and SystemInfo: paths, platform and reachability the host can set.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }

    public class Application
    {
        static string dataPathValue;
        static string persistentDataPathValue;

        // The folder that holds Resources/ (by default the build output).
        public static string dataPath
        {
            get { return dataPathValue; }
            set { dataPathValue = value; }
        }

        // Setting it reads the PlayerPrefs saved there back (an empty store when there are none).
        public static string persistentDataPath
        {
            get
            {
                if (persistentDataPathValue == null)
                {
                    persistentDataPathValue = Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId);
                    Directory.CreateDirectory(persistentDataPathValue);
                }
                return persistentDataPathValue;
            }
            set
            {
                persistentDataPathValue = value;
                Directory.CreateDirectory(value);
                PlayerPrefs.Load(value);
            }
        }

        public static NetworkReachability internetReachability { get; set; }

        public static bool isEditor
        {
            get { return false; }
        }

        public static RuntimePlatform platform
        {
            // Always Android, whatever the host runs on.
            get { return RuntimePlatform.Android; }
        }

        public static void Quit()
        {
            // Only sets a flag; nothing stops running.
            EngineHost.QuitRequested = true;
        }

        internal static void Reset()
        {
            dataPathValue = AppContext.BaseDirectory.TrimEnd('/', '\\');
            persistentDataPathValue = null;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        static Application()
        {
            Reset();
        }
    }

    public sealed class Screen
    {
        public static int width { get; set; }

        public static int height { get; set; }

        internal static void Reset()
        {
            width = 1080;
            height = 1920;
        }

        static Screen()
        {
            Reset();
        }
    }

    public sealed class SystemInfo
    {
        public static string deviceUniqueIdentifier { get; set; }

        internal static void Reset()
        {
            // A fixed identifier; Unity returns one per device.
            deviceUniqueIdentifier = "standin-device-0001";
        }

        static SystemInfo()
        {
            Reset();
        }
    }
}
