/*
 * Shows a level-up popup for the car in use. UsingCarExpAdd adds experience to the Subways entry
 * picked by the 1-based using_car of city[0]. Once the threshold is reached it calls
 * UsingCarLevelUp, which raises the level, refills durability to a new maximum, fills the texts
 * and sprite, and activates the panel. OnEnable then closes the panel after 4 seconds.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class RisenLevel : MonoBehaviour
{
    public Image image_car;
    public Text car_name;
    public Text car_durable;
    public Text car_drableAdd;
    public Text car_level;

    public Image [] btns;
    Tweener closing;

    // Use this for initialization
    void Start()
    {
        // Buttons are added at runtime, so btns needs at least two images: the first closes the
        // panel, the second switches to panel 3.
        btns[0].gameObject.AddComponent<Button>().onClick.AddListener(Back);
        btns[1].gameObject.AddComponent<Button>().onClick.AddListener(TurnPanelCar);
    }
    //入场动画
    void OnEnable()
    {
        // A tween from the current position to itself moves nothing; it only serves as a 4-second
        // timer that closes the panel on completion. The timer of an earlier opening is killed.
        DOTween.Kill(closing);
        closing = DOTween.To(()=>this.transform.position,(x)=>this.transform.position = x,transform.position,4f).OnComplete(Back);
    }
    //返回
    void Back ()
    {
        gameObject.SetActive(false);
    }
    void TurnPanelCar ()
    {
        UIPanelControl.changePanel(3);
    }
    // Update is called once per frame
    void Update()
    {
    }

    public void UsingCarExpAdd (int t1)
    {
        CityData.city_c.Subways [CityData.city_c.city [0].using_car-1].exp += t1;
        // At most one level is gained per call, and any surplus stays as exp. Level 1 needs
        // 50*(1-1)+5500 = 5500; level 4 needs 50*(8-1)+5500 = 5850.
        int need = 50 * ((int)Mathf.Pow (CityData.city_c.Subways [CityData.city_c.city [0].using_car - 1].level, 1.5f) - 1) + 5500;
        if (CityData.city_c.Subways [CityData.city_c.city [0].using_car - 1].exp >= need) {
            CityData.city_c.Subways [CityData.city_c.city [0].using_car - 1].exp -= need;
            UsingCarLevelUp(need);
        }
    }

    void UsingCarLevelUp (int need)
    {
        CityData.city_c.Subways [CityData.city_c.city [0].using_car - 1].level ++;
        // The cast truncates before subtracting. Reaching level 2 gives 50*(2-1)+550 = 600 and
        // level 1 gives 550, so the panel shows +50.
        int next_level = 50 * ((int)Mathf.Pow (CityData.city_c.Subways [CityData.city_c.city [0].using_car - 1].level, 1.3f) - 1) + 550;
        int cur_level = 50 * ((int)Mathf.Pow (CityData.city_c.Subways [CityData.city_c.city [0].using_car - 1].level-1, 1.3f) - 1) + 550;
        CityData.city_c.Subways [CityData.city_c.city [0].using_car - 1].durable_max = next_level;
        CityData.city_c.Subways [CityData.city_c.city [0].using_car - 1].durable = next_level;
        int spriteId = CityData.city_c.Subways [CityData.city_c.city [0].using_car - 1].spriteId;
        Sprite t1 = Resources.Load<Sprite>("car/" + spriteId);
        if (t1 != null)
        {
            image_car.sprite = t1;
        }
        car_name.text = CityData.city_c.Subways [CityData.city_c.city [0].using_car - 1].name;
        car_level.text = "LV" + CityData.city_c.Subways [CityData.city_c.city [0].using_car - 1].level;
        car_durable.text = next_level.ToString ();
        car_drableAdd.text = "+"+(next_level - cur_level);
        gameObject.SetActive(true);
    }
}
