using UnityEngine;

/// <summary>
/// Moves a UI element right by scrollSpeed units per second. Every timeRepeat seconds it snaps back
/// to origin.
/// </summary>
public class EffectPack : MonoBehaviour
{
    public float timeRepeat;
    private RectTransform tr;
    private float t;
    public Vector2 origin;
    public float scrollSpeed = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
        t = 0;
        tr = this.gameObject.GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        t += Time.deltaTime;
        float moveX = Time.deltaTime * scrollSpeed + tr.anchoredPosition.x;
        // Y is forced to 0 every frame, so origin.y lasts only for the frame of a reset.
        tr.anchoredPosition = new Vector2(moveX, 0);
        if (t > timeRepeat)
        {
            t = 0;
            tr.anchoredPosition = origin;
        }
    }
}
