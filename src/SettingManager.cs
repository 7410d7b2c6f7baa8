using UnityEngine;

/// <summary>
/// The settings panel and the sound and vibration switches. UI flips isActive with ChangeActive
/// and shows the panel by it one frame later with ChangelActivePanel.
/// </summary>
public class SettingManager : MonoBehaviour
{
    public GameObject panel;
    private bool isActive;
    private GameObject dataSetting;

    void Start()
    {
        dataSetting = GameObject.FindGameObjectWithTag("DataSetting");
    }

    public void ChangeActive()
    {
        isActive = !isActive;
    }

    public void ChangelActivePanel()
    {
        panel.SetActive(isActive);
    }

    /// <summary>
    /// Muting sets the listener's volume to 0, unmuting back to 1.
    /// </summary>
    public void ChangeSound()
    {
        DataSetting ds = dataSetting.GetComponent<DataSetting>();
        ds.isSoundMute = !ds.isSoundMute;
        AudioListener.volume = ds.isSoundMute ? 0f : 1f;
    }

    /// <summary>
    /// Manager.Lose reads isVibrationMute before it vibrates.
    /// </summary>
    public void ChangeVibration()
    {
        DataSetting ds = dataSetting.GetComponent<DataSetting>();
        ds.isVibrationMute = !ds.isVibrationMute;
    }
}
