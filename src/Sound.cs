/*
 * SetUpSource copies this entry's volume and clip onto its AudioSource, so source must be assigned
 * before it is called.
 */
using UnityEngine;

[System.Serializable]
public class Sound
{
    public string name;
    [HideInInspector]
    public AudioSource source;
    public AudioClip audioClip;

    [Range(0f, 2f)]
    public float volume = 1;


    public void SetUpSource()
    {
        source.volume = volume;
        source.clip = audioClip;
        source.playOnAwake = false;
    }

}
