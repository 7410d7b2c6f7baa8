using Facebook.Unity;
using UnityEngine;

public class FacebookAnalytic : MonoBehaviour
{
    /// <summary>
    /// Init runs only while the SDK is uninitialized. Later loads of this object only log an app
    /// activation.
    /// </summary>
    void Awake()
    {
        if (!FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            FB.Init(InitCallback, null);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }
    }

    void InitCallback()
    {
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }
}
