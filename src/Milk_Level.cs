/*
 * Runs the milk upgrade button. Cost and the milk value grow with milk_level raised to the power
 * 1.2. A click spends coins only when affordable, raises the level, recomputes both values and
 * plays particles. milkL is static and is shared through GetMilkl.
 */
using UnityEngine;
using UnityEngine.UI;

public class Milk_Level : MonoBehaviour {
    public Text milk_level;
    private static int milkL;

    private int Cost_milk;
    public ParticleSystem partical;
    public Image t;
    public Sprite[] sr;
    public Text risenValue;

    // Start is called before the first frame update
    private void Start() {
        GetComponent<Button>().onClick.AddListener(ClickRisen_Milk);

        CulCostCoin_Milk();
    }

    /// <summary>
    /// Picks sr[0] when the city's coins cover the current cost and sr[1] when they do not.
    /// </summary>
    public void Chain_MilkLevel() {
        if (CityData.city_c.city[0].coin >= Cost_milk) {
            t.sprite = sr[0];
        } else {
            t.sprite = sr[1];
        }
    }

    public static int GetMilkl() {
        return milkL;
    }

    public void ClickRisen_Milk() {
        if (CityData.city_c.city[0].coin >= Cost_milk) {
            CoinControl.coinAdd(-Cost_milk);
            CityData.city_c.city[0].milk_level++;
            CulCostCoin_Milk();
            LevelUp();
        }
    }

    public void LevelUp() {
        partical.Play();
    }

    private void CulCostCoin_Milk() {
        // At level 2, 2^1.2 is about 2.30 and rounds to 2, so the cost is 200 and milkL is 6; at
        // level 10 it rounds to 16, giving 1600 and 48.
        Cost_milk = Mathf.RoundToInt(Mathf.Pow(CityData.city_c.city[0].milk_level, 1.2f)) * 100;
        milk_level.text = Cost_milk.ToString();
        milkL = Mathf.RoundToInt(Mathf.Pow(CityData.city_c.city[0].milk_level, 1.2f)) * 3;
        risenValue.text = milkL.ToString() + "$";
    }
}
