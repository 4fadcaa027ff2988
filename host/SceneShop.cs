// The scene's car showroom (panel 3), new-car panel (4), egg panel (6) and card book (5), and the last joins.
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

static partial class Scene
{
    /// <summary>
    /// Reads train and camc, and bellow and effdurable from Hud, so it runs after Hud and before
    /// Book, which reads showcar.
    /// </summary>
    static void Showroom()
    {
        Transform sr = panels[3].transform;
        showcar = Add<ShowCar>(sr.gameObject);
        showcar.train = train;
        showcar.camc = camc;
        showcar.canvas = canvas.GetComponent<Canvas>();
        // The car button image is placed on the main HUD, not in the showroom.
        showcar.btn_car = Img("carbutton", panels[0].transform);
        showcar.car_name = Txt("carname", sr, "");
        showcar.car_level = Txt("carlevel", sr, "");
        showcar.car_levelExp = Txt("carexp", sr, "");
        showcar.car_bonusSprite = Img("bonusseason", sr);
        showcar.car_bonusSeason = Txt("carseason", sr, "");
        showcar.car_bonusNumerical = Txt("carbonus", sr, "");
        showcar.car_repairTime = Txt("carrepair", sr, "");
        showcar.car_durable = Txt("cardurable", sr, "");
        showcar.durableSlider = Add<Slider>(Go("durableslider", sr));
        // Tapping buy calls ClickBuying; its own Image becomes the price background.
        var buy = Btn("buy", sr, showcar.ClickBuying);
        showcar.car_openBack = buy.GetComponent<Image>();
        showcar.car_openSprite = Img("pricetype", buy.transform);
        showcar.car_openNum = Txt("price", buy.transform, "");
        showcar.car_unBuy = Txt("waitfor", buy.transform, "");
        showcar.car_usingtext = Txt("using", buy.transform, "");
        // t and car_openSprite refer to the same price type image.
        showcar.t = showcar.car_openSprite;
        showcar.sr = Sprites("pricecolour", 2);
        showcar.bonusSp = Sprites("bonus", 3);
        showcar.openSP = Sprites("open", 3);
        showcar.buy = Sprites("buywith", 2);
        showcar.image_car = Img("carimage", sr);
        showcar.object_cars = new GameObject[3];
        // Car models carmodel1 to carmodel3 start hidden.
        for (int i = 0; i < 3; i++) showcar.object_cars[i] = Off(Go("carmodel" + (i + 1), sr));
        showcar.audio_btn = Add<AudioSource>(buy.gameObject);
        showcar.clips = new[] { new AudioClip(), new AudioClip() };
        showcar.card1 = Btn("card1", sr).GetComponent<Image>();
        showcar.card2 = Btn("card2", sr).GetComponent<Image>();
        showcar.cardNull = new Sprite { name = "nocard" };
        // The Repairing label starts hidden with a 1.1 scale tween of 2 loops that autoplays.
        showcar.repairt = Tween(Off(Txt("repairing", sr, "Repairing").gameObject), DOTweenAnimation.AnimationType.Scale, new Vector3(1.1f, 1.1f, 1.1f), 0.5f, 2, true);
        showcar.efd = effdurable;
        // Back returns to panel 0 through changePanel.
        Btn("back", sr, () => UIPanelControl.changePanel(0));
        // PanelActiveFalse on the showroom gets the bellow button in its array.
        Add<PanelActiveFalse>(sr.gameObject).arr = new[] { bellow.gameObject };

        // The carousel: one card a car, centred at x 1000 by the scaled content.
        var view = Go("carousel", sr, 1000, 300, 0);
        var content = Go("content", view.transform);
        // The content is shrunk to a hundredth, so layout spacing of 50 spans 0.5 units at the
        // carousel's scale.
        content.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        Add<HorizontalLayoutGroup>(content).spacing = 50;
        // Padding is set through GetComponent because the Add result above was used only for its
        // spacing.
        content.GetComponent<HorizontalLayoutGroup>().padding = 50;
        showcar.content = (RectTransform)content.transform;
        // The card template lives under prefabs; CreatCardGrids gets it as gr and the content as
        // layH.
        var grid = Go("cargrid", prefabs);
        Add<Image>(grid);
        var cg = Add<CarGrid>(grid);
        cg.i1 = Img("owned", grid.transform);
        cg.i2 = Img("picture", grid.transform);
        cg.i3 = Img("lockedcar", grid.transform);
        cg.isnowsp = Img("durablefill", grid.transform);
        cg.ussp = Sprites("usemark", 2);
        cg.sels = Sprites("cardframe", 3);
        var cc = Add<CreatCardGrids>(sr.gameObject);
        cc.gr = cg;
        cc.layH = content.transform;

        // Panel 4: the new car pops up.
        Transform nc = panels[4].transform;
        // NewCarGet is on panel 4 itself, with car models newcar1 to newcar3 hidden.
        var ncg = Add<NewCarGet>(nc.gameObject);
        ncg.camc = camc;
        ncg.carsObj = new GameObject[3];
        for (int i = 0; i < 3; i++) ncg.carsObj[i] = Off(Go("newcar" + (i + 1), nc));
        // The close button calls ClosNewCarPanel.
        Btn("closenewcar", nc, ncg.ClosNewCarPanel);
        showcar.newcarget = ncg;
    }

