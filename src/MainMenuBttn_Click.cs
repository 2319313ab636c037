/*
 * Seeds default preferences the first time it runs, then fills two sliders from the saved music
 * and effects volumes and pushes those volumes to MasterAudio. Button handlers play a click sound
 * before loading the vehicle scene or opening a store page. The two apply methods save the
 * matching slider's value and update the matching MasterAudio volume right away. They depend on
 * Start having found the sliders.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuBttn_Click : MonoBehaviour
{
    public const float DefaultVolumeLevel = 0.5f;
    /// <summary>
    /// Both sliders are set only in Start, from temp and temp1. They stay null if temp is missing,
    /// and then the apply methods throw.
    /// </summary>
    Slider Musicslider;
    Slider SFXslider;
    public GameObject temp;
    public GameObject temp1;
    public static int TotalScore;

    void Start()
    {
       
        // GetString returns an empty string for a missing key, so a first launch takes the seeding
        // branch.
        string _isLoginOnce = PlayerPrefs.GetString("_isLoginOnce");
        
        if (_isLoginOnce != "True")
        {
            PlayerPrefs.SetString("_isLoginOnce", "True");
            PlayerPrefs.SetFloat("SFXVolumeLevel", 1.0f);
            PlayerPrefs.SetFloat("VolumeLevel", 1.0f);
            PlayerPrefs.SetString("Admob", "IC");
        }

        // Checks the value read before seeding, so nothing prints on the first launch.
        if (_isLoginOnce == "True")
        {
            print(" isLoginOnce " + _isLoginOnce);
        }

        if (temp != null)
        {
            Musicslider = temp.GetComponent<Slider>();
            // Only temp is null-checked, so temp1 must be assigned.
            SFXslider = temp1.GetComponent<Slider>();

            if (Musicslider != null)
            {
                // normalizedValue maps 0..1 onto the slider's own range. The 0.5 default applies
                // only if a key is absent, and after seeding both keys hold 1.
                Musicslider.normalizedValue = PlayerPrefs.HasKey("VolumeLevel") ? PlayerPrefs.GetFloat("VolumeLevel") : DefaultVolumeLevel;
                SFXslider.normalizedValue = PlayerPrefs.HasKey("SFXVolumeLevel") ? PlayerPrefs.GetFloat("SFXVolumeLevel") : DefaultVolumeLevel;
            }
            else
            {
                Debug.LogError("[" + temp.name + "] - Does not contain a Slider Component!");
            }
        }
        else
        {
            Debug.LogError("Could not find an active GameObject named Volume Slider!");
        }

        // Uses the stored preferences rather than the slider values, so this still runs when the
        // sliders were not found.
        MasterAudio.PlaylistMasterVolume = PlayerPrefs.GetFloat("VolumeLevel");
        MasterAudio.MasterVolumeLevel = PlayerPrefs.GetFloat("SFXVolumeLevel");
    }



    // Update is called once per frame
    void Update()
    {
    }



    //Play the game
    public void play()
    {

        MasterAudio.PlaySound("button", 1, null, 0, null, false, false);
        Application.LoadLevel("Vehicleselect");

    }


    public void Moregames()
    {
        MasterAudio.PlaySound("button", 1, null, 0, null, false, false);
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Studio&hl=en");
    }


    public void OnApply()
    {

        // Stored as the normalized 0..1 value, which Start later restores.
        PlayerPrefs.SetFloat("VolumeLevel", Musicslider.normalizedValue);
        MasterAudio.PlaylistMasterVolume = PlayerPrefs.GetFloat("VolumeLevel");


    }

    public void OnApplySFX()
    {

        PlayerPrefs.SetFloat("SFXVolumeLevel", SFXslider.normalizedValue);
        MasterAudio.MasterVolumeLevel = PlayerPrefs.GetFloat("SFXVolumeLevel");

    }

}
