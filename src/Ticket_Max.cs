using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The ticket price ceiling upgrade, twin of Ticket_Level on ticket_maxlevel. A fare lies between
/// the Ticket_Level price and this ceiling.
/// </summary>
public class Ticket_Max : MonoBehaviour
{
    public Text ticketmax_level;
    private static int TicketMax;
    private int Cost_CoinLevel;
    public ParticleSystem partical;
    public Image t;
    public Sprite[] sr;
    public Text risenVal;

    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(ClickRisenLevel);

        // The cost must exist before the first click or affordability check.
        CulCostCoin_TicketMax();
    }

    public void Chain_TicketMax()
    {
        // sr[0] is the affordable sprite, sr[1] the unaffordable one.
        if (CityData.city_c.city[0].coin >= Cost_CoinLevel)
        {
            t.sprite = sr[0];
        }
        else
        {
            t.sprite = sr[1];
        }
    }

    public static int GetTicketMax()
    {
        // The ceiling is scaled by the city's ticketmax bonus from cards.
        return Mathf.RoundToInt(TicketMax * (float)CityData.city_c.city[0].ticketmax_bonus);
    }

    public void ClickRisenLevel()
    {
        if (CityData.city_c.city[0].coin >= Cost_CoinLevel)
        {
            CoinControl.coinAdd(-Cost_CoinLevel);
            CityData.city_c.city[0].ticket_maxlevel++;
            CulCostCoin_TicketMax();
            LevelUp();
        }
    }

    public void LevelUp()
    {
        partical.Play();
    }

    private void CulCostCoin_TicketMax()
    {
        // Cost is the rounded level^1.2 times 100, and the ceiling the same times 10. Level 1
        // costs 100 for a ceiling of 10; level 2 costs 200 for 20.
        Cost_CoinLevel = Mathf.RoundToInt(Mathf.Pow(CityData.city_c.city[0].ticket_maxlevel, 1.2f)) * 100;
        ticketmax_level.text = Cost_CoinLevel.ToString();
        TicketMax = Mathf.RoundToInt(Mathf.Pow(CityData.city_c.city[0].ticket_maxlevel, 1.2f)) * 10;
        risenVal.text = GetTicketMax().ToString() + "$";
    }
}
