using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadContent : MonoBehaviour
{
    public Text txtContent;
    public List<string> listContent = new List<string>()
    {
        "Exactly !!!",
        "Perfect !",
        "You Win!!!",
        "Good Job",
        "Excellent"
    };
    // Start is called before the first frame update
    void Start()
    {
        GetContent();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void GetContent()
    {
        // The int overload of Random.Range excludes the max, giving an index from 0 to Count-1. An
        // empty list would throw.
        int result = Random.Range(0, listContent.Count);
        txtContent.text = listContent[result];
    }
}
