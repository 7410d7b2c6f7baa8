/*
 * Greys out the VIP and trial-VIP buttons and makes them non-interactable once Data.isVip is true.
 * The check runs at Start and again whenever GiftManager raises isCheckPack, and this script
 * clears the flag after acting on it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HideButton : MonoBehaviour
{
    public GameObject btnVip;
    public GameObject btnTrialVip;
    public GameObject data;
    public GameObject giftmanager;
    public GameObject btnClose;
    IEnumerator coroutine;
    public bool isWait;

    void Start()
    {
        data = GameObject.FindGameObjectWithTag("Data");
        CheckBtn();       
    }

    private void Update()
    {
        if (giftmanager.GetComponent<GiftManager>().isCheckPack)
        {
            CheckBtn();
            giftmanager.GetComponent<GiftManager>().isCheckPack = false;
        }
    }

    /// <summary>
    /// Hides the close button and then this panel.
    /// </summary>
    public void Close()
    {
        isWait = false;
        btnClose.SetActive(false);
        this.gameObject.SetActive(false);
    }

    public void CheckBtn()
    {
        if (data.GetComponent<Data>().isVip == true)
        {
            btnVip.GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.8f);
            btnVip.GetComponent<Button>().interactable = false;
            btnTrialVip.GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.9f);
            btnTrialVip.GetComponent<Button>().interactable = false;
        }
    }
}
