/*
 * Asset holding shared settings: player fire sound and power, the broken prefab, sprite and sounds
 * for each breakable type, UI sounds, and the health value that GameManager reads and changes at
 * runtime.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "GameInfo", menuName = "GameInfo")]
public class GameInfo : ScriptableObject
{
    [Header("Player")]
    public AudioClip fireSound;
    public float Power;
    [Header("Green Bottle")]
    public GameObject BottleBreaked_Green;
    public AudioClip SoundBreak_Green;
    [Header("White Lamp")]
    public GameObject LampBreaked_White;
    public Sprite LampBreakSprite_White;
    public AudioClip SoundBreak_Lamp_White;
    [Header("Red Bottle")]
    public GameObject BottleBreaked_Red;
    public AudioClip SoundBreak_Red;
    public GameObject EXP;
    public AudioClip EXP_Sound;
    [Header("Blue Bottle")]
    public GameObject BottleBreaked_Blue;
    public AudioClip SoundBreak_Blue;
    public AudioClip SoundEnergy_Blue;
    [Header("SeparSound")]
    public AudioClip SeparSound;
    [Header("UI Click Sound")]
    public AudioClip ClickSound;
    [Header("EndMenu_Sound")]
    public AudioClip EndMenuSound;
    [Header("Gari_Sound")]
    public AudioClip GariSound;
    [Header("Health")]
    public int Health = 5;

}
