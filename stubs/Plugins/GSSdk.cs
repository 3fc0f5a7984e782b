// A plain stand-in for GSSdk, the game's ad and analytics SDK (an ad service): no ads and no
// network. It keeps whether the banner shows, and prints and keeps what it would send.
using System.Collections.Generic;
using UnityEngine;

public class GSSdk : MonoBehaviour
{
    static GSSdk instance;

    /// <summary>Settings; the placeholders name no real address.</summary>
    public string rateUsURL = "https://rate.example.invalid/";
    public string supportEmail = "support@example.invalid";
    public string moreFunURL = "https://more.example.invalid/";

    public bool bannerShown;

    /// <summary>What the SDK would have sent, in order.</summary>
    public readonly List<string> sent = new List<string>();

    /// <summary>One for the run, kept across scene loads.</summary>
    public static GSSdk Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject sdk = new GameObject("GSSdk");
                DontDestroyOnLoad(sdk);
                instance = sdk.AddComponent<GSSdk>();
            }
            return instance;
        }
    }

    public void ShowBanner()
    {
        bannerShown = true;
        Send("ShowBanner");
    }

    public void HideBanner()
    {
        bannerShown = false;
        Send("HideBanner");
    }

    public void ShowSequence(int sequence)
    {
        Send("ShowSequence " + sequence);
    }

    public void LogScreen(string screen)
    {
        Send("LogScreen " + screen);
    }

    public void LogEvent(string category, string action, string label, int value)
    {
        Send("LogEvent " + category + " " + action + " " + label + " " + value);
    }

    void Send(string message)
    {
        Debug.Log("GSSdk " + message);
        sent.Add(message);
    }
}