    /// <summary>
    /// Reads camc and effdurable, set in Build and Hud, so it runs after them.
    /// </summary>
    static void Eggs()
    {
        Transform ep = panels[6].transform;
        eggcontrol = Add<EggControl>(ep.gameObject);
        eggcontrol.eggCount = Txt("eggtotal", ep);
        eggcontrol.btns = new Image[4];
        string[] names = { "getegg", "openall", "openone", "openten" };
        // Buttons are built in the order of names, so btns[0] is getegg and btns[3] openten.
        for (int i = 0; i < 4; i++) eggcontrol.btns[i] = Btn(names[i], ep).GetComponent<Image>();
        // ima_T holds the same Image objects as btns[2] and btns[3], openone and openten.
        eggcontrol.ima_T = new[] { eggcontrol.btns[2], eggcontrol.btns[3] };
        eggcontrol.sr = Sprites("eggprice", 2);
        eggcontrol.egg_sp = Sprites("prize", 3);
        eggcontrol.camc = camc;
        eggcontrol.effdurable = effdurable;
        eggcontrol.eggcard = Off(Go("eggcard", ep));
        Btn("closeeggs", ep, () => UIPanelControl.closePanel(6));

        // The egg and its animation: shake (Eggrotate), open (AnimJump1), back to idle (AnimLoop).
        var egg = Go("egg", ep);
        var op = Add<EggOpened>(egg);
        Add<AudioSource>(egg);
        op.eggcontrol = eggcontrol;
        op.anim_d = Add<Animation>(Go("eggbody", egg.transform));
        op.anim_c = Add<Animation>(Go("eggcardanim", egg.transform));
        // kaAnim and anim_c are one Animation, on eggcardanim.
        op.kaAnim = op.anim_c;
        // The clips carry only names; dan holds shake and broken, card holds cardout and cardin.
        op.dan = new[] { new AnimationClip { name = "shake" }, new AnimationClip { name = "broken" } };
        op.card = new[] { new AnimationClip { name = "cardout" }, new AnimationClip { name = "cardin" } };
        // AnimLoop is made with new, not added as a component, and holds the EggOpened.
        var loop = new AnimLoop { eop = op };
        var anim = Add<Animator>(egg);
        // Only idle carries the AnimLoop; shake chains to jump and jump back to idle through their
        // next-state arguments.
        anim.AddState("idle", null, 0, null, loop);
        anim.AddState("shake", "open", 1f, "jump", new Eggrotate());
        anim.AddState("jump", null, 0.5f, "idle", new AnimJump1());
        // The effect template under prefabs has its own Animator chaining play to done; eff and
        // eff_rotate both point to it.
        var fx = Go("eggfx", prefabs);
        var fxAnim = Add<Animator>(fx);
        fxAnim.AddState("play", null, 1f, "done", new PlayOverDes());
        fxAnim.AddState("done", null, 0, null);
        op.eff = fx;
        op.eff_rotate = fx;
        // EggRote on the egg gets the eggbody transform, which also carries anim_d.
        Add<EggRote>(egg).egg = op.anim_d.transform;
        eggcontrol.op = op;
        eggcontrol.egg_opC = op;

        // The single result (closed by a tap) and the list of results, ten a page.
        var one = Off(Go("oneresult", ep));
        var er = Add<EggResult>(one);
        er.result_sprite = Img("resultimage", one.transform);
        er.result_text = Txt("result", one.transform, "");
        er.partical = Particles("resultfx", one.transform);
        // OneEggShow on the single result panel is given the same EggOpened.
        Add<OneEggShow>(one).eop = op;
        eggcontrol.er = er;
        var list = Off(Go("nextpage", ep));
        var rs = Add<ResultShow>(list);
        // The list item template under prefabs is wired like the single result, with its own
        // image, text and particles.
        var item = Go("resultitem", prefabs);
        var ier = Add<EggResult>(item);
        ier.result_sprite = Img("itemimage", item.transform);
        ier.result_text = Txt("item", item.transform, "");
        ier.partical = Particles("itemfx", item.transform);
        rs.ori = ier;
        // The list of shown results starts empty.
        rs.show = new System.Collections.Generic.List<EggResult>();
        // p1 is the result list object itself, which also holds the ResultShow.
        rs.p1 = list;
        Add<Image>(list);
        rs.eop = op;
        eggcontrol.resultshow = rs;
        // Index 0 is the single result panel and index 1 the list.
        eggcontrol.panel_show = new[] { one, list };
    }

