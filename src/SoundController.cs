/*
 * Applies the stored music and sound volumes from PlayerPrefs to the mixer's exposed parameters at
 * start.
 */
using UnityEngine;

using UnityEngine.Audio;

public class SoundController : MonoBehaviour
{
    public AudioMixer audioMixer;


    private void Start() {

        audioMixer.SetFloat("musicVolume", PlayerPrefs.GetFloat("musicVolume"));
        audioMixer.SetFloat("soundVolume", PlayerPrefs.GetFloat("soundVolume"));
    }
}
