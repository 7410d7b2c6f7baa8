using UnityEngine;

public class Board : MonoBehaviour {

    public float speed;
    public float acceleration;
    private float startTime;
    public GameObject[] knifes;
    public GameObject parent;
    private GameObject gameManager;
    public bool isHit;
    private Animator animator;

    

    Vector3 original = new Vector3 (0f, 0f, 1f);

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        animator = this.gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // The board spins only while the game is live and not waiting.
        if (gameManager.GetComponent<Manager>().isLive && !gameManager.GetComponent<Manager>().isWait) {
            Rotation();
        }

        // Disable appearence while waiting for 'Revive or End Game Scene'
        if (gameManager.GetComponent<Manager>().isWait) {
            parent.SetActive(false);
        }

        if (!gameManager.GetComponent<Manager>().isWait && !parent.activeInHierarchy) {
            parent.SetActive(true);
        }

        // Add Animation movement from lvl 5 on and skip lvl 6
        if (gameManager.GetComponent<Manager>().Level < 4 || gameManager.GetComponent<Manager>().Level == 6) {
            animator.enabled = false;
        } else
        if (gameManager.GetComponent<Manager>().Level > 4 && gameManager.GetComponent<Manager>().Level != 6) {
            animator.enabled = true;
        }
    }

    void Rotation () {
        // Speed rises by acceleration per second and is applied as degrees per frame. For example,
        // with acceleration 2 and deltaTime 0.02, speed grows by 0.04 each frame.
        speed = (acceleration * Time.deltaTime) + speed;
        this.gameObject.transform.Rotate(original * speed,Space.Self);
    }
}
