/*
 * Owns the diamond balance in CityData through the static gemAdd delegate, which OnEnable resets
 * to this instance alone. Each call adds a signed amount and logs amounts of 1000 or more in
 * either direction. It rejects changes that would make the balance negative. Otherwise it starts
 * GemCumulative rolling toward the new value and refreshes both egg buttons.
 */
using UnityEngine;

public class GemControl : MonoBehaviour
{
    GemCumulative cal;
    public delegate void gemNum(int t);
    public static gemNum gemAdd;
    public EggControl eggcontrol;
    void Awake()
    {
        cal = GetComponent<GemCumulative>();
    }
    private void OnEnable()
    {
        gemAdd = null;
        gemAdd += new gemNum(GemAdd);
        cal.RollIntoGem();
    }
    // Start is called before the first frame update
    void Start()
    {
        cal.RollIntoGem();
    }

    void GemAdd(int t)
    {
        if (Mathf.Abs(t) >= 1000)
        {
            Debug.Log("----------------------" + t);
        }
        if (CityData.city_c.city[0].diamond + t >= 0)
        {
            CityData.city_c.city[0].diamond += t;
            if (CityData.city_c.city[0].diamond != cal.nowGem)
            {
                cal.RollIntoGem();
            }
            Chain();
        }
        else
        {
            Debug.Log(CityData.city_c.city[0].diamond + "  coin add is one error!!! coin will be <0");
        }
    }
    void Chain()
    {
        eggcontrol.Chain_EggBtn1();
        eggcontrol.Chain_EggBtn2();
    }
}
