/*
 * Runs the player's train through a stop, unload, board, depart cycle, using DOTween to move it
 * along x and door colliders to let passengers through. Static delegates are bound in Awake to
 * this instance's handlers, so outside callers can signal boarding, alighting, departure, arrival
 * and egg pickup without holding a reference. The passenger list, door colliders and begin flag
 * are static and shared. Stop ratings set a PERFECT streak, train speed, experience and durability
 * loss for the active car, which is always read from CityData.city_c.Subways at index using_car -
 * 1, so using_car is 1-based.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Train : MonoBehaviour
{   
    public delegate void detection(Person p);
    public delegate void Driving();
    //游戏控制
    public GameStart touchStart;
    /// <summary>
    /// Shared by every Train; Awake replaces it with a new empty list.
    /// </summary>
    public static List<Person> passager;
    List<Person> outPerson;
    public Collider l;
    public Collider r;
    public Transform seat;
    public Car[] cars;
    public GameObject[] showing;
    /// <summary>
    /// Static copies of l and r so the static DoorOpenClose can reach them; they stay null until an
    /// Awake has run.
    /// </summary>
    static Collider leftDoor;
    static Collider rightDoor;
    /// <summary>
    /// Each instance adds its handlers in Awake and removes them in OnDestroy, so a destroyed
    /// train's handlers are not called later.
    /// </summary>
    public static detection GetOnDetection, GetOutDetection;
    public static Driving departure, arriving, eggAuto;
    #region//火车驱动
    public CreatStationPoint csp;
    public MonthSeason MSon;//季节主题

    public UnityEngine.UI.Text expAdd;//最后显示列车经验奖励
    public Eff_Durable efd;//列车耐久效果UI
    public WarnFade wf,wf2;//火车前端颜色效果UI
    public GameObject btn_closingDoor;//非话唠模式UI
    public Bellow bellow;//雪糕牛奶控制
    public IceSale isale;//雪糕跳动UI
    public MilkSale msale;//牛奶跳动UI
    public CoinCollect eggCollect;
    public EggControl eggcontrol;
    public ParticleSystem pars;//feaver效果
    public RisenLevel risenlevel;//飞扬UI展示

    public ParticleSystem speedUp;//反向列车内粉红光粒子效果
    public CameraMove cameramove;//相机移动
    public ParticleSystem[] speedupchilds;//加速列车上的子粒子
    /// <summary>
    /// Reset to 0 by any rating other than PERFECT; each PERFECT raises the exp multiplier by 0.1
    /// per streak step.
    /// </summary>
    int x_t;//连续PF计数
    Car caring;//使用中Subway

    int awayPerson;//下车人数
    int onPerson;//上车人数
    /// <summary>
    /// Capacity threshold compared in PersonGetOn and PersonGetOut; it is recomputed at each stop
    /// from passenger counts.
    /// </summary>
    int TrainPerson;

    /// <summary>
    /// Movement tween of the train; null while the train stands at a station.
    /// </summary>
    Tweener t1;
    public static bool begin;//游戏状态

    /// <summary>
    /// True until the first TouchStart, which uses it to wake the car once.
    /// </summary>
    bool stop;//列车状态

    public GameStart gamestart;//开始状态
    bool dooropen;//门状态
    public StopScoreText pcore;//火车得分


    bool gamePause_train;//游戏暂停
    Car pause_car;
    #endregion

    #region//乘客运动
    public int personState;//乘客情绪值
    public SpineChange spinechange;//渲染乘客蛋蛋

    public bool personSitOnTrain;

    #endregion

    public UnityEngine.UI.Image[] sr;//颜色效果
    bool personissetin;//上车状态

    /// <summary>
    /// Tween sliding the car toward the next station; cleared when it finishes.
    /// </summary>
    Tweener st_next;

    void Awake()
    {
        TrainPerson = 0;
        leftDoor = l;
        rightDoor = r;
        passager = new List<Person>();
        GetOnDetection += PersonGetOn;
        GetOutDetection += PersonGetOut;
        departure += TrainDeparture;
        arriving += PersonOut;
        eggAuto += EggGet;
        stop = true;
    }
    void OnDestroy()
    {
        GetOnDetection -= PersonGetOn;
        GetOutDetection -= PersonGetOut;
        departure -= TrainDeparture;
        arriving -= PersonOut;
        eggAuto -= EggGet;
    }

    void Start()
    {
        // Needs CityData.city_c.city and Subways already loaded, since ChangeCar indexes both.
        ChangeCar(CityData.city_c.city[0].using_car);

        // The Button is added at runtime, so each tap on the start area calls TouchStart.
        touchStart.gameObject.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(TouchStart);
    }
    public void CarDurableRefresh()
    {
        // A loss of 0 still clamps durability to the level's maximum and refreshes the low and
        // zero durability effects.
        UsingCarDurableReverse(0);
    }
    void FixedUpdate()
    {
        if (!begin)
        {
            if (Input.touchCount > 0)
            {
            }
        }
    }
    float Tscale = 1f;//加速倍率
    public void EggGet()
    {
        if (passager.Count > 0)
        {
            // The egg effect starts at the first passenger, or at the train itself when nobody is
            // aboard.
            eggCollect.Collect(passager[0].transform.position, 1);
        }
        else
        {
            eggCollect.Collect(transform.position, 1);
        }
        eggcontrol.GetOneEgg();
    }
    public void SetPause(bool t)
    {
        // Clearing begin lets the next TouchStart pass its guard.
        begin = false;
        CityManage.pauseCall();
        touchStart.GameTapReset(t);
    }
    public void TouchStart()//开始游戏
    {
        // Ignored while already running; resumes paused city updates and wakes the car only on the
        // very first start.
        if (!begin)
        {
            begin = true;
            touchStart.GameTapReset(false);
            if (gamePause_train)
            {

                CityManage.playCall();
            }
            if (stop)
            {
                stop = false;
                //人物到站回站
                WakeCar();
            }
            gamestart.GameBegin();
        }
    }
    void WakeCar()
    {       //设置为当前位置
        ChangeCar(CityData.city_c.city[0].using_car);
        TrainIsStop();
    }
    /// <summary>
    /// id is 1-based: id 3 selects cars[2] and Subways[2].type. On the first call caring is null,
    /// so the target car is taken as the old one too and ends up active.
    /// </summary>
    public void ChangeCar(int id)//根据id变化车厢
    {
        CityData.city_c.city[0].using_car = id;
        if (caring == null)
        {
            caring = cars[CityData.city_c.city[0].using_car-1];

        }
        caring.gameObject.SetActive(false);
        caring = cars[CityData.city_c.city[0].using_car - 1];
        caring.gameObject.SetActive(true);
        ChangPersonEmotion(CityData.city_c.Subways[CityData.city_c.city[0].using_car - 1].type);
    }
    /// <summary>
    /// Shows another car for viewing without writing using_car or updating passenger mood.
    /// </summary>
    public void LookingChangeCar(int id)
    {
        if (caring == null)
        {
            caring = cars[CityData.city_c.city[0].using_car-1];

        }
        caring.gameObject.SetActive(false);
        caring = cars[id-1];
        caring.gameObject.SetActive(true);
    }
    void PersonGetOn(Person p)
    {

        //设置为乘客子对象
        p.transform.SetParent(seat);
        //剔除多余乘客
        if (passager.Count >= TrainPerson-1 && seat.childCount >= TrainPerson - 1)
        {
            if (dooropen)
            {
                NotAllowGoOut(p);
            }
        }
        else
        {
            passager.Add(p);
        }
    }
    /// <summary>
    /// The first passenger still near the door (z at least 0.4) is pushed out, hidden and replaced
    /// by p, and the door closes at once; the loop returns right after the Remove, so no index is
    /// skipped.
    /// </summary>
    void NotAllowGoOut(Person p)
    {
        //有乘客已上车
        bool t = false;
        for (int i = 0; i < passager.Count; i++)
        {
            //如果人物靠近北门，WaitingforthePerson+1
            if (passager[i].transform.position.z >= 0.4f)
            {
                //取出乘客
                Person cost = passager[i];

                //移除出，从父变为空
                passager.Remove(cost);
                cost.transform.tag = "PersonOutside";
                cost.path.Clear();
                cost.transform.parent = null;
                cost.SetHurryGo();
                //取标记
                t = true;
                //展示生硬的名字
                cost.transform.name = "waiting for this person";
                Debug.Log("未全部上车");
                //新乘客写入
                passager.Add(p);
                cost.gameObject.SetActive(false);
                ClickClosingDoor();
                return;
            }
            else
            if (passager[i].transform.position.z >= 0.1f)
            {//人已经上车
                // Passengers between z 0.1 and 0.4 are snapped onto the train's x and y at z 0.1.
                passager[i].transform.position = new Vector3(transform.position.x, transform.position.y, 0.1f);
            }
        }
        if (!t)
        {
            //标记：人全部上门
            passager.Add(p);
            // Invoke looks the method up by name, so renaming CloseDoor would silently stop this
            // call.
            Invoke("CloseDoor", 0.5f);
        }
    }
    public void ClickClosingDoor()
    {
        // Stragglers are dropped first so that onPerson and TrainPerson count only those who stay.
        JudgeTrainPassager();

        onPerson = passager.Count;
        TrainPerson = passager.Count;
        CityManage.stationClean();
        CloseDoor();
    }
    void JudgeTrainPassager()
    {
        // Iterates backwards because entries are removed during the loop.
        for (int i = passager.Count - 1; i >= 0; i--)
        {
            //如果人物靠近北门，WaitingforthePerson+1
            if (passager[i].transform.position.z >= 0.3f)
            {
                //取出乘客
                Person cost = passager[i];
                CityManage.recycleWaiting(cost);
                //移除出，从父变为空
                passager.Remove(cost);
            }
        }
    }
    void PersonGetOut(Person p)
    {
        // Only listed passengers count; PersonIn runs once per stop because personissetin stays
        // true until the next arrival.
        if (passager.Contains(p))
        {
            passager.Remove(p);
            //乘客出门
            p.transform.SetParent(null);

            //人都下车了，让乘客上车
            if (passager.Count - 2 <= TrainPerson && seat.childCount - 2 <= TrainPerson && !personissetin)
            {

                //乘客上车
                PersonIn();
                if (!AutoModel.auto)
                {
                    ClosingDoorBtn();
                }
            }
        }
    }
    void SetTrainSpeed(float ft)
    {
        // Tscale is also copied into every new movement tween; 0 halts the train and values above
        // 1 play the speed-up particles.
        Tscale = ft;
        if (t1 != null)
        {
            t1.timeScale = ft;
        }
        if (ft > 1)
        {
            speedUp.Play();
        }
        else
        {
            speedUp.Stop();
        }
    }
    public void Model_AutoStop()
    {
        Debug.Log("is auto stop");
        // Replaces the running tween with a one-second linear run to an x between 49.5 and 50.6;
        // t1 must not be null here.
        float f = Random.Range(49.5f, 50.6f);

        t1.Pause();
        DG.Tweening.DOTween.Kill(t1);
        t1 = null;
        t1 = DOTween.To(() => transform.position, (Vector3 x) => transform.position = x, new Vector3(f, 0, 0), 1f).SetEase(Ease.Linear);
        t1.timeScale = Tscale;
        t1.OnComplete(AStop);
    }
    void AStop()
    {
        CityManage.clickStop();
    }
    void ClosingDoorBtn()
    {
        if (!AutoModel.auto)
        {

            btn_closingDoor.gameObject.SetActive(true);
        }
    }
    void TrainIsStop()
    {
        // When stop is still set, the tap prompt is shown and begin is cleared, so the arrival
        // branch below is skipped.
        t1 = null;
        if (stop)
        {
            TapStart();
        }
        if (begin)
        {//到站
            csp.ComeOnStation(CityData.city_c.city[0].using_site);
            ReCar();
            caring.OpenDoor();
        }
        AutoCollect();
        ChangPersonEmotion(CityData.city_c.Subways[CityData.city_c.city[0].using_car - 1].type);
    }

    void AutoCollect()//自动收集
    {

        isale.IceCoinSelect();
        msale.MilkCoinSelect();
    }
    void TapStart()
    {
        begin = false;
        touchStart.GameTapReset(true);
    }
    void ReCar()
    {
        //开门
        dooropen = true;
        CityManage.reStation();
        // The track loops: a stop at x 50.2 moves the train back to 0.2, and the camera is reset
        // to match.
        if (transform.position.x > 10)
        {
            transform.position -= new Vector3(50, 0, 0);
            cameramove.ReCamera();
        }
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            // The P key sets the running tween's speed directly without changing Tscale; the O key
            // resets the global Time.timeScale.
            TrainSpeedUp();
        }
        if (Input.GetKeyDown(KeyCode.O))
        {
            Time.timeScale = 1;
        }
    }
    public static void DoorOpenClose(bool t)
    {
        //设置车门碰撞体是否为触发器
        leftDoor.isTrigger = t;
        rightDoor.isTrigger = t;
    }
    public void CloseDoor()
    {
        btn_closingDoor.gameObject.SetActive(false);
        // Repeated calls, from the button and from Invoke, only close the door once.
        if (dooropen)
        {
            //关门
            dooropen = false;
            DoorOpenClose(false);
            caring.CloseDoor();
        }
    }
    void PersonIn()
    {
        personissetin = true;
        // Waiting people are sent to points 0.25 behind each door in z.
        CityManage.GoLeftDoor(leftDoor.transform.position - new Vector3(0, 0, 0.25f));
        CityManage.GoRightDoor(rightDoor.transform.position - new Vector3(0, 0, 0.25f));
        // onPerson comes from SetNextStationPersonCount, so capacity is the remaining riders plus
        // the expected newcomers.
        TrainPerson = passager.Count + onPerson;

        Invoke("ClickClosingDoor", 3f);
    }
    void PersonOut()
    {
        personissetin = false;
        if (passager.Count > 0)
        {

            SetPersonOut();
        }
        else
        {
            PersonIn();
        }
    }
    void SetPersonOut()
    {
        //下车80%~100%
        int a = Mathf.RoundToInt(passager.Count * Random.Range(0.8f, 1f));

        TrainPerson = passager.Count - a;

        for (int i = 0; i < a; i++)
        {
            passager[i].transform.tag = "PersonInside";
            passager[i].GetComponent<Collider>().isTrigger = true;
            passager[i].GetComponent<Rigidbody>().isKinematic = true;
            passager[i].path.Clear();
            passager[i].PersonAway();
            // For a of 9, indices 0 to 4 (up to 4.5) use the left door and 5 to 8 the right.
            if (i <= a * 0.5f)
            {
                passager[i].path.Add(leftDoor.transform.position + new Vector3(0, 0, 0.1f));
            }
            else
            {
                passager[i].path.Add(rightDoor.transform.position + new Vector3(0, 0, 0.1f));
            }

        }
    }
    public void SetNextStationPersonCount(int t)
    {
        onPerson = t;
    }
    void TrainDeparture()
    {
        // Saves progress before the train leaves.
        TableSave_T.saveData();//存档
        bellow.SetBtnShow(false);
        // A ten-second run to x 50.6 after a one-second delay; Restart applies the delay, and a
        // paused game keeps it paused.
        t1 = DOTween.To(() => transform.position, (Vector3 x) => transform.position = x, new Vector3(50.6f, 0, 0), 10f);
        t1.timeScale = Tscale;
        t1.OnComplete(AStop);
        t1.Duration();
        t1.SetDelay(1f);
        t1.Restart();
        if (gamePause_train)
        {
            t1.Pause();
        }
        PersonSitDown();
        SetSpeedUpChild(true);
    }
    public void GamePause_Train()
    {
        if (t1 != null)
        {
            t1.Pause();
        }
        if (st_next != null)
        {

            st_next.Pause();
        }
        gamePause_train = true;
        // The car is remembered so PlayGame resumes the doors of the same car; PlayGame needs this
        // call to have run first.
        pause_car = caring;
        pause_car.GamePause_Door(true);
    }
    public void PlayGame()
    {
        gamePause_train = false;
        pause_car.GamePause_Door(false);
        if (st_next != null)
        {
            st_next.Play();
        }
        if (t1 != null)
        {
            t1.Play();
        }

    }
    public  void HandStopTrain()
    {
        // t1 must exist; the stop is then handled like a normal arrival.
        t1.Pause();
        DOTween.Kill(t1);
        TrainIsStop();
    }
    public void NextStation()
    {
        //车厢移动到位后进入下一站
        st_next = DOTween.To(() => caring.transform.localPosition, (Vector3 x) => caring.transform.localPosition = x, new Vector3(0, 0, -0.05f), 3f);
        st_next.OnComplete(SNxt);

        if (gamePause_train)
        {
            st_next.Pause();
        }
    }
    void SNxt()
    {
        st_next = null;
        CityManage.nextStation();
    }
    void PersonSitDown()
    {
        for (int i = 0; i < passager.Count; i++)
        {
            // Passengers at z 0.2 or less stop walking and count as seated.
            if (passager[i].transform.position.z <= 0.2f)
            {
                passager[i].path.Clear();
            }
        }
        personSitOnTrain=true;
        ChangPersonEmotion(CityData.city_c.Subways[CityData.city_c.city[0].using_car - 1].type);
    }
    public void RepairForAway()
    {
        personSitOnTrain=false;
        ChangPersonEmotion(CityData.city_c.Subways[CityData.city_c.city[0].using_car - 1].type);
    }
    public void ChangPersonEmotion(int ty)
    {
        // Mood shows only for seated passengers and a non-negative car type; otherwise -1 hides
        // it.
        if (personSitOnTrain && ty >=0)
        {
            JudgePeopleMood(ty);
        }
        else
        {
            spinechange.PersonShowEmotion(-1);
        }
    }
    void JudgePeopleMood(int ty)
    {
  
        int p =CityData.city_c.city[0].season;
        // Seasons 11 to 2 favour type 3 and 5 to 7 favour type 2; otherwise type 2 gives 0, type 3
        // gives 1 and the rest 2. Season 6 with type 2 gives state 2, which makes GetBonusIf true.
        if (p >= 11 || p <= 2)
        {
            if (ty != 3)
            {
                personState = 0;
            }
            else
            {
                personState = 2;
            }
        }
        else
        if(p >= 5 && p <= 7)
        {
            if (ty != 2)
            {
                personState = 1;
            }
            else
            {
                personState = 2;
            }
        }
        else
        if (ty == 2)
        {
            personState = 0;
        }
        else
        if (ty == 3)
        {
            personState = 1;
        }
        else
        {
            personState = 2;
        }
        spinechange.PersonShowEmotion(personState);
    }
    void PeopleUnluck(int t)
    {
        for (int i = 0; i < passager.Count; i++)
        {
            // Random.Range over ints excludes 10, so values 0 to 3 give each passenger a 4 in 10
            // chance.
            if(Random.Range(0,10)<=3)
            passager[i].UnluckTaking(t);
        }
    }
    void SetSpeedUpChild(bool t)
    {
        for (int i = 0; i < speedupchilds.Length; i++)
        {
            speedupchilds[i].gameObject.SetActive(t);
        }
    }
    void TrainSpeedUp()
    {
        if (t1 != null)
        {
            t1.timeScale =2;
        }
        SetSpeedUpChild(false);
    }
    public void PerfectStop()
    {
        // The last argument indexes sr, so sr needs at least five entries.
        StopValue("PERFECT", new Vector4(1, 212f / 255f, 0, 1), 1f, 4);
        pars.Play();
        wf.DoGood();
        wf2.DoGood();
    }
    public void GreatStop()
    {
        StopValue("GREAT", new Vector4(127f / 255f, 0, 229f / 255f, 1), 0.8f, 3);
        wf.DoGood();
        wf2.DoGood();
    }
    public void CoolStop()
    {
        StopValue("COOL", Color.blue, 0.75f, 2);
        wf.DoGood();
        wf2.DoGood();
    }
    public void GoodStop()
    {
        StopValue("GOOD", Color.grey, 0.5f, 1);
        wf.DoGood();
        wf2.DoGood();
    }
    public void BadStop()
    {
        StopValue("BAD", new Vector4(109f / 255f, 33f / 255f, 33f / 255f, 1), 0.2f, 0);

        // The warning is shown on the side chosen by the sign of the train's x.
        if (transform.position.x < 0)
        {
            wf2.DoWarning(true); wf.DoWarning(false);
        }
        else
        { wf.DoWarning(true); wf2.DoWarning(false); }
    }
    public bool GetBonusIf()
    {
        return personState == 2;
    }
    void StopValue(string s1, Vector4 v1, float f1, int ind)
    {

        for (int i = 0; i < sr.Length; i++)
        {
            sr[i].gameObject.SetActive(false);
        }
        sr[ind].gameObject.SetActive(true);

        if (s1 =="PERFECT")
        {
            // A second PERFECT in a row gives f1 = 1 * (1 + 2 * 0.1) = 1.2.
            x_t++; 
            f1 *=( 1 + x_t * 0.1f);
            SetTrainSpeed(1.8f);
        }
        else
        {
            x_t = 0;
            if (Tscale > 1)
            {
                SetTrainSpeed(1f);
            }
        }
        pcore.ShowColorScoreLevel(s1, v1, x_t, ind);//展示
        
        // The power is cut to an int before scaling: 4 used stations give 8 * 200 - 600 = 1000,
        // and Abs keeps smaller counts positive.
        int sai =(int)Mathf.Pow( StUnlock.GetStationUsedCount(),1.5f)*200-600;
        sai=Mathf.Abs(sai);
        float expB = PlayerPrefs.GetFloat("expBonus");
        // A missing stored bonus reads as 0 and is treated as 1.
        if (expB <= 0)
        {
            expB = 1;
        }
        int exp = Mathf.RoundToInt(sai * f1*expB);
        // Level 5 gives (int)8.1 = 8, so 80 - 30 = 50 durability lost; level 1 gives Abs(-20) =
        // 20.
        int dura = 10 * (int)Mathf.Pow(CityData.city_c.Subways[CityData.city_c.city[0].using_car - 1].level, 1.3f) - 30;
        dura = Mathf.Abs(dura);
        float dPercent = 1;
        // A worn-out car earns half experience.
        if (CityData.city_c.Subways[CityData.city_c.city[0].using_car - 1].durable  <= 0)
        {
            dPercent = 0.5f;
        }
        exp = Mathf.RoundToInt(exp * dPercent);
        risenlevel.UsingCarExpAdd(exp);
        UsingCarDurableReverse(dura);
        expAdd.text = "+" + exp;
    }
    /// <summary>
    /// The parameter t1 is the durability loss, not the movement tween. The maximum is 50 *
    /// ((int)level^1.3 - 1) + 550: 550 at level 1 and 900 at level 5.
    /// </summary>
    void UsingCarDurableReverse(int t1)
    {
        int p = 50 * ((int)Mathf.Pow(CityData.city_c.Subways[CityData.city_c.city[0].using_car - 1].level, 1.3f) - 1) + 550;
        if (CityData.city_c.Subways[CityData.city_c.city[0].using_car - 1].durable>p)
        {
            CityData.city_c.Subways[CityData.city_c.city[0].using_car - 1].durable = p;
        }
        CityData.city_c.Subways[CityData.city_c.city[0].using_car - 1].durable -= t1;
        // Below 10% of the maximum the low warning shows; at 0 or less durability is clamped to 0
        // and the train is stopped.
        if (CityData.city_c.Subways[CityData.city_c.city[0].using_car - 1].durable <0.1f*p)
        {
            if (CityData.city_c.Subways[CityData.city_c.city[0].using_car - 1].durable <=0)
            {
                CityData.city_c.Subways[CityData.city_c.city[0].using_car - 1].durable = 0;
                efd.DurableZero(true);
                SetTrainSpeed(0);
            }
            efd.DurableInsufficient(true);

        }
        else
        {
            efd.DurableInsufficient(false);
            efd.DurableZero(false);
            // Restores normal speed only if a worn-out state had slowed the train, leaving a
            // PERFECT speed-up as it is.
            if (Tscale < 1)
            {
                SetTrainSpeed(1);
            }
        }
    }
}
