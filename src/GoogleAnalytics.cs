/*
 * Keeps one instance alive across scene loads: the first object to wake becomes the static
 * instance, and any later copy removes itself.
 */
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
  
    public string propertyID;
    public string androidTrackingID;

    public static GoogleAnalytics instance;
    public string bundleID;
    public string appName;
    public string appVersion;

    string screenRes;
    string clientID;

    void Awake()
    {
        if (instance)
        {
            // Destroys the duplicate at once rather than at frame end.
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    public void LogScreen(string title)
    {
    }

}
