/*
 * Resets the saved score and "ad" to 0 and health to 5 on load.
 */
using UnityEngine;

public class Reset : MonoBehaviour
{
    void Awake()
    {
        PlayerPrefs.SetInt("yu_score", 0);
        PlayerPrefs.SetInt("ad",0);
        PlayerPrefs.SetInt("yu_health",5);
    }
}
