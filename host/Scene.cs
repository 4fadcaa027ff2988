// The one scene the scripts expect, built in code as Unity's inspector would wire it: only the objects
// and fields the scripts read, prefabs kept under an inactive parent, texts that scripts parse starting at "0".
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

static partial class Scene
{
    /// <summary>
    /// Parent of every prefab template; Build deactivates it at once, so templates placed under it
    /// stay inactive in the hierarchy and are skipped by the host's activeInHierarchy filters for
    /// clicks and screen output.
    /// </summary>
    static Transform prefabs;
    /// <summary>
    /// Root of the UI: the seven panels, the door tickets and the failure panel are placed under
    /// it.
    /// </summary>
    static Transform canvas;
    /// <summary>
    /// Indexed in the order of the names array in Build (0 main, 1 opened, 2 challenge, 3 cars, 4
    /// newcar, 5 book, 6 eggpanel); the HUD, unlock and shop builders reach panels only by these
    /// indices.
    /// </summary>
    static GameObject[] panels = new GameObject[7];
    /// <summary>
    /// These fields are set as Build's steps run and are read by later steps, so a step must run
    /// after the one that fills what it reads; e.g. Unlock reads gamestart and csp, which Hud sets.
    /// </summary>
    static UIPanelControl uipc;
    static Camera cam;
    static CameraC camc;
    static Train train;
    static CityManage city;
    static StationOpen sopen;
    static GameStart gamestart;
    static ShowCar showcar;
    static EggControl eggcontrol;
    static PageIndex pageindex;
    static Eff_Durable effdurable;
    static CreatStationPoint csp;
    static StUnlock stunlock;
    static Bellow bellow;
    static MilkSale msale;
    static IceSale isale;
    static RisenLevel risen;
    static WarnCollider warnCollider;

    public static void Build()
    {
        // The table loader and the save scripts come first: the others read CityData from their Awake.
        var tables = Go("tables", null);
        Add<AndroidTableIni>(tables);
        Add<TableSave_T>(tables);
        Add<TableSave>(tables);
        prefabs = Go("prefabs", null).transform;
        prefabs.gameObject.SetActive(false);

        canvas = Go("Canvas", null).transform;
        var cv = Add<Canvas>(canvas.gameObject);
        // UIPanelControl sits on the Canvas object itself and gets the panels array only after the
        // loop has created all seven.
        uipc = Add<UIPanelControl>(canvas.gameObject);
        string[] names = { "main", "opened", "challenge", "cars", "newcar", "book", "eggpanel" };
        for (int i = 0; i < 7; i++)
        {
            panels[i] = Go(names[i], canvas);
            // Only index 0 starts active; e.g. i = 3 ("cars") is created inactive, so none of its
            // buttons can be clicked until something activates it.
            panels[i].SetActive(i == 0);
        }
        uipc.panels = panels;

        var camGo = Go("Main Camera", null, 0, 3, -6);
        // The MainCamera tag is what Unity's Camera.main lookup matches on.
        camGo.tag = "MainCamera";
        cam = Add<Camera>(camGo);
        // The camera anchors are children of this separate holder at local offsets; carFar's (0,
        // 3, -6) matches the main camera's starting position.
        camc = Add<CameraC>(Go("cameras", null));
        camc.cam = cam;
        camc.canvas = cv;
        camc.closeUp = Go("closeup", camc.transform, 0, 2, -3).transform;
        camc.carNear = Go("carnear", camc.transform, 0, 1.5f, -2.5f).transform;
        camc.carFar = Go("carfar", camc.transform, 0, 3, -6).transform;
        camc.newStation = Go("newstation", camc.transform, 0, 4, -8).transform;

        // World must run first: it creates train, which CameraMove targets on the next lines, and
        // city and train, which Hud wires into.
        World();
        // CameraMove goes on the main camera object itself, not on the cameras holder.
        camc.cameramove = Add<CameraMove>(camGo);
        camc.cameramove.target = train.transform;
        Hud();
        Unlock();
        Showroom();
        Eggs();
        Book();
        Join();
    }

