// The host's setup: paths, build list, scene builders and prefabs, shared by Program and the tests.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Game
{
    // The build list: index 0 is the start scene, then every scene the code loads.
    public static readonly string[] Scenes =
    {
        "Start", "Menu", "LoadLevel", "ComicsScene", "t1", "t2", "t3", "t4", "t5", "TrainLevel",
        "House", "WinLevel", "WinNoSpin", "LouseLevel"
    };

    // Print each scene switch to the console.
    public static bool Echo;

    public const string FacebookUserId = "100000000000001";
    public const string FacebookUserName = "Local Player";

    // Gives the engine stand-in its paths, build list, scene builder and prefabs (call after StandIns.ResetAll).
    public static void Configure(string persistentDataPath)
    {
        Directory.CreateDirectory(persistentDataPath);
        Application.persistentDataPath = persistentDataPath;
        EngineHost.BuildList = Scenes;
        EngineHost.SceneBuilder = Build;
        Facebook.Unity.FB.LocalUserId = FacebookUserId;
        Facebook.Unity.FB.LocalUserName = FacebookUserName;
        Prefabs.Register();
        LevelScene.RegisterPrefabs();
    }

    // Configures and opens the start scene (scene 0).
    public static void Boot(string persistentDataPath, string uploadUrl)
    {
        Configure(persistentDataPath);
        Client.uploadURL = uploadUrl;
        SceneManager.LoadScene(0);
    }

    // Builds the objects of a scene when the code loads it.
    public static void Build(string scene)
    {
        if (Echo)
        {
            Console.WriteLine("[scene] " + scene);
        }
        switch (scene)
        {
            case "Start":
                MenuScenes.BuildStart();
                break;
            case "Menu":
                MenuScenes.BuildMenu();
                break;
            case "LoadLevel":
                MenuScenes.BuildLoadLevel();
                break;
            case "ComicsScene":
                MenuScenes.BuildComics();
                break;
            case "WinLevel":
            case "WinNoSpin":
            case "LouseLevel":
                MenuScenes.BuildEndScene(scene);
                break;
            case "House":
                HouseScene.Build();
                break;
            default:
                LevelScene.Build(scene);
                break;
        }
    }
}
