/*
 * Snaps the speed and volume sliders to tenths, shows each as a whole number, and saves them under
 * "speed" and "speedsound", which PlayerController and SoundController read. Awake restores a
 * saved value only once the "count"/"countsound" flag shows a save has happened; before that, the
 * slider's own starting value is used.
 */
using RTLTMPro;
using UnityEngine;
using UnityEngine.UI;

public class SliderSetting : MonoBehaviour
{
    public GameInfo info;
    public Slider slider;
    public Slider sliderSound;
    public RTLTextMeshPro Speed;
    public RTLTextMeshPro SpeedSound;
    
    void Awake()
    {
        if (PlayerPrefs.GetInt("count") == 0)
        {
            Check();
        }
        else
        {
            // The restored value still passes through Check, which snaps it again and rewrites
            // both keys.
            slider.value = PlayerPrefs.GetFloat("speed");
            Check();
        }
        
        if (PlayerPrefs.GetInt("countsound") == 0)
        {
            CheckSound();
        }
        else
        {
            sliderSound.value = PlayerPrefs.GetFloat("speedsound");
            CheckSound();
        }
    }

    public void Check()
    {
        // Values are banded by tenths: 0.47 gives 4.7, so the slider snaps to 0.4 and shows "4".
        float Calculate = slider.value * 10;
        
        // Speed never drops below 0.1, so every value under 0.2 shows "1".
        if (Calculate >= 0 && Calculate < 1)
        {
            slider.value = 0.1f;
            Speed.text = "1";
        }
        else if(Calculate >= 1 && Calculate < 2)
        {
            slider.value = 0.1f;
            Speed.text = "1";
        }
        else if(Calculate >= 2 && Calculate < 3)
        {
            slider.value = 0.2f;
            Speed.text = "2";
        }
        else if(Calculate >= 3 && Calculate < 4)
        {
            slider.value = 0.3f;
            Speed.text = "3";
        }
        else if(Calculate >= 4 && Calculate < 5)
        {
            slider.value = 0.4f;
            Speed.text = "4";
        }
        else if(Calculate >= 5 && Calculate < 6)
        {
            slider.value = 0.5f;
            Speed.text = "5";
        }
        else if(Calculate >= 6 && Calculate < 7)
        {
            slider.value = 0.6f;
            Speed.text = "6";
        }
        else if(Calculate >= 7 && Calculate < 8)
        {
            slider.value = 0.7f;
            Speed.text = "7";
        }
        else if(Calculate >= 8 && Calculate < 9)
        {
            slider.value = 0.8f;
            Speed.text = "8";
        }
        else if(Calculate >= 9 && Calculate < 10)
        {
            slider.value = 0.9f;
            Speed.text = "9";
        }
        else if(Calculate > 9 && Calculate <= 10)
        {
            // Reached only at exactly 10, because 9 up to 10 is caught by the band above.
            slider.value = 1;
            Speed.text = "10";
        }
        
        // Saving also sets "count", so later loads restore this value instead of the slider's
        // default.
        PlayerPrefs.SetFloat("speed", slider.value);
        PlayerPrefs.SetInt("count", 1);
    }

    public void CheckSound()
    {
        float Calculate = sliderSound.value * 10;
        
        // Unlike speed, volume can snap to 0, which SoundController applies as the music's volume.
        if (Calculate >= 0 && Calculate < 1)
        {
            sliderSound.value = 0;
            SpeedSound.text = "0";
        }
        else if(Calculate >= 1 && Calculate < 2)
        {
            sliderSound.value = 0.1f;
            SpeedSound.text = "1";
        }
        else if(Calculate >= 2 && Calculate < 3)
        {
            sliderSound.value = 0.2f;
            SpeedSound.text = "2";
        }
        else if(Calculate >= 3 && Calculate < 4)
        {
            sliderSound.value = 0.3f;
            SpeedSound.text = "3";
        }
        else if(Calculate >= 4 && Calculate < 5)
        {
            sliderSound.value = 0.4f;
            SpeedSound.text = "4";
        }
        else if(Calculate >= 5 && Calculate < 6)
        {
            sliderSound.value = 0.5f;
            SpeedSound.text = "5";
        }
        else if(Calculate >= 6 && Calculate < 7)
        {
            sliderSound.value = 0.6f;
            SpeedSound.text = "6";
        }
        else if(Calculate >= 7 && Calculate < 8)
        {
            sliderSound.value = 0.7f;
            SpeedSound.text = "7";
        }
        else if(Calculate >= 8 && Calculate < 9)
        {
            sliderSound.value = 0.8f;
            SpeedSound.text = "8";
        }
        else if(Calculate >= 9 && Calculate < 10)
        {
            sliderSound.value = 0.9f;
            SpeedSound.text = "9";
        }
        else if(Calculate > 9 && Calculate <= 10)
        {
            // As with speed, this band is reached only at exactly 10.
            sliderSound.value = 1;
            SpeedSound.text = "10";
        }
        
        PlayerPrefs.SetFloat("speedsound", sliderSound.value);
        PlayerPrefs.SetInt("countsound", 1);
    }
}