    // ---- helpers ----
    static GameObject Go(string name, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        // Parenting with worldPositionStays false, then setting localPosition, makes every
        // coordinate passed to Go relative to the parent; e.g. carfar lands at (0, 3, -6) from the
        // cameras holder.
        if (parent != null) g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }
    static T Add<T>(GameObject g) where T : Component => g.AddComponent<T>();
    /// <summary>
    /// Returns the same object so the deactivation can sit inside an assignment or a further call.
    /// </summary>
    static GameObject Off(GameObject g) { g.SetActive(false); return g; }
    /// <summary>
    /// The default text "0" applies whenever a caller omits it, as for coins, gems, month,
    /// eggcount, eggtotal and cardcount.
    /// </summary>
    static Text Txt(string name, Transform parent, string text = "0")
    {
        var t = Add<Text>(Go(name, parent));
        t.text = text;
        return t;
    }
    static TextMesh Mesh(string name, Transform parent, string text = "0")
    {
        var t = Add<TextMesh>(Go(name, parent));
        t.text = text;
        return t;
    }
    static Image Img(string name, Transform parent) => Add<Image>(Go(name, parent));
    static Button Btn(GameObject g, UnityAction call = null)
    {
        // An Image is ensured before the Button; later code reads that Image back with
        // GetComponent<Image>() from buttons made here.
        if (g.GetComponent<Image>() == null) Add<Image>(g);
        var b = Add<Button>(g);
        // Only a listener passed in is added here; Join adds the click sound to the HUD buttons
        // later.
        if (call != null) b.onClick.AddPersistentListener(call);
        return b;
    }
    static Button Btn(string name, Transform parent, UnityAction call = null) => Btn(Go(name, parent), call);
    static Sprite[] Sprites(string prefix, int n)
    {
        var a = new Sprite[n];
        // Sprites carry only a name, prefix plus index; e.g. Sprites("season", 4) gives season0 to
        // season3.
        for (int i = 0; i < n; i++) a[i] = new Sprite { name = prefix + i };
        return a;
    }
    static ParticleSystem Particles(string name, Transform parent) => Add<ParticleSystem>(Go(name, parent));
    static BoxCollider Box(GameObject g, Vector3 size, bool trigger)
    {
        var c = Add<BoxCollider>(g);
        c.size = size;
        c.isTrigger = trigger;
        return c;
    }
    static DOTweenAnimation Tween(GameObject g, DOTweenAnimation.AnimationType type, Vector3 end, float duration, int loops, bool autoPlay)
    {
        var d = Add<DOTweenAnimation>(g);
        // endValueFloat takes end.x, so a uniform scale to (1.1, 1.1, 1.1) also gets 1.1 as its
        // float end value.
        d.animationType = type; d.endValueV3 = end; d.endValueFloat = end.x; d.duration = duration; d.loops = loops; d.autoPlay = autoPlay;
        return d;
    }

