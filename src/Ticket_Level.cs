/*
 * Runs the ticket upgrade button. Cost grows with ticket_level raised to the power 1.2, times 100.
 * The ticket price uses the same rounded power, times 5. A click spends coins only when
 * affordable, raises the level, recomputes and plays particles. TicketLevel is static and is read
 * through GetTicketPrice.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ticket_Level : MonoBehaviour {
    public Text ticket_level;
    private static int TicketLevel;
    private int Cost_CoinLevel;
    public ParticleSystem partical;
    public Image t;
    public Sprite[] sr;
    public Text risenVal;

    // Start is called before the first frame update
    private void Start() {
        GetComponent<Button>().onClick.AddListener(ClickRisenLevel);

        CulCostCoin_TicketLevel();
    }

    /// <summary>
    /// Shows sr[0] while the city can pay the current cost and sr[1] otherwise.
    /// </summary>
    public void Chain_TicketLevel() {
        if (CityData.city_c.city[0].coin >= Cost_CoinLevel) {
            t.sprite = sr[0];
        } else {
            t.sprite = sr[1];
        }
    }

    public static int GetTicketPrice() {
        return TicketLevel;
    }

    public void ClickRisenLevel() {
        if (CityData.city_c.city[0].coin >= Cost_CoinLevel) {
            CoinControl.coinAdd(-Cost_CoinLevel);
            CityData.city_c.city[0].ticket_level++;
            CulCostCoin_TicketLevel();
            LevelUp();
        }
    }

    public void LevelUp() {
        partical.Play();
    }

    private void CulCostCoin_TicketLevel() {
        // At level 3, 3^1.2 is about 3.74 and rounds to 4, so the cost is 400 and the price is 20.
        Cost_CoinLevel = Mathf.RoundToInt(Mathf.Pow(CityData.city_c.city[0].ticket_level, 1.2f)) * 100;
        ticket_level.text = Cost_CoinLevel.ToString();
        TicketLevel = Mathf.RoundToInt(Mathf.Pow(CityData.city_c.city[0].ticket_level, 1.2f)) * 5;
        risenVal.text = TicketLevel.ToString() + "$";
    }
}
