/*
 * Keeps the inventory's current knife selection as a "panel_child" path, e.g. "0_3" meaning child
 * 3 of views[0]. It highlights that tile with colorSelected and resets the previous tile to white.
 * Awake restores the path from the Data object; Select and SelectKnifeInPack change it, spawn a
 * short selection effect, store the path on Data and call SaveKnife. They also raise isChange,
 * which StoreManager.Update polls to refresh the shown knife and then clears.
 */
using Assets.SimpleAndroidNotifications;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectKnife : MonoBehaviour
{
    /// <summary>
    /// Default path; Awake replaces it with the saved one before it is used.
    /// </summary>
    public string curPath = "0_0";
    public List<Transform> views;
    public Color32 colorSelected;
    /// <summary>
    /// Raised on each selection change and cleared by StoreManager.Update after it reloads the
    /// selected knife image.
    /// </summary>
    public bool isChange;
    private GameObject dt;
    private GameObject dataShop;
    public GameObject store;
    public Vector3 offsetSpawn;

    /// <summary>
    /// Awake runs before any Start, so curPath already holds the saved value when
    /// StoreManager.Start reads it.
    /// </summary>
    private void Awake()
    {
        dt = GameObject.FindGameObjectWithTag("Data");
        dataShop = GameObject.Find("DataShop");
        curPath = dt.GetComponent<Data>().pathknife;
        string[] temp = curPath.Split('_');
        views[int.Parse(temp[0])].GetChild(int.Parse(temp[1])).GetComponent<Image>().color = colorSelected;
    }

    public void Select(string s)
    {
        string[] temp = s.Split('_');
        // Unlock state is looked up by the child index only, so "1_4" reads listKnivesUnlock[4]
        // whatever the panel.
        if ( (s != curPath) &&  dataShop.GetComponent<DataShop>().knivesNormal.listKnivesUnlock[int.Parse(temp[1])] )
        {
            isChange = true;
            views[int.Parse(temp[0])].GetChild(int.Parse(temp[1])).GetComponent<Image>().color = colorSelected;
            Transform points = views[int.Parse(temp[0])].GetChild(int.Parse(temp[1])).transform;
            GameObject par = Instantiate(store.GetComponent<StoreManager>().effectSelectKnife, points, false);
            par.GetComponent<LoadImageKnife>().imageKnife.GetComponent<Image>().sprite = views[int.Parse(temp[0])].GetChild(int.Parse(temp[1])).GetChild(1).GetComponent<Image>().sprite;
            // Assigning parent directly keeps the world position, so the effect stays over the
            // tile while leaving its layout; it is then shifted by offsetSpawn and destroyed after
            // 2 seconds.
            par.transform.parent = FindObjectOfType<Canvas>().transform;
            par.transform.position += offsetSpawn;
            Destroy(par,2f);
            // The old tile is reset using the path from before curPath is overwritten, after the
            // new tile is highlighted.
            string[] temp3 = curPath.Split('_');
            views[int.Parse(temp3[0])].GetChild(int.Parse(temp3[1])).GetComponent<Image>().color = Color.white;
            curPath = s;
            dt.GetComponent<Data>().pathknife = curPath;
            dt.GetComponent<Data>().SaveKnife();
        }

        // Tiles on panel 0 are always passed to DataShop.BtnGetKnife, whether or not the selection
        // above happened.
        if (temp[0] == "0" ){
            dataShop.GetComponent<DataShop>().BtnGetKnife(int.Parse(temp[1]));
        }

        // If the first block ran, curPath now equals s and this is skipped; it selects s, without
        // the effect, only when the first check failed and the unlock list reads true after
        // BtnGetKnife.
        if ((s != curPath) && dataShop.GetComponent<DataShop>().knivesNormal.listKnivesUnlock[int.Parse(temp[1])])
        {
            isChange = true;
            views[int.Parse(temp[0])].GetChild(int.Parse(temp[1])).GetComponent<Image>().color = colorSelected;
            string[] temp3 = curPath.Split('_');
            views[int.Parse(temp3[0])].GetChild(int.Parse(temp3[1])).GetComponent<Image>().color = Color.white;
            curPath = s;
            dt.GetComponent<Data>().pathknife = curPath;
            dt.GetComponent<Data>().SaveKnife();
        }
    }
    /// <summary>
    /// Selects a knife with no equality or unlock check, otherwise taking the same steps as the
    /// first block of Select.
    /// </summary>
    public void SelectKnifeInPack(string s)
    {
        string[] temp = s.Split('_');
            isChange = true;
            views[int.Parse(temp[0])].GetChild(int.Parse(temp[1])).GetComponent<Image>().color = colorSelected;
            Transform points = views[int.Parse(temp[0])].GetChild(int.Parse(temp[1])).transform;
            GameObject par = Instantiate(store.GetComponent<StoreManager>().effectSelectKnife, points, false);
            par.GetComponent<LoadImageKnife>().imageKnife.GetComponent<Image>().sprite = views[int.Parse(temp[0])].GetChild(int.Parse(temp[1])).GetChild(1).GetComponent<Image>().sprite;
            par.transform.parent = FindObjectOfType<Canvas>().transform;
            par.transform.position += offsetSpawn;
            Destroy(par, 2f);
            string[] temp3 = curPath.Split('_');
            views[int.Parse(temp3[0])].GetChild(int.Parse(temp3[1])).GetComponent<Image>().color = Color.white;
            curPath = s;
            dt.GetComponent<Data>().pathknife = curPath;
            dt.GetComponent<Data>().SaveKnife();
    }
}
