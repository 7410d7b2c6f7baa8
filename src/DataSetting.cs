/*
 * Holds the internet, sound-mute and vibration-mute flags across scene loads. The first instance
 * is stored in DS and any later copy destroys its own GameObject. GiftManager reads isInternet
 * before granting or resetting gifts.
 */
using UnityEngine;

public class DataSetting : MonoBehaviour
{
    public bool isInternet;
    public bool isSoundMute;
    public bool isVibrationMute;

    private static DataSetting DS = null;


    void Awake()
    {
        if (DS == null)
        {
            DS = this;
        }
        else if (DS != this)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
