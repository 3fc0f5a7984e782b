/*
 * Finds the four map pins at start and, on level 1, calls GameManager's ZoomInOutModifier on the
 * bank pin once.
 */
using UnityEngine;

public class LevelPins : MonoBehaviour {
    GameObject bankPin, mallPin, parkPin, policeStationPin;
	// Use this for initialization
	void Start () {
        bankPin= GameObject.Find("BankPin");
        mallPin = GameObject.Find("MallPin");
        parkPin = GameObject.Find("ParkPin");
        policeStationPin = GameObject.Find("PoliceStationPin");
        isFirtTime = true;
	}

    private bool isFirtTime;

	// Update is called once per frame
	void Update () {

        // isFirtTime limits the zoom to the first frame that sees level 1.
        if (GameManager.Instance.currentLevel==1 && isFirtTime)
        {
            GameManager.Instance.ZoomInOutModifier(bankPin, 0.5f, 40f, 1f, 40f);
            isFirtTime = false;
        }
	}
}
