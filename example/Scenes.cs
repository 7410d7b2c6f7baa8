// The host's scenes 0-3 and prefabs, built in code as the Unity editor would have saved them:
// objects named after the fields that hold them, tagged as the scripts look them up, the scripts'
// fields wired. Art is a blank placeholder: empty sprites and audio clips.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // The board turns about (0, 3) with a rim of radius 2.5; a knife flies up from (0, -3) and
    // sticks at the rim's lowest point, (0, 0.5).
    const float Rim = 2.5f;
    /// <summary>
    /// Centre of the board, the coins and the barriers. The knives' end point is taken from it: 3 -
    /// 2.5 gives y = 0.5.
    /// </summary>
    static readonly Vector3 BoardCenter = new Vector3(0f, 3f);

    /// <summary>
    /// Length of DataShop's knife unlock list, and the number of knife prefabs and store cells in
    /// the first panel.
    /// </summary>
    public const int NormalKnives = 6;
    /// <summary>
    /// Number of knife prefabs and store cells in the second panel.
    /// </summary>
    public const int PackKnives = 4;

    /// <summary>
    /// Caches sprites by name, so a knife prefab and its store cell get the very same Sprite
    /// object.
    /// </summary>
    static Dictionary<string, Sprite> sprites;

    public static void Register()
    {
        // A new cache on each Register, so a fresh Start does not reuse sprites from an earlier
        // play.
        sprites = new Dictionary<string, Sprite>();
        // The indexes are the scene numbers Program passes to Player.LoadScene: 0 first, then 1
        // for home.
        Player.scenes[0] = Scene0;
        Player.scenes[1] = Home;
        Player.scenes[2] = Play;
        Player.scenes[3] = Store;
        // One hit-effect prefab, shared by every knife's Collision.
        GameObject hitEffect = Player.Prefab("hitEffect", typeof(ParticleSystem));
        // One list shared by all knives: "fail" at index 0, "hit" at index 1.
        List<AudioClip> clips = new List<AudioClip> { new AudioClip { name = "fail" }, new AudioClip { name = "hit" } };
        // Panel 0 makes 6 normal knives and panel 1 makes 4 pack knives, 10 prefabs in all.
        for (int panel = 0; panel < 2; panel++)
        {
            for (int i = 0; i < (panel == 0 ? NormalKnives : PackKnives); i++)
            {
                // For example, panel 1 and i 2 give "Knife1_2". The same name keys the resource,
                // the sprite and the matching store cell's image.
                string name = "Knife" + panel + "_" + i;
                GameObject knife = Player.Prefab(name, typeof(Knife), typeof(Collision), typeof(Rigidbody2D), typeof(CapsuleCollider2D), typeof(TrailRenderer), typeof(AudioSource));
                knife.tag = "Knife";
                // The same spawn point as pointKnifeSpawn in the play scene.
                knife.transform.position = new Vector3(0f, -3f);
                // The knife's end point is (0, 0.5), the rim's lowest point, which is also where
                // posBoard stands.
                knife.GetComponent<Knife>().endForcus = new Vector2(0f, BoardCenter.y - Rim);
                knife.GetComponent<Knife>().audioClips = clips;
                knife.GetComponent<Collision>().effect = hitEffect;
                // With a gravity scale of zero, gravity does not pull the knife down in flight.
                knife.GetComponent<Rigidbody2D>().gravityScale = 0f;
                knife.GetComponent<CapsuleCollider2D>().size = new Vector2(0.2f, 0.6f);
                // The renderer sits on a child named "sprite", not on the knife's root.
                Make("sprite", knife, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Sprite(name);
                // Registered under its name, so loading by that name returns this prefab.
                Player.resources[name] = knife;
            }
        }
    }

    static Sprite Sprite(string name)
    {
        // The first request for a name creates the sprite; later requests return the same one.
        if (!sprites.ContainsKey(name)) sprites[name] = new Sprite { name = name };
        return sprites[name];
    }

    static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        // worldPositionStays false keeps the child's local transform unchanged when it is
        // parented.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>
    /// Panels start inactive and stay hidden until a script turns them on.
    /// </summary>
    static GameObject Panel(string name, GameObject parent = null)
    {
        GameObject panel = Make(name, parent);
        panel.SetActive(false);
        return panel;
    }

    static Text Label(string name, GameObject parent = null)
    {
        return Make(name, parent, typeof(Text)).GetComponent<Text>();
    }

    /// <summary>
    /// Only root objects get tags. Scripts find them with FindGameObjectWithTag, for example "Data"
    /// in DataShop.BtnGetKnife and Purchasing.AddCoins.
    /// </summary>
    static GameObject Tagged(string name, string tag, params Type[] components)
    {
        GameObject go = Make(name, null, components);
        go.tag = tag;
        return go;
    }

    /// <summary>Data and the other objects kept across scenes.</summary>
    static void Scene0()
    {
        Tagged("Data", "Data", typeof(Data));
        // Made before TimeManager, whose UpdateTime looks up this tag.
        Tagged("DataSetting", "DataSetting", typeof(DataSetting));
        // Left untagged, because Purchasing.UnlockPack finds it by the name "DataShop".
        DataShop shop = Make("DataShop", null, typeof(DataShop)).GetComponent<DataShop>();
        // Four packs, matching UnlockPack's indexes 0 to 3. All start locked.
        shop.packages = new Packages { Pack = Enumerable.Range(0, 4).Select(i => new Package()).ToList() };
        // i == 0 gives [true, false, false, false, false, false]: only the first knife is
        // unlocked. DataShop.Start writes these values when no save file exists.
        shop.knivesNormal = new KnivesNormal { listKnivesUnlock = Enumerable.Range(0, NormalKnives).Select(i => i == 0).ToList() };
        Make("TimeManager", null, typeof(TimeManager));
        Make("Purchasing", null, typeof(Purchasing));
        Make("FacebookAnalytic", null, typeof(FacebookAnalytic));
    }

    static void Home()
    {
        Make("AdsManager", null, typeof(ADSManager));
        // The VIP offer: its HideButton greys the VIP buttons for a VIP player.
        GameObject adsPanel = Make("adsPanel", null, typeof(HideButton));
        HideButton hide = adsPanel.GetComponent<HideButton>();
        hide.btnVip = Make("btnVip", adsPanel, typeof(Image), typeof(Button));
        hide.btnTrialVip = Make("btnTrialVip", adsPanel, typeof(Image), typeof(Button));
        hide.btnClose = Make("btnClose", adsPanel, typeof(Button));
        // Tagged so that other scripts can find it with FindGameObjectWithTag.
        HomeManager home = Tagged("HomeManager", "HomeManager", typeof(HomeManager)).GetComponent<HomeManager>();
        home.txtCoin = Label("txtCoin");
        home.txtCoin2 = Label("txtCoin2");
        home.txtLevel = Label("txtLevel");
        // The only InputField in the home scene, so Program's "type" command fills it.
        home.inputLevel = Make("inputLevel", null, typeof(InputField)).GetComponent<InputField>();
        // HomeManager, HideButton and UI all hold this same adsPanel object.
        home.adsPanel = adsPanel;
        home.imgKnife = Make("imgKnife", null, typeof(Image)).GetComponent<Image>();
        // Three pack buttons, named pack0, pack1 and pack2.
        home.listPack = Enumerable.Range(0, 3).Select(i => Make("pack" + i, null, typeof(Button))).ToList();
        // The shine is a child of the first pack button. It repeats every 2 seconds and starts
        // from (-1, 0).
        EffectPack shine = Make("shine", home.listPack[0], typeof(RectTransform), typeof(EffectPack)).GetComponent<EffectPack>();
        shine.timeRepeat = 2f;
        shine.origin = new Vector2(-1f, 0f);
        GiftManager gift = Make("GiftManager", null, typeof(GiftManager)).GetComponent<GiftManager>();
        gift.giftPanel = Make("giftPanel", null, typeof(Animator));
        // The gift panel starts hidden. txtTimeRemain is its child, so it is hidden with the
        // panel.
        gift.giftPanel.SetActive(false);
        gift.txtTimeRemain = Label("txtTimeRemain", gift.giftPanel);
        gift.btnGift = Make("btnGift", null, typeof(Animator), typeof(Button));
        // HomeManager and HideButton both hold the GiftManager's object.
        home.giftmanager = gift.gameObject;
        hide.giftmanager = gift.gameObject;
        // The settings panel starts hidden. SettingManager's ChangeActive and ChangelActivePanel
        // then show or hide it.
        Tagged("SettingManager", "SettingManager", typeof(SettingManager)).GetComponent<SettingManager>().panel = Panel("settingPanel");
        UI ui = Make("UI", null, typeof(UI)).GetComponent<UI>();
        ui.buyCoinsPanel = Panel("buyCoinsPanel");
        // The home scene's UI also holds the shared adsPanel; the play and store scenes' UIs get
        // only a buyCoinsPanel.
        ui.adsPanel = adsPanel;
    }

    /// <summary>
    /// Makes count objects named name plus index, all inactive. For example, Many("coin", 8, ...)
    /// makes coin0 to coin7.
    /// </summary>
    static List<GameObject> Many(string name, int count, GameObject parent = null, params Type[] components)
    {
        List<GameObject> list = Enumerable.Range(0, count).Select(i => Make(name + i, parent, components)).ToList();
        list.ForEach(go => go.SetActive(false));
        return list;
    }

    /// <summary>
    /// Offset from the board centre. 0 degrees is the bottom, (0, -2.5), and 90 degrees is (2.5,
    /// 0). For 180 degrees, sin gives 0 and -cos gives 1, so the point is (0, 2.5), the top.
    /// </summary>
    static Vector3 OnRim(float degreesFromBottom)
    {
        double r = degreesFromBottom * Math.PI / 180.0;
        return new Vector3((float)(Rim * Math.Sin(r)), (float)(-Rim * Math.Cos(r)));
    }

    static void Play()
    {
        GameObject gameManager = Tagged("GameManager", "GameManager", typeof(Manager), typeof(AudioSource));
        Manager m = gameManager.GetComponent<Manager>();
        GameObject boardObject = Tagged("Board", "Board", typeof(Board), typeof(Animator), typeof(CircleCollider2D));
        boardObject.transform.position = BoardCenter;
        // A trigger the size of the rim, so the board's collider matches the circle the coins and
        // barriers sit on.
        boardObject.GetComponent<CircleCollider2D>().isTrigger = true;
        boardObject.GetComponent<CircleCollider2D>().radius = Rim;
        // The board's animation runs from level 5 on; Board turns it on and off by the level.
        boardObject.GetComponent<Animator>().enabled = false;
        Board board = boardObject.GetComponent<Board>();
        board.speed = 1.5f;
        // The nine board objects below are children of this animated "parent" object, which
        // Manager also holds.
        board.parent = Make("parent", boardObject, typeof(Animator));
        m.board = boardObject;
        m.parent = board.parent;
        m.listBoards = Many("board", 9, board.parent, typeof(Animator));
        // Coins and barriers are children of the board, so they turn with it.
        m.listCoins = Many("coin", 8, boardObject, typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(AudioSource));
        m.listBarriers = Many("barrier", 8, boardObject, typeof(CircleCollider2D));
        for (int i = 0; i < 8; i++)
        {
            m.listCoins[i].tag = "Coin";
            // Coins are spaced 45 degrees apart from the top. For example, i = 2 gives 270
            // degrees, offset (-2.5, 0), which is world position (-2.5, 3).
            m.listCoins[i].transform.position = BoardCenter + OnRim(180f + 45f * i);
            // Coins are triggers. Barriers keep the default non-trigger collider, so they block.
            m.listCoins[i].GetComponent<CircleCollider2D>().isTrigger = true;
            m.listCoins[i].GetComponent<CircleCollider2D>().radius = 0.25f;
            m.listBarriers[i].tag = "Barrier";
            // Each barrier sits 22.5 degrees past its coin, halfway to the next coin. For i = 0
            // that is 202.5 degrees.
            m.listBarriers[i].transform.position = BoardCenter + OnRim(202.5f + 45f * i);
            m.listBarriers[i].GetComponent<CircleCollider2D>().radius = 0.25f;
        }
        m.boardEffect = Make("boardEffect", boardObject, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        m.parBoard = Make("parBoard", boardObject, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        // These lists start inactive: 4 backgrounds, 5 round markers, and 12 knife icons with 12
        // icon backgrounds.
        m.listBG = Many("background", 4);
        m.images = Many("round", 5);
        m.listImageKnives = Many("knifeIcon", 12, null, typeof(Image));
        m.listImageBGKnives = Many("knifeIconBG", 12, null, typeof(Image));
        m.imageKnife = Make("imageKnife", null, typeof(Image));
        m.posBoard = Make("posBoard", null);
        // The same point as the knives' end point, the rim's lowest point.
        m.posBoard.transform.position = new Vector3(0f, 0.5f);
        m.point = Make("point", null).transform;
        m.point.position = new Vector3(0f, -1f);
        Make("point1", null).transform.position = new Vector3(0f, 0.5f);
        Make("point2", null).transform.position = new Vector3(0f, 0.5f);
        m.pointKnifeSpawn = Make("pointKnifeSpawn", null).transform;
        // The same point the knife prefabs are placed at.
        m.pointKnifeSpawn.position = new Vector3(0f, -3f);
        m.txtLevel = Label("txtLevel");
        m.txtCoin = Label("txtCoin");
        m.txtCoin2 = Label("txtCoin2");
        m.gameOverPanel = Panel("gameOverPanel");
        // The score text and the watch-ads button are children of the game-over panel, so they are
        // hidden with it.
        m.txtScore2 = Label("txtScore2", m.gameOverPanel);
        m.btnWatchAds = Make("btnWatchAds", m.gameOverPanel, typeof(Button)).GetComponent<Button>();
        m.bossFight = Player.Prefab("bossFight", typeof(ParticleSystem));
        // Nine board-effect prefabs, one for each entry of listBoards.
        m.listBoardEffect = Enumerable.Range(0, 9).Select(i => Player.Prefab("boardEffect" + i, typeof(ParticleSystem))).ToList();
        GameObject praise = Player.Prefab("praise", typeof(LoadContent));
        // The praise prefab's text is its own child, so every copy of the prefab carries its own
        // label.
        praise.GetComponent<LoadContent>().txtContent = Label("txtContent", praise);
        m.listEffect = new List<GameObject> { praise };
        UI ui = Make("UI", null, typeof(UI)).GetComponent<UI>();
        ui.buyCoinsPanel = Panel("buyCoinsPanel");
        m.ui = ui.gameObject;
    }

    static void Store()
    {
        StoreManager store = Make("StoreManager", null, typeof(StoreManager)).GetComponent<StoreManager>();
        store.txtCoin = Label("txtCoin");
        store.imgKnifeSelected = Make("imgKnifeSelected", null, typeof(Image)).GetComponent<Image>();
        store.effectSelectKnife = Player.Prefab("effectSelectKnife", typeof(LoadImageKnife));
        // The selection effect's image is a child of the prefab, wired to its LoadImageKnife.
        store.effectSelectKnife.GetComponent<LoadImageKnife>().imageKnife = Make("imageKnife", store.effectSelectKnife, typeof(Image)).GetComponent<Image>();
        Make("Canvas", null, typeof(Canvas));
        SelectKnife inventory = Tagged("Inventory", "Inventory", typeof(SelectKnife)).GetComponent<SelectKnife>();
        inventory.views = new List<Transform>();
        // Panel 0 adds "normalKnives" and panel 1 adds "packKnives", in that order, to views.
        for (int panel = 0; panel < 2; panel++)
        {
            GameObject view = Make(panel == 0 ? "normalKnives" : "packKnives", inventory.gameObject);
            inventory.views.Add(view.transform);
            for (int i = 0; i < (panel == 0 ? NormalKnives : PackKnives); i++)
            {
                // Each cell, for example cell1_3, has a "frame" child and a "knife" child. The
                // knife child shows the same Sprite object as prefab Knife1_3.
                GameObject cell = Make("cell" + panel + "_" + i, view, typeof(Image));
                Make("frame", cell, typeof(Image));
                Make("knife", cell, typeof(Image)).GetComponent<Image>().sprite = Sprite("Knife" + panel + "_" + i);
            }
        }
        inventory.colorSelected = new Color32(255, 200, 0, 255);
        inventory.store = store.gameObject;
        inventory.offsetSpawn = new Vector3(0f, 0.5f);
        // LoadCoins gets its own label, also named txtCoin, separate from StoreManager's.
        Make("LoadCoins", null, typeof(LoadCoins)).GetComponent<LoadCoins>().txtCoin = Label("txtCoin");
        Make("UI", null, typeof(UI)).GetComponent<UI>().buyCoinsPanel = Panel("buyCoinsPanel");
    }
}
