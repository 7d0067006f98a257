/*
 * Main-menu logic: downloads a list of promoted games and shows each as a clickable image, and
 * handles sign-up before the Rank scene opens. The sign-up posts the entered name with the stored
 * best score and, on success, saves a login flag and the name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using TMPro;
using RTLTMPro;

public class MenuManager : MonoBehaviour
{
    public InputField input;
    public GameObject SignUpPanel;
    public GameObject darkpanel;
    public RTLTextMeshPro Message;

    public GameObject Item;
    public GameObject Content;
    bool Is_Null;

    public GameObject Footer;

    private void Awake()
    {
        StartCoroutine(GetUri());

        #region CheckPlayerPrefs
        // Until the c key is 1, all saved data is wiped once and c is set, so this happens only on
        // the first menu load.
        if(PlayerPrefs.GetInt("c") != 1)
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("c", 1);
        }
       
        #endregion
    }
    IEnumerator GetUri()
    {
        using UnityWebRequest uwr = UnityWebRequest.Get("https://games-api.example/bgun/Games.php");

        yield return uwr.SendWebRequest();

        // Any request error leaves the promo list hidden, since SplitData is never called.
        if (uwr.error == null)
        {
            SplitData(uwr.downloadHandler.text);
        }
        
    }
    void SplitData(string data)
    {
        // Entries are image#link pairs separated by semicolons; with a trailing ';', "a#x;b#y;"
        // splits into three parts and the loop builds two items.
        string[] arr = data.Split(';');
        if(arr.Length > 1)
        {
            Footer.SetActive(true);
        }else
        {
            return;
        }
        // The part after the last semicolon is skipped, so an entry without a trailing ';' is
        // ignored.
        for (int i = 0; i < arr.Length - 1; i++)
        {
            string[] str = arr[i].Split('#');
            StartCoroutine(GetImg(str[0], str[1]));
        }
    }
    IEnumerator GetImg(string imageLink, string uri)
    {
        using UnityWebRequest uwr = UnityWebRequestTexture.GetTexture(imageLink);
        yield return uwr.SendWebRequest();

        Texture2D img = ((DownloadHandlerTexture)uwr.downloadHandler).texture;
        if (img != null)
        {
            GameObject g = Instantiate(Item, Content.transform.position, Quaternion.identity);
            // Passing false keeps the prefab's local layout, so the content layout places the item
            // rather than its world position.
            g.transform.SetParent(Content.transform,false);
            g.transform.GetComponent<RawImage>().texture = img;
            g.transform.GetComponent<GameItem>().URL = uri;
        }
    }
    public void LeaderBoard()
    {
        // A saved checklogin of 1 goes straight to the Rank scene after the transition; otherwise
        // the sign-up panel opens with a cleared message.
        if(PlayerPrefs.GetInt("checklogin") == 1)
        {
            LevelLoader.Is_End = true;
            StartCoroutine(waitForChangeScene());
        }
        else
        {
            Message.text = string.Empty;
            SignUpPanel.SetActive(true);
        }
    }
    IEnumerator waitForChangeScene()
    {
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("Rank");
    }
    public void Confirm()
    {
        Message.text = string.Empty;
        if(input.text == string.Empty)
        {
            Message.text = "لطفا نام خود را وارد کنید";
            return;
        }
        
        // The dark panel covers the menu while the request is running.
        darkpanel.SetActive(true);
        StartCoroutine(WaitForConfirm());
    }
    IEnumerator WaitForConfirm()
    {
        Message.text = "لطفا چند لحظه صبر کنید ...";
        WWWForm form = new WWWForm();
        form.AddField("u", input.text);
        // The best score is sent along with the name when the account is created.
        form.AddField("s", PlayerPrefs.GetInt("yu_bestscore"));
        using UnityWebRequest uwr = UnityWebRequest.Post("https://games-api.example/bgun/SetUser.php", form);
        yield return uwr.SendWebRequest();

        if (uwr.error == null)
        {
            // Only the exact replies yuyes (account created) and yuno (name taken) change the
            // message; any other reply leaves the waiting text in place.
            if (uwr.downloadHandler.text == "yuyes")
            {
                Message.text = "حساب کاربری شما با موفقیت ثبت شد";
                PlayerPrefs.SetInt("checklogin", 1);
                PlayerPrefs.SetString("name", input.text);
                LevelLoader.Is_End = true;
                StartCoroutine(waitForChangeScene());
            }
            if (uwr.downloadHandler.text == "yuno")
            {
                Message.text = "خطا : این نام کاربری وجود دارد!";
            }
            StartCoroutine(waitForFinish());
        }
        else
        {
            Message.text = "خطا : اینترنت خود را چک کنید!";
            darkpanel.SetActive(false);
        }
    }
    IEnumerator waitForFinish()
    {
        // A zero-second wait, so the dark panel is hidden after the coroutine yields once.
        yield return new WaitForSeconds(0f);
        darkpanel.SetActive(false);
    }
}
