/*
 * Keeps one music player alive across scene loads, with volume read from the speedsound key each
 * frame, and plays it only in the Menu and Rank scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuMusic : MonoBehaviour
{
    public AudioSource AS;
    public static MenuMusic Instance;
    void Awake()
    {
        // The first instance survives scene loads; any later copy created when a scene loads again
        // destroys itself.
        if (Instance == null)
        {
            DontDestroyOnLoad(transform.gameObject);
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    private void Update()
    {
        // A missing speedsound key reads as 0, so the music is silent until a volume is saved.
        AS.volume = PlayerPrefs.GetFloat("speedsound");

        switch (SceneManager.GetActiveScene().name)
        {
            case "Menu":
                AS.enabled = true;
                break;

            case "Rank":
                AS.enabled = true;
                break;

            default:
                AS.enabled = false;
                break;
        }
    }
}
