using UnityEngine;
using UnityEngine.UI;

public class LoadCoins : MonoBehaviour
{
    public Text txtCoin;
    private GameObject data;

    // Start is called before the first frame update
    void Start()
    {
        // Found by object name, not by the Data tag. The text is refreshed every frame.
        data = GameObject.Find("Data");
    }

    // Update is called once per frame
    void Update()
    {
        txtCoin.text = data.GetComponent<Data>().coin.ToString();
    }
}
