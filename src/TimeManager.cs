using System;
using UnityEngine;

/// <summary>
/// Clock kept across scenes as a singleton. While the network is reachable it takes the time of
/// day and the date from the device, first in Awake so that the next scene's Awake finds them, then
/// every frame, and it tells DataSetting whether the network is there.
/// </summary>
public class TimeManager : MonoBehaviour
{
    public static TimeManager TM = null;

    public TimeSpan currentTime;
    public string currentTimeNow = "00:00:00";
    public string currentDateNow;

    void Awake()
    {
        if (TM == null)
        {
            TM = this;
        }
        else if (TM != this)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
        UpdateTime();
    }

    void Update()
    {
        UpdateTime();
    }

    private void UpdateTime()
    {
        bool isInternet = Application.internetReachability != NetworkReachability.NotReachable;
        GameObject.FindGameObjectWithTag("DataSetting").GetComponent<DataSetting>().isInternet = isInternet;
        if (isInternet)
        {
            DateTime now = DateTime.Now;
            currentTime = new TimeSpan(now.Hour, now.Minute, now.Second);
            currentTimeNow = now.ToString("HH:mm:ss");
            currentDateNow = now.ToString("yyyy/MM/dd");
        }
    }

    /// <summary>
    /// The date in Data.lastDay's format, "yyyy/MM/dd".
    /// </summary>
    public string getCurrentDateNow()
    {
        return currentDateNow;
    }
}
