using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only holds an Image reference and has no behaviour.
/// </summary>
public class LoadImageKnife : MonoBehaviour
{
    public Image imageKnife;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
