// Stands in for Unity's player loading the game's scenes: starts in scene 0, then reads one command a
// line, feeds it to the stand-in input device or the menu's buttons, runs frames and prints what a
// player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Program
{
    private static readonly string[] menuButtons = { "play", "level", "menu", "levels", "music", "sound" };

    public static void Main()
    {
        // Install must run first: LoadScene refuses any index not below Host.Scenes.Length, which
        // is zero until Install fills it. LoadScene only marks scene 0 as pending, and the Frame
        // call then builds it and wakes and starts its scripts.
        Scenes.Install();
        SceneManager.LoadScene(0);
        Frame();
        Status();
        string line;
        // Reads until the end of input, splitting each line on spaces and dropping empty pieces,
        // so 'move  1   0' still gives three words.
        while ((line = Console.ReadLine()) != null)
        {
            Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
    }

    private static void Run(string[] words)
    {
        // A blank line runs no frame and prints nothing.
        if (words.Length == 0)
        {
            return;
        }
        var menu = Object.FindObjectOfType<MainMenu>();
        // The menu commands are refused in any scene without a MainMenu. !menu uses Object's bool
        // conversion, so a destroyed menu counts as missing too, and menu below is never null.
        if (!menu && menuButtons.Contains(words[0]))
        {
            Console.WriteLine($"'{words[0]}' is a button of the main menu, which is not in this scene");
            return;
        }
        try
        {
            switch (words[0])
            {
                case "move": Device.Hold("Move", new Vector2(Number(words, 1), Number(words, 2))); break;
                case "shoot": Device.Press("Shoot"); break;
                case "wait":
                    // Runs N - 1 frames here because the Frame after the switch makes the last
                    // one: wait 3 gives two here plus one. The cast truncates, so wait 2.9 acts as
                    // wait 2, and wait 0 or 1 still runs that final frame.
                    for (int i = (int)Number(words, 1); i > 1; i--)
                    {
                        Frame();
                    }
                    break;
                case "play": Object.FindObjectOfType<TransitionCanvas>().LoadFirstLevel(); break;
                case "level": Object.FindObjectOfType<TransitionCanvas>().StartLoadLevel((int)Number(words, 1)); break;
                case "menu": menu.ToMenu(); break;
                case "levels": menu.ToLevelSelect(); break;
                case "music": Object.FindObjectOfType<SoundSettings>().ChangeMusic(); break;
                case "sound": Object.FindObjectOfType<SoundSettings>().ChangeSound(); break;
                // Returns before the trailing Frame, so an unknown word costs no game time and
                // prints no status.
                default:
                    Console.WriteLine($"unknown command '{words[0]}': try move X Y, shoot, wait N, play, level N, menu, levels, music or sound");
                    return;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine($"'{words[0]}' needs a number where '{string.Join(" ", words.Skip(1))}' stands");
            return;
        }
        Frame();
        Status();
    }

    /// <summary>
    /// Invariant culture makes '0.5' parse the same whatever the machine's locale.
    /// </summary>
    private static float Number(string[] words, int index) => float.Parse(words[index], CultureInfo.InvariantCulture);

    private static void Frame()
    {
        // Host.Frame returns true only on a frame that loaded a scene, so this line is printed
        // once per load, after the new scene's Awake and Start.
        if (!Host.Frame())
        {
            return;
        }
        // Every scene goes through Scenes.Common, which adds a Pedestal, so this lookup finds one.
        var parts = new List<string> { $"scene {SceneManager.GetActiveScene().buildIndex} loaded", "wants " + Object.FindObjectOfType<Pedestal>().wantedColor.name, "swirl " + Scenes.Swirl.color };
        if (Object.FindObjectOfType<ColorManager>())
        {
            parts.Add($"gradient {Scenes.Gradient.color}, background {Scenes.Background.color}, crystal {Scenes.Crystal.color}");
        }
        parts.Add($"background canvas {(Scenes.Backdrop.enabled ? "on" : "off")} for {Scenes.Backdrop.worldCamera?.gameObject.name}");
        if (Object.FindObjectOfType<LevelSelectGrid>())
        {
            parts.Add("level buttons " + string.Join(" ", Scenes.Buttons.Select(b => b.GetComponent<TextMeshProUGUI>().text)));
        }
        var prop = Object.FindObjectOfType<ModelRandomizer>();
        if (prop)
        {
            parts.Add("prop " + prop.GetComponent<MeshFilter>().mesh.name);
        }
        Console.WriteLine(string.Join(" | ", parts));
    }

    /// <summary>
    /// Printed after each accepted command. Played is cleared at the end, so each sound that
    /// started is listed once.
    /// </summary>
    private static void Status()
    {
        var parts = new List<string> { "scene " + SceneManager.GetActiveScene().buildIndex };
        var player = Object.FindObjectOfType<PlayerMovement>();
        if (player)
        {
            parts.Add("player " + player.transform.position);
            parts.AddRange(Object.FindObjectsOfType<PlayerShooting>().Select(s => $"{s.color.name} {s.transform.position}"));
            parts.Add("shots " + Object.FindObjectsOfType<Projectyle>().Length);
            parts.Add("stuck " + Object.FindObjectsOfType<SimetryPoint>().Count(p => p.stuck));
            // Reads the Run flag of the mirror linked from the player, not of the player itself.
            parts.Add("run " + player.mirrorPlayer.GetComponent<Animator>().GetBool("Run"));
        }
        var menu = Object.FindObjectOfType<MainMenu>();
        if (menu)
        {
            var animator = menu.GetComponent<Animator>();
            parts.Add($"ToMenu {animator.GetBool("ToMenu")}, ToLevelSelect {animator.GetBool("ToLevelSelect")}");
            parts.Add($"icons {Scenes.MusicIcon.sprite.name}, {Scenes.SoundIcon.sprite.name}");
        }
        if (Host.Played.Count > 0)
        {
            parts.Add("started " + string.Join(", ", Host.Played.Select(s => s.clip.name + (s.mute ? " (muted)" : ""))));
        }
        Host.Played.Clear();
        Console.WriteLine(string.Join(" | ", parts));
    }
}
