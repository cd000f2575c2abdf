/*
 * Drives the menu scene end to end through the Play helper, the way a player would. Each test
 * starts with Launch and its saved prefs, then sends click, hit, tap and wait commands. It checks
 * which objects are active, what PlayerPrefs hold, and what the commands print. Launch rewrites
 * the prefs file, so a second Launch in a test starts from scratch, while Relaunch keeps what the
 * last run saved. Shown uses GameObject.Find, so it sees only active objects; Get and Label throw
 * when their object is inactive or absent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Play's Dispose asserts that no script threw, so every test here also fails on any engine
/// exception raised along the way.
/// </summary>
public class MenuTests : Play
{
    [Fact]
    public void PrePlayAndShopShowAndHideTheirPanels()
    {
        // The pre-play panel and the shop each hide the main panel and shop button while open, and
        // their back buttons bring both back.
        Launch();
        Assert.Equal("Scene_Menu", Scene);
        Assert.True(Shown("MainMenu") && Shown("shopButton"));
        Assert.False(Shown("prePlayMenu") || Shown("Shop"));
        Do("click playbutton");
        Assert.True(Shown("prePlayMenu"));
        Assert.False(Shown("MainMenu") || Shown("shopButton"));
        Do("click back");
        Assert.True(Shown("MainMenu") && Shown("shopButton"));
        Assert.False(Shown("prePlayMenu"));
        Do("click shopButton");
        Assert.True(Shown("Shop"));
        Assert.False(Shown("MainMenu") || Shown("shopButton"));
        Do("click shopBack");
        Assert.True(Shown("MainMenu") && Shown("shopButton"));
        Assert.False(Shown("Shop"));
    }

    [Fact]
    public void MuteSwapsTheButtonsAndPausesAllSound()
    {
        Launch();
        Assert.False(Shown("AudioOn"));
        // Do clears the output first, so the missing "sound" covers the mute click and both clicks
        // after it: no click sound plays while muted.
        Assert.DoesNotContain("sound", Do("click Mute", "click playbutton", "click back"));
        // Muting works through the global AudioListener.pause rather than per audio source, and it
        // swaps the Mute button for AudioOn.
        Assert.True(AudioListener.pause);
        Assert.True(Shown("AudioOn"));
        Assert.False(Shown("Mute"));
        // The click that unmutes already prints its menuClick sound.
        Assert.Contains("sound menuClick", Do("click AudioOn"));
        Assert.False(AudioListener.pause);
        Assert.True(Shown("Mute"));
        Assert.False(Shown("AudioOn"));
    }

    [Fact]
    public void PlayClosesTheMenusThenLoadsTheGameKeepingOneOfEachPersistentObject()
    {
        Launch();
        // The game-start button hides as soon as it is clicked.
        Do("click playbutton", "click playbutton (1)");
        Assert.False(Shown("playbutton (1)"));
        // At 0.6 s the pre-play menu is still open; by 0.8 s both menus are gone but the scene is
        // unchanged; by 1.8 s Scene_Main is active.
        Wait(0.6f);
        Assert.True(Shown("prePlayMenu"));
        Wait(0.2f);
        Assert.False(Shown("prePlayMenu") || Shown("MainMenu"));
        Assert.Equal("Scene_Menu", Scene);
        Wait(1f);
        Assert.Equal("Scene_Main", Scene);
        // Count walks every active object, so a copy carried over from the menu scene would give 2
        // instead of 1.
        Assert.False(Shown("Canvas"));
        Assert.Equal(1, Count("MENU"));
        Assert.Equal(1, Count("StatsLoader"));
        Assert.Equal(1, Count("highscoretracker"));
    }

    [Fact]
    public void LaunchesAreCountedAndTheGameStartAfterThreeShowsAnAd()
    {
        // A saved 1 becomes 2 at launch, and entering the game raises it to 3 with no ad. The
        // restart at 3 shows an interstitial and resets the count to 0.
        Launch("TimesLaunched=1");
        Assert.Equal(2, Saved("TimesLaunched"));
        Assert.DoesNotContain("ad ", ToGame());
        Assert.Equal(3, Saved("TimesLaunched"));
        Assert.Contains("ad interstitial shown", Do("click restart"));
        Assert.Equal(0, Saved("TimesLaunched"));
    }

    [Fact]
    public void AWinSavesTheBestTimeForTheMenuAndANewBestFlashesForFourSeconds()
    {
        Launch();
        ToGame();
        // A win after about 3 s saves 3 best seconds, shown as 0:03. It is still shown after
        // Relaunch because Relaunch keeps the saved prefs.
        Wait(3f);
        PopAll();
        Assert.Equal(3, Saved("BESTSECONDS"));
        Do("click menuButton");
        Assert.Equal("0:03", Label("Time"));
        Relaunch();
        Assert.Equal("0:03", Label("Time"));
        // The second win comes almost at once, so it beats 0:03. newHighScore turns on, the label
        // reads 0:00, and the flag is off again 4 s later.
        ToGame();
        PopAll();
        Wait(1.1f);
        var menu = Get<menuscript>("MENU");
        Assert.True(menu.newHighScore);
        Assert.Equal(0, Saved("BESTSECONDS"));
        Assert.Equal("0:00", menu.time.text);
        Wait(4f);
        Assert.False(menu.newHighScore);
    }

    [Fact]
    public void BestTimesShowAsMinutesAndPaddedSeconds()
    {
        // The label is minutes, a colon and seconds padded to two digits: 2 and 7 give 2:07. A
        // missing BESTMINUTES reads as 0, so 45 alone gives 0:45.
        Launch("firstgame=1", "BESTMINUTES=2", "BESTSECONDS=7");
        Assert.Equal("2:07", Label("Time"));
        Launch("firstgame=1", "BESTSECONDS=45");
        Assert.Equal("0:45", Label("Time"));
        Launch("firstgame=1", "BESTMINUTES=1", "BESTSECONDS=12");
        Assert.Equal("1:12", Label("Time"));
    }

    [Fact]
    public void TheHighestComboIsSavedNeverLoweredAndShownWithItsBonus()
    {
        Launch();
        ToGame();
        // Three quick hits save a combo of 3. After a 1.5 s pause, two more hits form a smaller
        // combo, which leaves the saved 3 in place.
        Do("hit PinTip balloon(Clone)", "hit PinTip balloon(Clone)", "hit PinTip balloon(Clone)");
        Assert.Equal(3, Saved("MULTI"));
        Do("wait 1.5", "hit PinTip balloon(Clone)", "hit PinTip balloon(Clone)");
        Assert.Equal(3, Saved("MULTI"));
        Do("click menuButton", "wait 0.1");
        // Back in the menu, the saved 3 shows as TRIPLE and gives a combo coin bonus of 6.
        Assert.Equal("TRIPLE", Label("Score"));
        Assert.Equal(6, Get<menuscript>("MENU").multiCoin);
    }

    /// <summary>
    /// The bonus is twice the combo at 3 and at 9 (6 and 18), but 25 and 30 give 500 and 1000, so
    /// the rows are not one formula.
    /// </summary>
    [Theory]
    [InlineData(0, "", 0)]
    [InlineData(9, "NOVA", 18)]
    [InlineData(25, "Twenty Five", 500)]
    [InlineData(30, "Thirty", 1000)]
    public void TheSavedComboPicksTheMenuLabelAndCoinBonus(int multi, string label, int bonus)
    {
        Launch("MULTI=" + multi);
        Assert.Equal(label, Label("Score"));
        Assert.Equal(bonus, Get<menuscript>("MENU").multiCoin);
    }

    /// <summary>
    /// With MULTI=10 the cash-out label is 25 divided by timeCoin in integer division. 45 best
    /// seconds give a divisor of 2 and a label of 12; 1:05 gives 4 and 6; 10 or 20 seconds give 1
    /// and the full 25.
    /// </summary>
    [Theory]
    [InlineData(0, 10, 1)]
    [InlineData(0, 20, 1)]
    [InlineData(0, 45, 2)]
    [InlineData(1, 5, 4)]
    public void TheBestTimeSetsTheTimeBonusDivisor(int minutes, int seconds, int timeCoin)
    {
        Launch("firstgame=1", "MULTI=10", "BESTMINUTES=" + minutes, "BESTSECONDS=" + seconds);
        Assert.Equal(timeCoin, Get<menuscript>("MENU").timeCoin);
        Assert.Equal((25 / timeCoin).ToString(), Label("cashOutCoinText"));
    }

    [Fact]
    public void CashingOutPaysTheBonusLocksTheCoinAndCountsTheTotalUp()
    {
        // TUTORIAL01=2 is the value the tutorial test saves once both cash-out hints are
        // dismissed, so these launches start past those hints.
        Launch("firstgame=1", "MULTI=10", "BESTSECONDS=45", "TUTORIAL01=2");
        Assert.Equal("12", Label("cashOutCoinText"));
        // The click adds all 12 coins to COIN at once and clears MULTI. It also hides the coin
        // button and shows the clock at its first face, while the on-screen total still reads 0.
        Assert.Contains("sound collect_01", Do("click addCoin"));
        Assert.False(Shown("addCoin") || Shown("cashOutCoinText"));
        Assert.Equal(12, Saved("COIN"));
        Assert.Equal(0, Saved("MULTI"));
        Assert.True(Shown("ScoreDuplicate") && Shown("TimeDuplicate"));
        Assert.True(Get<ParticleSystem>("CoinParticle").isPlaying);
        Assert.False(Shown("playbutton"));
        Assert.True(Shown("clock"));
        Assert.Equal("clock_0", Get<Image>("clock").sprite.name);
        Assert.Equal("0", Label("coinAmount"));
        // The shown total then counts up with coin sounds and reaches 12 within 4 s. At that point
        // the duplicate labels go and the play button returns.
        Assert.Contains("sound coin_0", Do("wait 2.5"));
        Wait(1.5f);
        Assert.Equal("12", Label("coinAmount"));
        Assert.False(Shown("ScoreDuplicate") || Shown("TimeDuplicate"));
        Assert.True(Shown("playbutton"));
    }

    [Theory]
    [InlineData(6, "collect_03", 7, 9)]
    [InlineData(11, "collect_01", 8, 11)]
    [InlineData(13, "collect_02", 18, 22)]
    [InlineData(15, "collect_02", 27, 32)]
    public void TheCashOutCountsFasterAt50And100(int multi, string sound, int least, int most)
    {
        // Each row gives the combo, the collect sound its cash-out plays, and the bounds of the
        // counted total 3 s later. With no best time saved, the combo alone picks the sound and
        // the counting speed.
        Launch("firstgame=1", "MULTI=" + multi, "TUTORIAL01=2");
        Assert.Contains("sound " + sound, Do("click addCoin"));
        Wait(3f);
        Assert.InRange(int.Parse(Label("coinAmount")), least, most);
    }

    [Theory]
    [InlineData(10, 0, "clock_0")]
    [InlineData(100, 0, "clock_5")]
    [InlineData(100, 100, "clock_10")]
    [InlineData(290, 0, "clock_15")]
    public void TheClockFaceShowsTheWaitLeft(int secondsAgo, int skipped, string face)
    {
        // LastCoinCollect holds the DateTime ticks of the last cash-out. 10 s ago gives clock_0
        // and 100 s gives clock_5. Adding 100 skipped seconds to those 100 moves the face to
        // clock_10, so skipped time counts like elapsed time.
        Launch("firstgame=1", "TUTORIAL01=2", "SKIPTIME=" + skipped, "LastCoinCollect=" + DateTime.Now.AddSeconds(-secondsAgo).Ticks);
        Assert.False(Get<Button>("addCoin").IsInteractable());
        Assert.Equal(face, Get<Image>("clock").sprite.name);
    }

    [Fact]
    public void OnAFirstLaunchTheCoinIsReady()
    {
        // With no LastCoinCollect saved, the coin is ready and no clock is shown.
        Launch("firstgame=1");
        Assert.True(Get<Button>("addCoin").IsInteractable());
        Assert.False(Shown("clock"));
    }

    [Fact]
    public void WhileLockedAFinishedRewardedAdSkips100SecondsAndResetsTheLaunchCount()
    {
        // A cash-out just now locks the coin. A finished rewarded video then saves SKIPTIME 100
        // and resets TimesLaunched. It also moves the clock to clock_5, the face the clock test
        // shows for 100 s elapsed.
        Launch("firstgame=1", "TUTORIAL01=2", "LastCoinCollect=" + DateTime.Now.Ticks);
        Assert.True(Shown("fastForward"));
        Assert.False(Shown("WatchAd"));
        Do("click fastForward");
        Assert.True(Shown("WatchAd"));
        Assert.Contains("ad rewardedVideo shown", Do("click WatchAd"));
        Assert.Equal(100, Saved("SKIPTIME"));
        Assert.Equal(0, Saved("TimesLaunched"));
        Assert.False(Shown("WatchAd"));
        Assert.Equal("clock_5", Get<Image>("clock").sprite.name);
    }

    [Fact]
    public void TheShopScrollsWrapsBuysWithCoinsAndSavesTheChoice()
    {
        // TUTORIAL03=1 starts past the shop hint. From red, Down shows purple and two Ups show
        // green; in slot 0, Down shows Gun and Up returns to Pin.
        Launch("COIN=210", "TUTORIAL03=1");
        Do("click shopButton");
        Assert.True(Shown("Slot01red") && Shown("Slot00_Pin") && Shown("Slot02spike01"));
        Do("click slot01Down");
        Assert.True(Shown("Slot01purple"));
        Do("click slot01Up", "click slot01Up");
        Assert.True(Shown("Slot01green"));
        Do("click slot00Down");
        Assert.True(Shown("Slot00_Gun"));
        Do("click slot00Up");
        Assert.True(Shown("Slot00_Pin"));
        // Green costs 50 (210 to 160) and saves both its owned flag and the selection. Spike02
        // then takes the remaining 160.
        Do("click Slot01green");
        Assert.Equal(160, Saved("COIN"));
        Assert.Equal(1, Saved("GREENSCOPE"));
        Assert.Equal(1, Saved("SLOT01"));
        Assert.True(Shown("greenSelect"));
        Assert.False(Shown("redSelect") || Shown("greenCoin"));
        Do("click slot02Up", "click Slot02spike02");
        Assert.Equal(0, Saved("COIN"));
        Assert.Equal(1, Saved("SPIKE02"));
        Assert.Equal(1, Saved("SLOT02"));
        // "cannot be pressed" is what the host prints for a button that is not interactable; here
        // the balance is 0.
        Assert.Contains("cannot be pressed", Do("click slot02Up", "click Slot02spike03"));
        // Re-selecting items already owned only changes SLOT01 and spends nothing.
        Do("click slot01Down", "click Slot01red");
        Assert.Equal(0, Saved("SLOT01"));
        Do("click slot01Up", "click Slot01green");
        Assert.Equal(1, Saved("SLOT01"));
        Assert.Equal(0, Saved("COIN"));
    }

    [Fact]
    public void TheShopChoiceIsUsedInTheGame()
    {
        // The prefs mark the green scope and spike02 as both owned and chosen.
        Launch("SLOT01=1", "SLOT02=1", "GREENSCOPE=1", "SPIKE02=1");
        ToGame();
        Wait(2f);
        var deleter = Get<PinTipDeleter>("PinTip");
        // With the scope turned on by hand, holding Main for 2 s makes ScopeFlash visible and
        // greener than it is red.
        deleter.scopeAttachment.SetActive(true);
        Wait(3f);
        EngineHost.Press(Find("Main"));
        Wait(2f);
        var flash = Get<SpriteRenderer>("ScopeFlash").color;
        Assert.True(flash.a > 0f && flash.g > flash.r);
        EngineHost.Release();
        // Spawning the spikes power-up and tapping yields the spikesLive02 variant chosen by
        // SLOT02=1.
        UnityEngine.Object.Instantiate(deleter.powerupSpikes02);
        Do("wait 0.1", "tap Main");
        Assert.True(Shown("spikesLive02(Clone)"));
    }

    [Fact]
    public void AbilitySlotsCost40Then180Then420AndRaiseTheLimit()
    {
        // The three slots cost 40, 180 and 420: 700 falls to 660, then to 60. Each purchase hides
        // its button and shows the next one.
        Launch("COIN=700", "TUTORIAL03=1");
        Do("click playbutton");
        Assert.True(Shown("addAbilitySlot"));
        Assert.False(Shown("addAbilitySlot_2"));
        Do("click addAbilitySlot");
        Assert.Equal(660, Saved("COIN"));
        Assert.False(Shown("addAbilitySlot"));
        Assert.True(Shown("addAbilitySlot_2"));
        Do("click addAbilitySlot_2", "click addAbilitySlot_3");
        Assert.Equal(60, Saved("COIN"));
        Assert.Equal(3, Saved("ABILITYSLOT"));
        Assert.Equal(3, Saved("MAXABILITIES"));
        Assert.False(Shown("addAbilitySlot") || Shown("addAbilitySlot_2") || Shown("addAbilitySlot_3"));
        Assert.Equal("0 / 3", Label("maxAbillities"));
    }

    [Fact]
    public void PendingAbilitiesStayWithinTheSlotsAndArePaidForOnPlay()
    {
        // With two slots, the choices shown against the limit stop at 2, and instaRevert frees a
        // place. Coins are spent only when play is clicked: mystery and thrust together take 2, so
        // 5 falls to 3.
        Launch("COIN=5", "ABILITYSLOT=1", "MAXABILITIES=2", "TUTORIAL03=1");
        Do("click playbutton");
        Assert.Equal("0 / 2", Label("maxAbillities"));
        Do("click instaPop");
        Assert.Equal("1 / 2", Label("maxAbillities"));
        Assert.Equal("1", Label("instaPopCount"));
        Assert.True(Shown("instaRevert"));
        Do("click mysteryIncrease");
        Assert.Equal("2 / 2", Label("maxAbillities"));
        Assert.Contains("cannot be pressed", Do("click thrustBoost"));
        Do("click instaRevert");
        Assert.Equal("1 / 2", Label("maxAbillities"));
        Assert.False(Shown("instaRevert"));
        Do("click thrustBoost", "click playbutton (1)");
        Assert.Equal(1, Saved("MYSTERY"));
        Assert.Equal(1, Saved("THRUST"));
        Assert.Equal(0, Saved("INSTA"));
        Assert.Equal(2, Saved("ABILITIES"));
        Assert.Equal(3, Saved("COIN"));
        // After a game the saved choices still fill the limit. The second play then buys nothing
        // more, so MYSTERY and ABILITIES stay as they were.
        Do("wait 2", "click menuButton", "wait 0.5", "click playbutton");
        Assert.Equal("2 / 2", Label("maxAbillities"));
        Assert.Contains("cannot be pressed", Do("click instaPop"));
        Do("click playbutton (1)");
        Assert.Equal(1, Saved("MYSTERY"));
        Assert.Equal(2, Saved("ABILITIES"));
    }

    [Fact]
    public void PricesLockWhatTheCoinsCannotPayFor()
    {
        // Each launch sets a balance just below a price: 49 coins cannot buy green, which costs
        // 50, and 179 cannot buy the second slot at 180.
        Launch("COIN=49", "TUTORIAL03=1");
        Do("click shopButton", "click slot01Up");
        Assert.Contains("cannot be pressed", Do("click Slot01green"));
        Do("click shopBack", "click playbutton");
        Assert.Contains("cannot be pressed", Do("click instaPop"));
        Launch("COIN=179", "ABILITYSLOT=1", "MAXABILITIES=3", "TUTORIAL03=1");
        Do("click playbutton");
        Assert.Contains("cannot be pressed", Do("click addAbilitySlot_2"));
        Launch("COIN=1", "ABILITYSLOT=1", "MAXABILITIES=3", "TUTORIAL03=1");
        Do("click playbutton", "click instaPop");
        Assert.Contains("cannot be pressed", Do("click thrustBoost"));
        // With the insta price forced to 2, 3 coins cover one pending insta pop but not a second,
        // so pending choices count against the balance.
        Launch("COIN=3", "ABILITYSLOT=1", "MAXABILITIES=3", "TUTORIAL03=1");
        Do("click playbutton");
        Get<AbilitiesSelection>("prePlayMenu").instaPriceInt = 2;
        Do("click instaPop");
        Assert.Contains("cannot be pressed", Do("click instaPop"));
    }

    [Fact]
    public void TutorialHintsShowInTurnAndStayDismissed()
    {
        // The hints come in order: the shop hint, then the hand pointer on the first game tap,
        // then the two cash-out hints after the second win. Each dismissal is saved.
        Launch("COIN=40");
        Assert.True(Shown("Tutorial03Shop"));
        Do("click Tutorial03Shop");
        Assert.False(Shown("Tutorial03Shop"));
        Assert.Equal(1, Saved("TUTORIAL03"));
        ToGame();
        Assert.True(Shown("handPointerTutorialMain"));
        Do("tap Main");
        Assert.False(Shown("handPointerTutorialMain"));
        Assert.Equal(1, Saved("TUTORIALMAIN"));
        PopAll();
        Do("click menuButton", "wait 0.1", "click addCoin", "wait 3.5");
        ToGame();
        PopAll();
        Do("click menuButton", "wait 0.5");
        Assert.True(Shown("TutorialCashOut02"));
        Assert.False(Shown("TutorialCashOut"));
        Do("click TutorialCashOut02", "wait 0.5");
        Assert.False(Shown("TutorialCashOut02"));
        Assert.True(Shown("TutorialCashOut"));
        Do("click TutorialCashOut", "wait 0.5");
        Assert.False(Shown("TutorialCashOut02") || Shown("TutorialCashOut"));
        Assert.Equal(2, Saved("TUTORIAL01"));
    }

    [Fact]
    public void ResetZeroesCoinsPurchasesSlotsComboAndTutorials()
    {
        Launch("COIN=500", "GREENSCOPE=1", "SPIKE02=1", "SLOT01=1", "SLOT02=1", "ABILITYSLOT=2", "MAXABILITIES=2",
            "MULTI=7", "TUTORIAL01=2", "TUTORIAL03=1", "TUTORIALMAIN=1", "firstgame=1");
        // Saved reads a missing key as 0, so each check passes whether reset deleted the key or
        // wrote zero.
        Do("click playbutton", "click reset");
        foreach (var key in new[] { "COIN", "GREENSCOPE", "SPIKE02", "SLOT01", "SLOT02", "ABILITYSLOT", "MAXABILITIES", "MULTI", "TUTORIAL01", "TUTORIAL03", "TUTORIALMAIN", "firstgame" })
            Assert.Equal(0, Saved(key));
        Assert.Equal("0", Label("coinAmount"));
        Assert.True(Shown("addAbilitySlot"));
    }

    [Fact]
    public void ResetInTheGameClearsMainsTutorial()
    {
        Launch();
        ToGame();
        Do("tap Main");
        // Calling Stats.Reset during the game also clears the tutorial state held by Main, which
        // the tap had just set.
        Get<Stats>("StatsLoader").Reset();
        Assert.Equal(0, Get<Main>("Main").tutorialMain);
    }
}
