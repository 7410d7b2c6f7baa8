/*
 * Holds click handlers for buttons across several scenes, mostly forwarding to managers found in
 * Start by tag or name. Each lookup is null when the loaded scene has no such object, so a handler
 * only works where its target exists. Scenes are loaded by build index. Opening settings is split
 * over two frames: Setting_Click sets change, and the next Update calls ChangelActivePanel once.
 */
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI : MonoBehaviour
{
    //Data
    private GameObject gameManager;
    private GameObject homeManager;
    private GameObject settingPanel;
    private GameObject settingManager;
    private GameObject dataSetting;
    private GameObject adsManager;
    private GameObject giftManager;

    public GameObject buyCoinsPanel;
    public GameObject adsPanel;
    /// <summary>
    /// Set by Setting_Click and cleared in Update after one call to ChangelActivePanel.
    /// </summary>
    public bool change;
    private GameObject purchasing;
    // Start is called before the first frame update
    void Start(){
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        homeManager = GameObject.FindGameObjectWithTag("HomeManager");
        settingManager = GameObject.FindGameObjectWithTag("SettingManager");
        dataSetting = GameObject.FindGameObjectWithTag("DataSetting");
        giftManager = GameObject.Find("GiftManager");
        adsManager = GameObject.Find("AdsManager");
        purchasing = GameObject.Find("Purchasing");
    }

    // Update is called once per frame
    void Update(){
        if (change) {
            settingManager.GetComponent<SettingManager>().ChangelActivePanel();
            change = false;
        }
    }

    public void Play_Click(){
        // Build index 2; Store_Click uses 3 and the home handlers use 1.
        SceneManager.LoadScene(2);
    }
    public void ReStart_Click(){
        gameManager.GetComponent<Manager>().RestartGame();
        Debug.Log("Restart");
    }
    public void GoHome_Click()
    {
        // GoMenu runs while the current scene is still loaded, before scene 1 replaces it.
        gameManager.GetComponent<Manager>().GoMenu();
        SceneManager.LoadScene(1);
    }
    public void GoHome2_Click()
    {
        // Unlike GoHome_Click, this skips Manager.GoMenu, so it needs no GameManager object.
        SceneManager.LoadScene(1);
    }
    public void Store_Click(){
        SceneManager.LoadScene(3);
    }
    public void ComingSoon()
    {
    }
    public void ContinueByVideo_Click(){
        adsManager.GetComponent<ADSManager>().ShowContinueVideo();
    }
    public void ContinueByCoins_Click(){
        gameManager.GetComponent<Manager>().Continue();
    }
    public void Setting_Click(){
        Debug.Log("Click_Setting");
        // The flag is set before ChangeActive so the panel change follows on the next Update.
        change = true;
        settingManager.GetComponent<SettingManager>().ChangeActive();
    }
    public void Sound_Click(){
        Debug.Log("Sound_Click");
        settingManager.GetComponent<SettingManager>().ChangeSound();
    }
    public void Rate_Click() {
        // Opens a fixed store page URL for the game through the platform.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.KnifeHit.Master");
    }
    public void Vibration_Click(){
        Debug.Log("Vibration_Click"); 
        settingManager.GetComponent<SettingManager>().ChangeVibration();
    }
    public void Close_Click()
    {
        // Closes the panel held by HomeManager; btnVip opens that same panel, while btnVip2 opens
        // this component's own adsPanel field.
        homeManager.GetComponent<HomeManager>().adsPanel.SetActive(false);
    }
    public void Close_GiftPanel_Click()
    {
        giftManager.GetComponent<GiftManager>().giftPanel.SetActive(false);
    }
    public void Close_BuyCoinsPanel_Click()
    {
        buyCoinsPanel.SetActive(false);
    }
    
    /// <summary>
    /// Purchase handlers only forward to the matching Purchasing method and change no state here.
    /// </summary>
    public void Buy300coins_Click()
    {
        purchasing.GetComponent<Purchasing>().Buy300Coins();
    }
 
    public void Buy1000coins_Click()
    {
        purchasing.GetComponent<Purchasing>().Buy1000Coins();
    }

    public void Buy3000coins_Click()
    {
        purchasing.GetComponent<Purchasing>().Buy3000Coins();
    }

    public void BuyMiniPack1_Click()
    {
        purchasing.GetComponent<Purchasing>().BuyMiniPack1();
    }  
    public void BuyMiniPack2_Click()
    {
        purchasing.GetComponent<Purchasing>().BuyMiniPack2();
    }
 
    public void BuyNormalPack_Click()
    {
        purchasing.GetComponent<Purchasing>().BuyNormalPack();
    }
 
    public void BuySpecialPack_Click()
    {
        purchasing.GetComponent<Purchasing>().BuySpecialPack();
    }
   
    public void ADS_Click()
    {
        purchasing.GetComponent<Purchasing>().BuyRemoveAdsPermanently();
    }
    public void BuyCoins_Click()
    {
        buyCoinsPanel.SetActive(true);
    }
    public void Back_Click()
    {
        settingManager.GetComponent<SettingManager>().panel.SetActive(false);
        // Hides the settings panel directly, then calls ChangeActive without raising change, so
        // ChangelActivePanel is not called on this path.
        settingManager.GetComponent<SettingManager>().ChangeActive();
    }

    public void RestorePurchase_Click()
    {
        purchasing.GetComponent<Purchasing>().RestorePurchases();
    }

    public void TryForFree()
    {
        purchasing.GetComponent<Purchasing>().BuyTrialVipMember();
    }
    public void GetVip()
    {
        purchasing.GetComponent<Purchasing>().BuyVipMember();
    }



    public void btnVip()
    {
        homeManager.GetComponent<HomeManager>().adsPanel.SetActive(true);
    }
    public void btnVip2()
    {
        adsPanel.SetActive(true);
    }
   
    public void Buy()
    {

    }
    public void GetGift(){
        giftManager.GetComponent<GiftManager>().GiftCoin();
    }
    public void RewardVideo() {
        // The coins for a finished video are added by StoreManager.Update when it sees
        // isRewardVideoCompelete set, not here.
        adsManager.GetComponent<ADSManager>().ShowRewardVideo();
    }
    public void BtnGift_Click(){
        giftManager.GetComponent<GiftManager>().giftPanel.SetActive(true);
    }
}
