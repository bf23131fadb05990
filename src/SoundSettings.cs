/*
 * Drives the music and sound toggle buttons. Start finds the SoundManager and shows each image's
 * on or off sprite from its mute flags. ChangeMusic and ChangeSound each flip one flag and swap
 * the matching sprite in the same step, so the icon keeps matching the state. Both toggles use the
 * soundManager field that Start fills, so Start must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundSettings : MonoBehaviour
{
    [SerializeField]
    private Image musicImage;

    [SerializeField]
    private Sprite musicOn;
    [SerializeField]
    private Sprite musicOff;

    [Space]
    [SerializeField]
    private Image soundImage;

    [SerializeField]
    private Sprite soundOn;
    [SerializeField]
    private Sprite soundOff;

    private SoundManager soundManager;

    private void Start()
    {
        soundManager = FindObjectOfType<SoundManager>();

        if (soundManager.muteMusic)
        {
            musicImage.sprite = musicOff;
        }
        else
        {
            musicImage.sprite = musicOn;
        }

        if (soundManager.muteSound) 
        {
            soundImage.sprite = soundOff;
        }
        else
        {
            soundImage.sprite = soundOn;
        }

    }

    public void ChangeMusic()
    {
        Debug.Log("HI");
        //Change sprite aswell
        if (!soundManager.muteMusic)
        {
            soundManager.muteMusic = true;
            musicImage.sprite = musicOff;
        }
        else
        {
            soundManager.muteMusic = false;
            musicImage.sprite = musicOn;
        }
        
    }

    public void ChangeSound()
    {
        Debug.Log("HI");
        // A true flag means muted, so the off sprite always goes with true.
        if (!soundManager.muteSound)
        {
            soundManager.muteSound = true;
            soundImage.sprite = soundOff;
        }
        else
        {
            soundManager.muteSound = false;
            soundImage.sprite = soundOn;
        }
    }
}
