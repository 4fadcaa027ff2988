/*
 * Runs the egg-draw screen. The player's egg count lives in CityData.city_c.city[0].randTime, eggs
 * can be bought with diamonds, and each opened egg is rolled into a gem, bonus, coin or card
 * reward. OpenOneEgg, OpenTenEgg and OpenAllEgg roll every egg at once through OpenEgg. Each
 * result goes either to the single panel er or to the list resultshow, and then EggOpened's
 * animation starts. EggIsOpened blocks further openings until EggOpened calls EggOpenOver, and
 * later its callback to EggOpened here reveals the matching panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using UnityEngine.Events;

public class EggControl : MonoBehaviour {

    public Text eggCount;
    public Image[] btns;
    /// <summary>
    /// Four equal weights that sum to the 120 passed to RandIndex, so gems, timed bonus, coins and
    /// a card each come up a quarter of the time.
    /// </summary>
    private int[] rand0 = new int[] { 30, 30, 30, 30 };
    /// <summary>
    /// Per-card weights copied from egg_rand; total holds their sum and is the range for the card
    /// draw.
    /// </summary>
    private int[] rand1 = null;
    private int total = 0;
    public EggResult er;
    public ResultShow resultshow;
    public Sprite[] egg_sp;
    public Sprite[] card;
    public CameraC camc;
    /// <summary>
    /// True when the last opening was a single paid egg, which routes results to er and
    /// panel_show[0] instead of resultshow and panel_show[1].
    /// </summary>
    private bool IsOnlyOnce;
    public GameObject[] panel_show;
    public EggOpened op;
    public Eff_Durable effdurable;
    public Image[] ima_T;
    public Sprite[] sr;
    public GameObject eggcard;
    private bool EggIsOpened = false;
    public PageIndex pageindex;
    public EggOpened egg_opC;

    private void OnEnable()
    {
        EggIsOpened = false;
        // Zero eggs at zero cost only refreshes the count label and the button pair.
        UpdateEggCount(0, 0);
        // Camera and canvas switch into the egg view here; OnDisable switches them back in reverse
        // order.
        camc.ChangeCameraState(1);
        camc.CanvasMode1();
        op.PanelOpenShowCardOut();
        eggcard.SetActive(true);
    }

    public void Chain_EggBtn1()
    {
        // The 9 and 72 thresholds match the prices in OpenOneEgg and OpenTenEgg, so sr[0] marks an
        // option the player can afford and sr[1] one they cannot.
        if(CityData.city_c.city[0].diamond>=9) ima_T[0].sprite = sr[0];
        else ima_T[0].sprite = sr[1];
    }

    public void Chain_EggBtn2()
    {
        if (CityData.city_c.city[0].diamond >= 72) ima_T[1].sprite = sr[0];
        else ima_T[1].sprite = sr[1];
    }

    private void OnDisable()
    {
        camc.CanvasMode0();
        camc.ChangeCameraState(0);
        eggcard.SetActive(false);
    }

    /// <summary>
    /// Called by EggOpened after the opening animation and its delay; shows the panel that matches
    /// where the results were sent.
    /// </summary>
    public void EggOpened()
    {
        panel_show[0].SetActive(IsOnlyOnce);
        panel_show[1].SetActive(!IsOnlyOnce);
    }

    public void EggOpenOver()
    {
        EggIsOpened = false;
    }

    /// <summary>
    /// Weights are read once from Start, so egg_rand changes made later do not affect the card
    /// draw.
    /// </summary>
    private void AddRand1()
    {
        total = 0;
        rand1 = new int[CityData.city_c.Cards.Length];
        for (int i = 0; i < CityData.city_c.Cards.Length; i++)
        {
            rand1[i] = CityData.city_c.Cards[i].egg_rand;
            total += rand1[i];
        }
    }

    // Use this for initialization
    void Start () {
        // btns[0] takes a free egg, btns[1] opens all held eggs, btns[2] buys and opens one, and
        // btns[3] buys and opens ten.
        btns[0].gameObject.GetComponent<Button>().onClick.AddListener(GetOneEgg);
        btns[1].gameObject.GetComponent<Button>().onClick.AddListener(OpenAllEgg);
        btns[2].gameObject.GetComponent<Button>().onClick.AddListener(OpenOneEgg);
        btns[3].gameObject.GetComponent<Button>().onClick.AddListener(OpenTenEgg);
        AddRand1();
        SetRand();
    }

    private void SetRand()
    {
        // Shows the free-egg button only when no eggs are held and the open-all button otherwise,
        // the same rule UpdateEggCount applies.
        bool IsShow=true;
        if (CityData.city_c.city[0].randTime>0)
        {
            IsShow = false;
        }
        btns[0].gameObject.SetActive(IsShow);
        btns[1].gameObject.SetActive(!IsShow);
    }

    public void GetOneEgg()
    {
        UpdateEggCount(1, 0);
    }

    private void OpenAllEgg()
    {
        if(!EggIsOpened && CityData.city_c.city[0].randTime>0)
        {
            EggIsOpened = true;
            IsOnlyOnce = false;
            // The count is read once, and each OpenEgg removes one egg: with randTime 3 the loop
            // runs for i = 2, 1, 0 and leaves zero eggs.
            for (int i = CityData.city_c.city[0].randTime-1; i>=0; i--)
            {
                OpenEgg(IsOnlyOnce);
            }
            op.StartAnim();
        }
    }

    private void OpenOneEgg()
    {
        if (CityData.city_c.city[0].diamond >= 9)
        {
            if (!EggIsOpened)
            {
                // Buys one egg for 9 diamonds so that OpenEgg has an egg to consume.
                UpdateEggCount(1, 9);
                EggIsOpened = true;
                IsOnlyOnce = true;
                OpenEgg(IsOnlyOnce);
                op.StartAnim();
            }
        }
    }

    private void OpenTenEgg()
    {
        if (CityData.city_c.city[0].diamond >= 72)
        {
            if (!EggIsOpened)
            {
                // Ten eggs cost 72 diamonds. All ten are rolled before the animation starts, so
                // resultshow already holds every result when it appears.
                UpdateEggCount(10, 72);
                EggIsOpened = true;
                IsOnlyOnce = false;
                for (int i = 0; i < 10; i++)
                {
                    OpenEgg(IsOnlyOnce);
                }
                op.StartAnim();
            }
        }
    }

    private void OpenEgg(bool one)
    {
        if (CityData.city_c.city[0].randTime > 0)
        {
            // A roll of 95 passes the running sums 30, 60 and 90 and lands on index 3, the card
            // draw; a roll of 45 gives index 1.
            int i = RandIndex(rand0, 120);
            if (i == 3)
            {
                RandCardEgg(one);
            }
            else
            {
                PasteResult(i, one);
            }
            // The egg is consumed only after its reward is handed out.
            UpdateEggCount(-1, 0);
            SetRand();
        }
    }

    private void RandCardEgg(bool one)
    {
        int i = RandIndex(rand1, total);
        Sprite s = Resources.Load<Sprite>("cardResrouce/" + CityData.city_c.Cards[i].sprite_id);
        if (one)
        {
            er.PasteEggResult(s, CityData.city_c.Cards[i].name);
            // A card already held egg_total times is shown but paid out as 10 gems instead of
            // another copy.
            if (CityData.city_c.Cards[i].egg_have >= CityData.city_c.Cards[i].egg_total)
            {
                // er.ChangeToGem pays the 10 gems through GemJudge.
                er.ChangeToGem(egg_sp[0], "10");
            }
            else
            {
                CityData.city_c.Cards[i].egg_have += 1;
                // NewCardGet picks the page as type minus one, so card types start at 1.
                pageindex.NewCardGet(i, CityData.city_c.Cards[i].type);
            }
        }
        else
        {
            if (CityData.city_c.Cards[i].egg_have >= CityData.city_c.Cards[i].egg_total)
            {
                resultshow.ChangeToGems(s, CityData.city_c.Cards[i].name, egg_sp[0], "10");
            }
            else
            {
                resultshow.CreatShow(s, CityData.city_c.Cards[i].name);
                CityData.city_c.Cards[i].egg_have += 1;
                pageindex.NewCardGet(i, CityData.city_c.Cards[i].type);
            }
        }   
    }

    private void PasteResult(int t, bool one)
    {
        if (one)
        {
            switch (t)
            {
                case 0:
                    // The "10" label makes EggResult mark a 10-gem payout, which is made when that
                    // tile is enabled.
                    er.PasteEggResult(egg_sp[t], "10");
                    break;
                case 1:
                    er.PasteEggResult(egg_sp[t], "60s");
                    // Case 1 pairs the "60s" label with a BonusExp(2, 60) call.
                    effdurable.BonusExp(2, 60);
                    break;
                case 2:
                    // Coins are added at once, before the result is shown.
                    CoinControl.coinAdd(1000);
                    er.PasteEggResult(egg_sp[t], "1000");
                    break;
            }
        }
        else
        {
            switch (t)
            {
                case 0:
                    // Same three outcomes as the single branch, but each result becomes a new tile
                    // in resultshow.
                    resultshow.CreatShow(egg_sp[t], "10");
                    break;
                case 1:
                    resultshow.CreatShow(egg_sp[t], "60s");
                    effdurable.BonusExp(2, 60);
                    break;
                case 2:
                    CoinControl.coinAdd(1000);
                    resultshow.CreatShow(egg_sp[t], "1000");
                    break;
            }
        }
    }

    //接口，返回rate数组下标
    private int RandIndex(int[] rate, int to)
    {
        // Draws q from 1 to the given range inclusive and returns the first index whose running
        // weight sum reaches q, so each index is picked in proportion to its weight. If the range
        // exceeds the weight sum, the surplus rolls fall through to index 0.
        int q = UnityEngine.Random.Range(1, to + 1);
        int l = 0;
        for (int i = 0; i < rate.Length; i++)
        {
            l += rate[i];
            if (q <= l)
            {
                return i;
            }
        }
        return 0;
    }

    private void UpdateEggCount(int t,int ge)
    {
        // Nothing changes unless the player holds ge diamonds. A negative t consumes eggs.
        if (CityData.city_c.city[0].diamond >= ge)
        {
            GemControl.gemAdd(-ge);
            bool b = false;
            CityData.city_c.city[0].randTime += t;
            if (CityData.city_c.city[0].randTime > 0 )
            {
                b = true;
            }
            // btns[1] (open all) shows while eggs remain, and btns[0] (free egg) shows otherwise.
            btns[1].gameObject.SetActive(b);
            btns[0].gameObject.SetActive(!b);
            eggCount.text = CityData.city_c.city[0].randTime.ToString();
        }
    }

    // Update is called once per frame
    void Update () {
        
    }
}
