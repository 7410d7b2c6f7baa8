/*
 * Runs the level loop of a knife-throwing round in a Unity scene. Start reads the saved level,
 * coins and chosen knife from the object tagged "Data", sets up the board, HUD icons, coins and
 * barriers for that level, and spawns the first knife. Update polls every frame. When knifeInBoard
 * reaches maxKnife it calls Win, clears the knife list and rebuilds the scene through UpdateScene,
 * and it spawns a new knife once the newest one reports isMoved. The shared flags isLive and
 * isWait gate spawning and the HUD. While not live, Update watches the ads manager for a finished
 * video that revives the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Facebook.Unity;
using System;

public class Manager : MonoBehaviour {

	[Space(15)]
	public int Stages = 0;
	/// <summary>
	/// Current level. CheckLevel, CheckRound, UpdateBoardActive and Win all branch on it, and Win
	/// increments it after paying the reward.
	/// </summary>
	public int Level = 0;
	public int Coin = 0;
	public int Score = 0;
    public float speedBoard = 0;
    /// <summary>
    /// Compared against maxKnife every frame in Update. Win resets it to 0, and UpdateKnifeRemain
    /// derives an icon index from it.
    /// </summary>
    public int knifeInBoard = 0;
    /// <summary>
    /// Set by CheckLevel (up to 12). UpdateKnife loops to it, so listImageKnives and
    /// listImageBGKnives must hold at least that many entries.
    /// </summary>
    public int maxKnife = 0;
    /// <summary>
    /// Set by CheckLevel (up to 8 at level 40). UpdateCoinActive indexes listCoins up to it.
    /// </summary>
    public int maxCoin = 0;
    /// <summary>
    /// Set by CheckLevel (up to 8 at level 40). UpdateBarrierActive indexes listBarriers up to it.
    /// </summary>
    public int maxBarrier = 0;
    /// <summary>
    /// Counts revives earned from completed videos. Once it is above 3, the next time the player is
    /// dead Update disables btnWatchAds.
    /// </summary>
    public int watchAdsCount = 0;
    /// <summary>
    /// False from Lose until Continue or a video revive. While false, no knife is spawned and
    /// Update runs its game-over branch.
    /// </summary>
    public bool isLive = false;
    /// <summary>
    /// Set when a level is cleared and cleared 1.5 s later by WaitUpdate. While set, no knife
    /// spawns and the waiting knife's sprite is hidden.
    /// </summary>
    public bool isWait = false;
    /// <summary>
    /// Set by CheckLevel on every fifth level from 5 to 40 and cleared only by SaveDataPlayer. Win
    /// reads it to skip the ordinary effect, and UpdateScene reads it to spawn the boss intro.
    /// </summary>
    public bool isBoss = false;

	public GameObject board;
	public GameObject parent;
	public GameObject gameOverPanel;
	public GameObject data;
	public GameObject imageKnife;
	public GameObject bossFight;
	public GameObject ui;
	public GameObject posBoard;
	public GameObject adsPanel;
	public Button btnWatchAds;

    public ParticleSystem boardEffect;
	/// <summary>
	/// Pool from which GetContent picks one random effect on each non-boss level change.
	/// </summary>
	public List<GameObject> listEffect = new List<GameObject>();
	/// <summary>
	/// Indices 0–7 are the boss-clear effects for levels 5, 10 … 40, and index 8 is the ordinary
	/// clear effect, so the list needs nine entries.
	/// </summary>
	public List<GameObject> listBoardEffect = new List<GameObject>();
	public ParticleSystem parBoard;

    public List<GameObject> listKnives = new List<GameObject>();
	public List<GameObject> listBarriers = new List<GameObject>();
	public List<GameObject> listCoins = new List<GameObject>();
	/// <summary>
	/// Index 0 is the regular board and indices 1–8 are the boss boards for levels 5 to 40.
	/// </summary>
	public List<GameObject> listBoards = new List<GameObject>();
	public List<GameObject> listBG = new List<GameObject>();
	/// <summary>
	/// Five round indicators, selected by CheckRound from Level % 5.
	/// </summary>
	public List<GameObject> images = new List<GameObject>();
	public List<GameObject> listImageBGKnives = new List<GameObject>();
	public List<GameObject> listImageKnives = new List<GameObject>();

	public Text txtLevel;
	public Text txtCoin;
	public Text txtCoin2;
	public Text txtScore;
	public Text txtScore2;
	public Text txtBestScore;
	public Text txtFPS;

    public Transform point;
    /// <summary>
    /// Resources path that InstanceKnife loads for every spawned knife.
    /// </summary>
    public string currentKnife;
    public Transform pointKnifeSpawn;

	private AudioSource audioSource;
	private Data dt;
	private GameObject dtSetting;
	private GameObject adsManager;

	/// <summary>
	/// Holds the most recently started coroutine; Lose and Update both overwrite it.
	/// </summary>
	private IEnumerator coroutine;
	private Animator animParent;

	float deltaTime = 0.0f;

    void Awake()
    {
	}

	// Use this for initialization
	void Start () {
		data = GameObject.FindGameObjectWithTag ("Data");
		dt = data.GetComponent<Data> ();
		dtSetting = GameObject.FindGameObjectWithTag("DataSetting");

		adsManager = GameObject.Find ("AdsManager");

		isLive = true;

        // LoadDataPlayer must run first, because CheckLevel branches on Level. UpdateKnife and the
        // coin and barrier activations must follow CheckLevel, because they loop to the maxima it
        // sets.
        LoadDataPlayer();
        CheckLevel ();
		CheckRound ();
		UpdateKnife ();
		UpdateCoinActive ();
		UpdateBarrierActive ();
		UpdateBoardActive ();

		animParent = parent.GetComponent<Animator> ();

		InstanceKnife ();

		txtLevel.text = Level.ToString ();
	}

	// Update is called once per frame
	void Update () {

		// Win sets knifeInBoard back to 0 and increments Level, so this block fires once per
		// cleared level. The knives are destroyed in Win and the list is emptied here before
		// UpdateScene reconfigures for the new level.
		if (knifeInBoard == maxKnife) {
			isWait = true;
			coroutine = WaitUpdate (1.5f);
			StartCoroutine (coroutine);
			Win ();
			listKnives.Clear ();
			UpdateScene ();
		}

        // During the post-win pause, keeps the head of the knife list and the HUD knife image
        // hidden.
        if (isWait && listKnives.Count > 0) {
			listKnives[0].GetComponentInChildren<SpriteRenderer> ().enabled = false;
			imageKnife.SetActive (false);
        }

        // Outside the pause, shows the knife at the head of the list and sets the parent's
        // "isStart" animator flag.
        if (!isWait && listKnives.Count > 0) {
			listKnives[0].GetComponentInChildren<SpriteRenderer> ().enabled = true;
			imageKnife.SetActive (true);
			animParent.SetBool ("isStart", true);
		}

		// Level 35 is the only level whose board particle effect plays; on any other level it is
		// paused.
		if (Level == 35) {
			if (!boardEffect.isPlaying) {
				boardEffect.Play();
			}
		} else {
			boardEffect.Pause();
		}

        // The newest knife sits at the end of the list. A replacement spawns as soon as that knife
        // reports isMoved, but only while the player is live.
        if (listKnives.Count > 0 && !isWait && listKnives[listKnives.Count - 1].GetComponent<Knife>().isMoved && isLive && !isWait)
        {    
			InstanceKnife();
        }

        // Respawns after the list has been emptied, for example once the 1.5 s win pause ends.
        if (listKnives.Count == 0 && !isWait)
        {
			InstanceKnife();
        }

		// While live, the coin labels are refreshed and the game-over panel is forced hidden every
		// frame, so the panel can only stay visible once isLive is false.
		if (isLive) {
			txtCoin.text = Coin.ToString();
			txtCoin2.text = Coin.ToString();
			gameOverPanel.SetActive (false);
		} else {
			txtScore2.text = Score.ToString ();
			// The scene's AudioSource is stopped every frame while dead; Continue restarts it.
			gameObject.GetComponent<AudioSource> ().Stop ();

			if (watchAdsCount > 3 && btnWatchAds.interactable) {
				btnWatchAds.interactable = false;
			}

            // Both completion flags are cleared on consumption, so a finished video grants exactly
            // one revive and one count.
            if (adsManager.GetComponent<ADSManager>().isVideoCompelete)
            {
                adsManager.GetComponent<ADSManager>().isVideoCompelete = false;
                adsManager.GetComponent<ADSManager>().isRewardVideoCompelete = false;
                watchAdsCount++;
                isLive = true;
                gameOverPanel.SetActive(false);
            }

			// While dead, Coin is re-read from Data each frame, so the label matches the stored
			// value that Continue updates.
			Coin = data.GetComponent<Data>().coin;
			txtCoin2.text = Coin.ToString ();
		}
	}

	private void InstanceKnife() {
        // Loads the prefab named by currentKnife from Resources, spawns it at pointKnifeSpawn and
        // appends it, so the last element is always the newest knife.
        GameObject knife = Instantiate(Resources.Load(currentKnife, typeof(GameObject)), pointKnifeSpawn.position, Quaternion.identity) as GameObject;
        listKnives.Add(knife);
	}

	private void CheckLevel() {
		// Per-level table of board animator state, knife count, coin slots and barrier slots. Only
		// levels 1–4 and 6 write Board.speed; every other level keeps whatever speed was last set.
		// Levels outside 1–40 fall to default.
		switch (Level) {
            case 1:
                board.GetComponent<Board>().speed = 1.5f;
                board.GetComponent<Animator>().SetInteger("Level", 1);
                maxKnife = 6;
                maxCoin = 0;
                maxBarrier = 0;
                break;
            case 2:
				board.GetComponent <Board> ().speed = -1.5f;
				board.GetComponent<Animator>().SetInteger("Level", 2);
				maxKnife = 8;
				UpdateKnife();
                maxCoin = 0;
                maxBarrier = 0;
                break;
            case 3:
				board.GetComponent <Board> ().speed = 2f;
				board.GetComponent<Animator>().SetInteger("Level", 3);
				maxKnife = 7;
				maxCoin = 0;
				maxBarrier = 2;
				break;
			case 4:
				board.GetComponent <Board> ().speed = -2f;
				board.GetComponent<Animator>().SetInteger("Level", 4);
				maxKnife = 8;
				maxCoin = 0;
				maxBarrier = 2;
				break;
			case 5:
				board.GetComponent<Animator>().SetInteger("Level", 5);
				maxKnife = 10;
				maxCoin = 2;
				maxBarrier = 0;
				isBoss = true;
				break;
			case 6:
				board.GetComponent <Board> ().speed = 2f;
				board.GetComponent<Animator>().SetInteger("Level", 6);
				maxKnife = 5;
				maxCoin = 0;
				maxBarrier = 2;
				break;
			case 7:
				board.GetComponent<Animator>().SetInteger("Level", 7);
				maxKnife = 7;
				maxCoin = 1;
				maxBarrier = 1;
				break;
			case 8:
				board.GetComponent<Animator>().SetInteger("Level", 8);
				maxKnife = 6;
				maxCoin = 1;
				maxBarrier = 1;
				break;
			case 9:
				board.GetComponent<Animator>().SetInteger("Level", 9);
				maxKnife = 9;
				maxCoin = 1;
				maxBarrier = 3;
				break;
			case 10:
				board.GetComponent<Animator>().SetInteger("Level", 10);
				maxKnife = 9;
				maxCoin = 2;
				maxBarrier = 2;
				isBoss = true;
				break;
			case 11:
				board.GetComponent<Animator>().SetInteger("Level", 11);
				maxKnife = 7;
				maxCoin = 1;
				maxBarrier = 1;
				break;
			case 12:
				board.GetComponent<Animator>().SetInteger("Level", 12);
				maxKnife = 7;
				maxCoin = 2;
				maxBarrier = 2;
				break;
			case 13:
				board.GetComponent<Animator>().SetInteger("Level", 13);
				maxKnife = 6;
				maxCoin = 1;
				maxBarrier = 3;
				break;
			case 14:
				board.GetComponent<Animator>().SetInteger("Level", 14);
				maxKnife = 8;
				maxCoin = 2;
				maxBarrier = 1;
				break;
			case 15:
				board.GetComponent<Animator>().SetInteger("Level", 15);
				maxKnife = 9;
				maxCoin = 3;
				maxBarrier = 3;
				isBoss = true;
				break;
			case 16:
				board.GetComponent<Animator>().SetInteger("Level", 16);
				maxKnife = 10;
				maxCoin = 2;
				maxBarrier = 1;
				break;
			case 17:
				board.GetComponent<Animator>().SetInteger("Level", 17);
				maxKnife = 7;
				maxCoin = 2;
				maxBarrier = 2;
				break;
			case 18:
				board.GetComponent<Animator>().SetInteger("Level", 18);
				maxKnife = 8;
				maxCoin = 1;
				maxBarrier = 2;
				break;
			case 19:
				board.GetComponent<Animator>().SetInteger("Level", 19);
				maxKnife = 9;
				maxCoin = 1;
				maxBarrier = 3;
				break;
			case 20:
				board.GetComponent<Animator>().SetInteger("Level", 20);
				maxKnife = 9;
				maxCoin = 4;
				maxBarrier = 4;
				isBoss = true;
				break;
			case 21:
				board.GetComponent<Animator>().SetInteger("Level", 21);
				maxKnife = 9;
				maxCoin = 2;
				maxBarrier = 3;
				break;
			case 22:
				board.GetComponent<Animator>().SetInteger("Level", 22);
				maxKnife = 10;
				maxCoin = 3;
				maxBarrier = 2;
				break;
			case 23:
				board.GetComponent<Animator>().SetInteger("Level", 23);
				maxKnife = 9;
				maxCoin = 3;
				maxBarrier = 3;
				break;
			case 24:
				board.GetComponent<Animator>().SetInteger("Level", 24);
				maxKnife = 10;
				maxCoin = 2;
				maxBarrier = 2;
				break;
			case 25:
				board.GetComponent<Animator>().SetInteger("Level", 25);
				maxKnife = 10;
				maxCoin = 4;
				maxBarrier = 3;
				isBoss = true;
				break;
			case 26:
				board.GetComponent<Animator>().SetInteger("Level", 26);
				maxKnife = 9;
				maxCoin = 2;
				maxBarrier = 4;
				break;
			case 27:
				board.GetComponent<Animator>().SetInteger("Level", 27);
				maxKnife = 10;
				maxCoin = 3;
				maxBarrier = 4;
				break;
			case 28:
				board.GetComponent<Animator>().SetInteger("Level", 28);
				maxKnife = 12;
				maxCoin = 3;
				maxBarrier = 3;
				break;
			case 29:
				board.GetComponent<Animator>().SetInteger("Level", 29);
				maxKnife = 11;
				maxCoin = 2;
				maxBarrier = 3;
				break;
			case 30:
				board.GetComponent<Animator>().SetInteger("Level", 30);
				maxKnife = 12;
				maxCoin = 5;
				maxBarrier = 3;
				isBoss = true;
				break;
			case 31:
				board.GetComponent<Animator>().SetInteger("Level", 31);
				maxKnife = 10;
				maxCoin = 3;
				maxBarrier = 4;
				break;
			case 32:
				board.GetComponent<Animator>().SetInteger("Level", 32);
				maxKnife = 11;
				maxCoin = 4;
				maxBarrier = 3;
				break;
			case 33:
				board.GetComponent<Animator>().SetInteger("Level", 33);
				maxKnife = 11;
				maxCoin = 2;
				maxBarrier = 3;
				break;
			case 34:
				board.GetComponent<Animator>().SetInteger("Level", 34);
				maxKnife = 12;
				maxCoin = 4;
				maxBarrier = 3;
				break;
			case 35:
				board.GetComponent<Animator>().SetInteger("Level", 35);
				maxKnife = 9;
				maxCoin = 6;
				maxBarrier = 5;
				isBoss = true;
				break;
			case 36:
				board.GetComponent<Animator>().SetInteger("Level", 36);
				maxKnife = 11;
				maxCoin = 4;
				maxBarrier = 4;
				break;
			case 37:
				board.GetComponent<Animator>().SetInteger("Level", 37);
				maxKnife = 12;
				maxCoin = 3;
				maxBarrier = 3;
				break;
			case 38:
				board.GetComponent<Animator>().SetInteger("Level", 38);
				maxKnife = 10;
				maxCoin = 5;
				maxBarrier = 4;
				break;
			case 39:
				board.GetComponent<Animator>().SetInteger("Level", 39);
				maxKnife = 11;
				maxCoin = 4;
				maxBarrier = 4;
				break;
			case 40:
				board.GetComponent<Animator>().SetInteger("Level", 40);
				maxKnife = 6;
				maxCoin = 8;
				maxBarrier = 8;
				isBoss = true;
				break;
			default:
				// Random.Range with ints excludes the maximum, so the animator state is any of
				// 10–39. isBoss is not set here.
				int random = UnityEngine.Random.Range(10, 40);
				board.GetComponent<Animator>().SetInteger("Level", random);
				maxKnife = 10;
				maxCoin = 0;
				maxBarrier = 4;
				break;
		}
	}

    public void CheckRound() {
		ResetImgRound ();
        // Maps Level % 5 onto the indicators: level 7 gives 2 and shows images[1], while level 10
        // gives 0 and shows images[4]. A negative Level yields a negative remainder and shows no
        // indicator.
        switch (Level % 5) {
            case 0:
                images[4].SetActive(true);
                break;
            case 1:
                images[0].SetActive(true);
                break;
            case 2:
                images[1].SetActive(true);
                break;
            case 3:
                images[2].SetActive(true);
                break;
            case 4:
                images[3].SetActive(true);
                break;
        }
    }

	/// <summary>
	/// Clears isLive at once, which stops knife spawning. Vibration is skipped when the setting is
	/// muted, and the game-over panel appears after 1 s via Wait.
	/// </summary>
	public void Lose() {
		isLive = false;
		if (!dtSetting.GetComponent<DataSetting> ().isVibrationMute) {
			Handheld.Vibrate ();
		}
		coroutine = Wait (1f);
		StartCoroutine (coroutine);
		Debug.Log ("You Lose !");
	}

	IEnumerator Wait (float waitTime) {
		Debug.Log ("Wait");
		yield return new WaitForSeconds (waitTime);
		gameOverPanel.SetActive (true);
	}

	/// <summary>
	/// Ends the post-win pause started in Update.
	/// </summary>
	IEnumerator WaitUpdate (float waitTime) {
		yield return new WaitForSeconds (waitTime);
		isWait = false;
	}

	public void Win() {
		// Pays the reward for the level just cleared, because Level is incremented only
		// afterwards; for example, level 13 adds 30. Boss levels also spawn their own effect on
		// posBoard for 0.5 s. Levels above 40 add nothing.
		switch (Level) {
		    case 1:
				Coin += 5;
                break;
            case 2:
                Coin += 5;
                break;
            case 3:
                Coin += 10;
                break;
            case 4:
                Coin += 10;
			break;
		    case 5:
                Coin += 20;
                GameObject particleBoss = Instantiate(listBoardEffect[0], posBoard.transform, false);
                Destroy(particleBoss, 0.5f);
			break;
            case 6:
                Coin += 10;
                break;
            case 7:
                Coin += 10;
                break;
            case 8:
                Coin += 20;
                break;
            case 9:
                Coin += 20;
                break;
            case 10:
                Coin += 40;
                GameObject particleBoss2 = Instantiate(listBoardEffect[1], posBoard.transform, false);
                Destroy(particleBoss2, 0.5f);
			    break;
            case 11:
                Coin += 15;
                break;
            case 12:
                Coin += 15;
                break;
            case 13:
                Coin += 30;
                break;
            case 14:
                Coin += 30;
                break;
            case 15:
                Coin += 60;
                GameObject particleBoss3 = Instantiate(listBoardEffect[2], posBoard.transform, false);
                Destroy(particleBoss3, 0.5f);
			    break;
            case 16:
                Coin += 20;
                break;
            case 17:
                Coin += 20;
                break;
            case 18:
                Coin += 40;
                break;
            case 19:
                Coin += 40;
                break;
            case 20:
                Coin += 80;
                GameObject particleBoss4 = Instantiate(listBoardEffect[3], posBoard.transform, false);
                Destroy(particleBoss4, 0.5f);
                break;
            case 21:
                Coin += 25;
                break;
            case 22:
                Coin += 25;
                break;
            case 23:
                Coin += 50;
                break;
            case 24:
                Coin += 50;
                break;
            case 25:
                Coin += 100;
                GameObject particleBoss5 = Instantiate(listBoardEffect[4], posBoard.transform, false);
                Destroy(particleBoss5, 0.5f);
                break;
            case 26:
                Coin += 30;
                break;
            case 27:
                Coin += 30;
                break;
            case 28:
                Coin += 60;
                break;
            case 29:
                Coin += 60;
                break;
            case 30:
                Coin += 120;
                GameObject particleBoss6 = Instantiate(listBoardEffect[5], posBoard.transform, false);
                Destroy(particleBoss6, 0.5f);
            break;
            case 31:
                Coin += 35;
                break;
            case 32:
                Coin += 35;
                break;
            case 33:
                Coin += 70;
				break;
			case 34:
				Coin += 70;
				break;
			case 35:
				Coin += 140;
				GameObject particleBoss7 = Instantiate(listBoardEffect[6], posBoard.transform, false);
				Destroy(particleBoss7, 0.5f);
				break;
			case 36:
				Coin += 40;
				break;
			case 37:
				Coin += 40;
				break;
			case 38:
				Coin += 80;
				break;
			case 39:
				Coin += 80;
				break;
			case 40:
				Coin += 160;
				GameObject particleBoss8 = Instantiate(listBoardEffect[7], posBoard.transform, false);
				Destroy(particleBoss8, 0.5f);
				break;
		}

        // isBoss still describes the cleared level at this point, because UpdateScene clears it
        // only after Win returns.
        if (!isBoss)
        {
            GameObject particle = Instantiate(listBoardEffect[8], posBoard.transform, false);
            Destroy(particle, 0.5f);
        }

        Debug.Log ("Win");

        // The regular board's "isFx" flag is set even when a boss board was the one shown.
        Animator boardAnim = listBoards[0].GetComponent<Animator>();
        boardAnim.SetBool("isFx", true);

        Level++;
		knifeInBoard = 0;
		ResetBarrier ();
		ResetCoinActive ();
		// Destroys the knife objects but leaves their entries in the list; Update clears the list
		// right after this returns.
		ResetKnifeInBoard ();
		txtLevel.text = Level.ToString ();
	}

	private void UpdateScene() {
		// The order matters. UpdateDataPlayer stores the coins, and SaveDataPlayer does a full
		// save only if the cleared level was a boss level, then clears isBoss. CheckLevel then
		// sets isBoss for the new level, so the branch below plays the boss intro when entering
		// levels 5, 10 … 40.
		UpdateDataPlayer ();
		SaveDataPlayer ();
		CheckLevel ();
		CheckRound ();
		UpdateKnife ();
		UpdateCoinActive ();
		UpdateBarrierActive ();
		UpdateBoardActive ();
		if (isBoss) {
			GameObject boss = Instantiate<GameObject> (bossFight, board.transform.position, Quaternion.identity);
			Destroy (boss, 1);
		} else {
            GetContent();
        }
	}

	/// <summary>
	/// Copies level, coins and selected knife out of Data. Start runs this before any level setup.
	/// </summary>
	public void LoadDataPlayer() {
		Level = dt.level;
		Coin = dt.coin;
        currentKnife = dt.knifeSelected;
    }

	public void GetContent() {
        // Picks uniformly among listEffect, because the integer maximum is exclusive. The effect
        // is parented to point and destroyed after 1 s.
        int random = UnityEngine.Random.Range(0, listEffect.Count);
		GameObject particle = Instantiate<GameObject>(listEffect[random], point, false);
		Destroy (particle, 1f);
	}

	/// <summary>
	/// Coins are always written back and saved via SaveCoin. Level and score are written only while
	/// live, so a dead player's progress is not recorded here.
	/// </summary>
	public void UpdateDataPlayer() {
		dt.coin = Coin;
		dt.SaveCoin ();
		if (isLive) {
			dt.level = Level;
			dt.score = Score;
		}
	}

	private void SaveDataPlayer () {
		if (isBoss) {
			dt.Save ();
			isBoss = false;
		}
	}

	public void UpdateKnife() {
		// Hides every icon first, then shows the first maxKnife. listImageBGKnives is indexed with
		// the same i, so it must be at least as long as listImageKnives.
		for (int i = 0; i < listImageKnives.Count; i++) {
			listImageKnives [i].SetActive (false);
			listImageBGKnives [i].SetActive (false);
		}
		for (int i = 0; i < maxKnife; i++) {
			listImageKnives [i].SetActive (true);
			listImageBGKnives [i].SetActive (true);
		}
	}

	public void UpdateKnifeRemain() {
		// Hides icons counting down from the end. With maxKnife 6, knifeInBoard 1 hides index 5
		// and knifeInBoard 6 hides index 0.
		listImageKnives [maxKnife - knifeInBoard].SetActive (false);
	}

	public void UpdateCoinActive() {
		// Only activates slots. Clearing the previous level's coins relies on ResetCoinActive,
		// which Win calls.
		for (int i = 0; i < maxCoin; i++) {
			listCoins [i].SetActive (true);
		}
	}

	public void UpdateBarrierActive() {
		for (int i = 0; i < maxBarrier; i++) {
			listBarriers [i].SetActive (true);
		}
	}

	public void UpdateBoardActive() {
		// Hides all boards and backgrounds, then enables one of each. Boss levels get boards 1–8
		// and all others get board 0. Backgrounds go by ten-level bands: 1–10 uses index 0, 11–20
		// index 1, 21–30 index 2, 31–40 index 3, and anything above 40 wraps back to index 0.
		for (int i = 0; i < listBoards.Count; i++) {
			listBoards [i].SetActive (false);
		}
		for (int i = 0; i < listBG.Count; i++) {
			listBG [i].SetActive (false);
		}

		if (Level == 5) {
			listBoards [1].SetActive (true);
		} else if (Level == 10) {
			listBoards [2].SetActive (true);
		} else if (Level == 15) {
			listBoards [3].SetActive (true);
		} else if (Level == 20) {
			listBoards [4].SetActive (true);
		} else if (Level == 25) {
			listBoards [5].SetActive (true);
		} else if (Level == 30) {
			listBoards [6].SetActive (true);
		} else if (Level == 35) {
			listBoards [7].SetActive (true);
		} else if (Level == 40) {
			listBoards [8].SetActive (true);
		} else {
			listBoards [0].SetActive (true);
		}

		if (Level <= 10) {
			listBG [0].SetActive (true);
		} else if (Level <= 20) {
			listBG [1].SetActive (true);
		} else if (Level <= 30) {
			listBG [2].SetActive (true);
		} else if (Level <= 40) {
			listBG [3].SetActive (true);
		} else if (Level > 40) {
			listBG [0].SetActive (true);
		}
	}

	public void RestartGame() {
		// Reloads stored data into Data, then loads the scene at build index 2.
		data.GetComponent<Data> ().Load ();
		SceneManager.LoadScene (2);
	}

	public void Continue() {
		// Reviving costs 200 coins, saved through Data at once. The newest knife is destroyed and
		// dropped from the list, and the audio stopped while dead resumes. With fewer coins, the
		// buy-coins panel opens instead.
		if (Coin >= 200) {
			Coin -= 200;
			data.GetComponent<Data> ().coin = Coin;
			data.GetComponent<Data> ().SaveCoin ();
			Debug.Log ("Continue");
			isLive = true;
			Destroy (listKnives [listKnives.Count - 1]);
			listKnives.Remove (listKnives [listKnives.Count - 1]);
			gameObject.GetComponent<AudioSource> ().Play ();
			gameOverPanel.SetActive (false);
		} else {
			ui.GetComponent<UI>().buyCoinsPanel.SetActive(true);
		}
	}

	public void GoMenu() {
		// Data is reloaded first, then overwritten with the current Coin, and also with Level and
		// Score only if the player is live.
		data.GetComponent<Data> ().Load();
		UpdateDataPlayer ();
	}
		
	/// <summary>
	/// Re-enables the sprite and collider of every coin slot, so coins hidden during play can be
	/// reused on the next level.
	/// </summary>
	public void ResetCoinActive() {
		for (int i = 0; i < listCoins.Count; i++) {
			listCoins [i].SetActive (false);
			listCoins [i].GetComponent<SpriteRenderer> ().enabled = true;
			listCoins [i].GetComponent<CircleCollider2D> ().enabled = true;
		}
	}

	public void ResetKnifeInBoard() {
		for (int i = 0; i < listKnives.Count; i++) {
			Destroy (listKnives [i], 0);
		}
	}

	public void ResetBarrier() {
		for (int i = 0; i < listBarriers.Count; i++) {
			listBarriers [i].SetActive(false);
		}
	}

	public void ResetImgRound() {
		for (int i = 0; i < images.Count; i++) {
			images [i].SetActive (false);
		}
	}
}
