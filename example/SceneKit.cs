// Small helpers that build scene objects and prefabs in code (shared by every scene builder).
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public static class SceneKit
{
    // A new active GameObject in the current scene (or under parent), with an optional tag.
    public static GameObject Make(string name, GameObject parent = null, string tag = null)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        if (tag != null)
        {
            go.tag = tag;
        }
        return go;
    }

    // A UI object: like Make, with a RectTransform.
    public static GameObject MakeUi(string name, GameObject parent = null, string tag = null)
    {
        var go = Make(name, parent, tag);
        go.AddComponent<RectTransform>();
        return go;
    }

    // A UI object holding one component of type T.
    public static T MakeUi<T>(string name, GameObject parent = null, string tag = null) where T : Component
    {
        return MakeUi(name, parent, tag).AddComponent<T>();
    }

    // A new GameObject holding one component of type T.
    public static T Make<T>(string name, GameObject parent = null, string tag = null) where T : Component
    {
        return Make(name, parent, tag).AddComponent<T>();
    }

    public static Text MakeText(string name, GameObject parent, string text = "")
    {
        var t = MakeUi<Text>(name, parent);
        t.text = text;
        return t;
    }

    public static Image MakeImage(string name, GameObject parent)
    {
        var i = MakeUi<Image>(name, parent);
        i.sprite = Blank(name);
        return i;
    }

    // An object with Image and Button, and a child "Text" with a Text.
    public static Button MakeButton(string name, GameObject parent, string label = "")
    {
        var go = MakeUi(name, parent);
        go.AddComponent<Image>().sprite = Blank(name);
        var b = go.AddComponent<Button>();
        MakeText("Text", go, label);
        return b;
    }

    // The Text of a button's "Text" child (found whether active or not).
    public static Text Label(Component button)
    {
        return Find(button.gameObject, "Text").GetComponent<Text>();
    }

    // Image, Button, Text and EventTrigger on one object (map buttons).
    public static GameObject MakeMapButton(string name, GameObject parent)
    {
        var go = MakeUi(name, parent);
        go.AddComponent<Image>().sprite = Blank(name);
        go.AddComponent<Button>();
        go.AddComponent<Text>().text = name;
        go.AddComponent<EventTrigger>();
        return go;
    }

    // An inactive UI object (a panel the code shows later).
    public static GameObject Panel(string name, GameObject parent, bool active = false, string tag = null)
    {
        var go = MakeUi(name, parent, tag);
        go.AddComponent<Image>().sprite = Blank(name);
        go.SetActive(active);
        return go;
    }

    // Sets a field the inspector would set, private [SerializeField] ones included.
    public static void Set(object target, string field, object value)
    {
        var t = target.GetType();
        while (t != null)
        {
            var f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
            if (f != null)
            {
                f.SetValue(target, value);
                return;
            }
            t = t.BaseType;
        }
        throw new System.ArgumentException(target.GetType().Name + " has no field " + field);
    }

    // Blank art placeholders (the engine stand-in gives a blank asset for art paths).
    public static Sprite Blank(string name = "blank")
    {
        return Resources.Load("blank/" + name, typeof(Sprite)) as Sprite;
    }

    public static Sprite[] Blanks(int count, string name = "blank")
    {
        var a = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            a[i] = Blank(name + i);
        }
        return a;
    }

    public static AudioClip Clip(string name = "clip")
    {
        return Resources.Load("blank/" + name, typeof(AudioClip)) as AudioClip;
    }

    public static AudioClip[] Clips(int count, string name = "clip")
    {
        var a = new AudioClip[count];
        for (int i = 0; i < count; i++)
        {
            a[i] = Clip(name + i);
        }
        return a;
    }

    // Camera.main's sound: an AudioListener, the AudioControl with its six sources on children and blank clips
    // (arrays as long as the code indexes them), and the AudioOptions that mute them.
    public static AudioControl MakeAudio(GameObject cam)
    {
        var listener = cam.AddComponent<AudioListener>();
        var audio = cam.AddComponent<AudioControl>();
        audio.MainCource = Make<AudioSource>("MainCource", cam);
        audio.UiSource = Make<AudioSource>("UiSource", cam);
        audio.UiSourcePanel = Make<AudioSource>("UiSourcePanel", cam);
        audio.FonSource = Make<AudioSource>("FonSource", cam);
        audio.SpinSource = Make<AudioSource>("SpinSource", cam);
        audio.EnemySource = Make<AudioSource>("EnemySource", cam);
        audio.FruitSelectAudio = Clips(10, "FruitSelect");
        audio.MushromSelectAudio = Clips(10, "MushromSelect");
        audio.MeowAudio = Clips(3, "Meow");
        audio.EnemyAngryAfterDamage = Clips(3, "EnemyAngry");
        audio.OpnPanleSounds = Clips(2, "OpnPanel");
        foreach (var f in typeof(AudioControl).GetFields())
        {
            if (f.FieldType == typeof(AudioClip))
            {
                f.SetValue(audio, Clip(f.Name));
            }
        }
        var options = cam.AddComponent<AudioOptions>();
        options.myLisener = listener;
        options.mySource = audio.UiSource;
        options.soundSources = new[] { audio.MainCource, audio.UiSourcePanel, audio.SpinSource, audio.EnemySource };
        options.myMusicSource = audio.FonSource;
        return audio;
    }

    // A prefab (outside every scene) registered for Resources.Load(path).
    public static GameObject Prefab(string path)
    {
        var go = EngineHost.NewPrefab(path);
        EngineHost.RegisterPrefab(path, go);
        return go;
    }

    // The first object of that name under root (root included), active or not.
    public static GameObject Find(GameObject root, string name)
    {
        if (root.name == name)
        {
            return root;
        }
        for (int i = 0; i < root.transform.childCount; i++)
        {
            var f = Find(root.transform.GetChild(i).gameObject, name);
            if (f != null)
            {
                return f;
            }
        }
        return null;
    }
}
