/*
 * Runs the car garage screen. Car grids invoke the static lookatthis and clicklookthis delegates;
 * LookAtThis makes a car current in subUsing and gridUsing, and ChangeShow fills the level, bonus,
 * durability, card and purchase widgets. CarOpenOrCanBuy works out buying_state, which decides
 * whether ClickBuying switches the driven car, buys with coins, buys with gems or does nothing.
 * FixedUpdate scrolls content so the clicked or current grid sits at x = 1000. Enabling or
 * disabling the screen pauses or resumes the city and moves the camera.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class ShowCar : MonoBehaviour
{

    public delegate void ChangeCar(CarGrid s);
    public static ChangeCar lookatthis;
    public static ChangeCar clicklookthis;
    public PageIndex pageindex;
    /// <summary>
    /// 0 means owned, 1 coin price, 2 gem price, 3 car level too low, and 4 station locked; it is
    /// set by CarOpenOrCanBuy and read by ClickBuying and Chain_CarBuy.
    /// </summary>
    int buying_state;
    public static Subway_storage subUsing;
    public static CarGrid gridUsing;
    public RectTransform content;
    private CarGrid clickGrid;

    //canvas
    public Canvas canvas;
    //cval-route
    public Train train;
    //cval-newcar
    public NewCarGet newcarget;
    public CameraC camc;
    //car level
    public Image btn_car;
    public Text car_name;
    public Text car_level;
    public Text car_levelExp;
    //car bonus
    public Image car_bonusSprite;
    public Text car_bonusSeason;
    public Text car_bonusNumerical;
    //car repair
    public Text car_repairTime;
    //car durable
    public Text car_durable;
    public Slider durableSlider;
    //car open or cannot open
    public Text car_openNum;
    public Image car_openSprite;
    public Image car_openBack;
    public Text car_unBuy;
    public Text car_usingtext;
    public Sprite[] bonusSp;
    public Sprite[] openSP;
    public Sprite[] buy;
    //using car
    public Image image_car;
    public GameObject[] object_cars;

    public AudioSource audio_btn;
    public AudioClip[] clips;
    public Image t;
    public Sprite[] sr;//0 red 1 blue
    //using card
    public Image card1;
    public Image card2;
    public Sprite cardNull;
    public DOTweenAnimation repairt;
    public Eff_Durable efd;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDestroy keeps a destroyed panel off the static
    /// delegates.
    /// </summary>
    void Start()
    {
        lookatthis += LookAtThis;
        clicklookthis += ClickLook;
        SetAddCardButton();
    }
    void OnDestroy()
    {
        lookatthis -= LookAtThis;
        clicklookthis -= ClickLook;
    }

    public void Chain_CarBuy()
    {
        // Every state except owned compares coins with the coin price, even for gem-priced or
        // locked cars.
        if (buying_state != 0)
        {
            if (CityData.city_c.city[0].coin < subUsing.coin)
            {
                t.sprite = sr[0];
            }
            else
            {
                t.sprite = sr[1];
            }
        }
    }
    void ClickLook(CarGrid c)
    {
        clickGrid = c;
    }
    void SetAble()
    {
    }
    void FixedUpdate()
    {
        if (clickGrid != null)
        {
            // This is the clicked grid's distance from the focus x of 1000. Dividing the offset by
            // it keeps only the sign, so content moves by a constant 5 * fixedDeltaTime per step
            // toward the grid.
            float f = Mathf.Abs(clickGrid.transform.position.x - 1000f);
            Vector3 directionW = new Vector3(1, 0, 0);
            if (f >= 0.2f)
            {
                this.content.Translate(-directionW * (clickGrid.transform.position.x - 1000f) / f * Time.fixedDeltaTime * 5f);
                Debug.Log(Time.fixedDeltaTime * 50 * 20);
            }
            else
            {
                Debug.Log("is null");
                // Within 0.2 of the focus, the click scroll ends and the panel is refreshed for
                // the current car.
                clickGrid = null;
                ChangeShow();
                return;
            }
        }
        else if (gridUsing != null)
        {
            // With no click pending, the current grid is pulled back to the focus at a tenth of
            // the click speed, stopping within 0.1.
            float f = Mathf.Abs(gridUsing.transform.position.x - 1000f);
            Vector3 directionW = new Vector3(1, 0, 0);
            Debug.Log(f);
            if (f >= 0.1f)
            {
                this.content.Translate(-directionW * (gridUsing.transform.position.x - 1000f) / f * Time.fixedDeltaTime * 0.5f);
            }
        }
    }
    void SetAddCardButton()
    {
        card1.gameObject.GetComponent<Button>().onClick.AddListener(CarAddCard);
        card2.gameObject.GetComponent<Button>().onClick.AddListener(CarAddCard);
    }
    public void CarAddCard()
    {
        pageindex.OpenThisPanel(subUsing);
    }
    /// <summary>
    /// Entering the garage pauses the city and sets camera mode 0 before zooming onto the car
    /// model. OnDisable applies the stored using_car to the train, zooms back out and resumes the
    /// city.
    /// </summary>
    private void OnEnable()
    {
        //for camera
        CityManage.pauseCall.Invoke();
        CityManage.sceneCamera = 0;
        camc.CameraCloserCarModel();
    }
    private void OnDisable()
    {
        //for camera
        train.ChangeCar(CityData.city_c.city[0].using_car);
        camc.CameraFarCarModel();
        CityManage.playCall.Invoke();
    }
    public void RefreshCard()
    {//刷新-影响
        ChangeCardShow();
        // Card bonuses are recomputed only when the car shown is the one being driven.
        if (CityData.city_c.city[0].using_car == subUsing.id)
        {
            CardUsingRefresh();
        }
    }
    public void ChangeCardShow()
    {
        BonusCard bc1 = FindCard(subUsing.using_card1);
        if (bc1 != null)
        {
            Sprite s = Resources.Load<Sprite>("cardResrouce/" + bc1.sprite_id);
            card1.sprite = s;
        }
        else
        {
            card1.sprite = cardNull;
        }
        BonusCard bc2 = FindCard(subUsing.using_card2);
        if (bc2 != null)
        {
            Sprite s = Resources.Load<Sprite>("cardResrouce/" + bc2.sprite_id);
            card2.sprite = s;
        }
        else
        {
            card2.sprite = cardNull;
        }
    }
    /// <summary>
    /// Linear search of the card list by id; it returns null when nothing matches, which callers
    /// treat as an empty slot.
    /// </summary>
    BonusCard FindCard(int id)
    {
        for (int i = 0; i < CityData.city_c.Cards.Length; i++)
        {
            if (CityData.city_c.Cards[i].id == id)
            {
                return CityData.city_c.Cards[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Acts only when a different car arrives. The previous grid is unmarked and its model hidden,
    /// with models indexed by id - 1. Then the new car's model and grid marker are shown, the panel
    /// is refreshed and the train preview is switched.
    /// </summary>
    void LookAtThis(CarGrid c)
    {
        //switch up
        if (subUsing != c.car_T || subUsing == null)
        {
            if (gridUsing != null)
            {
                gridUsing.SetNowUsing(false);
                object_cars[subUsing.id - 1].SetActive(false);
            }
            gridUsing = c;
            subUsing = c.car_T;
            object_cars[subUsing.id-1].SetActive(true);
            gridUsing.SetNowUsing(true);
            ChangeShow();
            //change model
            train.LookingChangeCar(subUsing.id);
        }
    }
    void ChangeShow()
    {
        car_name.text = subUsing.name;
        car_level.text = "lv" + subUsing.level;
        card1.gameObject.SetActive(subUsing.used);
        card2.gameObject.SetActive(subUsing.used);
        SetBonus();
        SetCal();
        IfShowRepair();
        ChangeCardShow();
        PersonEmotionAndTrainSmoke();
        CarOpenOrCanBuy();
    }

    /// <summary>
    /// Passenger mood follows the car type, and the durability effect is told whether durability
    /// has run out.
    /// </summary>
    void PersonEmotionAndTrainSmoke()
    {
        //passengers are excited when driving bonus car
        train.ChangPersonEmotion(subUsing.type);
        efd.DurableZero(subUsing.durable <= 0);
    }
    void ChangeCarImage()
    {
    }
    void SetBonus()
    {
        // Types 1 to 3 name the season the bonus applies in. Any other type shows no season or
        // icon, but the percentage is still written.
        switch (subUsing.type)
        {
            case 1:
                car_bonusSeason.text = "In Spring And Autumn";
                car_bonusSprite.sprite = bonusSp[0];
                break;
            case 2:
                car_bonusSeason.text = "In Summer";
                car_bonusSprite.sprite = bonusSp[1];
                break;
            case 3:
                car_bonusSeason.text = "In Winter";
                car_bonusSprite.sprite = bonusSp[2];
                break;
            default:
                car_bonusSeason.text = "";
                car_bonusSprite.sprite = null;
                break;
        }
        // bonus is a multiplier; for example, 1.25 displays as +25%.
        car_bonusNumerical.text = "+" + (subUsing.bonus - 1) * 100 + "%";
    }
    void SetCal()
    {
        // Clamping the level to at least 1 keeps both formulas at or above their base of 280.
        if (subUsing.level < 1)
        {
            subUsing.level = 1;
        }
        // Experience needed is (level² - 1) * 30 + 280; for example, level 3 needs 8 * 30 + 280 =
        // 520. The label shows the distance from the current exp.
        int t = (Mathf.RoundToInt(Mathf.Pow(subUsing.level, 2)) - 1) * 30 + 280;
        car_levelExp.text = Mathf.Abs(t - subUsing.exp).ToString();
        int s = StUnlock.GetStationUsedCount();
        // Maximum durability is (level² - 1) * 10 + 280, which gives 360 at level 3, and current
        // durability is capped to it.
        int d = ((Mathf.RoundToInt(Mathf.Pow(subUsing.level, 2)) - 1) * 10 + 280);
        subUsing.durable_max = d;
        if (subUsing.durable >= d)
        {
            subUsing.durable = d;
        }
        car_durable.text = subUsing.durable + "/" + d;

        durableSlider.value = (float)subUsing.durable / d;
        // Repair time in seconds is the missing durability divided by the number of used stations,
        // matching what SecondRepair restores per call; for example, 120 missing with 2 stations
        // gives 60, shown as 01:00.
        int sixty = Mathf.RoundToInt((d - subUsing.durable) / s);
        int m = sixty / 60;
        int n = sixty % 60;
        string k = string.Empty;
        if (m < 10)
        {
            k = k + "0" + m;
        }
        else
        {
            k = k + m;
        }
        k += ":";
        if (n < 10)
        {
            k = k + "0" + n;
        }
        else
        {
            k = k + n;
        }
        car_repairTime.text = k;
        IfShowRepair();
    }
    public void SecondRepair()
    {
        int s = StUnlock.GetStationUsedCount();
        // Each car other than the driven one gains one point per used station; SetCal trims
        // durability to the maximum when the car is shown.
        for (int i = 0; i < CityData.city_c.Subways.Length; i++)
        {
            if (CityData.city_c.Subways[i].id != CityData.city_c.city[0].using_car)
                CityData.city_c.Subways[i].durable += s;
        }
    }
    void IfShowRepair()
    {
        // The repair indicator shows only for an owned car that is not being driven and is below
        // maximum durability, restarting its tween each time.
        if (subUsing.id != CityData.city_c.city[0].using_car && subUsing.used == true)
        {
            if (subUsing.durable < subUsing.durable_max)
            {
                repairt.gameObject.SetActive(true);
                repairt.DORestart(false);
            }
            else
                repairt.gameObject.SetActive(false);
        }
        else
        {
            repairt.gameObject.SetActive(false);
        }

    }
    void CarOpenOrCanBuy()
    {
        //box action
        if (subUsing.used == true)
        {
            // An owned car that is not driven gets an enabled switch button in state 0; the driven
            // car shows USING with the button disabled.
            if (CityData.city_c.city[0].using_car != subUsing.id)
            {
                car_openBack.sprite = openSP[1];
                SetBuyText(false, false, false, false);
                car_openBack.GetComponent<Button>().enabled = true;
                buying_state = 0;
            }
            else
            {
                car_openBack.sprite = openSP[2];
                SetBuyText(false, false, false, true);
                car_usingtext.text = "USING";
                buying_state = 0;
                car_openBack.GetComponent<Button>().enabled = false;
            }
        }
        else
        {
            car_openBack.sprite = openSP[0];
            car_openBack.GetComponent<Button>().enabled = true;
            // spOpen > 0 adds requirements: the station at index spOpen - 1 must be unlocked, and
            // ShowBuy then checks the subway at the same index for level spLevel.
            if (subUsing.spOpen > 0)
            {
                if (CityData.city_c.Stations[subUsing.spOpen - 1].used == true)
                {
                    ShowBuy();
                }
                else
                {
                    SetBuyText(false, false, true, false);
                    car_unBuy.text = "Station " + subUsing.station + " Is Locked";
                    buying_state = 4;
                }
            }
            else
            {
                ShowBuy();
            }
        }
    }
    void ShowBuy()
    {
        if (subUsing.spOpen > 0)
        {
            if (CityData.city_c.Subways[subUsing.spOpen - 1].level >= subUsing.spLevel)
            {
                SetCoinJemBuy();
            }
            else
            {
                SetBuyText(false, false, true, false);
                // Level requirement not met: the message names the required subway and level, and
                // the click does nothing.
                car_unBuy.text = CityData.city_c.Subways[subUsing.spOpen - 1].name + " Lv" + subUsing.spLevel + " Can Buy";
                buying_state = 3;
            }
            Chain_CarBuy();
        }
        else
        {
            SetCoinJemBuy();
        }
    }
    void SetCoinJemBuy()
    {
        // A gem price takes precedence over a coin price; only the coin path refreshes the badge
        // colour here.
        if (subUsing.jem > 0)
        {
            //open with gem
            SetBuyText(true, true, false, false);
            car_openSprite.sprite = buy[1];
            car_openNum.text = subUsing.jem.ToString();
            buying_state = 2;
        }
        else
        {
            //open with coin
            SetBuyText(true, true, false, false);
            car_openSprite.sprite = buy[0];
            car_openNum.text = subUsing.coin + "$";
            buying_state = 1;
            Chain_CarBuy();
        }
    }
    void SetBuyText(bool b1, bool b2, bool b3, bool b4)
    {
        // Shows, in order, the price icon, price number, requirement message and USING label.
        car_openSprite.gameObject.SetActive(b1);
        car_openNum.gameObject.SetActive(b2);
        car_unBuy.gameObject.SetActive(b3);
        car_usingtext.gameObject.SetActive(b4);
    }
    public void ClickBuying()
    {
        // States 3 and 4 ignore the click, leaving the requirement message in place.
        switch (buying_state)
        {
            case 0:
                // For an owned car, it becomes the driven one and the panel is rebuilt to show
                // USING.
                ChangeUsing();
                CarOpenOrCanBuy();
                break;
            case 1:
                CoinBuyCar();
                break;
            case 2:
                JemBuyCar();
                break;
            case 3:
                break;
            case 4:
                break;
            default:
                break;
        }

    }
    void ChangeUsing()
    {
        train.ChangeCar(subUsing.id);
        IfShowRepair();
        train.CarDurableRefresh();
        CardUsingRefresh();
        Sprite s = Resources.Load<Sprite>("car/" + subUsing.spriteId);
        btn_car.sprite = s;
        // The second clip plays on switching cars and the first on a coin purchase.
        audio_btn.clip = clips[1];
        audio_btn.time = 0;
        audio_btn.Play();
    }
    void CardUsingRefresh()
    {
        // Each city multiplier becomes 1 plus the matching values from both cards, with a missing
        // card counting as 0; for example, cards giving 0.2 and 0.1 milk bonus yield 1.3.
        BonusCard bc1 = FindCard(subUsing.using_card1);
        BonusCard bc2 = FindCard(subUsing.using_card2);
        double milk_bonus1 = 0;
        double ice_bonus1 = 0;
        double ticketmax_bonus1 = 0;
        double ticket_bonus1 = 0;
        double milk_speed1 = 0;
        double ice_speed1 = 0;
        double milk_bonus2 = 0;
        double ice_bonus2 = 0;
        double ticketmax_bonus2 = 0;
        double ticket_bonus2 = 0;
        double milk_speed2 = 0;
        double ice_speed2 = 0;
        if (bc1 != null)
        {
            milk_bonus1 = bc1.milk_bonus;
            ice_bonus1 = bc1.ice_bonus;
            ticketmax_bonus1 = bc1.ticketmax_bonus;
            ticket_bonus1 = bc1.ticket_bonus;
            milk_speed1 = bc1.milk_speed;
            ice_speed1 = bc1.ice_speed;
        }
        if (bc2 != null)
        {
            milk_bonus2 = bc2.milk_bonus;
            ice_bonus2 = bc2.ice_bonus;
            ticketmax_bonus2 = bc2.ticketmax_bonus;
            ticket_bonus2 = bc2.ticket_bonus;
            milk_speed2 = bc2.milk_speed;
            ice_speed2 = bc2.ice_speed;
        }
        // /milk ice
        CityData.city_c.city[0].milk_bonus = 1 + milk_bonus1 + milk_bonus2;
        CityData.city_c.city[0].ice_bonus = 1 + ice_bonus1 + ice_bonus2;
        //  ticket
        CityData.city_c.city[0].ticketmax_bonus = 1 + ticketmax_bonus1 + ticketmax_bonus2;
        CityData.city_c.city[0].ticket_bonus = 1 + ticket_bonus1 + ticket_bonus2;
        //speed
        CityData.city_c.city[0].milk_speed = 1 + milk_speed1 + milk_speed2;
        CityData.city_c.city[0].ice_speed = 1 + ice_speed1 + ice_speed2;
    }
    void CoinBuyCar()
    {
        if (CityData.city_c.city[0].coin >= subUsing.coin)
        {
            // Coins are deducted through coinAdd, which also starts the counter roll and refreshes
            // the upgrade panels; panel 4 then opens and NewCarGet receives the car.
            CoinControl.coinAdd.Invoke(-subUsing.coin);
            UIPanelControl.changePanelOver.Invoke(4);
            newcarget.NewCarIs(subUsing);
            CarOpenOrCanBuy();
            audio_btn.clip = clips[0];
            audio_btn.time = 0;
            audio_btn.Play();
        }
        else
        {//not buy
        }
    }
    void JemBuyCar()
    {
        if (CityData.city_c.city[0].diamond >= subUsing.jem)
        {
            // Diamonds are subtracted from CityData directly; the panel and NewCarGet steps then
            // match the coin purchase, and CarOpenOrCanBuy recomputes the button state.
            CityData.city_c.city[0].diamond -= subUsing.jem;
            UIPanelControl.changePanelOver.Invoke(4);
            newcarget.NewCarIs(subUsing);
            CarOpenOrCanBuy();
        }
        else
        {//not buy
        }
    }
}
