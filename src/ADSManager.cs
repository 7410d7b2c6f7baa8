/*
 * Runs Google Mobile Ads as a singleton that survives scene loads. Start builds a bottom banner
 * and loads it unless ads were removed, and the banner only appears when its load callback fires.
 * The rewarded videos are loaded on request and shown as soon as they finish loading, and
 * finishing one sets two public flags that other code can check. RemoveADS saves the choice
 * through Data and takes the banner down.
 */
using UnityEngine;
using GoogleMobileAds.Api;
public class ADSManager : MonoBehaviour {

    /// <summary>
    /// Set by the first instance to run Awake. Any later copy destroys its own GameObject, so the
    /// copy kept across scene loads is the one reached through this field.
    /// </summary>
    public static ADSManager Instance = null;

    private bool isRemoveADS;
    private bool isGetCoin;
    private bool isDestroy;
    /// <summary>
    /// OnRewardAdComplete sets both completion flags together, and nothing in this class clears
    /// them, so whatever reads them has to reset them before waiting for the next video.
    /// </summary>
    public bool isVideoCompelete;
    public bool isRewardVideoCompelete;

    private GameObject data;
    public GameObject gameManager;

    public const string m_BannerAdId = "/00000000/BANNER_AD_UNIT_ID";
    public const string m_GetCoin_RewardedVideoId = "/00000000/GET_COIN_REWARDED_AD_UNIT_ID";
    public const string m_Continue_RewardedVideoId = "/00000000/CONTINUE_REWARDED_AD_UNIT_ID";

    public BannerView m_BannerAd;
    public BannerView bannerView;

    private RewardBasedVideoAd m_RewardedVideoAd;
    private RewardBasedVideoAd m_RewardedContinueVideo;

    private void Awake() {
        if (Instance == null) {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        } else if (Instance != this) {
            Destroy(gameObject);
        }
        // An object tagged Data must exist when Awake runs. The remove-ads choice is read once
        // here and cached for the callbacks.
        data = GameObject.FindGameObjectWithTag("Data");
        isRemoveADS = data.GetComponent<Data>().removeADS;
    }

    // Start is called before the first frame update
    void Start() {

        AdSize adSize = new AdSize(AdSize.FullWidth, 50);
        m_BannerAd = new BannerView(m_BannerAdId, adSize, AdPosition.Bottom);

        m_RewardedVideoAd = RewardBasedVideoAd.Instance;
        // Both fields hold the same shared RewardBasedVideoAd instance, so the handlers attached
        // below through m_RewardedVideoAd also fire for videos loaded by ShowContinueVideo.
        m_RewardedContinueVideo = RewardBasedVideoAd.Instance;

        m_BannerAd.OnAdLoaded += OnBannerAdLoaded;
        m_BannerAd.OnAdOpening += OnBannerAdOpening;
        m_BannerAd.OnAdLeavingApplication += OnBannerAdLeaving;
        m_BannerAd.OnAdFailedToLoad += OnBannerAdFailed;

        m_RewardedVideoAd.OnAdLoaded += OnRewardAdLoaded;
        m_RewardedVideoAd.OnAdOpening += OnRewardAdOpening;
        m_RewardedVideoAd.OnAdLeavingApplication += OnRewardAdLeaving;
        m_RewardedVideoAd.OnAdFailedToLoad += OnRewardAdFailed;
        m_RewardedVideoAd.OnAdCompleted += OnRewardAdComplete;

        if (!isRemoveADS) {
            ShowBannerAd();
        }
    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// The cached flag also stops OnBannerAdLoaded from showing a banner whose load was still in
    /// progress when the player removed ads.
    /// </summary>
    public void RemoveADS() {
        isRemoveADS = true;
        data.GetComponent<Data>().removeADS = isRemoveADS;
        data.GetComponent<Data>().SaveVip();
        HideAndDestroyBanner();
    }

    public void HideAndDestroyBanner() {
        Debug.Log("HideAndDestroyBanner");
        m_BannerAd.Hide();
        m_BannerAd.Destroy();
    }

    public void RequestBanner() {
        if (bannerView != null) {
            bannerView.Destroy();
        }

        bannerView = new BannerView(m_BannerAdId, AdSize.Banner, AdPosition.Bottom);
        bannerView.LoadAd(CreateAdRequest());
    }

    private AdRequest CreateAdRequest() {
        return new AdRequest.Builder().Build();
    }


    public void ShowBannerAd() {
        m_BannerAd.LoadAd(GetAdRequest());
        Debug.Log("Request Banner");
    }

    /// <summary>
    /// Only starts a load with the coin ad unit. OnRewardAdLoaded shows the video once loading
    /// succeeds, and a failed load is only logged.
    /// </summary>
    public void ShowRewardVideo() {
        m_RewardedVideoAd.LoadAd(GetAdRequest(), m_GetCoin_RewardedVideoId);
        Debug.Log("Request RewardVideo");
    }

    public void ShowContinueVideo() {
        m_RewardedContinueVideo.LoadAd(GetAdRequest(), m_Continue_RewardedVideoId);
        Debug.Log("Request RewardVideo");
    }

    private AdRequest GetAdRequest() {
        return new AdRequest.Builder().Build();
    }

    #region BANNER CALLBACK
    private void OnBannerAdLoaded(object sender, System.EventArgs args) {
        Debug.Log("Banner Show");
        if (!isRemoveADS) {
            m_BannerAd.Show();
            Debug.Log("Show ADSBanner");
        }
    }

    private void OnBannerAdOpening(object sender, System.EventArgs args) {
    }
    private void OnBannerAdLeaving(object sender, System.EventArgs e) {
    }
    private void OnBannerAdFailed(object sender, AdFailedToLoadEventArgs e) {
        Debug.Log("OnBannerAdFailed");
    }
    #endregion

    #region REWARD CALLBACK
    /// <summary>
    /// Shows the video right away on every successful load, whichever ad unit was requested.
    /// </summary>
    private void OnRewardAdLoaded(object sender, System.EventArgs args) {
        m_RewardedVideoAd.Show();
        Debug.Log("Show RewardVideo");
    }

    private void OnRewardAdOpening(object sender, System.EventArgs args) {
    }
    private void OnRewardAdLeaving(object sender, System.EventArgs e) {
    }
    private void OnRewardAdFailed(object sender, AdFailedToLoadEventArgs e) {
        Debug.Log("OnRewardAdFailed");
    }
    private void OnRewardAdComplete(object sender, System.EventArgs e) {
        Debug.Log("OnRewardAdComplete");
        isVideoCompelete = true;
        isRewardVideoCompelete = true;
    }
    #endregion
}
