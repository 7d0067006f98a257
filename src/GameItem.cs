/*
 * Opens the URL stored on this item when it is clicked.
 */
using TMPro;
using UnityEngine;

public class GameItem : MonoBehaviour
{
    public string URL;
    public void ClickOn()
    {
        Application.OpenURL(URL);
    }
}
