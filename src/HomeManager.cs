/*
 * Drives the home screen. Awake compares Data.lastDayPlay with TimeManager's current date to
 * decide the daily ads panel and the VIP bonus. Start and Update show the level and coins and
 * preview the selected knife: they instantiate its prefab from Resources and copy its sprite into
 * imgKnife. Check disables the buy buttons of unlocked packs, and it reruns when GiftManager
 * raises isCheckPack.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HomeManager : MonoBehaviour
{
    public Text txtCoin;
    public Text txtCoin2;
    public Text txtLevel;
    public InputField inputLevel;
    private GameObject data;    
    public GameObject settingManager;
    public GameObject dtSetting;
    public GameObject timemanager;
    public GameObject adsPanel;

    private string currentKnife;

    public Image imgKnife;

    private bool isCheck;
    private GameObject knifeIns;

    private GameObject dataShop;

    public GameObject giftmanager;

    public List<GameObject> listPack;

    private void Awake()
    {
        data = GameObject.FindGameObjectWithTag("Data");
        dataShop = GameObject.Find("DataShop");
        timemanager = GameObject.Find("TimeManager");
        dtSetting = GameObject.FindGameObjectWithTag("DataSetting");
        settingManager = GameObject.FindGameObjectWithTag("SettingManager");

        // Same day: hide the panel. New day and VIP: show the panel, add 150 coins and record the
        // day. New day and not VIP: show the panel and record the day. Recording lastDayPlay makes
        // each bonus happen once per date.
        if (data.GetComponent<Data>().lastDayPlay == timemanager.GetComponent<TimeManager>().currentDateNow)
        {
            adsPanel.SetActive(false);
        }
        else if (data.GetComponent<Data>().lastDayPlay != timemanager.GetComponent<TimeManager>().currentDateNow && data.GetComponent<Data>().isVip)
        {
            if (data.GetComponent<Data>().isVip)
            {
                adsPanel.SetActive(true);
                data.GetComponent<Data>().coin = data.GetComponent<Data>().coin + 150;
                data.GetComponent<Data>().SaveCoin();
                data.GetComponent<Data>().lastDayPlay = timemanager.GetComponent<TimeManager>().currentDateNow;
                data.GetComponent<Data>().SaveGift();
            }
        }
        else
        {
            Debug.Log(data.GetComponent<Data>().lastDayPlay + timemanager.GetComponent<TimeManager>().currentDateNow);
            adsPanel.SetActive(true);
            data.GetComponent<Data>().lastDayPlay = timemanager.GetComponent<TimeManager>().currentDateNow;
            data.GetComponent<Data>().SaveGift();
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        // For example, pathknife "0_0" gives the resource name "Knife0_0".
        currentKnife = "Knife" + data.GetComponent<Data>().pathknife;
        Debug.Log(currentKnife + " "+ data.GetComponent<Data>().knifeSelected);
        InstantiateKnife();
        UpdateImg();
        Check();
    }

    // Update is called once per frame
    void Update()
    {
        txtLevel.text = "Level " + data.GetComponent<Data>().level.ToString();
        txtCoin.text = data.GetComponent<Data>().coin.ToString();
        txtCoin2.text = data.GetComponent<Data>().coin.ToString();
        // While the default knife is shown, isCheck is set every frame, so the preview is
        // destroyed and rebuilt each frame from the current pathknife.
        if(currentKnife == "Knife0_0")
        {
            isCheck = true;
        }
        if (isCheck)
        {
            Destroy(knifeIns);
            currentKnife = "Knife" + data.GetComponent<Data>().pathknife;
            InstantiateKnife();
            UpdateImg();
            isCheck = false;
        }
        if(giftmanager.GetComponent<GiftManager>().isCheckPack)
        {
            Check();
            giftmanager.GetComponent<GiftManager>().isCheckPack = false;
        }
    }

    public void InstantiateKnife()
    {
        // The Knife component is removed so the preview does not respond to taps or move the way a
        // thrown knife does.
        knifeIns = Instantiate(Resources.Load(currentKnife, typeof(GameObject))) as GameObject;
        Knife k = knifeIns.GetComponent<Knife>();
        Destroy(k);
    }
    public void UpdateImg()
    {
       // The prefab's first child must carry a SpriteRenderer; its sprite becomes the icon.
       Sprite tmpIcon = knifeIns.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;
       imgKnife.sprite = tmpIcon;
       imgKnife.SetNativeSize();
    }

    /// <summary>
    /// int.Parse throws on non-numeric input. The level is saved before scene index 2 loads.
    /// </summary>
    public void Test()
    {
        data.GetComponent<Data>().level = int.Parse(inputLevel.text);
        data.GetComponent<Data>().Save();
        SceneManager.LoadScene(2);
    }

    /// <summary>
    /// Covers the first three packs, so listPack needs at least three buttons.
    /// </summary>
    public void Check()
    {
        for(int i = 0;i<3;i++)
        {
            if (dataShop.GetComponent<DataShop>().packages.Pack[i].isUnlock)
            {
                listPack[i].GetComponent<Button>().interactable = false;  
            }
        }
    }
}
