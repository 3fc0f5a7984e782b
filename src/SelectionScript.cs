/*
 * Builds the track selection screen. Tracks above the stored trackcounter get a lock sprite.
 * Selecting an unlocked track shows the loading panel, grows the loading bar and, after 5 seconds,
 * loads scene 2 with GameManager.currentLevel set. Loadinglevel blocks a second selection and the
 * back button while loading.
 */
using UnityEngine;
using System.Collections;

public class SelectionScript : MonoBehaviour
{

    bool Loadinglevel;

    public tk2dSpriteCollectionData collection;
    public GameObject mainCamera, rollerSelectionCamera;
    private GameObject[] levelpre;
    private GameObject LoadingBack;
    public GameObject UpperBarLoading;

    // Use this for initialization
    void Start()
    {
        Loadinglevel = false;
        LoadingBack = GameObject.Find("BackLoading");
        LoadingBack.SetActive(false);
        UpperBarLoading.SetActive(false);
        UpperBarLoading.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(0, 20);
        // Objects named Track1 to Track10 must exist. With trackcounter 3, tracks 4 to 10 are
        // locked; an unset counter locks all ten.
        for (int i = 1; i <= 10; i++)
        {
            if (i > PlayerPrefs.GetInt("trackcounter", 0))
            {
                GameObject lock_sprite = new GameObject("level_lock");
                tk2dSprite lockSprite = lock_sprite.AddComponent<tk2dSprite>();
                lockSprite.Collection = collection;
                lockSprite.transform.parent = GameObject.Find("Track" + i).transform;
                lockSprite.SetSprite(lockSprite.Collection.GetSpriteIdByName("level_lock"));
                lockSprite.transform.localScale = new Vector3(1.5f, 1.5f, 0);
                // The lock sits 0.1 above its track at z = 0 and draws over it with SortingOrder
                // 10.
                lockSprite.transform.position = new Vector3(GameObject.Find("Track" + i).transform.position.x, GameObject.Find("Track" + i).transform.position.y + 0.1f, 0);
                lockSprite.SortingOrder = 10;

            }
        }

        if (!PlayerPrefsX.GetBool("snowexcavator_unlock_remove_ads"))
        {
            GSSdk.Instance.ShowSequence(1);
        }
        GSSdk.Instance.LogScreen("SelectionScene");
	}

    // Update is called once per frame
    void Update()
    {
        // Unlike BackButton, Escape returns to scene 0 even while a track is loading.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel(0);
        }
    }

    #region Button Methods

    /// <summary>
    /// called on track selection
    /// </summary>
    /// <param name="trackNum"></param>
    public void SelectTrack(int trackNum)
    {
         Debug.Log("Selected Track =" + trackNum);
        // Locked tracks are ignored, but the banner is hidden on every selection.
        if (trackNum <= PlayerPrefs.GetInt("trackcounter", 0))
        {
            if (!Loadinglevel)
            {
                Debug.Log(trackNum + "");
                Loadinglevel = true;
                LoadingBack.SetActive(true);
                UpperBarLoading.SetActive(true);
                StartCoroutine(LoadingWait(1));
                StartCoroutine(NewScene(trackNum));
            }
        }
        GSSdk.Instance.HideBanner();

    }

    /// <summary>
    /// called when back button pressed
    /// </summary>
    public void BackButton()
    {
        if (!Loadinglevel)
        {
            Application.LoadLevel(0);
        }
    }



    /// <summary>
    /// The bar grows as in LoadingNextLevel and reaches width 220 after about 3.7 s, inside the 5 s
    /// wait in NewScene.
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

    /// <summary>
    /// currentLevel is written only after the 5 s wait, just before scene index 2 is requested.
    /// </summary>
    public IEnumerator NewScene(int trackNum)
    {
        yield return new WaitForSeconds(5);
        Debug.Log("Enter");
        GameManager.Instance.currentLevel = trackNum;
        Application.LoadLevel(2);
    }
    #endregion
}
