// Stands in for the game's scene and prefab files: what Unity's player would load by build index.
// Art is blank: meshes, materials, sprites and clips carry names only.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Public statics let Program read objects built here. Common and Menu reassign Swirl,
    /// Backdrop, Buttons and the icons on each load, and Program reads Buttons and the icons only
    /// while it finds their scene's scripts.
    /// </summary>
    public static ColorSO Red, Blue, Yellow;
    public static SecondaryColorSO Purple, Green, Orange;
    public static Material Gradient, Background, Crystal;
    public static MovementSettings Settings;
    public static Image Swirl, MusicIcon, SoundIcon;
    public static Canvas Backdrop;
    public static List<GameObject> Buttons;
    private static AudioClip music, shoot, win;

    /// <summary>Makes the assets anew and hands the scene builders to the host.</summary>
    public static void Install()
    {
        Red = Primary("Red", new Color(1, 0, 0));
        Blue = Primary("Blue", new Color(0, 0, 1));
        Yellow = Primary("Yellow", new Color(1, 1, 0));
        // Each secondary colour lists its two primaries as mixColors: Purple from Red and Blue,
        // Green from Blue and Yellow, Orange from Red and Yellow.
        Purple = Secondary("Purple", new Color(0.5f, 0, 0.5f), Red, Blue);
        Green = Secondary("Green", new Color(0, 1, 0), Blue, Yellow);
        Orange = Secondary("Orange", new Color(1, 0.5f, 0), Red, Yellow);
        Gradient = new Material { name = "Gradient" };
        Background = new Material { name = "Background" };
        Crystal = new Material { name = "Crystal" };
        // One MovementSettings asset is shared by the player and every mirror, so changing it
        // changes them all.
        Settings = new MovementSettings { moveSpeed = 40, mass = 2, drag = 4 };
        music = new AudioClip { name = "Game music" };
        shoot = new AudioClip { name = "Shoot" };
        win = new AudioClip { name = "Win" };
        // The array index is the build index: 0 is the menu and 1 to 3 are levels. Host.Frame
        // calls the entry for the loaded index, and any index of 4 or more is refused by
        // LoadScene.
        Host.Scenes = new Action[]
        {
            Menu,
            () => Level(Red, Red),
            () => Level(Purple, Red, Blue),
            () =>
            {
                Level(Orange, Red, Blue, Yellow);
                // The pillar has a collider but no Rigidbody. It never moves, and it can still be
                // hit by things that do.
                var pillar = new GameObject("Pillar");
                pillar.transform.position = new Vector3(-3.38f, 1.1f, 0.91f);
                Add<SphereCollider>(pillar, "radius", 0.5f);
            }
        };
    }

    /// <summary>
    /// colorName is the lowercased name, so "Red" gives "red". Each colour gets its own material
    /// with the same name.
    /// </summary>
    private static ColorSO Primary(string name, Color color) => new ColorSO { name = name, colorName = name.ToLower(), color = color, colorMaterial = new Material { name = name } };

    private static SecondaryColorSO Secondary(string name, Color color, ColorSO first, ColorSO second) => new SecondaryColorSO { name = name, colorName = name.ToLower(), color = color, colorMaterial = new Material { name = name }, mixColors = new[] { first, second } };

    /// <summary>Adds a component and sets its fields, as the scene file would.</summary>
    private static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
    {
        var component = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            Host.Set(component, (string)fields[i], fields[i + 1]);
        }
        return component;
    }

    /// <summary>What the menu and every level hold.</summary>
    private static void Common(ColorSO wanted)
    {
        // The MainCamera tag is what Camera.main looks for.
        Add<Camera>(new GameObject("Main Camera") { tag = "MainCamera" });
        var background = new GameObject("BackgroundCanvas");
        Backdrop = background.AddComponent<Canvas>();
        // Starts disabled. Program reports whether it has been switched on.
        Backdrop.enabled = false;
        Add<BackgroundCanvas>(background, "canvas", Backdrop);
        var pedestal = new GameObject("Pedestal") { tag = "Pedestal" };
        Add<Pedestal>(pedestal, "wantedColor", wanted);
        Add<SphereCollider>(pedestal, "radius", 1.5f);
        var sound = new GameObject("SoundManager");
        Add<SoundManager>(sound, "ostSource", sound.AddComponent<AudioSource>(), "ostGame", music, "sounds", new[] { new Sound { name = "Shoot", audioClip = shoot }, new Sound { name = "Win", audioClip = win } });
        var transition = new GameObject("TransitionCanvas");
        var animator = transition.AddComponent<Animator>();
        // These stand in for the transition clips' animation events. Setting the trigger
        // "EndScene" sends LoadNextScene to this object, where the LevelManager added below
        // receives it.
        animator.SetEvent("EndScene", "LoadNextScene");
        animator.SetEvent("RestartScene", "ReloadScene");
        animator.SetEvent("LoadFirst", "LoadFirstScene");
        animator.SetEvent("LoadX", "LoadSelectedScene");
        // Swirl is the first Image on this object, ahead of the blackout image, and Program prints
        // its colour.
        Swirl = transition.AddComponent<Image>();
        Add<TransitionCanvas>(transition, "levelManager", transition.AddComponent<LevelManager>(), "animator", animator, "swirelImage", Swirl, "blackoutImage", transition.AddComponent<Image>());
    }

    private static void Menu()
    {
        // The menu also needs a wanted colour, because Common puts a Pedestal in every scene.
        Common(Purple);
        var menu = new GameObject("MainMenu");
        Add<MainMenu>(menu, "animator", menu.AddComponent<Animator>());
        Buttons = new List<GameObject>();
        // Three buttons, each with its own text component, whose texts Program prints while the
        // grid exists.
        for (int i = 0; i < 3; i++)
        {
            Buttons.Add(new GameObject("LevelButton"));
            Buttons[i].AddComponent<TextMeshProUGUI>();
        }
        Add<LevelSelectGrid>(menu, "butts", Buttons);
        MusicIcon = new GameObject("MusicIcon").AddComponent<Image>();
        SoundIcon = new GameObject("SoundIcon").AddComponent<Image>();
        Add<SoundSettings>(menu, "musicImage", MusicIcon, "musicOn", new Sprite { name = "Music on" }, "musicOff", new Sprite { name = "Music off" },
            "soundImage", SoundIcon, "soundOn", new Sprite { name = "Sound on" }, "soundOff", new Sprite { name = "Sound off" });
    }

    /// <summary>
    /// A level around the pedestal at the origin; the player starts at (5, 0, 0).
    /// </summary>
    private static void Level(ColorSO wanted, params ColorSO[] colors)
    {
        Common(wanted);
        Add<ColorManager>(new GameObject("ColorManager"), "primaryColors", new[] { Red, Blue, Yellow }, "secondaryColors", new[] { Purple, Green, Orange },
            "gradientMaterial", Gradient, "backgroundMaterial", Background, "cristalMaterial", Crystal);
        // Prefabs are kept out of the scene, so they get no calls and are never found. They serve
        // only as templates for Instantiate.
        var point = Host.Prefab("SimetryPoint");
        point.AddComponent<SimetryPoint>();
        var shot = Host.Prefab("Projectyle");
        // Each shot is a sphere of radius 0.25 with a Rigidbody, so physics moves it and reports
        // its contacts.
        Add<Projectyle>(shot, "rb", shot.AddComponent<Rigidbody>());
        Add<SphereCollider>(shot, "radius", 0.25f);
        shot.AddComponent<MeshRenderer>();
        var player = new GameObject("Player");
        player.transform.position = new Vector3(5, 0, 0);
        // The player's own mirror is a live object that follows the player's transform and uses
        // the shot prefab.
        Add<PlayerMovement>(player, "rb", player.AddComponent<Rigidbody>(), "movementSettings", Settings, "mirrorPlayer", Mirror(new GameObject("MirrorPlayer"), player.transform, shot));
        // SimetryManager receives a second, unlinked mirror as a prefab with a null target, plus
        // the colours this level offers.
        Add<SimetryManager>(new GameObject("SimetryManager"), "simetryPointPrefab", point, "mirrorPlayerPrefab", Mirror(Host.Prefab("MirrorPlayer"), null, shot).gameObject, "levelColors", colors);
        var prop = new GameObject("Prop");
        // The prop starts with the Stump mesh. Program prints the mesh name once the scene has
        // loaded.
        Add<ModelRandomizer>(prop, "meshFilter", Add<MeshFilter>(prop, "mesh", new Mesh { name = "Stump" }),
            "meshes", new[] { new randomMesh { mesh = new Mesh { name = "Rock" }, chance = 40 }, new randomMesh { mesh = new Mesh { name = "Bush" }, chance = 30 } });
    }

    /// <summary>A mirror player: the one linked from the player, or the prefab for the others.</summary>
    private static MirrorPlayer Mirror(GameObject go, Transform target, GameObject shot)
    {
        // The shooting and Movement parts sit on the same object as MirrorPlayer, with
        // distanceTreshold 0.1 and the shared settings.
        var shooting = Add<PlayerShooting>(go, "projectylePrefab", shot, "playerRenderer", go.AddComponent<MeshRenderer>());
        Add<Movement>(go, "animator", go.AddComponent<Animator>());
        return Add<MirrorPlayer>(go, "rb", go.AddComponent<Rigidbody>(), "targetPos", target, "playerShooting", shooting, "distanceTreshold", 0.1f, "movementSettings", Settings);
    }
}
