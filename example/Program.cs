// Does the engine's part for a short run: builds a small level in code as a scene would hold it,
// steps frames through the engine stand-in (stubs/), sends what the physics would, and prints
// what the scripts in src/ computed.
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;

static class Program
{
    static void Main()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "example-prefs.txt");
        // Each registered builder stands in for a scene file: Host runs it when that scene loads,
        // after destroying the old scene's root objects that are not kept on load, then sends
        // OnLevelWasLoaded with the build index given here.
        Host.RegisterScene("TitleMenu", 0, () => new GameObject("Loader", typeof(LevelLoader)));
        Host.RegisterScene("Level1", 1, BuildLevel);

        UnityEngine.SceneManagement.SceneManager.LoadScene("TitleMenu");
        // A requested scene is built at the end of a Host frame, and its new behaviours get Start
        // at the beginning of the next frame, so two steps leave the scene loaded and started.
        Host.Step(2);
        // 1 is the build index Level1 was registered with.
        LevelLoader.loader.LoadLevel(1);
        Host.Step(2);
        Console.WriteLine($"Loaded scene: {UnityEngine.SceneManagement.SceneManager.GetActiveScene().name}");

        Host.Step(30);
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // Index 1 takes the second Moustache-tagged object found, so the level must hold at least
        // two; BuildLevel calls AddMoustache twice.
        GameObject moustache = GameObject.FindGameObjectsWithTag("Moustache")[1];
        // Passes the player's collider as the one argument, as the engine passes the other
        // collider of an overlap to OnTriggerEnter2D.
        moustache.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
        Host.Step();
        Console.WriteLine("Collected moustaches at: " + string.Join(", ", MainScript.main.moustachePositions));
        Console.WriteLine($"Moustache collected and hidden: {moustache.GetComponent<MoustacheScript>().dead && !moustache.GetComponent<SpriteRenderer>().enabled}");
        Console.WriteLine("Frame counter: " + FramerateScript.framerateScript.GetComponent<FramerateScript>().text.text);

        // Host holds a key for the next frame only: Step moves it into the pressed set and clears
        // it when that frame ends.
        Host.KeyDown(KeyCode.R);
        Host.Step(12);
        Console.WriteLine($"After R: scene {UnityEngine.SceneManagement.SceneManager.GetActiveScene().name} rebuilt, " +
            $"collected positions {MainScript.main.moustachePositions.Count}, moustaches shown " +
            GameObject.FindGameObjectsWithTag("Moustache").Count(m => !m.GetComponent<MoustacheScript>().dead) +
            $", HUD loading icon hidden: {HUDScript.HUD.loadingIcon.transform.localScale == Vector3.zero}");
        Host.Step(20);
        Console.WriteLine("Frame counter: " + FramerateScript.framerateScript.GetComponent<FramerateScript>().text.text);
    }

    static void BuildLevel()
    {
        // The title scene's loader is a root object, so unless it is kept on load it is destroyed
        // before this runs, and the level makes its own.
        new GameObject("Loader", typeof(LevelLoader));
        var main = new GameObject("Main").AddComponent<MainScript>();
        new GameObject("Panel", typeof(StateEngine)).tag = "Panel";

        GameObject hud = new GameObject("HUD", typeof(RectTransform));
        var fps = new GameObject("FPS", typeof(RectTransform), typeof(TextMeshProUGUI));
        fps.transform.SetParent(hud.transform);
        var framerate = hud.AddComponent<FramerateScript>();
        framerate.text = fps.GetComponent<TextMeshProUGUI>();
        var hudScript = hud.AddComponent<HUDScript>();
        hudScript.loadingIcon = new GameObject("Loading Icon", typeof(RectTransform));
        hudScript.transitionMask = new GameObject("Transition Mask", typeof(RectTransform));
        // The cast holds because the mask was created with a RectTransform as its transform.
        hudScript.transitionRect = (RectTransform)hudScript.transitionMask.transform;
        hudScript.restartCircle = new GameObject("Restart Circle", typeof(RectTransform)).transform;
        hudScript.versionText = new GameObject("Version", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        foreach (Transform t in new[] { hudScript.loadingIcon.transform, hudScript.transitionRect, hudScript.restartCircle, hudScript.versionText.transform })
            t.SetParent(hud.transform);

        GameObject player = new GameObject("Player", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AudioSource), typeof(PlayerScript));
        player.tag = "Player";
        player.transform.position = new Vector3(0, 1, 0);
        // A gravity scale of 0 keeps gravity from moving the player off y = 1 while frames run.
        player.GetComponent<Rigidbody2D>().gravityScale = 0;

        main.moustachePrefab = Host.Prefab("Moustache");
        foreach (Type t in new[] { typeof(SpriteRenderer), typeof(MeshRenderer), typeof(AudioSource), typeof(BoxCollider2D), typeof(MoustacheScript) })
            main.moustachePrefab.AddComponent(t);
        main.moustachePrefab.tag = "Moustache";
        main.moustachePrefab.GetComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Moustache")) { name = "Moustache" };
        main.moustachePrefab.GetComponent<MeshRenderer>().sharedMaterial.SetFloat("_MiveRelSaturation", 1);
        GameObject vfx = Host.Prefab("Moustache VFX");
        vfx.AddComponent<ParticleSystem>();
        vfx.AddComponent<ParticleSystemRenderer>();
        // The VFX prefab lies outside the moustache's tree, so when this field is copied, a copy
        // of the moustache still points at this same prefab rather than at a copy of it.
        main.moustachePrefab.GetComponent<MoustacheScript>().vfxPrefab = vfx;
        main.AddMoustache(new Vector3(3, 1, 0));
        main.AddMoustache(new Vector3(6, 2, 0));
    }
}
