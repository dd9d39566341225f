/*
 * Serializable Inspector record for one named clip; source is hidden from the Inspector and is not
 * set here.
 */
using UnityEngine;

[System.Serializable]
public class Sound
{
    public string name;

    public bool loop;

    public AudioClip clip;

    [Range(0f, 1f)]
    public float volume;

    [Range(0.1f, 3f)]
    public float pitch;

    [HideInInspector]
    public AudioSource source;
}
