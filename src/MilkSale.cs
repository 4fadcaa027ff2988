/*
 * Shows the milk coins stored at the current station along with a popup for the latest addition,
 * and moves them to the player's coins when selected.
 */
using UnityEngine;
using DG.Tweening;

public class MilkSale : MonoBehaviour
{
    public TextMesh milksale;
    public DOTweenAnimation tw;
    public TextMesh milkcount;
    public GameObject coinScaler;
    public TextMesh Tmsh;
    // Start is called before the first frame update
    void Start()
    { tw = milksale.GetComponent<DOTweenAnimation>();
    }

    public void ChangeMilk(int m,int m_add) {
       
        // A zero or negative addition leaves the popup as it is; the count text is always
        // refreshed.
        if (m_add > 0)
        {
            milksale.gameObject.SetActive(true);
            tw.DORestart();
            milksale.text = m_add.ToString();
        }
        milkcount.text = m.ToString();
    }
    public void MilkDisable() {
        milksale.gameObject.SetActive(false);
    }
    public void MilkCoinSelect() {
        // The count text set by ChangeMilk is parsed, credited in full and subtracted from the
        // station's coin_milk, with a floor of 0.
        int CoinAdd = int.Parse(milkcount.text);
        Tmsh.text = milkcount.text;
        CoinControl.coinAdd(CoinAdd);
        StationOpen.milkAdd(CoinAdd);
        CoinScaler();
        CityData.city_c.Stations[CityData.city_c.city[0].using_site - 1].coin_milk -= CoinAdd;
        if (CityData.city_c.Stations[CityData.city_c.city[0].using_site - 1].coin_milk < 0) {
            CityData.city_c.Stations[CityData.city_c.city[0].using_site - 1].coin_milk = 0;
        }
    }
    void CoinScaler() {
        coinScaler.SetActive(true);
    }
}
