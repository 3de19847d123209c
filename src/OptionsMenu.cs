/*
 * Loads stored music and sound volumes, quality level and resolution index from PlayerPrefs,
 * applies them and sets the UI controls to match. It then fills the resolution dropdown with the
 * display's resolutions as width x height. The setters, called from the UI, apply a change at once
 * and remember it in fields; nothing is stored until Save writes all four values to PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OptionsMenu : MonoBehaviour
{
    public AudioMixer audioMixer;
    [SerializeField] private TMP_Dropdown resolutionDropdown;
    [SerializeField] private TMP_Dropdown qualityDropdown;
    [SerializeField] private Slider musicSlider;
    [SerializeField] private Slider soundSlider;

    Resolution[] resolutions;
    float musicVolume;
    float soundVolume;
    int resolutionIndex = 0;
    int qualityIndex = 0;

    // Start is called before the first frame update
    void Start()
    {
        // A missing key reads as 0, so a first run sets both mixer parameters to 0 and quality to
        // level 0.
        musicVolume = PlayerPrefs.GetFloat("musicVolume");
        SetMusicVolume(musicVolume);
        musicSlider.value = musicVolume;

        soundVolume = PlayerPrefs.GetFloat("soundVolume");
        SetSoundVolume(soundVolume);
        soundSlider.value = soundVolume;

        qualityIndex = PlayerPrefs.GetInt("quality");
        qualityDropdown.value = qualityIndex;
        SetQuality(qualityIndex);

        // resolutions must be filled before SetResolution, which indexes into it.
        resolutions = Screen.resolutions;

        resolutionDropdown.ClearOptions();
        List<string> options = new List<string>();

        for (int i = 0; i < resolutions.Length; i++)
        {
            options.Add(resolutions[i].width + "x" + resolutions[i].height);
        }

        // A stored index beyond the current display's resolution list falls back to the first
        // resolution, as on a first run.
        resolutionIndex = PlayerPrefs.GetInt("resolution");
        if (resolutionIndex >= resolutions.Length)
        {
            resolutionIndex = 0;
        }
        // The resolution is applied before the dropdown gets its options; the dropdown value is
        // set only after AddOptions, so the index exists in its list.
        SetResolution(resolutionIndex);

        resolutionDropdown.AddOptions(options);
        resolutionDropdown.value = resolutionIndex;
        resolutionDropdown.RefreshShownValue();
    }

    //ustawianie glosnosci muzyki w suwaku
    public void SetMusicVolume(float volume)
    {
        audioMixer.SetFloat("musicVolume", volume);
        musicVolume = volume;
    }

    //ustawianie glosnosci dzwieku w suwaku
    public void SetSoundVolume(float volume)
    {
        audioMixer.SetFloat("soundVolume", volume);
        soundVolume = volume;
    }

    //ustawianie jakosci gry
    public void SetQuality(int qualityIndex)
    {
        this.qualityIndex = qualityIndex;
        QualitySettings.SetQualityLevel(qualityIndex);
    }

    //ustawianie trybu okna gry na pełen ekran lub nie
    public void SetFullScreen(bool isFullScreen)
    {
        Screen.fullScreen = isFullScreen;
    }

    //ustawianie rozdzielczosci gry
    public void SetResolution(int resolutionIndex)
    {
        this.resolutionIndex = resolutionIndex;
        Resolution resolution = resolutions[resolutionIndex];
        // The current full-screen state is kept when the resolution changes.
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
    }

    public void Save()
    {
        // Resolution and quality are stored as indexes, so they refer to positions in the lists of
        // whichever machine reads them.
        PlayerPrefs.SetInt("resolution", resolutionIndex);
        PlayerPrefs.SetFloat("musicVolume", musicVolume);
        PlayerPrefs.SetFloat("soundVolume", soundVolume);
        PlayerPrefs.SetInt("quality", qualityIndex);
        PlayerPrefs.Save();
    }
}
