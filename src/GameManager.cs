using UnityEngine;

/// <summary>
/// Holds the game's state for the whole run; its one instance outlives scene loads.
/// </summary>
public class GameManager : MonoBehaviour
{
    private static GameManager instance;

    public bool nextlevel;
    public int currentLevel;
    public int selectedMode;
    public string rateUsURL;

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject manager = new GameObject("GameManager");
                DontDestroyOnLoad(manager);
                instance = manager.AddComponent<GameManager>();
                // A new player has track 1 open; nothing else writes trackcounter.
                if (PlayerPrefs.GetInt("trackcounter", 0) == 0)
                {
                    PlayerPrefs.SetInt("trackcounter", 1);
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// Zooms the object's scale to (x, y, z) and back again without end, time seconds each way.
    /// </summary>
    public void ZoomInOutModifier(GameObject obj, float time, float x, float y, float z)
    {
        iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(x, y, z), "time", time, "looptype", iTween.LoopType.pingPong));
    }
}