    /// <summary>
    /// Reads showcar from Showroom, so it runs after it.
    /// </summary>
    static void Book()
    {
        Transform bp = panels[5].transform;
        pageindex = Add<PageIndex>(bp.gameObject);
        pageindex.camc = camc;
        pageindex.showcar = showcar;
        // Two pages and two card slots, filled one each per loop pass below.
        pageindex.pageBook = new PageCreat[2];
        pageindex.cardused = new CardUsingSet[2];
        Btn("closebook", bp, () => UIPanelControl.closePanel(5));

        // A card row: name, bonus rows, counts and its four buttons.
        var row = Go("cardrow", prefabs);
        var ui = Add<UICard>(row);
        ui.card_name = Txt("cardname", row.transform, "");
        ui.card_bonus = new Text[3];
        ui.card_sprites = new Image[3];
        ui.bonusNumecial = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            // Each of the three bonus entries has a name, icon and number, all hidden, under
            // repeated names.
            ui.card_bonus[i] = Off(Txt("bonusname", row.transform, "").gameObject).GetComponent<Text>();
            ui.card_sprites[i] = Off(Img("bonusicon", row.transform).gameObject).GetComponent<Image>();
            ui.bonusNumecial[i] = Off(Txt("bonus", row.transform, "").gameObject).GetComponent<Text>();
        }
        ui.bp = Sprites("bonuskind", 4);
        ui.card_gem = Txt("cardgem", row.transform, "");
        ui.card_egg = Txt("cardhave", row.transform, "");
        ui.sale_gem = Txt("cardsale", row.transform, "");
        // The count keeps Txt's default "0".
        ui.count = Txt("cardcount", row.transform);
        ui.image_card = Img("cardimage", row.transform);
        ui.i_back = Img("cardback", row.transform);
        ui.s_back = Sprites("cardrowback", 2);
        ui.tagNew = Off(Img("new", row.transform).gameObject).GetComponent<Image>();
        Txt("newtag", ui.tagNew.transform, "NEW");
        // The four row buttons call the UICard's own handlers: use, gem buy, sale to gem and egg
        // buy.
        ui.have = Btn("use", row.transform, ui.ClickUse);
        ui.jemBuy = Btn("gembuy", row.transform, ui.ClickGemBuy);
        ui.jemSale = Btn("sale", row.transform, ui.ClickSaleToGem);
        ui.eggBuy = Btn("eggbuy", row.transform, ui.ClickEggBuy);

        for (int i = 0; i < 2; i++)
        {
            // Pages are named "1" and "2" under the book panel.
            var pg = Go((i + 1).ToString(), bp);
            var pc = Add<PageCreat>(pg);
            pc.ori = ui;
            pc.pi = pageindex;
            // pi and pageindex both point at the one PageIndex.
            pc.pageindex = pageindex;
            pc.page = Go("page" + (i + 1) + "rows", pg.transform);
            pc.tp = pc.page.transform;
            pc.content = (RectTransform)pc.tp;
            // Page buttons page1 and page2 are placed directly on the book panel, not under their
            // pages.
            pc.pageBtn = Btn("page" + (i + 1), bp).gameObject;
            // sh pairs the page button's own Image with its pagemark child.
            pc.sh = new[] { pc.pageBtn.GetComponent<Image>(), Img("pagemark" + (i + 1), pc.pageBtn.transform) };
            pc.s_back = Sprites("pageback", 2);
            pc.s_on = Sprites("pageon", 2);
            var slot = Go("slot" + (i + 1), bp);
            var cus = Add<CardUsingSet>(slot);
            cus.card_name = Txt("slotname", slot.transform, "");
            cus.card_image = Img("slotimage", slot.transform);
            // Each slot's remove button calls its page's RemoveUnload.
            Btn("remove", slot.transform, pc.RemoveUnload);
            pc.cus = cus;
            pageindex.pageBook[i] = pc;
            pageindex.cardused[i] = cus;
        }
    }

    /// <summary>The references between the parts, set once every part exists.</summary>
    static void Join()
    {
        // touchStart and gamestart hold the same GameStart.
        train.touchStart = gamestart;
        train.gamestart = gamestart;
        train.csp = csp;
        train.bellow = bellow;
        train.isale = isale;
        train.msale = msale;
        train.eggcontrol = eggcontrol;
        train.cameramove = camc.cameramove;
        train.MSon = city.Mson;
        // MonthSeason is reached through city, where Hud registered it.
        city.Mson.sopen = sopen;
        city.Mson.showcar = showcar;
        warnCollider.bellow = bellow;
        showcar.pageindex = pageindex;
        eggcontrol.pageindex = pageindex;
        // GetComponentInChildren finds the CoinControl and GemControl Hud put on the coins and
        // gems objects.
        panels[0].GetComponentInChildren<CoinControl>().showcar = showcar;
        panels[0].GetComponentInChildren<GemControl>().eggcontrol = eggcontrol;
        // The HUD's click sound plays on each of its buttons.
        var click = Add<ClickPlay>(panels[0]);
        Add<AudioSource>(panels[0]);
        // includeInactive true takes in the hidden stop and closedoor buttons too; the sound
        // listener is added after any listener Btn set, and only buttons that exist under panel 0
        // by this point get it.
        foreach (var b in panels[0].GetComponentsInChildren<Button>(true)) b.onClick.AddPersistentListener(click.ClickPlayAudio);
        // The milk coin's scaler, which starts hidden, gets EnablePlay with its own AudioSource.
        Add<EnablePlay>(msale.coinScaler);
        Add<AudioSource>(msale.coinScaler);
    }
}
