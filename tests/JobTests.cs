// One test a job of ../shared/JOBS.md, played through the example's scenes.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each fact runs on a new instance, so the Play constructor gives it its own empty data folder;
/// any save content a fact reads comes from its own seeds or from the game's start-up.
/// </summary>
public class JobTests : Play
{
    [Fact]
    public void Launch_writes_defaults_starts_facebook_and_shows_the_banner()
    {
        // The data folder is still empty here, so every save file checked below must have been
        // written with its defaults by the start-up itself.
        Launch();
        Assert.Contains("\"level\":1", SaveFile("Data.Json"));
        Assert.Contains("\"coin\":0", SaveFile("Coin.Json"));
        Assert.Contains("\"knifeSelected\":\"Knife0_0\",\"pathknife\":\"0_0\"", SaveFile("Knife.Json"));
        Assert.Contains("\"isVip\":false", SaveFile("VipData.Json"));
        // Today is formatted yyyy/MM/dd once per run, so a first start is expected to stamp both
        // the claim date and the play date with it.
        Assert.Contains("\"lastDay\":\"" + Today + "\",\"lastDayPlay\":\"" + Today + "\"", SaveFile("Gift.Json"));
        Assert.Contains("FB.ActivateApp", log.ToString());
        Assert.Contains("Banner shown", log.ToString());
        Do("click UI.BtnGift_Click");
        // A fresh gift record is already counting down, so the label parses as a time above
        // 7:59:00 rather than reading Ready.
        Assert.True(System.TimeSpan.Parse(Label("txtTimeRemain")) > new System.TimeSpan(7, 59, 0));
    }

    [Fact]
    public void Home_shows_level_coins_and_saved_knife_and_opens_the_ads_panel_on_a_new_date()
    {
        Seed("Knife.Json", "{\"knifeSelected\":\"Knife0_2\",\"pathknife\":\"0_2\"}");
        Seed("Coin.Json", "{\"coin\":70}");
        // The gift was claimed today but last played yesterday; that change of play date is what
        // should open the ads panel.
        SeedGift(Today, lastDayPlay: Yesterday);
        Launch();
        Assert.Equal("Level 1", Label("txtLevel"));
        Assert.Equal("70", Label("txtCoin"));
        Assert.Equal("Knife0_2", Get<Image>("imgKnife").sprite.name);
        Assert.True(GameObject.Find("adsPanel").activeSelf);
        // Start-up rewrites lastDayPlay to today, so the relaunch sees no new date.
        // GameObject.Find skips inactive objects, so the closed panel shows up as null.
        Assert.Contains("\"lastDayPlay\":\"" + Today + "\"", SaveFile("Gift.Json"));
        Launch();
        Assert.Null(GameObject.Find("adsPanel"));
    }

    [Fact]
    public void Clearing_level_one_pays_five_coins_and_sets_up_level_two()
    {
        Launch();
        // The one waited frame lets the game scene start before Throw looks for a knife that is
        // ready to throw.
        Do("click UI.Play_Click", "wait 1");
        // An unaimed Throw taps at the last frame that misses everything on the board, so this
        // first knife sticks and scores 1.
        Throw();
        Assert.Equal(1, Manager.Score);
        // A knife counts as stuck when it is parented to the board, which is the same rule
        // StuckKnives uses.
        Assert.Same(Manager.board.transform, Manager.listKnives[0].transform.parent);
        Assert.False(Manager.listImageKnives[5].activeSelf);
        // ClearLevel throws at most 15 knives, stopping as soon as Manager.Level moves on by one.
        ClearLevel();
        // Clearing level one pays 5 coins, added to the empty starting balance of 0.
        Assert.Equal(5, Data.coin);
        Assert.Equal("2", Label("txtLevel"));
        Assert.Equal(8, Manager.maxKnife);
        Assert.True(Manager.images[1].activeSelf);
        Frames(1);
        // Any entry of listContent is accepted, because the praise line is drawn from that list.
        Assert.Contains(Get<LoadContent>("praise").txtContent.text, Get<LoadContent>("praise").listContent);
        // Clearing this ordinary level does not save progress, so Data.Json still holds level 1.
        Assert.Contains("\"level\":1", SaveFile("Data.Json"));
        Frames(100);
        // After 100 frames the knives stuck during level one are gone, so the first throw on level
        // two leaves exactly one knife on the board.
        Assert.Empty(StuckKnives(Manager));
        Throw();
        Assert.Single(StuckKnives(Manager));
    }

