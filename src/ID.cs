/*
 * Holds one integer id, set per object in the Inspector.
 */
using UnityEngine;

public class ID : MonoBehaviour
{
    public int id;
}
