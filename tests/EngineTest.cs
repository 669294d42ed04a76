using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new run: a fresh engine stand-in, its own preferences file and the
/// scripts' static fields back at their initial values.
/// </summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        Host.Reset();
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        foreach (Type t in typeof(MainScript).Assembly.GetTypes())
        {
            if (t.IsGenericTypeDefinition) continue;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (t.TypeInitializer == null) continue;
            var init = new DynamicMethod("init", null, Type.EmptyTypes, t.Module, true);
            init.GetILGenerator().Emit(OpCodes.Call, t.TypeInitializer);
            init.GetILGenerator().Emit(OpCodes.Ret);
            init.Invoke(null, null);
        }
    }

    /// <summary>A scene object with the given components, as a scene would hold it.</summary>
    protected static GameObject Obj(string name, params Type[] components) => new GameObject(name, components);

    /// <summary>A new object holding one component of type T.</summary>
    protected static T Add<T>(string name = null) where T : Component => new GameObject(name ?? typeof(T).Name).AddComponent<T>();

    protected static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject g = new GameObject(name, components);
        g.transform.SetParent(parent.transform, false);
        return g;
    }

    /// <summary>An object whose components are set up while it is inactive, then woken.</summary>
    protected static T Make<T>(Action<T> set = null, params Type[] with) where T : Component
    {
        GameObject g = Obj(typeof(T).Name, with);
        g.SetActive(false);
        T c = g.AddComponent<T>();
        set?.Invoke(c);
        g.SetActive(true);
        return c;
    }

    protected static void Touch(Component g, Component by) => g.SendMessage("OnTriggerEnter2D", by.GetComponent<Collider2D>());

    protected class Mercy : MercyScript { public int starts; public override void Start() => starts++; }

    protected static AudioClip Clip(float seconds) => AudioClip.Create("clip", (int)(seconds * 1000), 1, 1000, false);

    /// <summary>The language system with the text data file that ships in src/.</summary>
    protected static TextSystem Texts()
    {
        var ts = Add<TextSystem>();
        ts.textData = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "TextData.txt")));
        return ts;
    }

    /// <summary>A player as a level holds it: tagged, with a body, collider, item collider and sound.</summary>
    protected static PlayerScript Player(Vector3 position = default)
    {
        GameObject g = Obj("Player", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(ItemCollision), typeof(AudioSource));
        g.tag = "Player";
        g.transform.position = position;
        var p = g.AddComponent<PlayerScript>();
        p.rb = g.GetComponent<Rigidbody2D>();
        p.aSource = g.GetComponent<AudioSource>();
        return p;
    }

    protected static void Step(int frames = 1, float dt = 1f / 60f) => Host.Step(frames, dt);
}
