/*
 * Shows the loading panel and grows the loading bar when GameManager.nextlevel is raised, then
 * clears the flag so each request runs once.
 */
using UnityEngine;
using System.Collections;

public class LoadingNextLevel : MonoBehaviour
{
    GameObject[] levelpre;
    GameObject UpperBarLoading;
    private GameObject LoadingNxt;

    // Use this for initialization
    void Start()
    {
        levelpre = new GameObject[10];
        LoadingNxt = GameObject.Find("LoadingNextLevel");
        UpperBarLoading = GameObject.Find("LoadingUppers");
        
        LoadingNxt.SetActive(false);
        UpperBarLoading.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(0, 20);
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.Instance.nextlevel)
        {
            LoadingNxt.SetActive(true);
            StartCoroutine(LoadingWait(1));
            GameManager.Instance.nextlevel = false;
        }
    }
    /// <summary>
    /// Each call waits 0.05 s, sets the bar width to i and starts a new coroutine with i + 3 while
    /// that stays below 222. Widths therefore run 1, 4, … 220 over 74 steps, about 3.7 s.
    /// </summary>
    public IEnumerator LoadingWait(int i)
    {
        yield return new WaitForSeconds(0.05f);
        UpperBarLoading.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(i, 20);
        i = i + 3;
        if (i < 222)
        {
            StartCoroutine(LoadingWait(i));
        }
    }
}