    // ---- the 3D world: city, stations, riders, train, track ----
    static void World()
    {
        var cityGo = Go("city", null);
        city = Add<CityManage>(cityGo);
        city.stationGroup = new GameObject[5];
        // Stations are named station1 to station5 and all start inactive.
        for (int i = 0; i < 5; i++) city.stationGroup[i] = Off(Go("station" + (i + 1), cityGo.transform));
        city.line = new GameObject[4];
        // Two pairs of lines at z 1.2: i < 2 gives x = -1.6 + i*0.9, so -1.6 and -0.7; otherwise x
        // = 0.7 + (i-2)*0.9, so 0.7 and 1.6.
        for (int i = 0; i < 4; i++) city.line[i] = Go("line" + i, cityGo.transform, i < 2 ? -1.6f + i * 0.9f : 0.7f + (i - 2) * 0.9f, 0, 1.2f);
        // waiting has no parent, so it sits at the scene root rather than under city.
        city.waiting = Go("waiting", null);

        // The rider prefab: models, box, rigidbody, animator and the coin effect.
        var person = Go("person", prefabs);
        var p = Add<Person>(person);
        p.People = new GameObject[3];
        // Three rider models, model0 to model2, as children of the one template.
        for (int i = 0; i < 3; i++) p.People[i] = Go("model" + i, person.transform);
        Box(person, new Vector3(0.3f, 1, 0.3f), false);
        Add<Rigidbody>(person);
        Add<Animator>(person);
        var ef = Add<Eff_CoinP>(Go("coineffect", person.transform, 0, 1.2f, 0));
        // The coin text starts empty and hidden.
        ef.coin = Mesh("coin", ef.transform, "");
        ef.coin.gameObject.SetActive(false);
        ef.unluck = Off(Go("unluck", ef.transform));
        ef.leave = Off(Go("leave", ef.transform));
        p.ef_cp = ef;
        city.prefeb_person = person;

        // Milk and ice sold at the station: the amounts float up, the coins are tapped to collect.
        msale = Add<MilkSale>(Go("milkcoin", cityGo.transform, -2, 1, 2));
        // This gives the coin object an Image and Button calling MilkCoinSelect, so the host's
        // click command finds it by the name milkcoin.
        Btn(msale.gameObject, msale.MilkCoinSelect);
        (msale.milksale, msale.milkcount, msale.coinScaler, msale.Tmsh) = Sale("milk", msale.transform);
        isale = Add<IceSale>(Go("icecoin", cityGo.transform, 2, 1, 2));
        Btn(isale.gameObject, isale.IceCoinSelect);
        (isale.icesale, isale.icecount, isale.coinScaler, isale.Tmsh) = Sale("ice", isale.transform);
        city.mSale = msale;
        city.iSale = isale;

        // The train: three cars of four door leaves, the seat, the two door triggers and its own box.
        var trainGo = Go("train", null);
        trainGo.tag = "Train";
        train = Add<Train>(trainGo);
        Box(trainGo, new Vector3(6, 1, 1), false);
        // Kinematic, so the rigidbody does not move the train by physics.
        Add<Rigidbody>(trainGo).isKinematic = true;
        train.cars = new Car[3];
        for (int i = 0; i < 3; i++)
        {
            var car = Add<Car>(Go("car" + (i + 1), trainGo.transform));
            // Door leaves sit at x -1.3, -0.7, 0.7 and 1.3 along each car, all at z 0.5.
            car.door1_left = Go("door1l", car.transform, -1.3f, 0, 0.5f);
            car.door1_right = Go("door1r", car.transform, -0.7f, 0, 0.5f);
            car.door2_left = Go("door2l", car.transform, 0.7f, 0, 0.5f);
            car.door2_right = Go("door2r", car.transform, 1.3f, 0, 0.5f);
            train.cars[i] = car;
            // All three cars start inactive.
            car.gameObject.SetActive(false);
        }
        train.seat = Go("seat", trainGo.transform).transform;
        // The side argument becomes the x offset, placing the l and r door objects one unit either
        // side of the train's centre.
        train.l = DoorTrigger("l", trainGo.transform, -1);
        train.r = DoorTrigger("r", trainGo.transform, 1);
        train.speedUp = Particles("speedup", trainGo.transform);
        train.pars = Particles("fever", trainGo.transform);
        train.speedupchilds = new[] { Particles("speedchild0", trainGo.transform), Particles("speedchild1", trainGo.transform) };
        var spine = Go("mood", trainGo.transform, 0, 2, 0);
        train.spinechange = Add<SpineChange>(spine);
        // Three emotion names alongside three sprites, mood0 to mood2.
        train.spinechange.emotion = new[] { "sad", "calm", "happy" };
        train.spinechange.sps = Sprites("mood", 3);
        Add<SpriteRenderer>(spine);
        city.tr = train;

        // The track: tracks laid from a prefab, the lap's next-station trigger and the warn zone in the city.
        var trackPiece = Go("track", prefabs);
        Add<MeshRenderer>(trackPiece);
        var tracks = Go("tracks", null, -10, 0, 0);
        // The track template under prefabs is handed to CreatTracks on the tracks object at x -10.
        Add<CreatTracks>(tracks).trc = trackPiece;
        Add<Addm>(tracks).m = new Material { name = "rail" };
        var models = Go("models", null);
        Add<ChangeModel>(models).t1 = new[] { Go("tree", prefabs), Go("house", prefabs) };
        // A thin trigger box at x 20 carries ChangeCollider, reached through the collider's own
        // GameObject.
        Box(Go("changestation", null, 20, 0, 0), new Vector3(0.2f, 1, 1), true).gameObject.AddComponent<ChangeCollider>();
        var warn = Go("warn", cityGo.transform, -4, 0, 0);
        // The warn zone is a trigger box at x -4 inside the city; its WarnCollider gets the city
        // here and the bellow in Join.
        Box(warn, new Vector3(0.2f, 1, 1), true);
        warnCollider = Add<WarnCollider>(warn);
        warnCollider.citymanage = city;
    }

    /// <summary>A sale coin's parts: the amount that floats up, the station total, the collect effect and its text.</summary>
    static (TextMesh, TextMesh, GameObject, TextMesh) Sale(string kind, Transform coin)
    {
        // The floating amount starts hidden and carries a non-autoplay local move of 0.5 upward
        // over 1 second, one loop.
        var plus = Mesh(kind + "plus", coin);
        plus.gameObject.SetActive(false);
        Tween(plus.gameObject, DOTweenAnimation.AnimationType.LocalMove, new Vector3(0, 0.5f, 0), 1, 1, false);
        // The collect scaler starts hidden; the collected text is its child, so it shows only when
        // the scaler is active.
        var scaler = Off(Go(kind + "scaler", coin));
        return (plus, Mesh(kind + "count", coin), scaler, Mesh(kind + "collected", scaler.transform));
    }

    static Collider DoorTrigger(string name, Transform trainTf, float side)
    {
        var g = Go(name, trainTf, side, 0, 0.5f);
        var c = Box(g, new Vector3(0.6f, 2, 0.3f), false);
        var d = Add<DoorCollider>(g);
        // GetComponent<Train> succeeds because World adds Train to the train object before calling
        // DoorTrigger.
        d.tr = trainTf.GetComponent<Train>();
        d.left = g.transform;
        d.right = g.transform;
        d.uiticket = Add<UITicketShow>(g);
        // The ticket text is placed under the canvas, not the train, and starts hidden with its
        // topfare mark as a child.
        d.uiticket.ticket = Off(Go("ticket", canvas)).AddComponent<Text>();
        d.uiticket.topMark = Off(Go("topfare", d.uiticket.ticket.transform));
        return c;
    }
}
