// The scene's HUD (main panel 0) and the station-unlock panels, wired as the inspector would.
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

static partial class Scene
{
    /// <summary>
    /// Needs train and city from World; it sets csp, gamestart, bellow, effdurable and risen, which
    /// Unlock, Showroom and Join read.
    /// </summary>
    static void Hud()
    {
        Transform main = panels[0].transform;

        // Coin and gem counters.
        var coins = Txt("coins", main);
        Add<Cumulative>(coins.gameObject);
        // CoinControl shares the coins object with the coin text and Cumulative; Join later finds
        // it by GetComponentInChildren on the main panel.
        var coinControl = Add<CoinControl>(coins.gameObject);
        var gems = Txt("gems", main);
        Add<GemCumulative>(gems.gameObject);
        Add<GemControl>(gems.gameObject);

        // Month and season: the clock of the game.
        var season = Go("season", main);
        var ms = Add<MonthSeason>(season);
        ms.month = Txt("month", main);
        // The season image is on the season object itself, which also parents the four effects.
        ms.shows = Add<Image>(season);
        ms.seas = Sprites("season", 4);
        ms.particles = new ParticleSystem[4];
        // Off returns the GameObject, so GetComponent fetches the ParticleSystem back; effects
        // seasonfx0 to seasonfx3 all start inactive.
        for (int i = 0; i < 4; i++) ms.particles[i] = Off(Particles("seasonfx" + i, season.transform).gameObject).GetComponent<ParticleSystem>();
        // Registered on the city here; Join reaches MonthSeason through city.Mson.
        city.Mson = ms;

        // Station bar: one point a station, scrolled to the current one.
        var point = Go("point", prefabs);
        var sp = Add<StationPoint>(point);
        Add<Image>(point);
        sp.pID = Txt("id", point.transform);
        sp.pointlock = Img("lock", point.transform);
        // The here marker starts hidden.
        sp.stNow = Off(Img("here", point.transform).gameObject).GetComponent<Image>();
        sp.spoint = Sprites("point", 2);
        var bar = Go("stationbar", main);
        csp = Add<CreatStationPoint>(bar);
        csp.p = sp;
        csp.t = Img("points", bar.transform);
        // The cast relies on an object with an Image having a RectTransform.
        csp.content_image = (RectTransform)csp.t.transform;
        csp.stBar = Add<Scrollbar>(Go("scroll", bar.transform));

        // The start prompt.
        var prompt = Go("prompt", main);
        // With the default Txt name, the screen command prints this as "tip: Tap To Start".
        Txt("tip", prompt.transform, "Tap To Start");
        var start = Go("start", prompt.transform);
        Add<Image>(start);
        // Loops -1 with autoPlay, so the start object pulses to 1.1 scale from the start.
        Tween(start, DOTweenAnimation.AnimationType.Scale, new Vector3(1.1f, 1.1f, 1.1f), 0.5f, -1, true);
        // Unlock hands this GameStart to StationOpen and Join hands it to the train twice.
        gamestart = Add<GameStart>(start);

        // Upgrades.
        coinControl.milklevelc = Upgrade<Milk_Level>("milk", main, (c, cost, val, img, fx) => { c.milk_level = cost; c.risenValue = val; c.t = img; c.sr = Sprites("milkbtn", 2); c.partical = fx; });
        coinControl.icelevelc = Upgrade<Ice_Level>("ice", main, (c, cost, val, img, fx) => { c.ice_level = cost; c.risenIce = val; c.t = img; c.sr = Sprites("icebtn", 2); c.partical = fx; });
        coinControl.ticketc = Upgrade<Ticket_Level>("ticket", main, (c, cost, val, img, fx) => { c.ticket_level = cost; c.risenVal = val; c.t = img; c.sr = Sprites("ticketbtn", 2); c.partical = fx; });
        coinControl.ticketmaxc = Upgrade<Ticket_Max>("ticketmax", main, (c, cost, val, img, fx) => { c.ticketmax_level = cost; c.risenVal = val; c.t = img; c.sr = Sprites("ticketmaxbtn", 2); c.partical = fx; });

        // Driving: auto mode, the stop button, the close-door button, the bellow panel.
        var auto = Btn("auto", main);
        var am = Add<AutoModel>(auto.gameObject);
        Add<AudioSource>(auto.gameObject);
        am.autoT = Txt("autotext", auto.transform, "Manual Driving");
        // The light tweens 40 units along local x in 0.3 s, once, and does not autoplay.
        am.dta = Tween(Go("autolight", auto.transform), DOTweenAnimation.AnimationType.LocalMove, new Vector3(40, 0, 0), 0.3f, 1, false);
        // Both buttons start hidden and call city.ClickTrainStop and train.ClickClosingDoor when
        // tapped.
        city.stopClick = Off(Btn("stop", main, city.ClickTrainStop).gameObject);
        train.btn_closingDoor = Off(Btn("closedoor", main, train.ClickClosingDoor).gameObject);
        var bel = Btn("bellow", main);
        bellow = Add<Bellow>(bel.gameObject);
        // The panel and the in position share (900, 100); the out position is 100 further right at
        // (1000, 100).
        bellow.bep = Go("bellowpanel", main, 900, 100, 0).transform;
        bellow.t1 = Go("bellowin", main, 900, 100, 0).transform;
        bellow.t2 = Go("bellowout", main, 1000, 100, 0).transform;
        bellow.BepBtn = (RectTransform)bel.transform;

        // The stop rating, experience and durability effects.
        var score = Off(Go("score", main));
        Add<AudioSource>(score);
        var sst = Add<StopScoreText>(score);
        sst.clips = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
        sst.stopLevel = Txt("rating", score.transform, "");
        sst.xTime = Txt("combo", score.transform, "");
        sst.tback = Go("comboback", score.transform);
        sst.coinMany = Off(Go("coinburst", score.transform));
        var trail = Add<ExpTrailEff>(Go("exptrail", main));
        trail.trail = Off(Go("trail", trail.transform)).transform;
        // The trail's end point sits 300 units up on the main panel.
        trail.target = Go("trailend", main, 0, 300, 0).transform;
        sst.expfly = trail;
        train.pcore = sst;
        train.expAdd = Txt("exp", main, "");
        train.sr = new Image[5];
        // Five rating effect images, ratingfx0 to ratingfx4, all hidden.
        for (int i = 0; i < 5; i++) train.sr[i] = Off(Img("ratingfx" + i, main).gameObject).GetComponent<Image>();
        effdurable = Add<Eff_Durable>(Go("durability", main));
        // The low durability and broken labels, and the empty bonus time text, all start hidden.
        effdurable.insufficient = Off(Txt("lowdurability", effdurable.transform, "Low Durability").gameObject);
        effdurable.zero = Off(Txt("broken", effdurable.transform, "Broken").gameObject);
        effdurable.bonusTime = Off(Txt("bonustime", effdurable.transform, "").gameObject).GetComponent<Text>();
        train.efd = effdurable;
        // Front and back warnings share one setup from Warn.
        train.wf = Warn("warnfront", main);
        train.wf2 = Warn("warnback", main);

        // The level-up panel.
        var lv = Off(Go("levelup", main));
        // The level-up panel is hidden and its texts start empty.
        risen = Add<RisenLevel>(lv);
        risen.image_car = Img("levelcarimage", lv.transform);
        risen.car_name = Txt("levelname", lv.transform, "");
        risen.car_level = Txt("levellv", lv.transform, "");
        risen.car_durable = Txt("leveldurable", lv.transform, "");
        risen.car_drableAdd = Txt("leveladd", lv.transform, "");
        risen.btns = new[] { Img("levelback", lv.transform), Img("levelcar", lv.transform) };
        train.risenlevel = risen;

        // Eggs on the HUD: the egg button and the icons that fly to it.
        var eggs = Btn("eggs", main, () => UIPanelControl.changePanelOver(6));
        var eb = Add<EggBtn>(eggs.gameObject);
        // The count text keeps the default "0" but starts hidden.
        eb.count = Off(Txt("eggcount", eggs.transform).gameObject).GetComponent<Text>();
        ms.eggbtn = eb;
        var cc = Add<CoinCollect>(Go("coincollect", main));
        // The flying icon is a template under prefabs, and the icons fly to the egg button's
        // transform.
        cc.icon = Go("flyicon", prefabs);
        cc.target = eggs.transform;
        train.eggCollect = cc;
        Btn("cars", main, () => UIPanelControl.changePanel(3));
        // Set last because effdurable exists only after the durability block above.
        ms.effdurable = effdurable;
    }

