/*
 * On Start, makes one CarGrid card per entry in CityData.city_c.Subways under layH and widens layH
 * to fit the row.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreatCardGrids : MonoBehaviour {
    public CarGrid gr;

    public Transform layH;

    private void Start() {
        CreatGridCard();
    }

    private void CreatGridCard() {
        RectTransform tr = layH.GetComponent<RectTransform>();
        // Each card takes 200 width with 50 between cards plus 100 extra: 3 subways give 2*50 +
        // 3*200 + 100 = 800.
        int num = (CityData.city_c.Subways.Length - 1) * 50 + CityData.city_c.Subways.Length * 200 + 100;
        tr.sizeDelta = new Vector2(num, 169.5f);
        for (int i = 0; i < CityData.city_c.Subways.Length; i++) {
            GameObject obj = Instantiate(gr.gameObject, layH.transform.position, layH.rotation);
            // car_T is set before the clone's Start runs, because Start only runs before the
            // clone's first frame.
            obj.GetComponent<CarGrid>().car_T = CityData.city_c.Subways[i];
            obj.transform.parent = layH.transform;
            obj.transform.localScale = new Vector3(1, 1, 1);
        }
    }
}
