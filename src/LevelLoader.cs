/*
 * Plays the scene-transition animation by mirroring the static Is_End flag into the animator's end
 * bool every frame, and can load a scene after a one-second delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
    public Animator animator;
    public static bool Is_End;
    private void Start()
    {
        // Each scene load clears the flag, so the transition starts from its idle state.
        Is_End = false;
    }
    void Update()
    {
        if (Is_End)
        {
            animator.SetBool("end", true);
        }
        else
        {
            animator.SetBool("end", false);
        }
    }
    public void SceneChange(string SceneName)
    {
        StartCoroutine(wait(SceneName));
        // Raising the flag starts the transition now, while the scene loads one second later.
        Is_End = true;
    }
    IEnumerator wait(string SceneName)
    {
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(SceneName);
        
    }
    public void Exit_Btn()
    {
        Application.Quit();
    }
}