    static T Upgrade<T>(string name, Transform parent, System.Action<T, Text, Text, Image, ParticleSystem> wire) where T : Component
    {
        var b = Btn(name, parent);
        var c = Add<T>(b.gameObject);
        // The wire callback receives, in order, the component, the cost text, the value text, the
        // button's Image that Btn added, and the particles.
        wire(c, Txt(name + "cost", b.transform), Txt(name + "value", b.transform), b.GetComponent<Image>(), Particles(name + "fx", b.transform));
        return c;
    }

    static WarnFade Warn(string name, Transform parent)
    {
        var w = Add<WarnFade>(Go(name, parent));
        w.img = Add<Image>(w.gameObject);
        // The good colour is (1, 0.8, 0) and the warning colour red; the Overshoot! text starts
        // hidden.
        w.good = new Color(1, 0.8f, 0);
        w.warn = Color.red;
        w.warning = Off(Txt(name + "text", w.transform, "Overshoot!").gameObject);
        return w;
    }

    // ---- the station challenge: task widget, unlock button, failure and success panels ----
    static void Unlock()
    {
        // Reads train and gamestart and csp set earlier, so it must run after World and Hud.
        Transform main = panels[0].transform;
        var task = Go("task", main, 960, 900, 0);
        sopen = Add<StationOpen>(task);
        Add<Image>(task);
        sopen.uipc = uipc;
        sopen.train = train;
        sopen.gamestart = gamestart;
        sopen.creatp = csp;
        sopen.taskCoin = Txt("tasktext", task.transform, "");
        sopen.taskCoinCopy = Txt("tasktarget", task.transform, "");
        // Hours, minutes and seconds start as "00" rather than Txt's default "0".
        sopen.taskTime_hour = Txt("hh", task.transform, "00");
        sopen.taskTime_minute = Txt("mm", task.transform, "00");
        sopen.taskTime_second = Txt("ss", task.transform, "00");
        sopen.cop_otime = Txt("tasktime", task.transform, "");
        sopen.taskSlider = Add<Slider>(Go("taskslider", task.transform));
        sopen.tar = Img("tasktype", task.transform);
        sopen.sp_tar = Sprites("target", 4);
        // Hidden until shown; tapping it calls StateSuccessOpenStation.
        sopen.btn_open = Off(Btn("openstation", task.transform, sopen.StateSuccessOpenStation).gameObject).GetComponent<Button>();
        sopen.tv1 = Go("tv1", main, 960, 540, 0).transform;
        sopen.tv2 = Go("tv2", main, 1700, 1000, 0).transform;
        // Read after tv1 is placed, so vv1 holds tv1's world position at build time.
        sopen.vv1 = sopen.tv1.position;
        gamestart.sopen = sopen;

        var unlock = Btn("unlock", main);
        stunlock = Add<StUnlock>(unlock.gameObject);
        stunlock.locking = Img("locked", unlock.transform);
        stunlock.lt = Txt("unlocktext", unlock.transform, "");
        // This is the Image that Btn added to the unlock button.
        stunlock.btn = unlock.GetComponent<Image>();
        sopen.stunlock = stunlock;

        // Panel 2: the challenge, mirroring the task widget.
        Transform ch = panels[2].transform;
        // The copy fields point back at the task widget's slider, texts and type image, so panel 2
        // mirrors the widget's own elements.
        var copy = Add<ChallengeCopyTask>(ch.gameObject);
        copy.t1 = Txt("challengetext", ch, "");
        copy.t2 = Txt("challengetarget", ch, "");
        copy.t3 = Txt("challengetime", ch, "");
        sopen.cop_alltime = Txt("challengetotal", ch, "");
        sopen.cop_otime2 = Txt("challengeleft", ch, "");
        copy.sl1 = Add<Slider>(Go("challengeslider", ch));
        copy.t4 = Img("challengetype", ch);
        sopen.taskSlederCopy = Add<Slider>(Go("challengeprogress", ch));
        copy.copyby_sl1 = sopen.taskSlider;
        copy.copyby_t1 = sopen.taskCoin;
        copy.copyby_t2 = sopen.taskCoinCopy;
        copy.copyby_t3 = sopen.cop_otime;
        copy.copyby_t4 = sopen.tar;
        // Unlike the cars and back buttons, this close button uses closePanel(2).
        Btn("close", ch, () => UIPanelControl.closePanel(2));

        // The failure panel: counts 10 s down while the game is paused.
        var failed = Off(Go("failed", canvas));
        var of = Add<OpenFailed>(failed);
        // The countdown text starts at "10".
        of.lockTime = Txt("failtime", failed.transform, "10");
        of.stationopen = sopen;
        sopen.openfailed = of;

        // Panel 1: the station opened.
        Transform op = panels[1].transform;
        var ts = Add<TaskSuccess>(op.gameObject);
        ts.t1 = Go("banner1", op, 960, 600, 0).transform;
        ts.t2 = Go("banner2", op, 960, 480, 0).transform;
        // The banner text is a child of the first banner, so it moves with it.
        Txt("bannertext", ts.t1, "Station Opened");
        ts.cov = Img("cover", op);
        ts.ChangeC = Img("changec", op);
        ts.camc = camc;
        ts.stationopen = sopen;
        // The fireworks button calls FireWorkSeeComplete on the TaskSuccess script.
        Btn("fireworks", op, ts.FireWorkSeeComplete);
    }
}
