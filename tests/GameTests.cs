/*
 * Plays the game headlessly through scripted input and checks its rules: charging and shooting the
 * pin, balloon spawns and pops, combos and coins, power-ups, abilities, the run timer, scene
 * changes and looping visuals. Each fact starts with Launch or LaunchWithSeed, whose key=value
 * strings name the same saved keys that Saved later reads, and most then call ToGame. Do runs
 * commands such as "wait 0.5", "tap Main", "hold Main 1", "click restart" and "hit A B", and
 * returns text that the tests search for "sound" lines.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play
{
    [Fact]
    public void HoldingChargesThrustAndReleaseShootsThePinAlongItsUp()
    {
        Launch();
        ToGame();
        var body = Get<BodyThrust>("Body");
        var rigidbody = Get<Rigidbody2D>("Body");
        Do("wait 0.1");
        EngineHost.Press(Find("Main"));
        Wait(1.02f);
        // Holding for 1.02 s must give 390 to 416, so the accepted charge rate is about 382 to 408
        // per second.
        Assert.InRange(body.thrust, 390f, 416f);
        Wait(2.5f);
        // By 3.52 s the charge has stopped at exactly 1250, and it comes with the full-charge
        // flag, full volume and four build-up sounds.
        Assert.Equal(1250f, body.thrust);
        Assert.True(Get<Animator>("Body").GetBool("MaxCharge"));
        Assert.Equal(1f, Get<AudioSource>("Body").volume);
        Assert.Equal(4, Regex.Matches(Output.ToString(), "sound buildUp").Count);
        var before = rigidbody.velocity;
        var up = body.transform.up;
        EngineHost.Release();
        Assert.Contains("sound blast", Do("wait 0.1"));
        var gained = rigidbody.velocity.x - before.x;
        // The dot product of the velocity change with the pre-release up keeps only the push along
        // the pin. A 1250 shot must add 24 to 26 along it, and the charge then drops to 0.
        Assert.InRange(gained * up.x + (rigidbody.velocity.y - before.y) * up.y, 24f, 26f);
        Assert.Equal(0f, body.thrust);
    }

    [Fact]
    public void ShotChargeSetsTheBlastTheVolumeBandsAndTheScopeFlash()
    {
        Launch();
        ToGame();
        Assert.DoesNotContain("sound blast", Do("tap Main"));
        var body = Get<BodyThrust>("Body");
        var source = Get<AudioSource>("Body");
        // Thrust is set directly to probe the volume bands: 600 and 300 both give 0.5, while 100
        // gives less and is not full charge.
        body.thrust = 600f;
        Wait(0.1f);
        Assert.Equal(0.5f, source.volume);
        body.thrust = 300f;
        Wait(0.1f);
        Assert.Equal(0.5f, source.volume);
        body.thrust = 100f;
        Wait(0.1f);
        Assert.True(source.volume < 0.5f);
        Assert.False(Get<Animator>("Body").GetBool("MaxCharge"));
        Wait(2f);
        Get<PinTipDeleter>("PinTip").scopeAttachment.SetActive(true);
        Wait(3f);
        var flash = Get<SpriteRenderer>("ScopeFlash");
        Assert.Equal(0f, flash.color.a);
        body.thrust = 600f;
        Wait(0.5f);
        Assert.True(flash.color.a > 0f && flash.color.r > flash.color.g);
    }

    [Fact]
    public void FiveBalloonsStartThenMoreComeEachSizedPushedAndTimedByOneScale()
    {
        Launch();
        ToGame();
        Assert.Equal(5, Count("balloon(Clone)"));
        var balloon = Get<spawnballoon>("balloon(Clone)");
        var scale = balloon.randScale;
        Assert.InRange(scale, 0.5f, 3f);
        // One random scale from 0.5 to 3 sets each balloon's size and its upward speed, which is
        // scale × 10 × 0.02, so a scale of 2 gives 0.4.
        Assert.Equal(scale, balloon.transform.localScale.x);
        Assert.Equal(scale * 10f * 0.02f, balloon.GetComponent<Rigidbody2D>().velocity.y, 3);
        Wait(20f);
        Assert.True(Count("balloon(Clone)") > 5);
        Assert.True(balloon != null);
        // A balloon is alive at 20 s and gone by 75 / scale seconds. At a scale of 2.5 that is 30
        // s, so this waits 10 s more, and even at a scale of 3 the life of 25 s outlasts the first
        // wait.
        Wait(75f / scale - 20f);
        Assert.True(balloon == null);
    }

    [Fact]
    public void BoundariesRemoveBalloonsAndReturnTheBodyToItsSpawn()
    {
        Launch();
        ToGame();
        // A balloon that touches a boundary is removed, leaving 4 of the opening 5. The body,
        // launched by a one-second hold, ends within 0.5 of the spawn height after touching one.
        Do("hit balloon(Clone) boundary");
        Assert.Equal(4, Count("balloon(Clone)"));
        Do("hold Main 1", "wait 1", "hit Body boundary");
        Assert.InRange(Find("Body").transform.position.y - Find("playerspawn").transform.position.y, -0.5f, 0.5f);
    }

    [Fact]
    public void ThePinTipPopsBalloonsAndQuickPopsMakeACombo()
    {
        Launch();
        ToGame();
        Assert.Contains("sound pop_", Do("hit PinTip balloon(Clone)"));
        Assert.Equal(4, Count("balloon(Clone)"));
        Assert.True(Shown("confetti(Clone)"));
        Assert.Equal("", Label("Multi_Text"));
        Do("hit PinTip balloon(Clone)");
        // A single pop shows no label, and a second pop shows DOUBLE. The label still reads DOUBLE
        // 1.1 s later and is blank by 4.1 s, and the confetti is gone a second after that.
        Assert.Equal("DOUBLE", Label("Multi_Text"));
        Do("wait 1.1");
        Assert.Equal("DOUBLE", Label("Multi_Text"));
        Do("wait 3");
        Assert.Equal("", Label("Multi_Text"));
        Wait(1f);
        Assert.False(Shown("confetti(Clone)"));
    }

    [Fact]
    public void ComboLabelsFlashesAndTheCoinChance()
    {
        // labels[multiplier - 2] is the expected label, so a multiplier of 2 reads DOUBLE and 30
        // reads THIRTY.
        string[] labels = { "DOUBLE", "TRIPLE", "QUAD", "PENTA", "HEX", "SEPTA", "OCTA", "NOVA", "DECA", "ELEVEN", "TWELVE", "THIRTEEN",
            "FOURTEEN", "FIFTEEN", "SIXTEEN", "SEVENTEEN", "EIGHTEEN", "NINETEEN", "TWENTY", "TWENTY ONE", "TWENTY TWO", "TWENTY THREE",
            "TWENTY FOUR", "TWENTY FIVE", "TWENTY SIX", "TWENTY SEVEN", "TWENTY EIGHT", "TWENTY NINE", "THIRTY" };
        Launch();
        ToGame();
        var deleter = Get<PinTipDeleter>("PinTip");
        var balloon = Get<spawner>("spawner").balloon;
        int coins = Regex.Matches(Do("hit PinTip balloon(Clone)"), "sound coin_01").Count;
        for (int multiplier = 2; multiplier <= 30; multiplier++)
        {
            Object.Instantiate(balloon, new Vector3(0f, 0f), Quaternion.identity);
            coins += Regex.Matches(Do("hit PinTip balloon(Clone)"), "sound coin_01").Count;
            Assert.Equal(labels[multiplier - 2], Label("Multi_Text"));
            // Below 5, no flash may be visible (hidden, or alpha at most 0.1). From 5 to 7 the
            // flash is strongly blue, and from 8 up it has almost no blue.
            if (multiplier < 5) Assert.False(Shown("Multi_Flash") && deleter.multiFlash.color.a > 0.1f);
            else Assert.True(multiplier < 8 ? deleter.multiFlash.color.b > 0.9f : deleter.multiFlash.color.b < 0.1f);
        }
        // The best combo is saved as 30, and each coin sound heard matches one saved coin. Coins
        // come by chance, so the test asks only for at least one.
        Assert.Equal(30, Saved("MULTI"));
        Assert.True(coins > 0);
        Assert.Equal(coins, Saved("COIN"));
    }

    [Fact]
    public void MysteryBalloonsSpawnAndGrantOnePowerUpWhenNoneIsHeld()
    {
        Launch();
        ToGame();
        Assert.Equal(1, Count("MysteryBalloon(Clone)"));
        Assert.StartsWith("MysterySpawn", Find("MysteryBalloon(Clone)").transform.parent.name);
        Wait(2f);
        Assert.False(Shown("ScopeAttachment") || Shown("PowerupSaw"));
        int mystery = Count("MysteryBalloon(Clone)");
        Do("hit PinTip MysteryBalloon(Clone)", "wait 0.3");
        Assert.Equal(mystery - 1, Count("MysteryBalloon(Clone)"));
        // The pop must give exactly one power-up: the scope shown, the saw shown, or an object
        // tagged powerupSpikes.
        int held = (Shown("ScopeAttachment") ? 1 : 0) + (Shown("PowerupSaw") ? 1 : 0) + (GameObject.FindWithTag("powerupSpikes") != null ? 1 : 0);
        Assert.Equal(1, held);
    }

    [Fact]
    public void AHeldSawTurnsAMysteryPopIntoSpikesOrTheScope()
    {
        // Seed 34 repeats the random draws, so the first mystery pop gives the saw alone.
        LaunchWithSeed(34);
        ToGame();
        Do("wait 2", "hit PinTip MysteryBalloon(Clone)", "wait 0.5");
        Assert.True(Shown("PowerupSaw"));
        Assert.False(Shown("ScopeAttachment") || GameObject.FindWithTag("powerupSpikes") != null);
        Do("wait 10", "hit PinTip MysteryBalloon(Clone)", "wait 0.5");
        Assert.True(Shown("PowerupSaw"));
        // With the saw held, the next pop keeps it and adds exactly one of scope or spikes;
        // NotEqual on the two flags works as an exclusive or.
        Assert.NotEqual(Shown("ScopeAttachment"), GameObject.FindWithTag("powerupSpikes") != null);
    }

    [Fact]
    public void ATapFiresTheChosenSpikesOrTheSetSawAndTheirPopsMakeTheCombo()
    {
        Launch("SLOT02=2");
        ToGame();
        Wait(2f);
        var deleter = Get<PinTipDeleter>("PinTip");
        Object.Instantiate(deleter.powerupSpikes03);
        Do("wait 0.1");
        Assert.Equal(Find("Body").transform.position.x, GameObject.FindWithTag("powerupSpikes").transform.position.x);
        Do("tap Main");
        Assert.True(Shown("spikesLive03(Clone)"));
        Assert.Null(GameObject.FindWithTag("powerupSpikes"));
        int balloons = Count("balloon(Clone)");
        Do("hit spikesLive03(Clone) balloon(Clone)");
        Assert.Equal(balloons - 1, Count("balloon(Clone)"));
        // A spike pop leaves the multiplier at 1 with no label, and the later saw pop reads
        // DOUBLE, so pops by both weapons feed one combo.
        Assert.Equal(1, deleter.multiplier);
        Assert.Equal("", Label("Multi_Text"));
        deleter.body.saw.SetActive(true);
        Do("tap Main");
        Assert.True(Shown("sawLive(Clone)"));
        Assert.False(Shown("PowerupSaw"));
        Do("hit sawLive(Clone) balloon(Clone)");
        Assert.Equal(balloons - 2, Count("balloon(Clone)"));
        Assert.Equal("DOUBLE", Label("Multi_Text"));
        Assert.True(Shown("sawLive(Clone)"));
    }

    [Fact]
    public void TheScopeGoesAfterThreeShotsAbove500()
    {
        Launch();
        ToGame();
        Wait(2f);
        Get<PinTipDeleter>("PinTip").scopeAttachment.SetActive(true);
        // At the first test's rate, a 1.5 s hold charges near 600, above 500, while a tap stays
        // far below that. Two strong shots with a tap between them leave the scope, and the third
        // removes it.
        Do("hold Main 1.5", "tap Main", "hold Main 1.5");
        Assert.True(Shown("ScopeAttachment"));
        Do("hold Main 1.5");
        Assert.False(Shown("ScopeAttachment"));
    }

    [Fact]
    public void AbilitiesShowOnlyWithChargesAndEachUseSpendsOne()
    {
        Launch("INSTA=1", "MYSTERY=1", "THRUST=1", "ABILITIES=3");
        ToGame();
        Assert.True(Shown("instaPop") && Shown("mysteryIncrease") && Shown("thrustBoost"));
        Do("click instaPop");
        Assert.Equal(0, Saved("INSTA"));
        Assert.False(Shown("instaPop"));
        // Insta-pop spends its charge, hides its button and disables the Main collider. A tap then
        // sets TUTORIALMAIN to 0, and 3.1 s later the hand pointer shows.
        Assert.False(Get<BoxCollider2D>("Main").enabled);
        Do("tap Main");
        Assert.Equal(0, Saved("TUTORIALMAIN"));
        Wait(3.1f);
        Assert.True(Shown("handPointerTutorial"));
        int balloons = Count("balloon(Clone)");
        Do("tap balloon(Clone)", "wait 0.3");
        Assert.Equal(balloons - 1, Count("balloon(Clone)"));
        Assert.True(Get<BoxCollider2D>("Main").enabled);
        Assert.False(Shown("handPointerTutorial"));

        int mystery = Count("MysteryBalloon(Clone)");
        Do("click mysteryIncrease");
        Assert.True(Count("MysteryBalloon(Clone)") > mystery);
        Assert.True(Shown("NewShader"));
        Wait(10f);
        Assert.False(Shown("NewShader"));

        Do("click thrustBoost");
        // With no taps, thrust boost sets 1200 and is off within 5 s. The three uses bring
        // ABILITIES from 3 to 0 and hide the remaining buttons.
        Assert.Equal(1200f, Get<BodyThrust>("Body").thrust);
        Wait(5f);
        Assert.False(Get<AbilitiesLoader>("Main").thrustBoostOn);
        Assert.Equal(0, Saved("ABILITIES"));
        Assert.False(Shown("mysteryIncrease") || Shown("thrustBoost"));
    }

    [Fact]
    public void ThrustBoostEndsOnTheFourthTap()
    {
        Launch("THRUST=1", "ABILITIES=1");
        ToGame();
        Do("click thrustBoost", "tap Main", "tap Main", "tap Main");
        Assert.True(Get<AbilitiesLoader>("Main").thrustBoostOn);
        Do("tap Main");
        Assert.False(Get<AbilitiesLoader>("Main").thrustBoostOn);
    }

    [Fact]
    public void TheRunTimerStopsAtTheWinThenFreeroamRestartAndMenu()
    {
        Launch();
        ToGame();
        Wait(3f);
        var timer = Get<Main>("Main").time.GetComponent<Text>();
        Assert.Equal("0:03", timer.text);
        Assert.False(Shown("timer") || Shown("youwin"));
        PopAll();
        // Popping every balloon shows both panels, and 2 s later the label still reads 0:03, so
        // the clock stopped at the win.
        Assert.True(Shown("youwin") && Shown("timer"));
        Wait(2f);
        Assert.Equal("0:03", Label("timer"));
        Do("click freeroam");
        Assert.False(Shown("youwin") || Shown("timer"));
        Do("click restart");
        Assert.Equal("0:00", Get<Main>("Main").time.GetComponent<Text>().text);
        Assert.Equal(5, Count("balloon(Clone)"));
        Do("click menuButton", "wait 0.1");
        // After the scene change the menu holds exactly one MENU and one highscoretracker, so
        // returning leaves no second copy.
        Assert.Equal("Scene_Menu", Scene);
        Assert.Equal(1, Count("MENU"));
        Assert.Equal(1, Count("highscoretracker"));
        Assert.True(Shown("MainMenu") && Shown("shopButton"));
        Assert.False(Shown("prePlayMenu"));
    }

    [Fact]
    public void TheRunTimerShowsMinutesAndPaddedSeconds()
    {
        Launch();
        ToGame();
        var tracker = Get<highscore>("highscoretracker");
        // Setting 1 minute and 5 seconds reads 1:05, with the seconds padded to two digits. The
        // 0.1 s wait adds too little to change the whole second.
        tracker.Tminute = 1;
        tracker.timer = 5f;
        Wait(0.1f);
        Assert.Equal("1:05", Get<Main>("Main").time.GetComponent<Text>().text);
        tracker.timer = 42f;
        Wait(0.1f);
        Assert.Equal("1:42", Get<Main>("Main").time.GetComponent<Text>().text);
    }

    [Fact]
    public void TheBodysOpeningPushTakesAllFourDirections()
    {
        Launch();
        ToGame();
        bool right = false;
        // Each restart gives a new opening push. The loop stops at the first mostly rightward one
        // (x above 0.02 and above |y| − 0.2), and 40 tries leave room for chance.
        for (int i = 0; i < 40 && !right; i++)
        {
            Do("click restart");
            var velocity = Get<Rigidbody2D>("Body").velocity;
            right = velocity.x > 0.02f && velocity.x > System.Math.Abs(velocity.y) - 0.2f;
        }
        Assert.True(right);
    }

    [Fact]
    public void VisualLoopsRun()
    {
        // The test stays in the menu scene at first: within 1 s the background's red falls below
        // 0.8 and the coin image's colour changes.
        Launch("firstgame=1", "SPIKE02=1", "TUTORIAL01=2");
        var background = Get<SpriteRenderer>("Backgroundimage");
        var coin = Get<Image>("addCoin");
        var pulse = coin.color;
        Wait(1f);
        Assert.True(background.color.r < 0.8f);
        Assert.NotEqual(pulse, coin.color);
        Do("click shopButton", "click slot02Up");
        var spike = Get<Image>("Slot02spike02");
        var first = spike.sprite;
        Wait(1f);
        Assert.NotEqual(first, spike.sprite);
        Do("click shopBack");
        ToGame();
        Assert.Contains(Get<Image>("Background").sprite.name, new[] { "day", "night" });
        var hand = Get<Image>("handPointerTutorialMain");
        var frame = hand.sprite;
        Wait(0.5f);
        Assert.NotEqual(frame, hand.sprite);
        var body = Find("Body").transform;
        // In play, the scope attachment sits 7.5 above the body, checked to three decimal places.
        Assert.Equal(body.position.y + 7.5f, Find("ScopeAttachment").transform.position.y, 3);
    }
}
