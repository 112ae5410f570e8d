// The console start: sets the paths, starts the save server, opens scene 0 and runs the typed commands.
using System;
using System.IO;
using SaveServer;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string path = args.Length > 0 ? Path.GetFullPath(args[0]) : Path.Combine(AppContext.BaseDirectory, "persistent");
        StandIns.ResetAll();
        // A second argument is this device's id (another device of the same player has its own folder and id).
        if (args.Length > 1)
        {
            SystemInfo.deviceUniqueIdentifier = args[1];
        }
        EngineHost.EchoLog = true;
        Game.Echo = true;

        SaveServerHost server = null;
        string url = Environment.GetEnvironmentVariable("SAVE_SERVER_URL");
        if (string.IsNullOrEmpty(url))
        {
            server = new SaveServerHost();
            url = server.Url;
        }
        Console.WriteLine("data: " + Path.GetFullPath(path));
        Console.WriteLine("save server: " + url);
        try
        {
            Game.Boot(path, url);
            var commands = new Commands(Console.Out);
            bool echo = Console.IsInputRedirected;
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (echo && line.Trim().Length > 0)
                {
                    Console.WriteLine("> " + line);
                }
                if (!commands.Run(line) || EngineHost.QuitRequested)
                {
                    break;
                }
            }
            // Unity writes the preferences to disk when the application quits.
            PlayerPrefs.Save();
        }
        finally
        {
            if (server != null)
            {
                server.Dispose();
            }
        }
        return 0;
    }
}
