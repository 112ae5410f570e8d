// Base class of the tests: a fresh engine and game state, its own data folder and save server, the start's scene builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using SaveServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Fixture : IDisposable
{
    readonly List<string> folders = new List<string>();

    // The save server of this test (Client.uploadURL points at it).
    protected readonly SaveServerHost Server;

    // The persistentDataPath of this test's device.
    protected string DataPath { get; private set; }

    protected Fixture()
    {
        GameStatics.Reset();
        StandIns.ResetAll();
        Server = new SaveServerHost();
        DataPath = NewFolder();
        Game.Configure(DataPath);
        Client.uploadURL = Server.Url;
    }

    // A new empty temp folder, deleted with the test.
    protected string NewFolder()
    {
        string path = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(path);
        folders.Add(path);
        return path;
    }

    // Opens the start scene (scene 0), as the player does by starting the game.
    protected void Start()
    {
        SceneManager.LoadScene(0);
    }

    // Quits and starts again with a fresh engine and game state, on this device (its data folder) or
    // another one (its own folder and device id), against the same save server.
    protected void Restart(string dataPath = null, string deviceId = null)
    {
        // Unity writes the preferences to disk when the application quits.
        PlayerPrefs.Save();
        GameStatics.Reset();
        StandIns.ResetAll();
        if (dataPath != null)
        {
            DataPath = dataPath;
        }
        Game.Configure(DataPath);
        Client.uploadURL = Server.Url;
        if (deviceId != null)
        {
            SystemInfo.deviceUniqueIdentifier = deviceId;
        }
        Start();
    }

    // Advances simulated time.
    protected static void Run(float seconds)
    {
        EngineHost.Wait(seconds);
    }

    protected static void Frames(int count = 1)
    {
        EngineHost.Frame(count);
    }

    // Runs frames until the condition holds (at most the given seconds); true when it held.
    protected static bool RunUntil(Func<bool> condition, float maxSeconds = 10f)
    {
        int frames = (int)Math.Ceiling(maxSeconds * 60f);
        for (int i = 0; i < frames && !condition(); i++)
        {
            EngineHost.Frame(1);
        }
        return condition();
    }

    protected static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    // The active component of that type, or null.
    protected static T Find<T>() where T : Component
    {
        return FindAll<T>().FirstOrDefault();
    }

    // The active components of that type.
    protected static List<T> FindAll<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().Where(c => c.gameObject.activeInHierarchy).ToList();
    }

    // The component of that type on the active object of that name, or null.
    protected static T Find<T>(string objectName) where T : Component
    {
        return FindAll<T>().FirstOrDefault(c => c.gameObject.name == objectName);
    }

    // The texts of the active, enabled Text components.
    protected static List<string> Texts()
    {
        return FindAll<Text>().Where(t => t.enabled).Select(t => t.text).ToList();
    }

    // Runs a command line of the start (click, touch, drag, gui, net, ...) and returns what it printed.
    protected static string Command(string line)
    {
        var output = new StringWriter();
        new Commands(output).Run(line);
        return output.ToString();
    }

    // A click of the start (a wired button) that the game runs without throwing.
    protected static void Click(string target)
    {
        Assert.Equal("", Command("click " + target));
    }

    // Fails with the first exception the game threw in a frame or coroutine.
    protected static void AssertNoErrors()
    {
        Assert.True(EngineHost.Exceptions.Count == 0, EngineHost.Exceptions.Count == 0 ? "" : EngineHost.Exceptions[0].ToString());
    }

    // Opens level "1" in scene "t1" with red character 0 on a board of 7 rows of 7 cells, top row first:
    // r b g y pieces, . an empty cell, o a soft obstacle of 2 HP, c a crystal, R H V C red bombs of power 1
    // (romb, horizontal, vertical, colour cube); walls are given as "V,H" cells; the task has 30 steps.
    protected static void OpenLevel(string[] rows, string[] walls, int collectRed, int collectGreen)
    {
        var board = new BoardSetSerialization();
        for (int k = 0; k < 7; k++)
        {
            for (int c = 0; c < 7; c++)
            {
                char ch = rows[k][c];
                var cell = new ButtonSerialized { PosV = 1 + 2 * c, PosH = 13 - 2 * k, colors = ColorBtn.red, selectedState = StateBtn.normal };
                if ("rbgy".IndexOf(ch) >= 0)
                {
                    cell.colors = new[] { ColorBtn.red, ColorBtn.blue, ColorBtn.green, ColorBtn.yellow }["rbgy".IndexOf(ch)];
                }
                else if (ch == '.')
                {
                    cell.colors = ColorBtn.black;
                    cell.selectedState = StateBtn.Empty;
                }
                else if (ch == 'o' || ch == 'c')
                {
                    cell.colors = ch == 'o' ? ColorBtn.black : ColorBtn.crystal;
                    cell.selectedState = StateBtn.obstracleMSoft;
                    cell.ObstracleHP = ch == 'o' ? 2 : 1;
                }
                else
                {
                    cell.selectedState = StateBtn.colorBomb;
                    cell.selectedTypeBomb = new[] { TypeBomb.RombBomb, TypeBomb.HorizontalBomb, TypeBomb.VerticalBomb, TypeBomb.ColorCubeBomb }["RHVC".IndexOf(ch)];
                    cell.ObstracleHP = 1;
                }
                board.ButtonSet.Add(cell);
            }
        }
        foreach (string wall in walls)
        {
            int[] p = wall.Split(',').Select(int.Parse).ToArray();
            board.ButtonSet.Add(new ButtonSerialized { PosV = p[0], PosH = p[1], colors = ColorBtn.black, selectedState = p[1] % 2 == 0 ? StateBtn.obstracleV : StateBtn.obstracleH });
        }
        var task = new TaskSetSerialization();
        task.TaskSet.Add(new TaskSerialized
        {
            _Step = 30, _ColR = collectRed, _ColG = collectGreen, _en = new[] { 0 }, _enProt = new[] { EnemyProtect.NoneProt }, _enWeak = new[] { EnemyWeakness.NoneWeak },
            _enSpPower = new[] { EnemySpPower.pow5 }, _enStepToAction = new[] { 10 }, _enTypeEn = new[] { EnemyType.Vrag1 },
            _chDrop = new[] { 25, 25, 25, 25 }, _nameLvl = "1", _typeLocation = LocationType.Meadow
        });
        EngineHost.RegisterPrefab("1", new TextAsset(Xml(board)));
        EngineHost.RegisterPrefab("T1", new TextAsset(Xml(task)));
        PlayerPrefs.SetString("LevelToLoad", "1");
        PlayerPrefs.SetInt("MemberRed", 0);
        SceneManager.LoadScene("t1");
    }

    // A touch at a world point, held for one frame.
    protected static void TouchAt(TouchPhase phase, float x, float y)
    {
        EngineHost.SetTouches(new Touch(0, new Vector2(x, y), phase));
        Frames(1);
    }

    // A data file's text, as the project's XmlSerializer classes write it.
    protected static string Xml<T>(T data)
    {
        var writer = new StringWriter();
        new System.Xml.Serialization.XmlSerializer(typeof(T)).Serialize(writer, data);
        return writer.ToString();
    }

    // Res1, Res2, crystals, gold.
    protected static int[] Wallet()
    {
        return new[] { ProviderValue.GetRes1(), ProviderValue.GetRes2(), ProviderValue.GetCryst(), ProviderValue.GetGold() };
    }

    // The board's piece in cell (v, h).
    protected static ButtonInf PieceAt(int v, int h)
    {
        return GameProcessController.GetAllBtn.FirstOrDefault(b => b.MyPos.Vight == v && b.MyPos.Height == h);
    }

    protected static string Pos(ButtonInf b)
    {
        return b.MyPos.Vight + "," + b.MyPos.Height;
    }

    public void Dispose()
    {
        Server.Dispose();
        foreach (string folder in folders)
        {
            try
            {
                Directory.Delete(folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}

// The game's static state (ProviderValue, Client, singletons' flags...) put back as it was before the first
// test ran: the static fields of the game's classes, recorded once, restored before each test.
public static class GameStatics
{
    static Dictionary<FieldInfo, object> initial;

    public static void Reset()
    {
        if (initial == null)
        {
            initial = new Dictionary<FieldInfo, object>();
            foreach (FieldInfo f in Fields())
            {
                initial[f] = Copy(f.GetValue(null));
            }
            return;
        }
        foreach (KeyValuePair<FieldInfo, object> kv in initial)
        {
            if (!kv.Key.IsInitOnly)
            {
                kv.Key.SetValue(null, Copy(kv.Value));
            }
            else if (kv.Value is IList || kv.Value is IDictionary)
            {
                Refill(kv.Key.GetValue(null), kv.Value);
            }
        }
    }

    static IEnumerable<FieldInfo> Fields()
    {
        foreach (Type t in typeof(Client).Assembly.GetTypes())
        {
            if (t.ContainsGenericParameters)
            {
                continue;
            }
            RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsLiteral)
                {
                    yield return f;
                }
            }
        }
    }

    // Collections are copied so that a test's changes don't reach the record.
    static object Copy(object value)
    {
        if (value is Array a)
        {
            return a.Clone();
        }
        if (value != null && value.GetType().IsGenericType && (value is IList || value is IDictionary))
        {
            return Activator.CreateInstance(value.GetType(), value);
        }
        return value;
    }

    static void Refill(object target, object record)
    {
        if (target is Array arr)
        {
            Array.Copy((Array)record, arr, arr.Length);
        }
        else if (target is IList list)
        {
            list.Clear();
            foreach (object o in (IList)record)
            {
                list.Add(o);
            }
        }
        else if (target is IDictionary dict)
        {
            dict.Clear();
            foreach (DictionaryEntry e in (IDictionary)record)
            {
                dict.Add(e.Key, e.Value);
            }
        }
    }
}
