/*
 * Drives the store scene. Each frame it shows the coin count and reacts to a selection flagged by
 * SelectKnife by updating the preview image and saving the choice on Data. It also grants coins
 * once a reward video completes. The Data, inventory and ads objects are looked up in Start, so
 * Update relies on them existing in the scene.
 */
using Assets.SimpleAndroidNotifications;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoreManager : MonoBehaviour
{
    //public data
    public Text txtCoin;
    public string knifeSelected;
    public string panelIndex;
    public string index;
    public Image imgKnifeSelected;
    //private data
    private string[] temp;
    private GameObject data;
    private Data dt;
    private GameObject inventory;
    private GameObject adsManager;
    public GameObject effectBuyKnife;
    public GameObject effectSelectKnife;


    // Start is called before the first frame update
    void Start(){
        data = GameObject.FindGameObjectWithTag("Data");
        inventory = GameObject.FindGameObjectWithTag("Inventory");
        adsManager = GameObject.Find("AdsManager");
        dt = data.GetComponent<Data>();
        knifeSelected = dt.knifeSelected;
        LoadKnifeSeclected();
    }

    // Update is called once per frame
    void Update(){
        txtCoin.text = dt.coin + "";
        //inventory
        if (inventory.GetComponent<SelectKnife>().isChange) {
            temp = inventory.GetComponent<SelectKnife>().curPath.Split('_');
            panelIndex = temp[0];
            index = temp[1];
            // Builds a name such as "Knife1_4" from curPath "1_4"; pathknife on Data keeps the
            // bare path instead.
            knifeSelected = "Knife" + panelIndex + "_" + index;
            LoadKnifeSeclected();
            dt.knifeSelected = knifeSelected;
            dt.SaveKnife();
            // Clearing the flag makes this block run once per selection.
            inventory.GetComponent<SelectKnife>().isChange = false;
        }
        //ADS
        if (adsManager.GetComponent<ADSManager>().isRewardVideoCompelete) {

            // Both flags are cleared before paying, so each completed video adds 35 coins once
            // rather than every frame.
            adsManager.GetComponent<ADSManager>().isRewardVideoCompelete = false;
            adsManager.GetComponent<ADSManager>().isVideoCompelete = false;
            data.GetComponent<Data>().coin += 35;
            data.GetComponent<Data>().SaveCoin();
        }
    }

    public void GetKnife(){
        if (dt.coin >= 500) {
        }
    }
    public void LoadKnifeSeclected(){
        string path = inventory.GetComponent<SelectKnife>().curPath;
        List<Transform> views = inventory.GetComponent<SelectKnife>().views;
        string[] temp = path.Split('_');
        // The knife sprite is the tile's second child image, the same one SelectKnife copies into
        // its effect.
        Sprite image = views[int.Parse(temp[0])].GetChild(int.Parse(temp[1])).GetChild(1).GetComponent<Image>().sprite;
        imgKnifeSelected.sprite = image;
    }
}
