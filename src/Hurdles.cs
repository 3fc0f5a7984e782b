/*
 * Destroys its own object in the first frame it has exactly two children.
 */
using UnityEngine;

public class Hurdles : MonoBehaviour {

    private bool isFirstTime;

    void Update() 
    {
        // isFirstTime keeps Destroy from being called again in later frames before the object is
        // gone.
        if (gameObject.transform.childCount == 2 && !isFirstTime)
        {
            isFirstTime = true;
            Destroy(gameObject);
        }
    }
}
