using UnityEngine;

public class FreeAds : MonoBehaviour {


	// Use this for initialization
	void Start () {
        // Plays ad sequence 0 at start without checking the remove-ads flag.
        GSSdk.Instance.ShowSequence(0);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
