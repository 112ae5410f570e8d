// Stand-in for the Unity engine's Debug console: every line goes to EngineHost.Log (and the console when EngineHost.EchoLog).
using System;

namespace UnityEngine
{
    public class Debug
    {
        public static void Log(object message)
        {
            Write(message == null ? "Null" : message.ToString(), false);
        }

        public static void LogError(object message)
        {
            Write(message == null ? "Null" : message.ToString(), true);
        }

        /// <summary>
        /// Clears nothing here, not even EngineHost.Log; Unity empties the developer console.
        /// </summary>
        public static void ClearDeveloperConsole()
        {
        }

        internal static void Warn(string message)
        {
            Write(message, false);
        }

        internal static void Write(string line, bool error)
        {
            EngineHost.Log.Add(line);
            if (EngineHost.EchoLog)
            {
                if (error)
                {
                    Console.Error.WriteLine(line);
                }
                else
                {
                    Console.WriteLine(line);
                }
            }
        }
    }
}
