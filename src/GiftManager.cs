/*
 * Runs a timed coin gift and the VIP grant. Each FixedUpdate takes the current time from
 * TimeManager.TM. Once a date has been read, it resets the daily claim count and sets isReady when
 * timeCount has passed since Data.lastTime or when the date differs from Data.lastDay. GiftCoin
 * spends a ready gift: it adds coins, records the claim date and time, and saves. TryForFree and
 * GetVip turn on VIP, unlock a shop package, hide the banner and raise isCheckPack, which
 * HomeManager and HideButton poll and clear. Start finds Data, DataSetting, DataShop and
 * AdsManager by tag or name, and every later call relies on them.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
public class GiftManager:MonoBehaviour
{
    public GameObject giftPanel;
    public DateTime dateTimeNow;
    /// <summary>
    /// The wait between gift claims, 8 hours.
    /// </summary>
    public TimeSpan timeCount = new TimeSpan(8, 0, 0);
    public TimeSpan time3Day = new TimeSpan(72, 0, 0);
    public TimeSpan time7Day = new TimeSpan(72, 0, 0);
    public TimeSpan timeOneWeek = new TimeSpan(168, 0, 0);
    public TimeSpan timeNow;
    public TimeSpan remain;
    public TimeSpan currentTime;
    public DateTime currentDate;
    public Text txtTimeRemain;
    /// <summary>
    /// True once a gift can be claimed. It drives the button animation and the "Ready" text, and
    /// GiftCoin clears it.
    /// </summary>
    public bool isReady;
    public bool isVip;
    public bool isCheckPack;
    private bool isUpdate;
    /// <summary>
    /// GiftCoin clears this; the next FixedUpdate then switches the button's isReady animation off
    /// and sets it again.
    /// </summary>
    private bool isCheck;

    private GameObject dataSetting;
    private GameObject data;
    private GameObject dataShop;
    private GameObject adsManager;

    public GameObject btnGift;

    private Animator animReward;

    /// <summary>
    /// Awake overwrites GM on every instance, so the last GiftManager to wake is the one kept.
    /// </summary>
    public static GiftManager GM = null;


    void Awake()
    {
        GM = this;
    }

    void Start()
    {
        dataSetting = GameObject.Find("DataSetting");
        data = GameObject.FindGameObjectWithTag("Data");
        dataShop = GameObject.Find("DataShop");
        adsManager = GameObject.Find("AdsManager");
        animReward = giftPanel.GetComponent<Animator>();
        UpdateDataGift();
        GiftPremium();
    }

    void FixedUpdate()
    {
        // With no connection, currentTime keeps its last value and only the message changes.
        if(Application.internetReachability != NetworkReachability.NotReachable)
        {
            currentTime = TimeManager.TM.currentTime;
        }
        else
        {
            txtTimeRemain.text = "Please enable Internet";
        }
        dateTimeNow = DateTime.Now;
        if(currentDate.Year != 2018 && !isUpdate)
        {
            Debug.Log("Update");
            // Year 1 is the default DateTime, so this also retries while no date has been read.
            if(TimeManager.TM.currentTimeNow != "00:00:00" || currentDate.Year == 1)
            {
                updateDateTime();
            }
            // The isUpdate guard makes ResetGift run only once per GiftManager instance, after a
            // date has been read; until then the update is tried again each tick.
            if(currentDate.Year != 1)
            {
                ResetGift();
                isUpdate = true;
            }
        }
        // No ready check before a date has been read. && binds tighter than ||, so !isReady guards
        // only the date comparison. Example: last claim at 09:00:00 and current time 17:00:00
        // gives 8h elapsed, so the gift is ready.
        if(isUpdate && (currentTime - TimeSpan.Parse(data.GetComponent<Data>().lastTime) >= timeCount || currentDate.ToString("yyyy/MM/dd") != data.GetComponent<Data>().lastDay && !isReady))
        {
            isReady = true;
        }

        if(isReady)
        {
            Animator anim = btnGift.GetComponent<Animator>();
            anim.SetBool("isReady", true);
        }

        if (giftPanel.activeInHierarchy)
        {
            if (isReady)
            {
                txtTimeRemain.text = "Ready";
            }
            else
            {
                // Shows the time left. Example: lastTime 09:00:00 and current time 12:30:00 give
                // 3h30 elapsed, so 08:00:00 - 03:30:00 = 04:30:00. TimeSpan.Parse throws if
                // lastTime is not a readable time.
                txtTimeRemain.text = (timeCount - (currentTime - TimeSpan.Parse(data.GetComponent<Data>().lastTime))).ToString();
            }
        }

        if (!isCheck)
        {
            Animator anim = btnGift.GetComponent<Animator>();
            anim.SetBool("isReady", false);
            isCheck = true;
        }
    }
    private void UpdateDataGift()
    {
        isVip = data.GetComponent<Data>().isVip;
    }
    /// <summary>
    /// Any exception from TimeManager or DateTime.Parse is swallowed. currentDate then stays at its
    /// previous value, and FixedUpdate tries again on the next tick.
    /// </summary>
    private void updateDateTime()
    {
        try
        {
            currentTime = TimeManager.TM.currentTime;
            currentDate = DateTime.Parse(TimeManager.TM.getCurrentDateNow());
            Debug.Log(currentTime);
            Debug.Log(currentDate);
        }
        catch
        {

        }
    }

    /// <summary>
    /// Needs internet, a ready gift and fewer claims today than maxNumberOfReceive. With the
    /// default of 3, three claims are allowed until ResetGift sees a new date. lastTime is saved as
    /// a TimeSpan string such as "17:00:00", which TimeSpan.Parse in FixedUpdate reads back.
    /// </summary>
    public void GiftCoin()
    {
        if(dataSetting.GetComponent<DataSetting>().isInternet && isReady && data.GetComponent<Data>().numberOfReceive < data.GetComponent<Data>().maxNumberOfReceive)
        {
            animReward.SetBool("isReward",true);
            isCheck = false;
            data.GetComponent<Data>().coin += 50;
            Debug.Log("Gift 100 coin");
            data.GetComponent<Data>().lastDay = currentDate.ToString("yyyy/MM/dd");
            data.GetComponent<Data>().lastTime = currentTime.ToString();
            data.GetComponent<Data>().numberOfReceive += 1;
            isReady = false;
            data.GetComponent<Data>().SaveGift();
            data.GetComponent<Data>().SaveCoin();
        }
    }

    private void GiftPremium()
    {
    } 

    /// <summary>
    /// Zeroes the claim count only when the stored lastDay differs from today and there is
    /// internet; otherwise the count carries over.
    /// </summary>
    private void ResetGift()
    {
        if (currentDate.ToString("yyyy/MM/dd") != data.GetComponent<Data>().lastDay && dataSetting.GetComponent<DataSetting>().isInternet)
        {
            data.GetComponent<Data>().numberOfReceive = 0;
            data.GetComponent<Data>().SaveGift();
        }   
        Debug.Log("ResetGift");
    }
    /// <summary>
    /// Checks the isVip value cached from Data at Start. It unlocks Pack[0] if it is locked,
    /// otherwise Pack[1] if that is locked, otherwise neither pack.
    /// </summary>
    public void TryForFree()
    {
        if(!isVip)
        {
            data.GetComponent<Data>().isVip = true;
            data.GetComponent<Data>().removeADS = true;
            data.GetComponent<Data>().firstDayBecameVip = dateTimeNow.ToString("yyyy/MM/dd");
            if (!dataShop.GetComponent<DataShop>().packages.Pack[0].isUnlock)
            {
                dataShop.GetComponent<DataShop>().packages.Pack[0].isUnlock = true;
            }
            else if (!dataShop.GetComponent<DataShop>().packages.Pack[1].isUnlock)
            {
                dataShop.GetComponent<DataShop>().packages.Pack[1].isUnlock = true;
            }
            data.GetComponent<Data>().SaveVip();
            dataShop.GetComponent<DataShop>().SavePackagesData();
            adsManager.GetComponent<ADSManager>().HideAndDestroyBanner();
            isCheckPack = true;
        }
    }

    /// <summary>
    /// Does the same as TryForFree but without the isVip check, so it runs on every call.
    /// </summary>
    public void GetVip()
    {
        data.GetComponent<Data>().isVip = true;
        data.GetComponent<Data>().removeADS = true;
        data.GetComponent<Data>().firstDayBecameVip = dateTimeNow.ToString("yyyy/MM/dd");
        if (!dataShop.GetComponent<DataShop>().packages.Pack[0].isUnlock)
        {
            dataShop.GetComponent<DataShop>().packages.Pack[0].isUnlock = true;
        }
        else if (!dataShop.GetComponent<DataShop>().packages.Pack[1].isUnlock)
        {
            dataShop.GetComponent<DataShop>().packages.Pack[1].isUnlock = true;
        }
        data.GetComponent<Data>().SaveVip();
        dataShop.GetComponent<DataShop>().SavePackagesData();
        adsManager.GetComponent<ADSManager>().HideAndDestroyBanner();
        isCheckPack = true;
    }
}
