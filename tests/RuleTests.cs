// The rules, branches and error paths that the jobs rest on.
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// These facts share Play's fresh data folder and helpers with JobTests.
/// </summary>
public class RuleTests : Play
{
    [Fact]
    public void A_later_launch_loads_the_saves_and_removed_ads_show_no_banner()
    {
        // The first launch writes the default saves, and the seeds then overwrite them before the
        // second start reads them.
        Launch();
        Seed("Coin.Json", "{\"coin\":42}");
        Seed("VipData.Json", "{\"isVip\":false,\"removeADS\":true,\"firstDayBecameVip\":\"\"}");
        // The log is cleared here so that the banner check sees only the second start.
        log.GetStringBuilder().Clear();
        Launch();
        Assert.Equal(42, Data.coin);
        Assert.DoesNotContain("Banner shown", log.ToString());
    }

    [Fact]
    public void A_vip_gets_150_coins_once_a_date()
    {
        Seed("VipData.Json", "{\"isVip\":true,\"removeADS\":true,\"firstDayBecameVip\":\"\"}");
        SeedGift(Today, lastDayPlay: Yesterday);
        Launch();
        // A VIP arriving on a new play date gets 150 coins at start. The relaunch on the same date
        // must not pay again.
        Assert.Equal(150, Data.coin);
        Launch();
        Assert.Equal(150, Data.coin);
    }

    [Fact]
    public void Boss_levels_pay_from_the_table_bring_their_board_and_intro_and_alone_save_progress()
    {
        Launch();
        Do("type 4", "click HomeManager.Test");
        ClearLevel();
        // Clearing level 4 pays 10 coins, and clearing the boss level after it brings the total to
        // 30.
        Assert.Equal(10, Data.coin);
        Assert.True(Manager.listBoards[1].activeSelf);
        Assert.False(Manager.listBoards[0].activeSelf);
        Assert.NotNull(GameObject.Find("bossFight"));
        // The boss level saves progress, so Data.Json moves to 4 here and to 6 after the next
        // clear.
        Assert.Contains("\"level\":4", SaveFile("Data.Json"));
        Assert.True(Get<Animator>("Board").enabled);
        ClearLevel();
        Assert.Equal(30, Data.coin);
        Assert.Contains("\"level\":6", SaveFile("Data.Json"));
        Assert.False(Get<Animator>("Board").enabled);
    }

    [Fact]
    public void A_knife_into_an_active_barrier_loses()
    {
        Launch();
        Do("type 3", "click HomeManager.Test");
        // Level 3 has active barriers, and a knife aimed at one ends the game and logs the
        // barrier.
        Throw(Manager.listBarriers.Where(b => b.activeSelf));
        Assert.False(Manager.isLive);
        Assert.Contains("Barrier", log.ToString());
    }

    [Fact]
    public void Continue_with_fewer_than_200_coins_opens_buy_coins_and_stays_lost()
    {
        // The seed of 199 coins is one short of the 200 price, so continuing opens the buy-coins
        // panel and charges nothing.
        Seed("Coin.Json", "{\"coin\":199}");
        Launch();
        Do("click UI.Play_Click");
        Lose();
        Do("click UI.ContinueByCoins_Click");
        Assert.False(Manager.isLive);
        Assert.NotNull(GameObject.Find("buyCoinsPanel"));
        Assert.Equal(199, Data.coin);
    }

    [Theory]
    [InlineData(0, 0)]
    [InlineData(-1, 50)]
    public void Three_gifts_a_day_and_the_count_resets_on_a_new_date(int lastDayOffset, int coins)
    {
        Launch();
        // Claimed 8 h before midnight, so the countdown has run out at any time of day.
        SeedGift(System.DateTime.Now.AddDays(lastDayOffset).ToString("yyyy/MM/dd"), "-08:00:00", 3);
        Launch();
        Do("click UI.BtnGift_Click");
        Assert.Equal("Ready", Label("txtTimeRemain"));
        Do("click UI.GetGift");
        Assert.Equal(coins, Data.coin);
    }

    [Fact]
    public void A_date_lookup_that_fails_at_start_is_tried_again_and_neither_readies_the_gift_nor_resets_the_count()
    {
        SeedGift(Today, "23:59:59", 3);
        // Program.Start is called without Launch's waited frame, so the date can be cleared before
        // the first frame runs.
        Program.Start();
        // The gift's first frame finds no date, as TimeManager leaves it when offline.
        TimeManager.TM.currentDateNow = null;
        // Two frames allow the date lookup to be tried again.
        Do("wait 2", "click UI.BtnGift_Click");
        Assert.NotEqual("Ready", Label("txtTimeRemain"));
        Do("click UI.GetGift");
        Assert.Equal(0, Data.coin);
        Assert.Contains("\"lastDay\":\"" + Today + "\"", SaveFile("Gift.Json"));
        // The failed lookup leaves the saved date and the count of 3 untouched.
        Assert.Contains("\"numberOfReceive\":3", SaveFile("Gift.Json"));
    }

    [Fact]
    public void A_locked_knife_without_500_coins_changes_nothing_and_pack_knives_select_directly()
    {
        // The seed of 499 coins is one short of the 500 price, so knife 3 stays locked and the
        // selection stays 0_0.
        Seed("Coin.Json", "{\"coin\":499}");
        Launch();
        Do("click UI.Store_Click", "click SelectKnife.Select 0_3", "wait 1");
        Assert.Equal(499, Data.coin);
        Assert.Contains("\"knife3\":false", SaveFile("DataShop.Json"));
        Assert.Contains("\"pathknife\":\"0_0\"", SaveFile("Knife.Json"));
        Assert.Equal(Color.white, Get<Image>("cell0_3").color);
        // A knife from a pack is selected directly, with no price charged.
        Do("click SelectKnife.SelectKnifeInPack 1_2", "wait 1");
        Assert.Contains("\"knifeSelected\":\"Knife1_2\",\"pathknife\":\"1_2\"", SaveFile("Knife.Json"));
    }

    [Fact]
    public void Unpaid_purchases_grant_nothing_and_restore_replays_only_what_was_paid()
    {
        Launch();
        foreach (string handler in new[] { "Buy300coins_Click", "Buy1000coins_Click", "Buy3000coins_Click", "BuyMiniPack1_Click", "BuyMiniPack2_Click",
            "BuyNormalPack_Click", "BuySpecialPack_Click", "ADS_Click", "TryForFree", "GetVip" })
        {
            Do("click UI." + handler);
        }
        // Each of the ten handlers fails once while Store.pays is false. Splitting the log on the
        // marker yields one more piece than there are occurrences.
        Assert.Equal(10, log.ToString().Split("OnPurchaseFailed").Length - 1);
        Assert.Equal(0, Data.coin);
        Assert.False(Data.isVip || Data.removeADS);
        Assert.Contains("\"pack0\":false,\"pack1\":false,\"pack2\":false,\"pack3\":false", SaveFile("DataShop.Json"));
        Store.pays = true;
        Do("click UI.BuyNormalPack_Click");
        Store.pays = false;
        Do("click UI.Close_Click", "click UI.RestorePurchase_Click");
        // The normal pack passes once when it is paid and once more on restore, so two PASS lines
        // are expected.
        Assert.Equal(2, log.ToString().Split("ProcessPurchase: PASS. Product: normalpack").Length - 1);
        Assert.False(Get<Button>("pack2").interactable);
        // Restore disables only the paid pack's button, while pack0 stays interactable.
        Assert.True(Get<Button>("pack0").interactable);
    }
}
