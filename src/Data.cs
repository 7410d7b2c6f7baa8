/*
 * Keeps the player's progress in five JSON files under Application.persistentDataPath: level and
 * scores, coins, the selected knife, VIP state, and daily gift state. Other scripts find this
 * object by the "Data" tag, change its public fields, and then call the matching Save method.
 * Start writes default values for any file that does not exist yet and then loads all five files,
 * so the Load methods can always find their file. Each Save method overwrites one whole file from
 * the current fields, and each Load method reads one file back into them.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Globalization;
using SimpleJSON;

public class Data : MonoBehaviour
{
    public string knifeSelected;
    public int level;
    public int score;
    public int bestScore;
    public int coin;
    public bool isVip;
    public bool removeADS;
    public string lastDay;
    public string lastDayPlay;
    public string lastTime;
    public string firstDayBecameVip;
    public int numberOfReceive;
    public string pathknife;
    public int maxNumberOfReceive = 3;
    private string knifeDefault = "Knife0_0";

    /// <summary>
    /// The first Data instance to wake is kept here; later copies destroy their own GameObject.
    /// </summary>
    private static Data DT = null;

    void Awake()
    {
        if(DT == null)
        {
            DT = this;
        }
        else if(DT != this)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// The existence checks must run before the loads because File.ReadAllText throws when the file
    /// is missing. Defaults are saved and then read back, so fresh and returning players follow the
    /// same load path.
    /// </summary>
    void Start()
    {
        if (!System.IO.File.Exists(Application.persistentDataPath + "/Data.Json"))
        {
            level = 1;
            score = 0;
            bestScore = 0;
            Save();
        }
        if (!System.IO.File.Exists(Application.persistentDataPath + "/Coin.Json"))
        {
            coin = 0;
            SaveCoin();
        }
        if (!System.IO.File.Exists(Application.persistentDataPath + "/Knife.Json"))
        {
            pathknife = "0_0";
            knifeSelected = knifeDefault;
            SaveKnife();
        }
        if (!System.IO.File.Exists(Application.persistentDataPath + "/VipData.Json"))
        {
            isVip = false;
            removeADS = false;
            firstDayBecameVip = String.Empty;
            SaveVip();
        }
        if (!System.IO.File.Exists(Application.persistentDataPath + "/Gift.Json"))
        {
            // Dates use the "yyyy/MM/dd" format that GiftManager and HomeManager compare against,
            // so stored and current dates must use this same format string.
            lastDay = System.DateTime.Now.ToString("yyyy/MM/dd");
            lastDayPlay = System.DateTime.Now.ToString("yyyy/MM/dd");
            lastTime = System.DateTime.Now.ToString("HH:mm:ss",CultureInfo.CurrentCulture);
            numberOfReceive = 0;
            maxNumberOfReceive = 3;
            SaveGift();
        }
        Load();
        LoadCoin();
        LoadKnife();
        LoadVip();
        LoadGift();
    }
    /// <summary>
    /// Pressing R at any time wipes every saved file back to its defaults through Reset.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            Reset();
        }
    }

    /// <summary>
    /// Writes only level, score and bestScore to Data.Json; coins and the other groups have their
    /// own files.
    /// </summary>
    public void Save()
    {
        JSONObject save = new JSONObject();
        save.Add("level", level);
        save.Add("score", score);
        save.Add("bestScore", bestScore);
        string filePath = Application.persistentDataPath + "/Data.Json";
        File.WriteAllText(filePath, save.ToString());
        Debug.Log("Save "+level + "  "+ score + " " + bestScore);
    }

    public void SaveCoin()
    {
        JSONObject save = new JSONObject();
        save.Add("coin", coin);
        string filePath = Application.persistentDataPath + "/Coin.Json";
        File.WriteAllText(filePath, save.ToString());
        Debug.Log("SaveCoin "+coin);
    }
    public void SaveKnife()
    {
        JSONObject save = new JSONObject();
        save.Add("knifeSelected", knifeSelected);
        save.Add("pathknife", pathknife);
        string filePath = Application.persistentDataPath + "/Knife.Json";
        File.WriteAllText(filePath, save.ToString());
    }
    public void SaveVip()
    {
        JSONObject save = new JSONObject();
        save.Add("isVip", isVip);
        save.Add("removeADS", removeADS);
        save.Add("firstDayBecameVip", firstDayBecameVip.ToString());
        string filePath = Application.persistentDataPath + "/VipData.Json";
        File.WriteAllText(filePath, save.ToString());
        Debug.Log("SaveVip "+isVip+"  "+removeADS+" "+firstDayBecameVip.ToString());
    }
    public void SaveGift()
    {
        JSONObject save = new JSONObject();
        save.Add("lastDay", lastDay.ToString());
        save.Add("lastDayPlay", lastDayPlay.ToString());
        save.Add("lastTime", lastTime.ToString());
        save.Add("numberOfReceive", numberOfReceive);
        save.Add("maxNumberOfReceive", maxNumberOfReceive);
        string filePath = Application.persistentDataPath + "/Gift.Json";
        File.WriteAllText(filePath, save.ToString());
        Debug.Log("SaveGift------- "+ lastDay + "----------" + lastDayPlay + "------- "+ lastTime.ToString() + "-------- " + numberOfReceive + "----------- " + maxNumberOfReceive);
    }

    /// <summary>
    /// Casting the parsed root to JSONObject throws if Data.Json does not hold a JSON object. The
    /// SimpleJSON nodes convert implicitly to the int fields.
    /// </summary>
    public void Load()
    {
        string filePath = Application.persistentDataPath + "/Data.Json";
        string themeData = System.IO.File.ReadAllText(filePath);
        JSONObject load = (JSONObject)JSON.Parse(themeData);
        level = load["level"];
        score = load["score"];
        bestScore = load["bestScore"];
        Debug.Log("Load " + level + " " + score + " "+ bestScore +"------"+ Application.persistentDataPath + "/Data.Json");
    }
    public void LoadCoin()
    {
        string filePath = Application.persistentDataPath + "/Coin.Json";
        string themeData = System.IO.File.ReadAllText(filePath);
        JSONObject load = (JSONObject)JSON.Parse(themeData);
        coin = load["coin"];
        Debug.Log("LoadCoin " + coin + "------" + Application.persistentDataPath + "/Coin.Json");
    }
    /// <summary>
    /// knifeSelected and pathknife are read as strings. HomeManager builds the resource name by
    /// prefixing pathknife with "Knife", so "0_0" becomes "Knife0_0".
    /// </summary>
    public void LoadKnife()
    {
        string filePath = Application.persistentDataPath + "/Knife.Json";
        string themeData = System.IO.File.ReadAllText(filePath);
        JSONObject load = (JSONObject)JSON.Parse(themeData);
        knifeSelected = load["knifeSelected"];
        pathknife = load["pathknife"];
        Debug.Log("LoadKnife " + knifeSelected + " " + pathknife + "------" + Application.persistentDataPath + "/Knife.Json");
    }
    public void LoadVip()
    {
        string filePath = Application.persistentDataPath + "/VipData.Json";
        string themeData = System.IO.File.ReadAllText(filePath);
        JSONObject load = (JSONObject)JSON.Parse(themeData);
        isVip = load["isVip"];
        removeADS = load["removeADS"];
        firstDayBecameVip = load["firstDayBecameVip"];
        Debug.Log("LoadVip " + isVip + " "+ removeADS + " " + firstDayBecameVip + "------" + Application.persistentDataPath + "/VipData.Json");
    }
    /// <summary>
    /// maxNumberOfReceive comes from the file, so the stored value replaces the field's initial 3.
    /// </summary>
    public void LoadGift()
    {
        string filePath = Application.persistentDataPath + "/Gift.Json";
        string themeData = System.IO.File.ReadAllText(filePath);
        JSONObject load = (JSONObject)JSON.Parse(themeData);
        lastDay = load["lastDay"];
        lastDayPlay = load["lastDayPlay"];
        lastTime = load["lastTime"];
        numberOfReceive = load["numberOfReceive"];
        maxNumberOfReceive = load["maxNumberOfReceive"];
        Debug.Log("LoadGift------ " + lastDay + "------ " + lastDayPlay + "------ " + lastTime + " -----" + numberOfReceive + " ------" + maxNumberOfReceive + "------" + Application.persistentDataPath + "/Gift.Json");
    }

    /// <summary>
    /// Restores every field to its default except bestScore, which is neither changed nor written
    /// here. Each group is saved and then loaded again, so the fields end up holding what the files
    /// contain. The dates come from the local clock (DateTime.Now), not from TimeManager.
    /// </summary>
    public void Reset()
    {
        level = 1;
        score = 0;
        coin = 0;
        knifeSelected = knifeDefault;
        pathknife = "0_0";
        isVip = false;
        removeADS = false;
        firstDayBecameVip = string.Empty;
        lastDay = DateTime.Now.ToString("yyyy/MM/dd");
        lastDayPlay = DateTime.Now.ToString("yyyy/MM/dd");
        lastTime = System.DateTime.Now.ToString("HH:mm:ss");
        numberOfReceive = 0;
        maxNumberOfReceive = 3;

        Save();
        Load();

        SaveCoin();
        LoadCoin();

        SaveKnife();
        LoadKnife();

        SaveVip();
        LoadVip();

        SaveGift();
        LoadGift();
    }
}
