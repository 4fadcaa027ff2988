/*
 * Shows the ice coins stored at the current station along with a popup for the latest addition,
 * and collects them into the player's coins when selected.
 */
using UnityEngine;
using DG.Tweening;

public class IceSale : MonoBehaviour
{
    public TextMesh icesale;
    DOTweenAnimation tw;
    public TextMesh icecount;
    public GameObject coinScaler;
    public TextMesh Tmsh;
    // Start is called before the first frame update
    void Start()
    {
        tw = icesale.GetComponent<DOTweenAnimation>();
    }

    public void ChangeIce(int m, int m_add)
    {
        // The popup appears and replays its animation only for a positive addition; the count
        // always shows m.
        if (m_add > 0)
        {
            icesale.gameObject.SetActive(true);
            tw.DORestart();
            icesale.text = m_add.ToString();
        }
        icecount.text = m.ToString();
    }
    public void IceDisable()
    {
        tw.gameObject.SetActive(false);
    }
    public void IceCoinSelect()
    {
        // Credits the whole displayed count, then takes it off the station's coin_ice, which is
        // floored at 0.
        int CoinAdd = int.Parse(icecount.text);
        Tmsh.text = icecount.text;
        CoinControl.coinAdd(CoinAdd);
        StationOpen.iceAdd(CoinAdd);
        CoinScaler();
        CityData.city_c.Stations[CityData.city_c.city[0].using_site-1].coin_ice -= CoinAdd;
        if (CityData.city_c.Stations[CityData.city_c.city[0].using_site - 1].coin_ice < 0) {
            CityData.city_c.Stations[CityData.city_c.city[0].using_site - 1].coin_ice = 0;
        }
    }
    void CoinScaler()
    {
        coinScaler.SetActive(true);
    }

}
