/*
 * Puts texNew on this object's renderer material when it starts.
 */
using UnityEngine;

public class ChangeTexture : MonoBehaviour 
{
    public Material matNew;
    public Texture texNew;

    // Use this for initialization
    void Start()
    {
        GetComponent<Renderer>().material.mainTexture = texNew;
    }
}
