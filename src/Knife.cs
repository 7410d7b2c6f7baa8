/*
 * Moves a thrown knife. A click starts the throw if the knife has not landed yet and
 * Manager.isWait is false. The knife then eases toward endForcus every frame. Within 0.02 below
 * the target height it is parented to the Board and counted by Manager, its trail is cleared, its
 * collider is resized, and the board's isHit is reset. isMoved keeps it from being thrown again.
 */
using System.Collections.Generic;
using UnityEngine;

public class Knife : MonoBehaviour
{
    public bool isMoved;
    public bool isMoving;
    public float speed = 10f;
    public Vector2 endForcus = new Vector2(0, 0);
    public List<AudioClip> audioClips;
    public GameObject gameManager;
    private CapsuleCollider2D collider2D;
    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameManager"); 
        collider2D = this.gameObject.GetComponent<CapsuleCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButtonDown(0) && !isMoved && !gameManager.GetComponent<Manager>().isWait)
        {
            isMoving = true;
        }
        if (isMoving == true)
        {
            Move();
        }
        if (this.transform.position.y >= endForcus.y - 0.02f && isMoving)
        {
            GameObject obj = GameObject.FindGameObjectWithTag("Board");
            transform.parent = obj.transform;
            isMoved = true;
            isMoving = false;
            gameManager.GetComponent<Manager>().knifeInBoard += 1;
            gameManager.GetComponent<Manager>().UpdateKnifeRemain();
            this.gameObject.GetComponent<TrailRenderer>().time = 0f;
            collider2D.size = new Vector2(0.2f, 1.1f);
            collider2D.offset = new Vector2(0, 0);
            obj.GetComponent<Board>().isHit = false;
        }
    }
    private void Move()
    {
        // Each frame covers a speed * deltaTime share of the remaining gap. With speed 10 and
        // deltaTime 0.016, that is 16%. The knife only approaches the target and never reaches it
        // exactly, which is why the landing check allows 0.02.
        this.transform.position = Vector2.Lerp(this.transform.position, endForcus, speed * Time.deltaTime);
    }
}
