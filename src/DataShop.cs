using System.Collections.Generic;
using System.IO;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Store unlocks kept across scenes as a singleton: one flag a pack and one a knife cell of the
/// store, all in DataShop.Json. The lists and their first values are set in the scene; a missing
/// file is first written with them, as Data.Start does.
/// </summary>
public class DataShop : MonoBehaviour
{
    public Packages packages;
    public KnivesNormal knivesNormal;

    private static DataShop DSH = null;

    void Awake()
    {
        if (DSH == null)
        {
            DSH = this;
        }
        else if (DSH != this)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        if (!System.IO.File.Exists(Application.persistentDataPath + "/DataShop.Json"))
        {
            SavePackagesData();
        }
        LoadPackagesData();
    }

    public void SavePackagesData()
    {
        JSONObject save = new JSONObject();
        for (int i = 0; i < packages.Pack.Count; i++)
        {
            save.Add("pack" + i, packages.Pack[i].isUnlock);
        }
        for (int i = 0; i < knivesNormal.listKnivesUnlock.Count; i++)
        {
            save.Add("knife" + i, knivesNormal.listKnivesUnlock[i]);
        }
        string filePath = Application.persistentDataPath + "/DataShop.Json";
        File.WriteAllText(filePath, save.ToString());
        Debug.Log("SavePackagesData " + save.ToString());
    }

    public void LoadPackagesData()
    {
        string filePath = Application.persistentDataPath + "/DataShop.Json";
        JSONObject load = (JSONObject)JSON.Parse(System.IO.File.ReadAllText(filePath));
        for (int i = 0; i < packages.Pack.Count; i++)
        {
            packages.Pack[i].isUnlock = load["pack" + i];
        }
        for (int i = 0; i < knivesNormal.listKnivesUnlock.Count; i++)
        {
            knivesNormal.listKnivesUnlock[i] = load["knife" + i];
        }
        Debug.Log("LoadPackagesData " + load.ToString());
    }

    /// <summary>
    /// A locked knife costs 500 coins, the price StoreManager.GetKnife checks. With fewer coins, or
    /// for a knife already unlocked, nothing changes.
    /// </summary>
    public void BtnGetKnife(int index)
    {
        Data dt = GameObject.FindGameObjectWithTag("Data").GetComponent<Data>();
        if (!knivesNormal.listKnivesUnlock[index] && dt.coin >= 500)
        {
            dt.coin -= 500;
            dt.SaveCoin();
            knivesNormal.listKnivesUnlock[index] = true;
            SavePackagesData();
        }
    }
}

[System.Serializable]
public class Packages
{
    /// <summary>Mini pack 1, mini pack 2, normal pack, special pack.</summary>
    public List<Package> Pack;
}

[System.Serializable]
public class Package
{
    public bool isUnlock;
}

[System.Serializable]
public class KnivesNormal
{
    public List<bool> listKnivesUnlock;
}
