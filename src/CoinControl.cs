/*
 * Owns the coin balance stored in CityData. OnEnable points the static coinAdd delegate at this
 * instance alone. Each call adds a signed amount but refuses any change that would make the
 * balance negative. After a change it starts the Cumulative counter rolling toward the new value
 * and asks the ice, milk, ticket and car-buy panels to refresh.
 */
using DG.Tweening;
using UnityEngine;


public class CoinControl : MonoBehaviour
{
    Cumulative cal;
    public delegate void Num(int t);
    public static Num coinAdd;
    public Milk_Level milklevelc;
    public Ice_Level icelevelc;
    public Ticket_Max ticketmaxc;
    public Ticket_Level ticketc;
    public ShowCar showcar;


    void Awake()
    {
        cal = GetComponent<Cumulative>();
    }
    private void OnEnable()
    {
        // Clearing before adding leaves exactly one handler even after the object is enabled
        // repeatedly.
        coinAdd = null;
        coinAdd += new Num(CoinAdd);
        cal.RollIntoCoin();
    }
    // Start is called before the first frame update
    void Start()
    {
        cal.RollIntoCoin();
    }

    void CoinAdd(int t)
    {
        if (CityData.city_c.city[0].coin + t >= 0)
        {
            CityData.city_c.city[0].coin += t;
            if (CityData.city_c.city[0].coin != cal.nowCoin)
            {
                cal.RollIntoCoin();
            }
            Chain();
        }
        else
        {
            Debug.Log(CityData.city_c.city[0].coin + "  coin add is one error!!! coin will be <0");
        }
    }
    void Chain()
    {
        icelevelc.Chain_IceLevel();
        milklevelc.Chain_MilkLevel();
        ticketmaxc.Chain_TicketMax();
        ticketc.Chain_TicketLevel();

        showcar.Chain_CarBuy();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
