/*
 * Decides what a thrown knife does on contact. If it hits another knife or a barrier while still
 * in flight and the round is live, it is knocked away under gravity, set spinning, and
 * Manager.Lose is called. A coin trigger hides the coin and adds to the saved total, and the board
 * trigger plays effects and adds one to Score.
 */
using UnityEngine;

public class Collision : MonoBehaviour
{

    public GameObject effect;
    private Rigidbody2D rig;
    private GameObject gameManager;
    private GameObject data;
    private GameObject point1;
    private GameObject point2;

    /// <summary>
    /// Set by a losing collision. After that, Update spins the knife at 720 degrees per second,
    /// which is 12 degrees in a 1/60-second frame.
    /// </summary>
    private bool isHit;

    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        data = GameObject.FindGameObjectWithTag("Data");
        point1 = GameObject.Find("point1");
        point2 = GameObject.Find("point2");
        rig = this.gameObject.GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update () {
        if (isHit) {
            this.gameObject.transform.Rotate(new Vector3(0f, 0f, 720f * Time.deltaTime));
        }
    }

    private void OnCollisionEnter2D(Collision2D collision) {

        // Only a knife that has not yet stuck (isMoved false) can lose, and only while the Manager
        // is live and not waiting.
        if (collision.gameObject.tag == "Knife" && !this.gameObject.GetComponent<Knife>().isMoved && gameManager.GetComponent<Manager>().isLive && !gameManager.GetComponent<Manager>().isWait) {
            Debug.Log("Knife");
            Instantiate (effect,point1.transform,false);
            isHit = true;
            rig = this.gameObject.GetComponent<Rigidbody2D>();
            rig.gravityScale = 1f;
            // The force is (10, 10) times -50, giving (-500, -500), which pushes the knife down
            // and to the left. The barrier case uses -20, giving (-200, -200).
            rig.AddForce(new Vector2(10f,10f) * -50f);

            Knife knife = this.gameObject.GetComponent<Knife>();
            knife.isMoving = false;
            // Setting isMoved and then disabling the collider stops either losing branch from
            // running again for this knife.
            knife.isMoved = true;

            this.gameObject.GetComponent<CapsuleCollider2D>().enabled = false;
            this.gameObject.GetComponent<TrailRenderer>().time = 0f;
            this.gameObject.GetComponent<AudioSource>().clip = this.gameObject.GetComponent<Knife>().audioClips[0];
            this.gameObject.GetComponent<AudioSource>().Play();

            gameManager.GetComponent<Manager>().Lose();
        }

        if (collision.gameObject.tag == "Barrier" && !this.gameObject.GetComponent<Knife>().isMoved && gameManager.GetComponent<Manager>().isLive && !gameManager.GetComponent<Manager>().isWait) {
            Debug.Log("Barrier");
            Instantiate(effect, point2.transform, false);
            isHit = true; 
            rig.gravityScale = 1f;
            rig.AddForce(new Vector2(10f, 10f) * -20f);
            this.gameObject.GetComponent<Knife>().isMoving = false;
            this.gameObject.GetComponent<Knife>().isMoved = true;

            this.gameObject.GetComponent<CapsuleCollider2D>().enabled = false;
            this.gameObject.GetComponent<AudioSource>().clip = this.gameObject.GetComponent<Knife>().audioClips[0];
            this.gameObject.GetComponent<AudioSource>().Play();

            gameManager.GetComponent<Manager>().Lose();
        }

    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject.tag == "Coin") {
            Debug.Log("Coin");
            collision.gameObject.GetComponent<AudioSource>().Play();
            collision.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            collision.gameObject.GetComponent<CircleCollider2D>().enabled = false;


            // While the pickup sound is still playing, the coin stays active but hidden and
            // without a collider, so deactivating it does not cut the sound off.
            if (!collision.gameObject.GetComponent<AudioSource>().isPlaying) {
                collision.gameObject.SetActive(false);
            }
            
            gameManager.GetComponent<Manager>().Coin++;
            data.GetComponent<Data>().coin = gameManager.GetComponent<Manager>().Coin;
            data.GetComponent<Data>().SaveCoin();
        }

        if (collision.gameObject.tag == "Board") {
            Debug.Log("Board");
            gameManager.GetComponent<Manager>().parBoard.Play();
            this.gameObject.GetComponent<AudioSource>().clip = this.gameObject.GetComponent<Knife>().audioClips[1];
            this.gameObject.GetComponent<AudioSource>().Play();
            this.gameObject.GetComponent<TrailRenderer>().enabled = false;
            collision.gameObject.GetComponent<Board>().isHit = true;
            gameManager.GetComponent<Manager>().Score++;
        }

    }

    private void OnTriggerStay2D(Collider2D collision) {
        // Deactivates a coin whose sound has finished and adds one to Coin. Unlike
        // OnTriggerEnter2D, it does not copy the total into Data.
        if (collision.gameObject.tag == "Coin" && !collision.gameObject.GetComponent<AudioSource>().isPlaying) {
            collision.gameObject.SetActive(false);
            gameManager.GetComponent<Manager>().Coin++;
        }
    }
}
