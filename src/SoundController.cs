/*
 * Keeps one music source alive across scenes and destroys any later copy. Each frame it sets the
 * source's volume from "speedsound".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundController : MonoBehaviour
{
    public GameInfo info;
    public static SoundController Instance;
    public AudioSource AS;

    void Awake()
    {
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
        AS.volume = PlayerPrefs.GetFloat("speedsound");
        
        string sceneName = SceneManager.GetActiveScene().name;
        
        // The source is turned off in "Menu" and on in "1" while health is nonzero; otherwise it
        // keeps its current state.
        if (sceneName == "Menu")
        {
            AS.enabled = false;
            Cursor.visible = true;
        }
        
        else if (info.Health != 0)
        {
            if (sceneName == "1")
            {
                AS.enabled = true;
            }
        }
    }
}
