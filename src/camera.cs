/*
 * Forces the attached camera to a 16:9 aspect ratio on Awake.
 */
using UnityEngine;

public class camera : MonoBehaviour
{
    void Awake()
    {
        GetComponent<Camera>().aspect = 1.7777778f;
    }
}
