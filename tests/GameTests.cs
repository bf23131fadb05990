using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's own scenes through the stand-in as a player would: held input, presses,
/// frames and the menu's button methods. The stand-in is shared state, unloaded before each test.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Holds all Console output from one test, and the win and lose checks search it for YOU WIN
    /// and YOU LOSE.
    /// </summary>
    private readonly StringWriter log = new StringWriter();

    /// <summary>
    /// xUnit makes a new instance for each test, so this reset and redirect happen before every
    /// test.
    /// </summary>
    public GameTests()
    {
        Host.Unload();
        Scenes.Install();
        Console.SetOut(log);
    }

    private static void Load(int index)
    {
        SceneManager.LoadScene(index);
        Host.Frame();
    }

    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame();
        }
    }

    private static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    private static int Scene => SceneManager.GetActiveScene().buildIndex;

    /// <summary>
    /// Distance on the ground plane with height ignored: (3, 7, 4) against the origin gives 5.
    /// </summary>
    private static float FlatDistance(Vector3 a, Vector3 b) => Vector2.Distance(new Vector2(a.x, a.z), new Vector2(b.x, b.z));

    [Fact]
    public void LevelStartWritesTheColoursIntoTheirMaterialsAndTintsWithTheWantedColour()
    {
        // Scene 2's start must copy each colour into its material and tint the four backdrop
        // images with purple.
        Load(2);
        Assert.Equal(Scenes.Yellow.color, Scenes.Yellow.colorMaterial.color);
        Assert.Equal(Scenes.Orange.color, Scenes.Orange.colorMaterial.color);
        Assert.All(new[] { Scenes.Gradient.color, Scenes.Background.color, Scenes.Crystal.color, Scenes.Swirl.color }, tint => Assert.Equal(Scenes.Purple.color, tint));
        Assert.True(Scenes.Backdrop.enabled);
        Assert.Equal("Main Camera", Scenes.Backdrop.worldCamera.gameObject.name);
    }

    [Fact]
    public void TwoPrimariesMixInEitherOrderAndAPairWithNoSecondaryGivesNull()
    {
        Load(1);
        var colors = Find<ColorManager>();
        Assert.Same(Scenes.Purple, colors.FindMixedColor(Scenes.Red, Scenes.Blue));
        Assert.Same(Scenes.Purple, colors.FindMixedColor(Scenes.Blue, Scenes.Red));
        // A colour paired with itself finds no secondary, so the result is null.
        Assert.Null(colors.FindMixedColor(Scenes.Red, Scenes.Red));
    }

    [Fact]
    public void MoveInputPushesThePlayerWithItsSettingsAndRunsWhileHeld()
    {
        Load(1);
        var player = Find<PlayerMovement>();
        var animator = player.mirrorPlayer.GetComponent<Animator>();
        Device.Hold("Move", new Vector2(0.5f, 1));
        Frames(2);
        // One step of force 40 * input on mass 2, then drag 4: 20 * 0.02 * (1 - 4 * 0.02) per unit of input.
        var velocity = player.GetComponent<Rigidbody>().velocity;
        // The expected velocity follows the raw input: 0.5 * 0.368 = 0.184 on x and 1 * 0.368 on
        // z, with no vertical part.
        Assert.Equal(0.184, velocity.x, 3);
        Assert.Equal(0, velocity.y);
        Assert.Equal(0.368, velocity.z, 3);
        Assert.True(animator.GetBool("Run"));
        // Zero input must clear Run on the mirror player's animator within one frame.
        Device.Hold("Move", Vector2.zero);
        Host.Frame();
        Assert.False(animator.GetBool("Run"));
    }

    [Fact]
    public void PlayerInputIsTurned45DegreesClockwiseAndZeroStaysZero()
    {
        Load(1);
        var player = Find<PlayerMovement>();
        Device.Hold("Move", new Vector2(0, 1));
        Host.Frame();
        // (0, 1) turned 45 degrees clockwise is (sin 45°, cos 45°) = (0.7071, 0.7071), and the
        // 1e-4 tolerance allows for float rounding.
        Assert.True(Vector2.Distance(new Vector2(0.7071068f, 0.7071068f), player.offsetInputVector) < 1e-4f);
        Device.Hold("Move", Vector2.zero);
        Host.Frame();
        // Uses Vector2's ==, which allows 1e-5 of difference.
        Assert.Equal(Vector2.zero, player.offsetInputVector);
    }

    [Fact]
    public void MirrorsTakeTheLevelColoursAndReachPointsSpacedEvenlyAroundThePlayer()
    {
        Load(3);
        var shooters = Object.FindObjectsOfType<PlayerShooting>();
        // Scene 3 has three colours, and the shooters must take red, blue and yellow in that
        // order, each with that colour's material.
        Assert.Equal(new[] { Scenes.Red, Scenes.Blue, Scenes.Yellow }, shooters.Select(s => s.color));
        Assert.Equal(new[] { Scenes.Red.colorMaterial, Scenes.Blue.colorMaterial, Scenes.Yellow.colorMaterial }, shooters.Select(s => s.playerRenderer.material));
        // Thirty frames of forward input move the player off the origin, then 150 idle frames let
        // the mirrors settle.
        Device.Hold("Move", new Vector2(0, 1));
        Frames(30);
        Device.Hold("Move", Vector2.zero);
        Frames(150);
        var player = Find<PlayerMovement>().transform.position;
        Assert.True(player.z > 1);
        float radius = FlatDistance(player, Vector3.zero), angle = MathF.Atan2(player.z, player.x);
        var points = Object.FindObjectsOfType<SimetryPoint>();
        Assert.Equal(2, points.Length);
        for (int i = 0; i < points.Length; i++)
        {
            // The two points must sit 120 and 240 degrees past the player on its circle: for a
            // player on the +z axis, at 90°, that is 210° and 330°.
            float pointAngle = angle + (i + 1) * 2 * MathF.PI / 3;
            Assert.True(FlatDistance(new Vector3(radius * MathF.Cos(pointAngle), 0, radius * MathF.Sin(pointAngle)), points[i].transform.position) < 1e-3f);
            // Each mirror must end within 0.1 of its point and at rest.
            Assert.True(FlatDistance(points[i].mirrorPlayer.position, points[i].transform.position) <= 0.1f);
            Assert.Equal(Vector3.zero, points[i].mirrorPlayer.GetComponent<Rigidbody>().velocity);
        }
    }

    [Fact]
    public void OneColourMakesNoExtraMirrorAndDisablesTheManager()
    {
        Load(1);
        Assert.False(Find<SimetryManager>().enabled);
        Assert.Empty(Object.FindObjectsOfType<SimetryPoint>());
        Assert.Same(Scenes.Red, Assert.Single(Object.FindObjectsOfType<PlayerShooting>()).color);
    }

    [Fact]
    public void APointWhoseMirrorFallsBehindSticksAndFreezesThePlayerUntilTheInputTurnsOrItIsOneUnitBehind()
    {
        Load(2);
        Frames(5);
        var point = Find<SimetryPoint>();
        var player = Find<PlayerMovement>().transform;
        Assert.False(point.stuck);
        // Putting the mirror 0.8 units behind its point, on -x, must make the point stick on the
        // next frame.
        point.mirrorPlayer.position = point.transform.position - new Vector3(0.8f, 0, 0);
        Host.Frame();
        Assert.True(point.stuck);
        // While the point is stuck, the player must not move.
        var frozenAt = player.position;
        // The point turns the player's already turned input once more: (0, 1) becomes (1, 0), the
        // way from the mirror to its point, so the point holds.
        Device.Hold("Move", new Vector2(0, 1));
        Frames(3);
        Assert.True(point.stuck);
        Assert.Equal(frozenAt, player.position);
        // At 1.2 units behind, past the one-unit limit, the point lets go for a frame, then sticks
        // again while the input is still held.
        point.mirrorPlayer.position = point.transform.position - new Vector3(1.2f, 0, 0);
        Host.Frame();
        Assert.False(point.stuck);
        Host.Frame();
        Assert.True(point.stuck);
        // With the input back at zero, the point is freed on the next frame.
        Device.Hold("Move", Vector2.zero);
        Host.Frame();
        Assert.False(point.stuck);
    }

    [Fact]
    public void ShootFiresEveryShooterAtThePedestalAndAShotThatHitsAnythingElseIsDestroyed()
    {
        Load(0);
        Device.Press("Shoot");
        // In the menu, scene 0, a Shoot press must play no shot sound.
        Assert.DoesNotContain(Host.Played, s => s.clip.name == "Shoot");
        Load(2);
        var wall = new GameObject("Wall");
        // The wall stands at the shots' height of 1.1 on the -x side, in the first shot's path.
        wall.transform.position = new Vector3(-3, 1.1f, 0);
        wall.AddComponent<SphereCollider>();
        Device.Press("Shoot");
        Assert.Contains(Host.Played, s => s.clip.name == "Shoot");
        var shots = Object.FindObjectsOfType<Projectyle>();
        Assert.Equal(new[] { Scenes.Red, Scenes.Blue }, shots.Select(s => s.color));
        Assert.All(shots, s => Assert.Equal(1.1f, s.transform.position.y));
        Host.Frame();
        Assert.Equal(new[] { Scenes.Red.colorMaterial, Scenes.Blue.colorMaterial }, shots.Select(s => s.GetComponent<MeshRenderer>().material));
        // The red shot must fly toward -x, into the wall, and the blue one toward +x.
        Assert.True(shots[0].GetComponent<Rigidbody>().velocity.x < 0 && shots[1].GetComponent<Rigidbody>().velocity.x > 0);
        Frames(5);
        Assert.Empty(Object.FindObjectsOfType<Projectyle>());
        // After five frames no shot is left and no YOU text was written, so neither shot ended the
        // level.
        Assert.DoesNotContain("YOU", log.ToString());
    }

    [Fact]
    public void AWinningShotOrPairPlaysWinAndLoadsTheNextLevel()
    {
        Load(1);
        Device.Press("Shoot");
        Frames(5);
        // In scene 1 one right shot wins: five frames later scene 2 is active, YOU WIN is logged
        // and the Win sound has played.
        Assert.Equal(2, Scene);
        Assert.Contains("YOU WIN", log.ToString());
        Assert.Contains(Host.Played, s => s.clip.name == "Win");
        // In scene 2 both shots together must win and lead on to scene 3.
        Device.Press("Shoot");
        Frames(5);
        Assert.Equal(3, Scene);
    }

    [Fact]
    public void PedestalLosesOnAWrongFirstShotAWrongPairAndAThirdShotAndRestarts()
    {
        Load(1);
        // Wanting blue turns scene 1's single red shot into a wrong first shot.
        Find<Pedestal>().wantedColor = Scenes.Blue;
        Device.Press("Shoot");
        Frames(5);
        Assert.Contains("YOU LOSE", log.ToString());
        Load(3);
        var pedestal = Find<Pedestal>();
        // Clearing the log leaves only scene 3's messages to count.
        log.GetStringBuilder().Clear();
        Device.Press("Shoot");
        Frames(5);
        // Splitting gives one more part than there are matches, so 3 parts mean two losses, one
        // for the wrong pair and one for the third shot.
        Assert.Equal(2, log.ToString().Split("YOU LOSE").Length - 1);
        Assert.DoesNotContain("YOU WIN", log.ToString());
        Assert.Equal(3, Scene);
        // The index stays 3 but the pedestal is a new object, so the level was loaded again.
        Assert.NotSame(pedestal, Find<Pedestal>());
    }

    [Fact]
    public void EachTransitionLoadsItsScene()
    {
        Load(0);
        Find<TransitionCanvas>().StartLoadLevel(2);
        Host.Frame();
        Assert.Equal(2, Scene);
        // EndLevel moves to the next build index, 2 to 3.
        Find<TransitionCanvas>().EndLevel();
        Host.Frame();
        Assert.Equal(3, Scene);
        var pedestal = Find<Pedestal>();
        Find<TransitionCanvas>().ReloadLevel();
        Host.Frame();
        Assert.Equal(3, Scene);
        Assert.NotSame(pedestal, Find<Pedestal>());
        // LoadFirstLevel goes to index 1, the first level, and not to the menu at 0.
        Find<TransitionCanvas>().LoadFirstLevel();
        Host.Frame();
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void MenuButtonsSwitchTheAnimatorAndLevelButtonsAreNumberedInOrder()
    {
        Load(0);
        var menu = Find<MainMenu>();
        var animator = menu.GetComponent<Animator>();
        // Calling ToMenu first shows that ToLevelSelect clears the other flag, and ToMenu then
        // does the same the other way.
        menu.ToMenu();
        menu.ToLevelSelect();
        Assert.False(animator.GetBool("ToMenu"));
        Assert.True(animator.GetBool("ToLevelSelect"));
        menu.ToMenu();
        Assert.True(animator.GetBool("ToMenu"));
        Assert.False(animator.GetBool("ToLevelSelect"));
        // Level buttons must be labelled 1, 2 and 3 in order.
        Assert.Equal(new[] { "1", "2", "3" }, Scenes.Buttons.Select(b => b.GetComponent<TextMeshProUGUI>().text));
    }

    [Fact]
    public void OneSoundManagerOutlivesTheScenesPlaysNamedSoundsAndAppliesMuteEachFrame()
    {
        Load(0);
        var kept = Find<SoundManager>();
        Assert.Contains(Host.Played, s => s.clip.name == "Game music");
        Load(1);
        // After scene 1 loads, only the manager from the menu is left.
        Assert.Same(kept, Assert.Single(Object.FindObjectsOfType<SoundManager>()));
        Host.Played.Clear();
        kept.PlaySound("Nothing");
        Assert.Empty(Host.Played);
        kept.PlaySound("Win");
        var win = Assert.Single(Host.Played);
        // The mute flags take effect on the next frame, both on the sound already playing and on
        // the manager's own source.
        kept.muteMusic = true;
        kept.muteSound = true;
        Host.Frame();
        Assert.True(win.mute);
        Assert.True(kept.GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void SoundIconsMatchTheFlagsAtStartAndEachToggleFlipsFlagAndIcon()
    {
        Load(0);
        var sounds = Find<SoundManager>();
        Assert.Equal("Music on", Scenes.MusicIcon.sprite.name);
        Find<SoundSettings>().ChangeMusic();
        Find<SoundSettings>().ChangeSound();
        Assert.True(sounds.muteMusic && sounds.muteSound);
        // Loading the menu again must set both icons from the flags, and one more toggle must flip
        // the flag and its icon together.
        Load(0);
        Assert.Equal("Music off", Scenes.MusicIcon.sprite.name);
        Assert.Equal("Sound off", Scenes.SoundIcon.sprite.name);
        Find<SoundSettings>().ChangeMusic();
        Assert.False(sounds.muteMusic);
        Assert.Equal("Music on", Scenes.MusicIcon.sprite.name);
    }

    [Fact]
    public void PropsPickTheLastWinningMeshAndKeepTheirOwnWhenNoneWins()
    {
        // Builds a prop whose filter starts with a mesh named Own, and gives its randomizer that
        // filter and one entry per chance, set by field name through the host.
        MeshFilter Prop(params int[] chances)
        {
            var prop = new GameObject("Prop");
            var filter = prop.AddComponent<MeshFilter>();
            filter.mesh = new Mesh { name = "Own" };
            var randomizer = prop.AddComponent<ModelRandomizer>();
            Host.Set(randomizer, "meshFilter", filter);
            Host.Set(randomizer, "meshes", chances.Select((c, i) => new randomMesh { mesh = new Mesh { name = "Entry " + i }, chance = c }).ToArray());
            return filter;
        }
        // A fixed seed gives the same random rolls on every run.
        UnityEngine.Random.InitState(1);
        var sure = Prop(100, 100);
        var none = Prop(0, 0);
        Host.Frame();
        // With both chances at 100 each entry wins, and the last one, Entry 1, is the mesh that
        // stays.
        Assert.Equal("Entry 1", sure.mesh.name);
        // With both chances at 0 nothing wins, and the filter keeps Own.
        Assert.Equal("Own", none.mesh.name);
    }
}
