using UnityEngine;
using UnityEngine.UI;

public class MusicStopOrPlay : MonoBehaviour
{
    public Image Img;
    public Sprite[] sprites;
    private int i;
    
    private void Start()
    {
        if (GameObject.Find("Music").GetComponent<AudioSource>().mute)
        {
            Img.sprite = sprites[1];
            i = 1;
        }
        else
        {
            Img.sprite = sprites[0];
            i = 0;
        }
    }

    public void Music_Btn()
    {
        i++;
        
        if (i == 1)
        {
            Img.sprite = sprites[1];
            GameObject.Find("Music").GetComponent<AudioSource>().mute = true;
        }

        if (i == 2)
        {
            Img.sprite = sprites[0];
            GameObject.Find("Music").GetComponent<AudioSource>().mute = false;
            i = 0;
        }
    }
}
