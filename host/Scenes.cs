// Builds Scene_Menu, Scene_Main and their prefabs in code, as shared/scenes.md lays them out.
// Art and sounds are blank placeholders (a Sprite or AudioClip with a name); colours are plain values.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static class Scenes
{
    static readonly Color White = Color.white, Clear = new Color(1f, 1f, 1f, 0f), Red = new Color(1f, 0f, 0f),
        Green = new Color(0f, 1f, 0f), Yellow = new Color(1f, 0.92f, 0.016f), Purple = new Color(0.5f, 0f, 0.5f),
        Grey = new Color(0.5f, 0.5f, 0.5f), Dark = new Color(0.1f, 0.1f, 0.2f), Flash = new Color(1f, 1f, 1f, 0.5f);

    public static void Register()
    {
        EngineHost.RegisterScene("Scene_Menu", BuildMenu);
        EngineHost.RegisterScene("Scene_Main", BuildMain);
    }

    static GameObject Obj(string name, GameObject parent = null, string tag = null, float x = 0f, float y = 0f)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        if (tag != null) go.tag = tag;
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    static GameObject Ui(string name, GameObject parent)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.parent = parent.transform;
        return go;
    }

    static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();
    static AudioClip Clip(string name) => new AudioClip { name = name };
    static Sprite Art(string name) => new Sprite { name = name };

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Add<Text>(Ui(name, parent));
        label.text = text;
        return label;
    }

    static Button Btn(string name, GameObject parent, params Action[] listeners)
    {
        var button = Add<Button>(Ui(name, parent));
        foreach (var listener in listeners) button.onClick.AddListener(listener);
        return button;
    }

    static ColourLerp Lerp(Component target, Color colour1, Color colour2)
    {
        var lerp = Add<ColourLerp>(target.gameObject);
        lerp.colour1 = colour1;
        lerp.colour2 = colour2;
        lerp.multiplier = 1f;
        lerp.Image = target as Image;
        lerp.text = target as Text;
        lerp.Sprite = target as SpriteRenderer;
        return lerp;
    }

    /// <summary>A button with an Image, a ColourLerp on it and, if counted, a child Text for its count.</summary>
    static Button Pulsing(string name, GameObject parent, bool counted, params Action[] listeners)
    {
        var button = Btn(name, parent, listeners);
        Lerp(Add<Image>(button.gameObject), White, Grey);
        if (counted) Label(name + "Count", button.gameObject);
        return button;
    }

    static void BuildMenu()
    {
        var menu = Obj("MENU");
        var script = Add<menuscript>(menu);
        script.menuClick = Clip("menuClick");
        var wait = Add<coinWait>(menu);
        wait.msToWait = 300000;
        for (int i = 0; i < 16; i++) typeof(coinWait).GetField("_" + i).SetValue(wait, Art("clock_" + i));
        var cash = Add<CashOutEffect>(menu);
        cash.colour_1 = White;
        cash.colour_2 = Clear;
        Add<GameLaunchCounter>(menu);
        Add<AudioSource>(menu);

        var statsObject = Obj("StatsLoader", menu);
        var stats = Add<Stats>(statsObject);
        stats.c01 = Clip("coin_01"); stats.c02 = Clip("coin_02"); stats.c03 = Clip("coin_03"); stats.c04 = Clip("coin_04");
        stats.collect_01 = Clip("collect_01"); stats.collect_02 = Clip("collect_02"); stats.collect_03 = Clip("collect_03");
        stats.menuSelect = Clip("menuSelect");
        Add<AudioSource>(statsObject);

        var canvas = Ui("Canvas", menu);
        var main = Ui("MainMenu", canvas);
        Btn("playbutton", main, script.prePlay);
        var time = Label("Time", main);
        Lerp(time, White, White);
        Add<SetTime>(time.gameObject);
        Lerp(Label("Score", main), White, White);
        var addCoin = Btn("addCoin", main, wait.coinClick, stats.cashOut, cash.CashOutTextEffect);
        Lerp(Add<Image>(addCoin.gameObject), White, Yellow);
        Label("cashOutCoinText", addCoin.gameObject);
        wait.clock = Ui("clock", main);
        Add<Image>(wait.clock);
        Btn("fastForward", main, stats.fastForward);
        Btn("WatchAd", main, stats.ShowAdReward);
        Btn("Mute", main, script.Mute);
        Btn("AudioOn", main, script.unMute);
        Btn("TutorialCashOut", main, stats.DismissTutorialMessage01);
        Btn("TutorialCashOut02", main, stats.DismissTutorialMessage02);
        Btn("Tutorial03Shop", main, stats.DismissTutorialMessage03);

        Btn("shopButton", canvas, script.Shop);
        Label("coinAmount", canvas);
        Add<Image>(Ui("totalCoinImage", canvas));
        Add<ParticleSystem>(Ui("CoinParticle", canvas));
        Label("ScoreDuplicate", canvas);
        Label("TimeDuplicate", canvas);

        Shop shop = null;
        var pre = Ui("prePlayMenu", canvas);
        var selection = Add<AbilitiesSelection>(pre);
        selection.buy = Clip("buy");
        selection.sell = Clip("sell");
        var slots = Add<AddAbilitySlot>(pre);
        Add<AudioSource>(pre);
        Label("maxAbillities", pre);
        Pulsing("mysteryIncrease", pre, true, selection.MysteryIncrease);
        Pulsing("thrustBoost", pre, true, selection.ThrustBoost);
        Pulsing("instaPop", pre, true, selection.InstaPop);
        Btn("mysteryRevert", pre, selection.MysteryRevert);
        Btn("thrustRevert", pre, selection.ThrustRevert);
        Btn("instaRevert", pre, selection.InstaRevert);
        Label("mysteryPrice", pre, "1");
        Label("thrustPrice", pre, "1");
        Label("instaPrice", pre, "1");
        Btn("addAbilitySlot", pre, slots.BuyFirstAbilitySlot, stats.BuyFirstSlot, selection.AddAbilitySlot);
        Btn("addAbilitySlot_2", pre, slots.BuySecondAbilitySlot, stats.BuySecondSlot, selection.AddAbilitySlot);
        Btn("addAbilitySlot_3", pre, slots.BuyThirdAbilitySlot, stats.BuyThirdSlot, selection.AddAbilitySlot);
        Btn("playbutton (1)", pre, selection.saveAbilities, stats.buyAbilites, script.play);
        Btn("back", pre, script.back);
        Btn("reset", pre, stats.Reset, () => shop.ResetShop(), selection.ResetAbilities);

        var shopObject = Ui("Shop", canvas);
        shop = Add<Shop>(shopObject);
        shop.buy = Clip("shopBuy");
        shop.select = Clip("shopSelect");
        var slot00 = Add<Slot00>(shopObject);
        slot00.buy = shop.buy;
        slot00.select = shop.select;
        Add<AudioSource>(shopObject);
        Add<Image>(Btn("Slot01red", shopObject, shop.SelectRed).gameObject);
        Add<Image>(Btn("Slot01green", shopObject, shop.SelectGreen).gameObject);
        Add<Image>(Btn("Slot01yellow", shopObject, shop.SelectYellow).gameObject);
        Add<Image>(Btn("Slot01purple", shopObject, shop.SelectPurple).gameObject);
        Add<Image>(Btn("Slot02spike01", shopObject, shop.SelectSpike01).gameObject);
        Action[] selectSpike = { shop.SelectSpike02, shop.SelectSpike03, shop.SelectSpike04 };
        for (int i = 2; i <= 4; i++)
        {
            var spike = Btn("Slot02spike0" + i, shopObject, selectSpike[i - 2]).gameObject;
            Add<Image>(spike);
            var animation = Add<Slot02Animation>(spike);
            animation.s0 = Art("spike0" + i + "_a");
            animation.s1 = Art("spike0" + i + "_b");
        }
        foreach (var name in new[] { "redSelect", "greenSelect", "yellowSelect", "purpleSelect", "spike01Select", "spike02Select", "spike03Select", "spike04Select",
            "greenCoin", "yellowCoin", "purpleCoin", "spike02Coin", "spike03Coin", "spike04Coin", "Slot00_Pin", "Slot00_Arrow", "Slot00_Dagger", "Slot00_Gun", "pinSelect" })
            Add<Image>(Ui(name, shopObject));
        Btn("slot00Up", shopObject, slot00.ScrollUpSlot00);
        Btn("slot00Down", shopObject, slot00.ScrollDownSlot00);
        Btn("slot01Up", shopObject, shop.ScrollUpSlot01);
        Btn("slot01Down", shopObject, shop.ScrollDownSlot01);
        Btn("slot02Up", shopObject, shop.ScrollUpSlot02);
        Btn("slot02Down", shopObject, shop.ScrollDownSlot02);
        Btn("shopBack", shopObject, script.ShopBack);

        Add<highscore>(Obj("highscoretracker"));
        Obj("menu_2");
        var background = Obj("Backgroundimage");
        var fade = Add<BackgroundMenu>(background);
        fade.first = Dark;
        fade.second = new Color(0.3f, 0.6f, 0.9f);
        Add<SpriteRenderer>(background);
    }

    static GameObject Effect(string name)
    {
        var go = Obj(name);
        Add<ParticleSystem>(go);
        Add<destroy>(go);
        return EngineHost.Prefab(go);
    }

    static GameObject[] Pickups()
    {
        var pickups = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            var go = Obj("powerupSpikes0" + (i + 1), null, "powerupSpikes");
            Add<PowerupSpikes>(go);
            Add<SpriteRenderer>(go);
            Add<AudioSource>(go);
            pickups[i] = EngineHost.Prefab(go);
        }
        return pickups;
    }

    static void Spikes(GameObject go, GameObject confetti, GameObject confettiMystery, GameObject[] pickups, bool saw)
    {
        var live = Add<SpikesLive>(go);
        live.confetti = confetti;
        live.confettiMystery = confettiMystery;
        var main = Add<SpikesLiveMain>(go);
        main.powerupSpikes01 = pickups[0]; main.powerupSpikes02 = pickups[1]; main.powerupSpikes03 = pickups[2]; main.powerupSpikes04 = pickups[3];
        main.saw = saw;
        Add<Rigidbody2D>(go);
        Add<BoxCollider2D>(go);
    }

    static GameObject Balloon(string name, string tag, bool mystery, GameObject confetti, AudioClip pop)
    {
        var go = Obj(name, null, tag);
        if (mystery) Add<MysteryBalloon>(go); else Add<spawnballoon>(go);
        var collide = Add<collideScript>(go);
        collide.Mystery = mystery;
        collide.pop = pop;
        collide.confetti = confetti;
        var sprite = Add<SpriteRenderer>(go);
        if (!mystery) collide.colourlerp = Lerp(sprite, White, Red);
        Add<Rigidbody2D>(go);
        Add<CapsuleCollider2D>(go);
        Add<AudioSource>(go);
        return EngineHost.Prefab(go);
    }

    static void BuildMain()
    {
        var confetti = Effect("confetti");
        var confettiMystery = Effect("confettiMystery");
        var coinage = Effect("coinage");
        var pickups = Pickups();
        var spikes = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            spikes[i] = Obj("spikesLive0" + (i + 1));
            Spikes(spikes[i], confetti, confettiMystery, pickups, false);
            EngineHost.Prefab(spikes[i]);
        }
        var sawLive = Obj("sawLive");
        var sawAudio = Add<SawLive>(sawLive);
        sawAudio.sawLoopAttack = Clip("sawLoopAttack");
        sawAudio.sawPowerDown = Clip("sawPowerDown");
        Spikes(sawLive, confetti, confettiMystery, pickups, true);
        Add<AudioSource>(sawLive);
        EngineHost.Prefab(sawLive);
        var pops = new[] { Clip("pop_01"), Clip("pop_02"), Clip("pop_03") };
        var balloon = Balloon("balloon", "enemy", false, confetti, pops[0]);
        var mysteryBalloon = Balloon("MysteryBalloon", "MysteryBalloon", true, confettiMystery, pops[1]);

        var field = Obj("Main");
        var main = Add<Main>(field);
        var loader = Add<AbilitiesLoader>(field);
        loader.thrustBoostAudio = Clip("thrustBoost");
        loader.abilitiesAudio = Clip("abilities");
        loader.pop = pops[2];
        loader.Colour_1 = Red; loader.Colour_2 = Purple; loader.Colour_3 = Yellow; loader.transparent = Clear;
        Add<AudioSource>(field);
        Add<BoxCollider2D>(field);

        var background = Add<Image>(Obj("Background"));
        var bodyObject = Obj("Body", null, "Player");
        var body = Add<BodyThrust>(bodyObject);
        body.blast = Clip("blast");
        Add<Rigidbody2D>(bodyObject);
        Add<AudioSource>(bodyObject);
        Add<Animator>(bodyObject);
        Add<PinAnimationControl>(bodyObject);
        Add<BoxCollider2D>(bodyObject);
        var tip = Obj("PinTip", bodyObject, null, 0f, 0.5f);
        var deleter = Add<PinTipDeleter>(tip);
        deleter.confetti = confetti;
        deleter.confettiMystery = confettiMystery;
        deleter.coinage = coinage;
        deleter.powerupSpikes01 = pickups[0]; deleter.powerupSpikes02 = pickups[1]; deleter.powerupSpikes03 = pickups[2]; deleter.powerupSpikes04 = pickups[3];
        deleter.pop = pops;
        deleter.color_1 = White; deleter.color_2 = Yellow; deleter.colourFlash = Flash; deleter.bigWinFlash = Yellow; deleter.transparent = Clear;
        Add<AudioSource>(tip);
        Add<BoxCollider2D>(tip);
        var sawObject = Obj("PowerupSaw", bodyObject);
        var saw = Add<SawMain>(sawObject);
        saw.startup = Clip("sawStartup");
        saw.idleLoop = Clip("sawIdle");
        saw.norm = White;
        saw.transparent = Clear;
        Add<SpriteRenderer>(sawObject);
        Add<AudioSource>(sawObject);

        var scopeObject = Obj("ScopeAttachment");
        var scope = Add<ScopeMain>(scopeObject);
        scope.normal = White;
        scope.tranparentScope = Clear;
        Add<SpriteRenderer>(scopeObject);
        Add<AudioSource>(scopeObject).clip = Clip("scope");
        Add<FollowTarget>(scopeObject).target = bodyObject.transform;
        var flash = Add<ScopeScript>(Obj("ScopeFlash", scopeObject));
        flash.transparent = Clear; flash.red = Red; flash.green = Green; flash.yellow = Yellow; flash.purple = Purple;
        Add<SpriteRenderer>(flash.gameObject);

        Obj("SpikeSpawn", null, null, 0f, -3f);
        Obj("SawSpawn", null, null, 0f, -3f);
        body.playerspawn = Obj("playerspawn", null, null, 0f, -2f);

        var spawnerObject = Obj("spawner");
        var spawner = Add<spawner>(spawnerObject);
        spawner.balloon = balloon;
        spawner.spawn = new[] { Obj("BalloonSpawn1", spawnerObject, null, -2f, -6f), Obj("BalloonSpawn2", spawnerObject, null, 0f, -6f), Obj("BalloonSpawn3", spawnerObject, null, 2f, -6f) };
        spawner.rand = Obj("BalloonRand1", spawnerObject).transform;
        spawner.rand2 = Obj("BalloonRand2", spawnerObject).transform;
        spawner.rand3 = Obj("BalloonRand3", spawnerObject).transform;
        spawner.rand4 = Obj("BalloonRand4", spawnerObject).transform;
        spawner.rand5 = Obj("BalloonRand5", spawnerObject).transform;
        main.MysterySpawns = new[] { Obj("MysterySpawn1", null, null, -2f, -6f), Obj("MysterySpawn2", null, null, 2f, -6f) };

        Add<BoxCollider2D>(Obj("Border_Top", null, "top", 0f, 5f));
        Add<BoxCollider2D>(Obj("Border_Left", null, "wall", -3.5f, 0f));
        Add<BoxCollider2D>(Obj("Border_Right", null, "wall", 3.5f, 0f));
        Add<BoxCollider2D>(Obj("Border_BottomR", null, "wall", 0f, -5f));
        Add<BoxCollider2D>(Obj("boundary", null, "boundary", 0f, -9f));

        var canvas = new GameObject("GameCanvas", typeof(RectTransform));
        Label("Multi_Text", canvas);
        Add<Image>(Ui("Multi_Flash", canvas));
        Add<Image>(Ui("AbilitiesFlash", canvas));
        Add<AudioSource>(Ui("AbilitiesAudio", canvas));
        Add<Image>(Ui("NewShader", canvas)).color = new Color(0.5f, 0f, 0.5f, 0.3f);
        Pulsing("instaPop", canvas, false, loader.UseInstaPop);
        Pulsing("mysteryIncrease", canvas, false, loader.UseMysteryIncrease);
        Pulsing("thrustBoost", canvas, false, loader.UseThrustBoost);
        Add<Image>(Ui("handPointerTutorial", canvas));
        var hand = Ui("handPointerTutorialMain", canvas);
        Add<Image>(hand);
        var handAnimation = Add<animationScript>(hand);
        for (int i = 0; i < 14; i++) typeof(animationScript).GetField("s" + i).SetValue(handAnimation, Art("hand_" + i));
        Label("handPointerTutorialText", canvas, "Tap and hold to charge, release to shoot");
        var timer = Label("timer", canvas);
        Lerp(timer, White, Yellow);
        var youwin = Label("youwin", canvas, "YOU WIN");
        Btn("freeroam", youwin.gameObject, main.Freeroam);
        Btn("restart", canvas, main.Restart);
        Btn("menuButton", canvas, main.Menu);

        main.sawLive = sawLive;
        main.spikesLive01 = spikes[0]; main.spikesLive02 = spikes[1]; main.spikesLive03 = spikes[2]; main.spikesLive04 = spikes[3];
        main.MysteryBalloon = mysteryBalloon;
        main.background = background;
        main.BackgroundColours = new[] { Art("day"), Art("night") };
        main.buildUp = Clip("buildUp");
        main.time = timer.gameObject;
        main.youwin = youwin.gameObject;
    }
}
