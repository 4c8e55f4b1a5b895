/*
 * Binds the settings sliders to their labels and properties: each Set method reads its slider,
 * stores the value and updates its text. Awake reads the control values from the sliders. If a
 * save exists, it moves the volume sliders to the saved values, which also applies them to
 * AudioListener and the music source. Apply saves only the two volumes and passes speed, clamp and
 * power to the player's controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsMenu : MonoBehaviour
{
    private const string settingsFileName = "cmkasmk.kek";
    private SettingsData settingsData;

    public Text clampText;
    public Slider clampSlider;
    public Text powText;
    public Slider powSlider;
    public Text speedText;
    public Slider speedSlider;
    public float speedMod { get; set; }
    public float clampSize { get; set; }
    public float inputPow { get; set; }

    public Text soundVolumeText;
    public Slider soundVolumeSlider;
    public float soundVolume { get; set; }

    public Text musicVolumeText;
    public Slider musicVolumeSlider;
    public float musicVolume { get; set; }

    private void Awake()
    {
        SetClamp();
        SetPow();
        SetSpeed();
        if (ES2.Exists(settingsFileName))
        {
            settingsData = ES2.Load<SettingsData>(settingsFileName);
            SetSoundVolume(settingsData.sound);
            SetMusicVolume(settingsData.music);
        }
        else
        {
            settingsData = new SettingsData();
            soundVolume = settingsData.sound;
            musicVolume = settingsData.music;
            musicVolumeText.text = musicVolumeSlider.value.ToString();
            soundVolumeText.text = soundVolumeSlider.value.ToString();
        }
    }

    public void SetClamp()
    {
        clampSize = clampSlider.value;
        clampText.text = clampSize.ToString();
    }

    public void SetPow()
    {
        inputPow = powSlider.value;
        powText.text = inputPow.ToString();
    }

    public void SetSpeed()
    {
        speedMod = speedSlider.value;
        speedText.text = speedMod.ToString();
    }

    /// <summary>
    /// The overload that takes a value sets the slider first and then calls this method, so both
    /// paths apply the volume in the same way.
    /// </summary>
    public void SetSoundVolume()
    {
        soundVolume = soundVolumeSlider.value;
        // AudioListener.volume scales all game audio at once.
        AudioListener.volume = soundVolume;
        soundVolumeText.text = soundVolume.ToString();
    }

    public void SetSoundVolume(float volume)
    {
        soundVolumeSlider.value = volume;
        SetSoundVolume();
    }

    public void SetMusicVolume()
    {
        musicVolume = musicVolumeSlider.value;
        // Requires Overseer's sfxmanager to be assigned.
        Overseer.overseer.sfxmanager.SetMusicVolume(musicVolume);
        musicVolumeText.text = musicVolume.ToString();
    }

    public void SetMusicVolume(float volume)
    {
        musicVolumeSlider.value = volume;
        SetMusicVolume();
    }

    public void Apply()
    {
        Debug.Log("Controls changed");
        SaveSettings();
        Overseer.overseer.player.controller.Config(speedMod, clampSize, inputPow);
    }

    private void SaveSettings()
    {
        settingsData.sound = soundVolume;
        settingsData.music = musicVolume;
        ES2.Save(settingsData, settingsFileName);
    }
}
