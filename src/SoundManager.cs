/*
 * Keeps one audio manager across scenes. It plays the game music, creates an AudioSource for each
 * named sound, and plays "Shoot" on the shoot action outside scene 0. PlaySound is called by name
 * from other scripts. Update copies the two mute flags onto all sources every frame, so toggling
 * them takes effect at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour
{
    private static SoundManager _instance;
    [SerializeField] private AudioSource ostSource;
    [SerializeField] private AudioClip ostMenu;
    [SerializeField] private AudioClip ostGame;
    [SerializeField] private Sound[] sounds;
    private PlayerMoveMap playerMoveMap;

    public bool muteMusic;
    public bool muteSound;
    private void Awake()
    {
        playerMoveMap = new PlayerMoveMap();

        // The first instance stays and persists across scene loads; a later one removes its
        // component.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(this);
        }
    }
    private void OnEnable()
    {
        playerMoveMap.Enable();
    }
    private void OnDisable()
    {
        playerMoveMap.Disable();
    }
    private void Start()
    {
        playerMoveMap.Main.Shoot.performed += Shoot;

        ostSource.clip = ostGame;
        ostSource.Play();
        foreach (Sound s in sounds)
        {
            // Each sound gets its own AudioSource, so different sounds can overlap.
            s.source = gameObject.AddComponent<AudioSource>();
            s.SetUpSource();
        }
    }
    private void Shoot(UnityEngine.InputSystem.InputAction.CallbackContext obj)
    {
        // Build index 0 is excluded from the shoot sound.
        if(SceneManager.GetActiveScene().buildIndex != 0)
        {
            PlaySound("Shoot");
        }
    }
    /// <summary>
    /// Plays the first sound whose name matches; an unknown name plays nothing.
    /// </summary>
    public void PlaySound(string name)
    {
        foreach (Sound s in sounds)
        {
            if (s.name == name)
            {
                s.source.Play();
                return;
            }
        }
    }
    private void Update()
    {
        ostSource.mute = muteMusic;
        foreach (Sound s in sounds)
        {
            s.source.mute = muteSound;
        }
    }
}
