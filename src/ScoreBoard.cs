/*
 * Fetches a JSON score list from a web endpoint at start and every 300 seconds, and builds one row
 * per entry under ALLW. StartLoad clears the existing rows, resets the row position and rank
 * counter, and restarts the WaitForRequest coroutine. On success each row gets rank, id, level and
 * score text, with rows stacking downward. The loading indicator is shown only until the first
 * successful load.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class ScoreBoard : MonoBehaviour
{
    Coroutine Load;
    public GameObject Loading;
    Vector3 pos = new Vector3(0,29,0);
    public GameObject Wprefab;
    float rowStep = -29f;
    public GameObject ALLW;
    float index = 1;
    JsonData jsonData;
    bool isFirst;

    // Start is called before the first frame update
    void Start()
    {
        StartLoad();
        InvokeRepeating("StartLoad", 300, 300);
    }
    void StartLoad()
    {
        string url = "https://scores.example/board/ScoreBoard.php";
        WWW request = new WWW(url);
        if (!isFirst)
        {
            Loading.SetActive(true);
        }
        if (Load != null)
            StopCoroutine(Load);
        Load = StartCoroutine(WaitForRequest(request));
        // Old rows are destroyed right away, before the new response arrives, so the board stays
        // empty until the request succeeds.
        foreach (Transform child in ALLW.transform)
            GameObject.Destroy(child.gameObject);
        pos = new Vector3(0, 29, 0);
        index = 1;
    }

    IEnumerator WaitForRequest(WWW www)
    {

        while (true)
        {

            // On failure the request is made again every two seconds until it succeeds.
            yield return www;
            // check for errors
            if (www.error == null)
            {
                Debug.Log("WWW Ok!: " + www.text);
                jsonData = JsonMapper.ToObject(www.text);
                for (int i = 0; i < jsonData.Count; i++)
                {
                    // With pos reset to y 29, entry 0 lands at y 0, entry 1 at -29 and entry 2 at
                    // -58.
                    pos = new Vector3(0, pos.y + rowStep, 0);
                    GameObject clone = Instantiate(Wprefab, pos, Quaternion.identity);
                    clone.transform.parent = ALLW.transform;
                    clone.transform.localPosition = pos;
                    clone.transform.localScale = Vector3.one;
                    clone.transform.GetChild(1).GetComponent<Text>().text = index.ToString();
                    index++;
                    clone.transform.GetChild(2).GetComponent<Text>().text = jsonData[i]["gcch_id"].ToString();
                    clone.transform.GetChild(3).GetComponent<Text>().text = jsonData[i]["Level"].ToString();
                    clone.transform.GetChild(4).GetComponent<Text>().text = jsonData[i]["Score"].ToString();
                    // Child 0 is hidden on the first three rows.
                    if (i <= 2 && i >= 0)
                    {
                        clone.transform.GetChild(0).gameObject.SetActive(false);
                    }
                }
                if (!isFirst)
                {
                    Loading.SetActive(false);
                    isFirst = true;
                }
                // Ends this coroutine through its handle; a reload stops the previous one first.
                StopCoroutine(Load);
            }
            else
            {
                Debug.Log("WWW Error: " + www.error);
                yield return new WaitForSeconds(2);
                // A fresh WWW for the same URL replaces the failed one, and the loop waits on it
                // again.
                www = new WWW(www.url);
            }
        }
    }
}
