/*
 * Drives the game clock from a one-second colour tween on the month label. Each completed step
 * restarts the tween and runs NextSecond, which invokes settlement and ticks the egg, station,
 * bonus-time and car-repair handlers. Every second tick it also adds season-dependent milk and ice
 * output and advances a month counter. When that counter, taken modulo 30, reaches 29, the month
 * advances, the season visuals change and an automatic egg may fire. MilkIceSave pays out the
 * accumulated amounts and resets them.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;



public class MonthSeason : MonoBehaviour
{
    Tweener monthChange;
    public StationOpen sopen;
    public Text month;
    public Sprite[] seas;
    public Image shows;
    int ss;
    private bool calcu = true;
    private int secondGo;
    private float CumulativeIce;
    private float CumulativeMilk;
    public EggBtn eggbtn;
    public ParticleSystem[] particles;
    public int Egg_AutoGet = 0;
    public ShowCar showcar;
    public Eff_Durable effdurable;

    void Start()
    {
        ReadMonth();
    }
    void ReadMonth()
    {
        ss = -1;
        month.text = (CityData.city_c.city[0].season + 1).ToString();
        // Egg_AutoGet is the month's position within a group of three; for example, season 4 gives
        // 1, so the automatic egg fires on each month whose index is also 1 modulo 3.
        Egg_AutoGet = CityData.city_c.city[0].season % 3;
        MonthChanged(Mathf.RoundToInt(CityData.city_c.city[0].season / 3));
        monthChange = month.DOColor(Color.black, 1);
        monthChange.OnStepComplete(NextSecond);
    }
    void NextSecond()
    {
        monthChange.Restart(true, -1f);
        // calcu flips on every tick, so output and the month counter advance only on every second
        // call.
        calcu = !calcu;

        CityManage.settlement.Invoke();
        eggbtn.OneSecond();
        sopen.TimeReverse();
        effdurable.BonusTimeReverse();

        showcar.SecondRepair();

        if (calcu)
        {
            secondGo = (secondGo + 1) % 30;
            // Group 0 (seasons 0 to 2) adds six times the milk speed, group 2 adds six times the
            // ice speed, and any other group adds one of each.
            int p = Mathf.RoundToInt(CityData.city_c.city[0].season / 3);
            if (p == 0)
            {
                CumulativeMilk += 6f * (float)CityData.city_c.city[0].milk_speed;
            }
            else if (p == 2)
            {
                CumulativeIce += 6f * (float)CityData.city_c.city[0].ice_speed;
            }
            else
            {
                CumulativeIce += 1f * (float)CityData.city_c.city[0].ice_speed;
                CumulativeMilk += 1f * (float)CityData.city_c.city[0].milk_speed;
            }
            if (secondGo == 29)
            {
                NextMonth();
            }
        }
    }
    public void MilkIceSave(int milkl, int icel, out float a1, out float a2)
    {
        int sused = StUnlock.GetStationUsedCount();
        // A bonus of 0.5 or less is forced to 1 before it multiplies the payout.
        if ((float)CityData.city_c.city[0].milk_bonus <= 0.5f)
        {
            CityData.city_c.city[0].milk_bonus = 1;
        }
        if ((float)CityData.city_c.city[0].ice_bonus <= 0.5f)
        {
            CityData.city_c.city[0].ice_bonus = 1;
        }
        // The loop includes index sused itself, so it pays sused + 1 stations.
        for (int i = 0; i <= sused; i++)
        {
            CityData.city_c.Stations[i].coin_milk += Mathf.RoundToInt(milkl * CumulativeMilk * (float)CityData.city_c.city[0].milk_bonus);
            CityData.city_c.Stations[i].coin_ice += Mathf.RoundToInt(icel * CumulativeIce * (float)CityData.city_c.city[0].ice_bonus);
        }
        // a1 and a2 return the accumulated amounts times the bonus, without the milkl and icel
        // factors; the accumulators then restart from zero.
        a1 = CumulativeMilk * (float)CityData.city_c.city[0].milk_bonus;
        a2 = CumulativeIce * (float)CityData.city_c.city[0].ice_bonus;
        CumulativeMilk = 0;
        CumulativeIce = 0;
    }

    void NextMonth()
    {
        CityData.city_c.city[0].season = (CityData.city_c.city[0].season + 1) % 12;
        month.text = (CityData.city_c.city[0].season + 1).ToString();
        MonthChanged(Mathf.RoundToInt((CityData.city_c.city[0].season + 1) / 3));
        JudgeAutoEggGet();
    }

    void JudgeAutoEggGet()
    {
        if (Egg_AutoGet == CityData.city_c.city[0].season % 3)
        {
            //egg auto
            Train.eggAuto.Invoke();
        }
    }

    public void MonthChanged(int m)
    {
        // ss starts at -1, so the first call always applies its group; later calls change visuals
        // only when the group differs.
        if (ss != m)
        {
            ss = m;
            SeasonEffect(ss);
        }
    }

    void SeasonEffect(int t)
    {
        t = t % 4;
        shows.sprite = seas[t];
        // Hides the previous group's particles before showing the current one; for example, t = 0
        // disables index 3.
        particles[(t + 3) % 4].gameObject.SetActive(false);
        particles[t].gameObject.SetActive(true);
        particles[t].Play();
    }
}