    [Fact]
    public void A_knife_into_a_stuck_knife_loses_vibrates_and_opens_game_over_a_second_later()
    {
        Launch();
        Do("click UI.Play_Click");
        // Lose sticks one knife if the board is empty, then aims the next knife at a stuck one and
        // asserts that the game is no longer live.
        Lose();
        Assert.Contains("You Lose !", log.ToString());
        Assert.Contains("Handheld.Vibrate", log.ToString());
        // The panel is still hidden when the loss happens and is expected to be open only after 60
        // more frames.
        Assert.False(Manager.gameOverPanel.activeSelf);
        Frames(60);
        Assert.True(Manager.gameOverPanel.activeSelf);
    }

    [Fact]
    public void A_knife_on_a_coin_adds_and_saves_a_coin()
    {
        Launch();
        // Typing 5 and calling Test jumps straight to level 5, whose active coins give Throw a
        // target.
        Do("type 5", "click HomeManager.Test");
        // An aimed Throw taps once the flight path comes within the knife's radius less 0.15 of an
        // active coin.
        Throw(Manager.listCoins.Where(c => c.activeSelf));
        Assert.Equal(1, Data.coin);
        Assert.Contains("\"coin\":1", SaveFile("Coin.Json"));
    }

    [Fact]
    public void Continue_for_coins_takes_two_hundred_and_gives_a_new_knife()
    {
        // The seed is 250 coins, and continuing costs 200, so Coin.Json should hold 50 afterwards.
        Seed("Coin.Json", "{\"coin\":250}");
        Launch();
        Do("click UI.Play_Click");
        Lose();
        Do("click UI.ContinueByCoins_Click");
        Assert.True(Manager.isLive);
        Assert.Contains("\"coin\":50", SaveFile("Coin.Json"));
        // The last entry of listKnives is a fresh knife waiting to be thrown, so isMoved is still
        // false.
        Assert.False(Manager.listKnives[^1].GetComponent<Knife>().isMoved);
    }

    [Fact]
    public void Continue_by_video_goes_on_and_after_four_videos_the_button_is_disabled()
    {
        Launch();
        Do("click UI.Play_Click");
        // There are four rounds of losing and continuing by video, and each round must bring the
        // game back to live.
        for (int i = 0; i < 4; i++)
        {
            Lose();
            Do("click UI.ContinueByVideo_Click");
            Assert.True(Manager.isLive);
        }
        Lose();
        // After the fifth loss, one frame is enough for the video button to show as disabled.
        Frames(1);
        Assert.False(Manager.btnWatchAds.interactable);
    }

    [Fact]
    public void Restart_goes_back_to_the_checkpoint_and_home_and_store_open_their_scenes()
    {
        Launch();
        Do("click UI.Play_Click");
        ClearLevel();
        Lose();
        Do("click UI.ReStart_Click");
        // The scene numbers are taken from these assertions: 1 is home, 2 is the game and 3 is the
        // store.
        Assert.Equal(2, Player.scene);
        Assert.Equal(1, Manager.Level);
        Lose();
        Do("click UI.GoHome_Click");
        Assert.Equal(1, Player.scene);
        // The 5 coins come from clearing level one and are still shown on the home scene.
        Assert.Equal("5", Label("txtCoin"));
        Do("click UI.Store_Click");
        Assert.Equal(3, Player.scene);
        Do("click UI.GoHome2_Click");
        Assert.Equal(1, Player.scene);
    }

    [Fact]
    public void Level_jump_saves_the_level_and_plays_it()
    {
        Launch();
        Do("type 7", "click HomeManager.Test");
        // The jump writes the typed level to Data.Json at once, even though no level has been
        // cleared.
        Assert.Contains("\"level\":7", SaveFile("Data.Json"));
        Assert.Equal(7, Manager.Level);
        Assert.True(Manager.listBarriers[0].activeSelf);
    }

