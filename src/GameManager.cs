/*
 * Runs one level: each frame it draws score, best score and hearts, ends the level when no bottles
 * remain or health runs out, and turns static break flags into effects. Other objects ask for a
 * break by setting an item's static id and flag; Update handles it and clears the flag, so each
 * request is processed once. PlayerPrefs keys yu_score, yu_health and yu_bestscore carry progress
 * between scenes, while info.Health is the live health. When health reaches zero an end menu
 * appears, from which a TapsellPlus rewarded video can restore one life.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using RTLTMPro;
using GoogleMobileAds.Api;
using TapsellPlusSDK;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Zone passed to TapsellPlus when a rewarded video is requested.
    /// </summary>
    public string ZonId = "YOUR_TAPSELL_ZONE_ID";


    public GameInfo info;
    [HideInInspector]
    public Image[] Health_Img;

    [HideInInspector]
    public int Score;
    [HideInInspector]
    public RTLTextMeshPro Score_txt;
    int BestScore;

    [Header("Game Info")]
    public int Bottles_Number;
    public string NextScene;

    [HideInInspector]
    public GameObject NewRecord;
   

    [Header("End Menu")]
    public GameObject End_Menu;
    [HideInInspector]
    public RTLTextMeshPro ScoreText_EndMenu;
    [HideInInspector]
    public RTLTextMeshPro BestScoreText_EndMenu;
    [HideInInspector]
    public AudioClip EndMenu_Sound;
    /// <summary>
    /// Shown in the end menu only while the stored ad key is 0.
    /// </summary>
    public GameObject AdBox;

    [Header("BottleType : Green")]
    public List<GameObject> Bottles_Green;
    /// <summary>
    /// Index into Bottles_Green of the bottle to break when IsBreakBottle_Green is set; static so
    /// any script can post a break request.
    /// </summary>
    public static int Bottle_Green_Id;
    public static bool IsBreakBottle_Green;

    [Header("BottleType : Red")]
    public List<GameObject> Bottles_Red;
    public static int Bottle_Red_Id;
    public static bool IsBreakBottle_Red;

    [Header("BottleType : Blue")]
    public List<GameObject> Bottles_Blue;
    public static int Bottle_Blue_Id;
    public static bool IsBreakBottle_Blue;

    [Header("Lamp")]
    public List<GameObject> Lamps_White;
    /// <summary>
    /// Starts at -1, so a valid index must be written before IsBreakLamp_White is raised.
    /// </summary>
    public static int Lamp_White_Id = -1;
    public static bool IsBreakLamp_White;

    /// <summary>
    /// Breaks every remaining item at once and clears the level.
    /// </summary>
    public static bool IsBreakAll;

    /// <summary>
    /// Raised by a balloon landing on the floor; handled once in the Ballon region below.
    /// </summary>
    public static bool ISBallon_Floor;
    AudioSource As;
    void Start()
    {
        // Missing keys read as 0, so health starts at 0 unless yu_health was saved before.
        Score = PlayerPrefs.GetInt("yu_score");
        info.Health = PlayerPrefs.GetInt("yu_health");
        As = GetComponent<AudioSource>();
        End_Menu.transform.Find("Message").gameObject.GetComponent<RTLTextMeshPro>().text = string.Empty;
    }
    void Update()
    {
        Health_Manager();
        // Labels read the stored score rather than Score, so they show the last value written to
        // PlayerPrefs.
        Score_txt.text = PlayerPrefs.GetInt("yu_score").ToString();
        ScoreText_EndMenu.text = PlayerPrefs.GetInt("yu_score").ToString();
        BestScoreText_EndMenu.text = PlayerPrefs.GetInt("yu_bestscore").ToString();
        // This runs every frame while health is at or below zero, so Health_0 is started many
        // times; its counter lets only the first run act.
        if (info.Health <= 0)
        {
            StartCoroutine(Health_0());
        }
        // WaitForNextLevel is started again each frame while this holds; each copy saves health
        // and loads NextScene after one second.
        if (Bottles_Number <= 0)
        {
            LevelLoader.Is_End = true;
            StartCoroutine(WaitForNextLevel());
        }
        // Saving the new best here keeps the end-menu best-score label current, because it reads
        // the stored value each frame.
        if (Score > PlayerPrefs.GetInt("yu_bestscore"))
        {
            NewRecord.SetActive(true);
            PlayerPrefs.SetInt("yu_bestscore", Score);
        }
        #region LampWhite
        if (IsBreakLamp_White)
        {
            // Disabling the collider marks the lamp as broken; the BreakAll loop skips lamps whose
            // collider is already off.
            Lamps_White[Lamp_White_Id].gameObject.GetComponent<CircleCollider2D>().enabled = false;

            As.PlayOneShot(info.SoundBreak_Lamp_White);
            Lamps_White[Lamp_White_Id].gameObject.GetComponent<SpriteRenderer>().sprite = info.LampBreakSprite_White;

            Instantiate(info.LampBreaked_White, Lamps_White[Lamp_White_Id].transform.position, Quaternion.identity);

            Lamps_White[Lamp_White_Id].gameObject.transform.Find("nor").gameObject.SetActive(false);

            IsBreakLamp_White = false;
        }
        #endregion

        #region BottleGreen
        if (IsBreakBottle_Green)
        {
            As.PlayOneShot(info.SoundBreak_Green);

            // The bottle is a child named Bottle_Green inside the holder in the list, so the
            // effect spawns at that child's position.
            Instantiate(info.BottleBreaked_Green, Bottles_Green[Bottle_Green_Id].gameObject.transform.Find("Bottle_Green").transform.position, Quaternion.identity);
            Destroy(Bottles_Green[Bottle_Green_Id].gameObject.transform.Find("Bottle_Green").gameObject);

            IsBreakBottle_Green = false;
        }
        #endregion

        #region BottleRed
        if (IsBreakBottle_Red)
        {
            As.PlayOneShot(info.SoundBreak_Red);

            // Destroy takes effect at the end of the frame, so the Find calls below still locate
            // this bottle for the effect and explosion positions.
            Destroy(Bottles_Red[Bottle_Red_Id].gameObject.transform.Find("Bottle_Red").gameObject);

            Instantiate(info.BottleBreaked_Red, Bottles_Red[Bottle_Red_Id].gameObject.transform.Find("Bottle_Red").transform.position, Quaternion.identity);
            Instantiate(info.EXP, Bottles_Red[Bottle_Red_Id].gameObject.transform.Find("Bottle_Red").transform.position, Quaternion.identity);
            As.PlayOneShot(info.EXP_Sound);

            IsBreakBottle_Red = false;
        }
        #endregion

        #region BottleBlue
        if (IsBreakBottle_Blue)
        {
            As.PlayOneShot(info.SoundBreak_Blue);
            // The energy sound follows the break sound a quarter second later.
            StartCoroutine(WaitForEnergySound());
            Destroy(Bottles_Blue[Bottle_Blue_Id].gameObject.transform.Find("Bottle_Blue").gameObject);

            Instantiate(info.BottleBreaked_Blue, Bottles_Blue[Bottle_Blue_Id].gameObject.transform.Find("Bottle_Blue").transform.position, Quaternion.identity);

            IsBreakBottle_Blue = false;
        }
        #endregion

        #region BreakALL
        if (IsBreakAll)
        {
            #region BreakGreen
            // A holder with exactly three children still has its bottle; once the bottle is gone
            // the count drops, so the same holder cannot score twice.
            for (int i = 0; i < Bottles_Green.Count; i++)
            {
                if (Bottles_Green[i].transform.childCount == 3)
                {

                    Instantiate(info.BottleBreaked_Green, Bottles_Green[i].gameObject.transform.Find("Bottle_Green").transform.position, Quaternion.identity);
                    Destroy(Bottles_Green[i].gameObject.transform.Find("Bottle_Green").gameObject);

                    Score += 1;
                    PlayerPrefs.SetInt("yu_score", Score);
                }
            }
            #endregion

            #region BreakRed
            for (int i = 0; i < Bottles_Red.Count; i++)
            {
                if (Bottles_Red[i].transform.childCount == 3)
                {
                    Destroy(Bottles_Red[i].gameObject.transform.Find("Bottle_Red").gameObject);

                    Instantiate(info.BottleBreaked_Red, Bottles_Red[i].gameObject.transform.Find("Bottle_Red").transform.position, Quaternion.identity);
                    Instantiate(info.EXP, Bottles_Red[i].gameObject.transform.Find("Bottle_Red").transform.position, Quaternion.identity);


                    Score += 1;
                    PlayerPrefs.SetInt("yu_score", Score);
                }
            }
            #endregion

            #region BreakBlue
            for (int i = 0; i < Bottles_Blue.Count; i++)
            {
                if (Bottles_Blue[i].transform.childCount == 3)
                {
                    StartCoroutine(WaitForEnergySound());
                    Destroy(Bottles_Blue[i].gameObject.transform.Find("Bottle_Blue").gameObject);

                    Instantiate(info.BottleBreaked_Blue, Bottles_Blue[i].gameObject.transform.Find("Bottle_Blue").transform.position, Quaternion.identity);

                    Score += 1;
                    PlayerPrefs.SetInt("yu_score", Score);

                    // Each blue bottle broken here heals one point, capped at 5; with health 3 and
                    // four blue bottles, health ends at 5.
                    if (info.Health < 5)
                    {
                        info.Health += 1;
                    }
                }
            }
            #endregion

            #region BreakLamp
            for (int i = 0; i < Lamps_White.Count; i++)
            {
                // Lamps already broken have their collider off and are left as they are.
                if (!Lamps_White[i].gameObject.GetComponent<CircleCollider2D>().enabled)
                {
                    continue;
                }
                Lamps_White[i].gameObject.GetComponent<CircleCollider2D>().enabled = false;

                Lamps_White[i].gameObject.GetComponent<SpriteRenderer>().sprite = info.LampBreakSprite_White;

                Instantiate(info.LampBreaked_White, Lamps_White[i].transform.position, Quaternion.identity);

                Lamps_White[i].gameObject.transform.Find("nor").gameObject.SetActive(false);


            }

            // Setting the count to zero makes the Bottles_Number check at the top of the next
            // Update end the level.
            Bottles_Number = 0;
            #endregion

            IsBreakAll = false;
        }
        #endregion

        #region Ballon
        if (ISBallon_Floor)
        {
            // A balloon landing scores a point but costs a life and one remaining item, all saved
            // right away.
            Score += 1;
            PlayerPrefs.SetInt("yu_score", Score);
            info.Health -= 1;
            PlayerPrefs.SetInt("yu_health", info.Health);
            Bottles_Number -= 1;
            ISBallon_Floor = false;
        }
        #endregion
    }

    /// <summary>
    /// Plays the energy sound a quarter second after it is started.
    /// </summary>
    IEnumerator WaitForEnergySound()
    {
        yield return new WaitForSeconds(0.25f);
        As.PlayOneShot(info.SoundEnergy_Blue);
    }

    /// <summary>
    /// Saves health before the one-second wait so the next scene starts with the current value.
    /// </summary>
    IEnumerator WaitForNextLevel()
    {
       
        PlayerPrefs.SetInt("yu_health", info.Health);
        yield return new WaitForSeconds(1f);

        SceneManager.LoadScene(NextScene);
    }

    /// <summary>
    /// Counts how many times Health_0 has been started; only the first call acts, and a reward
    /// resets it to 0.
    /// </summary>
    int Health_0_Count;
    IEnumerator Health_0()
    {
        Health_0_Count += 1;
        if (Health_0_Count == 1)
        {
            GameObject.Find("Music").GetComponent<AudioSource>().enabled = false;
            As.PlayOneShot(info.EndMenuSound);
            
            yield return new WaitForSeconds(0.2f);
            // Health is checked again after the short delay: exactly zero opens the end menu, and
            // any other value ends the level as if it were finished.
            if (info.Health == 0)
            {
                End_Menu.SetActive(true);
                // After a reward sets ad to 1, later end menus hide the ad box until the key
                // changes.
                if(PlayerPrefs.GetInt("ad") == 1)
                {
                    AdBox.SetActive(false);
                }
                if (PlayerPrefs.GetInt("ad") == 0)
                {
                    AdBox.SetActive(true);
                }
            }
            else
            {
                LevelLoader.Is_End = true;
                StartCoroutine(WaitForNextLevel());
            }
        }

    }



    public void Ad_Btn()
    {
        RequestForAd();
    }
    public string _responseId;
    /// <summary>
    /// Shows a waiting message, then asks for a rewarded video; on success the response id is kept
    /// and the ad shown at once, and on failure an error message is shown.
    /// </summary>
    private void RequestForAd()
    {
        End_Menu.transform.Find("Message").gameObject.GetComponent<RTLTextMeshPro>().text = "لطفا صبر کنید ...";
        TapsellPlus.RequestRewardedVideoAd(ZonId,
        (TapsellPlusAdModel Result) =>
        {
            _responseId = Result.responseId;
            ShowAd();
        },
        (TapsellPlusRequestError Error) =>
        {
            End_Menu.transform.Find("Message").gameObject.GetComponent<RTLTextMeshPro>().text = "اینترنت خود را چک کنید !";
        }
        );
    }
    /// <summary>
    /// Plays the video for the stored _responseId; only the onRewarded handler grants the extra
    /// life.
    /// </summary>
    public void ShowAd()
    {
        TapsellPlus.ShowRewardedVideoAd(_responseId,
        (TapsellPlusAdModel tapsellPlusAdModel) => // onOpened
        {
            Debug.Log("onOpenAd " + tapsellPlusAdModel.zoneId);
        },
        (TapsellPlusAdModel tapsellPlusAdModel) => // onRewarded
        {
            Debug.Log("onReward " + tapsellPlusAdModel.zoneId);
            // Resetting the counter lets a later drop to zero health open the end menu again.
            Health_0_Count = 0;
            info.Health += 1;
            PlayerPrefs.SetInt("ad", 1);
            End_Menu.SetActive(false);
            GameObject.Find("Music").GetComponent<AudioSource>().enabled = true;
            PlayerController.Is_Hover = false;
            End_Menu.transform.Find("Message").gameObject.GetComponent<RTLTextMeshPro>().text = string.Empty;
        },
        (TapsellPlusAdModel tapsellPlusAdModel) => // onClosed
        {
            Debug.Log("onCloseAd " + tapsellPlusAdModel.zoneId);
            End_Menu.transform.Find("Message").gameObject.GetComponent<RTLTextMeshPro>().text = "تبلیغ را باید کامل مشاهده کنید !";
        },
        (TapsellPlusErrorModel error) => // onError
        {
            Debug.Log("onError " + error.errorMessage);
            End_Menu.transform.Find("Message").gameObject.GetComponent<RTLTextMeshPro>().text = "تلاش مجدد";
        });
    }
    /// <summary>
    /// For health n from 0 to 5, child 0 of hearts 0 to 4-n is turned on and the rest off; with
    /// health 3, hearts 0 and 1 are on and 2 to 4 off. Values outside 0 to 5 leave the hearts as
    /// they were.
    /// </summary>
    private void Health_Manager()
    {
        if (info.Health == 5)
        {
            for (int i = 0; i < 5; i++)
            {
                Health_Img[i].transform.GetChild(0).gameObject.SetActive(false);
            }
            return;
        }
        if (info.Health == 4)
        {
            for (int i = 1; i < 5; i++)
            {
                Health_Img[i].transform.GetChild(0).gameObject.SetActive(false);
            }
            Health_Img[0].transform.GetChild(0).gameObject.SetActive(true);
            return;
        }
        if (info.Health == 3)
        {
            for (int i = 2; i < 5; i++)
            {
                Health_Img[i].transform.GetChild(0).gameObject.SetActive(false);
            }
            Health_Img[0].transform.GetChild(0).gameObject.SetActive(true);
            Health_Img[1].transform.GetChild(0).gameObject.SetActive(true);
            return;
        }
        if (info.Health == 2)
        {
            for (int i = 3; i < 5; i++)
            {
                Health_Img[i].transform.GetChild(0).gameObject.SetActive(false);
            }
            Health_Img[0].transform.GetChild(0).gameObject.SetActive(true);
            Health_Img[1].transform.GetChild(0).gameObject.SetActive(true);
            Health_Img[2].transform.GetChild(0).gameObject.SetActive(true);
            return;
        }
        if (info.Health == 1)
        {
            for (int i = 4; i < 5; i++)
            {
                Health_Img[i].transform.GetChild(0).gameObject.SetActive(false);
            }
            Health_Img[0].transform.GetChild(0).gameObject.SetActive(true);
            Health_Img[1].transform.GetChild(0).gameObject.SetActive(true);
            Health_Img[2].transform.GetChild(0).gameObject.SetActive(true);
            Health_Img[3].transform.GetChild(0).gameObject.SetActive(true);
            return;
        }
        if (info.Health == 0)
        {
            for (int i = 0; i < 5; i++)
            {
                Health_Img[i].transform.GetChild(0).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Clears the hover flag before returning to the Menu scene.
    /// </summary>
    public void Back_Btn()
    {
        PlayerController.Is_Hover = false;
        SceneManager.LoadScene("Menu");
    }

    public void Again_Btn()
    {
        GameObject.Find("Music").GetComponent<AudioSource>().enabled = false;
        // LoadScene takes effect on the next frame, so the lines after it still run on this
        // scene's objects.
        SceneManager.LoadScene("1");
        GameObject.Find("Music").GetComponent<AudioSource>().enabled = true;
        PlayerController.Is_Hover = false;
        End_Menu.transform.Find("Message").gameObject.GetComponent<RTLTextMeshPro>().text = string.Empty;
    }
}
