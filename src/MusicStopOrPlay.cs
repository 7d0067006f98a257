/*
 * Toggles mute on the AudioSource of the active object named "Music", showing sprite 1 while muted
 * and sprite 0 while playing.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicStopOrPlay : MonoBehaviour
{
    public Image Img;
    public Sprite[] sprites;
    private int Sprite_Id;
    
    private void Start()
    {
        if (GameObject.Find("Music").GetComponent<AudioSource>().mute)
        {
            Img.sprite = sprites[1];
            Sprite_Id = 1;
        }
        else
        {
            Img.sprite = sprites[0];
            Sprite_Id = 0;
        }
    }

    public void Music_Btn()
    {
        // Sprite_Id cycles 0 → 1 (mute) → 2, and 2 unmutes and wraps back to 0.
        Sprite_Id++;
        
        if (Sprite_Id == 1)
        {
            Img.sprite = sprites[1];
            GameObject.Find("Music").GetComponent<AudioSource>().mute = true;
        }

        if (Sprite_Id == 2)
        {
            Img.sprite = sprites[0];
            GameObject.Find("Music").GetComponent<AudioSource>().mute = false;
            Sprite_Id = 0;
        }
    }
}