    [Fact]
    public void Daily_gift_is_ready_on_a_new_date_gives_fifty_coins_then_counts_down()
    {
        // The last claim was yesterday, so the countdown is already over when the panel opens.
        SeedGift(Yesterday);
        Launch();
        Do("click UI.BtnGift_Click");
        Assert.Equal("Ready", Label("txtTimeRemain"));
        Do("click UI.GetGift");
        Assert.Equal(50, Data.coin);
        Assert.Contains("\"numberOfReceive\":1", SaveFile("Gift.Json"));
        // A second claim straight after the first changes nothing, because the countdown has
        // restarted at about eight hours.
        Do("click UI.GetGift");
        Assert.Equal(50, Data.coin);
        Assert.True(System.TimeSpan.Parse(Label("txtTimeRemain")) > new System.TimeSpan(7, 59, 0));
        Do("click UI.Close_GiftPanel_Click");
        Assert.Null(GameObject.Find("giftPanel"));
    }

    [Fact]
    public void Buying_a_knife_for_500_coins_selects_it_everywhere_and_survives_a_restart()
    {
        // The seed is 600 coins and the price is 500, which leaves 100 after the purchase.
        Seed("Coin.Json", "{\"coin\":600}");
        Launch();
        Do("click UI.Store_Click", "click SelectKnife.Select 0_1", "wait 1");
        Assert.Equal(100, Data.coin);
        Assert.Contains("\"knife1\":true", SaveFile("DataShop.Json"));
        Assert.Equal(Color.white, Get<Image>("cell0_0").color);
        // The newly selected cell is tinted, while the default cell 0_0 goes back to white.
        Assert.NotEqual(Color.white, Get<Image>("cell0_1").color);
        Assert.Equal("Knife0_1", Get<Image>("imgKnifeSelected").sprite.name);
        // Relaunching reads Knife.Json again, so both the home image and the first knife in play
        // must use the bought sprite.
        Launch();
        Assert.Equal("Knife0_1", Get<Image>("imgKnife").sprite.name);
        Do("click UI.Play_Click", "wait 1");
        Assert.Equal("Knife0_1", Manager.listKnives[0].GetComponentInChildren<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void A_video_in_the_store_gives_35_coins()
    {
        Launch();
        // One store video adds 35 coins to an empty balance and saves the new total straight away.
        Do("click UI.Store_Click", "click UI.RewardVideo", "wait 1");
        Assert.Equal(35, Data.coin);
        Assert.Contains("\"coin\":35", SaveFile("Coin.Json"));
    }

    [Fact]
    public void Settings_open_close_mute_and_stop_the_vibration()
    {
        Launch();
        Do("click UI.Setting_Click", "wait 1");
        Assert.True(GameObject.Find("settingPanel").activeSelf);
        // Back hides the panel, so Find returns null for it.
        Do("click UI.Back_Click");
        Assert.Null(GameObject.Find("settingPanel"));
        Do("click UI.Setting_Click", "wait 1");
        Assert.NotNull(GameObject.Find("settingPanel"));
        // Each toggle is clicked once from its default, which mutes the audio listener and keeps
        // the next loss from vibrating.
        Do("click UI.Sound_Click", "click UI.Vibration_Click");
        Assert.Equal(0f, AudioListener.volume);
        Do("click UI.Play_Click");
        Lose();
        Assert.DoesNotContain("Handheld.Vibrate", log.ToString());
    }

    [Fact]
    public void Paid_purchases_grant_coins_a_pack_no_ads_and_vip()
    {
        Launch();
        // Store.pays is a static switch that makes the store complete purchases, so each handler
        // below is paid.
        Store.pays = true;
        Do("click UI.Buy300coins_Click", "click UI.BuyMiniPack2_Click", "click UI.ADS_Click");
        Assert.Equal(300, Data.coin);
        Assert.False(Get<Button>("pack1").interactable);
        Assert.True(Data.removeADS);
        Assert.Contains("\"removeADS\":true", SaveFile("VipData.Json"));
        Assert.Contains("Banner hidden", log.ToString());
        Do("click UI.btnVip", "click UI.GetVip");
        Assert.True(Data.isVip);
        Assert.False(Get<Button>("btnVip").interactable);
        // Taking VIP also unlocks the first knife package in the DataShop object.
        Assert.True(GameObject.Find("DataShop").GetComponent<DataShop>().packages.Pack[0].isUnlock);
    }

    [Fact]
    public void Panels_open_and_close_and_vip_buttons_are_greyed_for_a_vip()
    {
        Launch();
        Do("click UI.BuyCoins_Click");
        Assert.NotNull(GameObject.Find("buyCoinsPanel"));
        Do("click UI.Close_BuyCoinsPanel_Click", "click UI.btnVip");
        Assert.Null(GameObject.Find("buyCoinsPanel"));
        Assert.True(Get<Button>("btnVip").interactable);
        Do("click UI.Close_Click", "click UI.btnVip2");
        Assert.NotNull(GameObject.Find("adsPanel"));
        Do("click HideButton.Close");
        Assert.Null(GameObject.Find("adsPanel"));
        // Seeding an active VIP record and relaunching should leave both VIP buttons greyed.
        Seed("VipData.Json", "{\"isVip\":true,\"removeADS\":true,\"firstDayBecameVip\":\"\"}");
        Launch();
        Do("click UI.btnVip", "wait 1");
        Assert.False(Get<Button>("btnVip").interactable);
        Assert.False(Get<Button>("btnTrialVip").interactable);
    }

    [Fact]
    public void Key_R_resets_every_save()
    {
        Seed("Coin.Json", "{\"coin\":900}");
        Seed("Data.Json", "{\"level\":9,\"score\":3,\"bestScore\":4}");
        Launch();
        // After the R key every save is back at its defaults, including the gift timestamp, so the
        // countdown reads nearly eight hours.
        Do("key R", "click UI.BtnGift_Click");
        Assert.Contains("\"level\":1,\"score\":0", SaveFile("Data.Json"));
        Assert.Contains("\"coin\":0", SaveFile("Coin.Json"));
        Assert.Equal(0, Data.coin);
        Assert.True(System.TimeSpan.Parse(Label("txtTimeRemain")) > new System.TimeSpan(7, 59, 0));
    }

    [Fact]
    public void Rate_opens_the_store_page()
    {
        Launch();
        Do("click UI.Rate_Click");
        Assert.Contains("Application.OpenURL https://play.google.com/store/apps/details?id=", log.ToString());
    }

    [Fact]
    public void Board_spins_by_speed_and_acceleration_and_the_shine_and_coin_label_move()
    {
        Launch();
        RectTransform shine = (RectTransform)GameObject.Find("shine").transform;
        float x = shine.anchoredPosition.x;
        Frames(60);
        // The shine's anchored x grows over the first 60 frames and is below 0 after 80 more.
        Assert.True(shine.anchoredPosition.x > x);
        Frames(80);
        Assert.True(shine.anchoredPosition.x < 0f);
        Do("click UI.Store_Click");
        // Setting the balance directly is expected to reach the store's label within one frame.
        Data.coin = 12;
        Frames(1);
        Assert.Equal("12", Get<LoadCoins>("LoadCoins").txtCoin.text);
        Do("click UI.GoHome2_Click", "type 5", "click HomeManager.Test");
        Board board = Get<Board>("Board");
        // With acceleration set to 6, one frame should add exactly 0.1 to the speed.
        board.acceleration = 6f;
        float angle = board.transform.eulerAngles.z;
        float speed = board.speed;
        Frames(1);
        Assert.Equal(speed + 0.1f, board.speed, 3);
        // The angle advances by the new speed. For example, a speed of 2 and an angle of 10 become
        // 2.1 and 12.1.
        Assert.Equal(angle + board.speed, board.transform.eulerAngles.z, 3);
        Assert.True(board.GetComponent<Animator>().enabled);
    }
}
