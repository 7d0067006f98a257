/*
 * Shows the leaderboard. Awake fills in the saved name and best score, then a coroutine posts both
 * to the ranking server. On success it builds up to ten rows and finds the player's own rank in
 * the reply, which holds entries split by ';' with fields split by '#', name first and score
 * second. On failure the loading panel stays up and a retry button appears.
 */
using System.Collections;
using System.Collections.Generic;
using RTLTMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class RankManager : MonoBehaviour
{
    public Text Username_txt;
    public RTLTextMeshPro Rank_txt;
    public RTLTextMeshPro Score_txt;
    public RTLTextMeshPro Message;

    public GameObject Item;
    public GameObject Content;

    public GameObject loading;
    public GameObject TryAgainBtn;

    void Awake()
    {
        loading.SetActive(true);
        Username_txt.text = PlayerPrefs.GetString("name");
        Score_txt.text = PlayerPrefs.GetInt("yu_bestscore").ToString();
        StartCoroutine(WaitForGetInformation());
        
    }

    IEnumerator WaitForGetInformation()
    {

        Message.text = "در حال دریافت اطلاعات ...";
        WWWForm form = new WWWForm();
        form.AddField("u", PlayerPrefs.GetString("name"));
        form.AddField("s", PlayerPrefs.GetInt("yu_bestscore").ToString());
        using UnityWebRequest uwr =
            UnityWebRequest.Post("https://ranking.example/bgun/rank.php", form);
        yield return uwr.SendWebRequest();

        if (uwr.error == null)
        {
            SplitData(uwr.downloadHandler.text);
            FindMyRank(uwr.downloadHandler.text);
            loading.SetActive(false);
            LevelLoader.Is_End = false;
        }
        else
        {
            Message.text = "لطفا اتصال به اینترنت خود را چک کنید!";
            TryAgainBtn.SetActive(true);
        }
    }

    private void SplitData(string data)
    {
        string[] Players = data.Split(';');
        // Rows keep their position in the reply, so a skipped entry leaves a gap in the numbering;
        // "a#40;b#35;" yields rows 1 and 2 and drops the empty tail.
        for (int i = 0; i < 10 && i < Players.Length; i++)
        {
            string[] Player = Players[i].Split('#');
            if (Player.Length < 2)
            {
                continue;
            }

            GameObject obj = Instantiate(Item, Content.transform.position, Quaternion.identity);
            obj.transform.SetParent(Content.transform, false);

            if (Player[0] == PlayerPrefs.GetString("name"))
            {
                obj.transform.Find("Id").Find("m").gameObject.SetActive(true);
            }

            obj.transform.Find("Id").GetComponent<RTLTextMeshPro>().text = (i + 1).ToString();
            obj.transform.Find("Name").GetComponent<Text>().text = Player[0];
            obj.transform.Find("Score").GetComponent<RTLTextMeshPro>().text = Player[1];
        }
    }

    private void FindMyRank(string data)
    {
        string[] Players = data.Split(';');

        // Every entry is scanned, so a name that appears twice gets its later position; if the
        // name is absent, Rank_txt keeps its previous text.
        for (int i = 0; i < Players.Length; i++)
        {
            string[] Player = Players[i].Split('#');

            if (Player[0] == PlayerPrefs.GetString("name"))
            {
                Rank_txt.text = (i + 1).ToString();
            }
        }
    }
}
