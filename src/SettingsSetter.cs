/*
 * Connects the settings controls to the screen, quality level and audio mixer, and keeps their
 * values in PlayerPrefs. Awake fills the toggle, quality and volume controls from saved values.
 * Start builds the resolution list from the screen's supported modes. Each setter applies its
 * change and saves it at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SettingsSetter : MonoBehaviour {

    public AudioMixer audioMixer;

    public Dropdown resolutionDropdown;
    public Dropdown qualityDropdown;
    public Toggle fullScreen;
    public Slider musicVolume;
    public Slider soundVolume;

    Resolution[] resolutions;

    void Awake() { //Set data from player prefs
        fullScreen.isOn = Screen.fullScreen;
        // Defaults apply when nothing is saved yet: quality 5 and volume 0.
        qualityDropdown.value = PlayerPrefs.GetInt("Quality", 5);
        musicVolume.value = PlayerPrefs.GetFloat("MusicVolume", 0);
        soundVolume.value = PlayerPrefs.GetFloat("SoundsVolume", 0);
    }

    void Start() {
        resolutions = Screen.resolutions;

        resolutionDropdown.ClearOptions();

        List<string> options = new();

        // -1 marks that no resolution was saved yet; the loop then picks the entry matching the
        // current screen resolution and saves its index.
        int currentResolutionIndex = PlayerPrefs.GetInt("Resolution", -1);

        for (int i = 0; i < resolutions.Length; i++) { //Set resolution based on screen
            string option = resolutions[i].width + " x " + resolutions[i].height;
            options.Add(option);

            // Once an index is set, later matches are skipped, so the first matching entry wins.
            if (currentResolutionIndex == -1) { //If not yet initialized
                if (resolutions[i].width == Screen.currentResolution.width) {
                    if (resolutions[i].height == Screen.currentResolution.height) {
                        currentResolutionIndex = i;
                        //Save
                        PlayerPrefs.SetInt("Resolution", currentResolutionIndex);
                        PlayerPrefs.Save();
                    }
                }
            }
        }

        resolutionDropdown.AddOptions(options);
        resolutionDropdown.value = currentResolutionIndex;
        resolutionDropdown.RefreshShownValue();
    }

    public void SetResolution(int resolutionIndex) {
        // The index refers to the resolutions array read in Start, which matches the dropdown's
        // option order.
        Resolution resolution = resolutions[resolutionIndex];
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
        //Save
        PlayerPrefs.SetInt("Resolution", resolutionIndex);
        PlayerPrefs.Save();
    }

    public void SetQuality(int quality) {
        //Set quality level
        QualitySettings.SetQualityLevel(quality);
        //Save
        PlayerPrefs.SetInt("Quality", quality);
        PlayerPrefs.Save();
    }

    public void ToggleFullscreen(bool toggle) {
        Screen.fullScreen = toggle;
        //Save
        PlayerPrefs.SetInt("Fullscreen", toggle ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void MusicVolume(float volume) {
        // Music and sound use the same name for the mixer parameter and for the PlayerPrefs key
        // that Awake reads.
        audioMixer.SetFloat("MusicVolume", volume);
        //Save
        PlayerPrefs.SetFloat("MusicVolume", volume);
        PlayerPrefs.Save();
    }

    public void SoundVolume(float volume) {
        audioMixer.SetFloat("SoundsVolume", volume);
        //Save
        PlayerPrefs.SetFloat("SoundsVolume", volume);
        PlayerPrefs.Save();
    }
}
