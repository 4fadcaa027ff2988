/*
 * Runs the ice upgrade button. Cost and the ice value grow with ice_level raised to the power 1.2.
 * Clicking spends coins only when the city has enough, raises the level, recomputes both values
 * and plays particles. iceL is static, so GetIceL gives the same value from every instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ice_Level : MonoBehaviour {
    public Text ice_level;
    private static int iceL;
    private int Cost_ice;
    public ParticleSystem partical;
    public Image t;
    public Sprite[] sr;
    public Text risenIce;

    // Start is called before the first frame update
    private void Start() {
        GetComponent<Button>().onClick.AddListener(ClickRisen_Ice);

        CulCostCoin_Ice();
    }

    /// <summary>
    /// Shows sr[0] when the current cost is affordable and sr[1] when it is not.
    /// </summary>
    public void Chain_IceLevel() {
        if (CityData.city_c.city[0].coin >= Cost_ice) {
            t.sprite = sr[0];
        } else {
            t.sprite = sr[1];
        }
    }

    public static int GetIceL() {
        return iceL;
    }

    public void ClickRisen_Ice() {
        if (CityData.city_c.city[0].coin >= Cost_ice) {
            CoinControl.coinAdd(-Cost_ice);
            CityData.city_c.city[0].ice_level++;
            CulCostCoin_Ice();
            LevelUp();
        }
    }

    public void LevelUp() {
        partical.Play();
    }

    private void CulCostCoin_Ice() {
        // At level 4, 4^1.2 is about 5.28 and rounds to 5, so the cost is 500 and iceL is 15; at
        // level 0 both are 0.
        Cost_ice = Mathf.RoundToInt(Mathf.Pow(CityData.city_c.city[0].ice_level, 1.2f)) * 100;
        Debug.Log(Cost_ice);
        ice_level.text = Cost_ice.ToString();
        iceL = Mathf.RoundToInt(Mathf.Pow(CityData.city_c.city[0].ice_level, 1.2f)) * 3;
        risenIce.text = iceL.ToString() + "$";
    }
}
