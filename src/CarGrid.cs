/*
 * Runs one car card in a horizontal list. Start caches the card's rect transforms, loads the car
 * sprite from Resources at "car/" plus spriteId, refills durability for cars not yet used, adds a
 * click button and selects the card at once if its car is the one in use. Every FixedUpdate step
 * after that rescales the card by its distance from the centre, refreshes the used or unused icons
 * and the durability fill, and switches the background when durability runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarGrid : MonoBehaviour {
    private RectTransform tr, tr1, tr2, tr3, tr4;
    public Subway_storage car_T;
    public Sprite[] ussp;
    public Image i1, i2, i3;
    private bool isBig;
    public Image isnowsp;
    private Image self;
    public Sprite[] sels;

    private void Start() {
        self = GetComponent<Image>();
        tr = GetComponent<RectTransform>();
        tr1 = i1.GetComponent<RectTransform>();
        tr2 = i2.GetComponent<RectTransform>();
        tr3 = i3.GetComponent<RectTransform>();
        tr4 = isnowsp.GetComponent<RectTransform>();
        Sprite sp = Resources.Load<Sprite>("car/" + car_T.spriteId);
        // A car that has not been used yet always shows full durability.
        if (!car_T.used) {
            car_T.durable = car_T.durable_max;
        }
        IfAutoShowThis();
        if (sp != null) {
            i2.GetComponent<Image>().sprite = sp;
        }
        gameObject.AddComponent<Button>().onClick.AddListener(ClickThis);
    }

    private void OnEnable() {

    }
    private void IfAutoShowThis() {
        // Only the card whose car id matches the city's using_car is selected when it starts.
        if (car_T != null && CityData.city_c.city[0].using_car == car_T.id) {
            ClickThis();
        }
    }

    public void ClickThis() {
        ShowCar.clicklookthis(this);
    }

    public void SetSelf() {

        if (car_T.used) {
            i1.gameObject.SetActive(true);
            i2.gameObject.SetActive(true);
            i3.gameObject.SetActive(false);
            // Among used cars, the card for the car in use gets ussp[0]; the others get ussp[1].
            if (CityData.city_c.city[0].using_car == car_T.id) {
                i1.sprite = ussp[0];
                transform.name = "this is";

            } else {
                i1.sprite = ussp[1];
                transform.name = "sss";
            }
        } else {
            i3.gameObject.SetActive(true);
            i2.gameObject.SetActive(true);
            i1.gameObject.SetActive(false);

        }
        // The float cast makes the division fractional, so 30 of 60 durability fills half the bar.
        isnowsp.fillAmount = (float)car_T.durable / car_T.durable_max;
    }

    private void FixedUpdate() {
        SetSize();
        SetSelf();
        // This runs after SetSelf on every step, so an empty car keeps sels[1] even after
        // SetNowUsing picks another sprite.
        if (car_T.durable <= 0) {
            self.sprite = sels[1];
        }
    }

    private void SetSize() {
        if (transform.parent != null) {
            // Scale y falls with distance from world x 1000 and stays between 0.7 and 1: at x
            // 1000.8, x is 0.2 and y is 0.8; anything 1.2 or more away clamps to 0.7.
            float x = Mathf.Abs(transform.position.x - 1000f) / 4f;

            float y = 1 - Mathf.Clamp(x, 0, 0.3f) * 1;
            // y reaches 0.9 only within 0.4 units of x 1000, so the card nearest the centre
            // reports itself to ShowCar.
            if (y >= 0.9f) {
                ShowCar.lookatthis(this);
                isBig = true;
            }
            tr.sizeDelta = new Vector2(225f * y, 177f * y);
            tr1.sizeDelta = new Vector2(40f * y, 44f * y);
            i1.transform.localPosition = new Vector3(73f * y, -53f * y, 0);
            tr2.sizeDelta = new Vector2(251f * y, 270 * y);
            tr3.sizeDelta = new Vector2(55f * y, 55f * y);
            tr4.sizeDelta = new Vector2(205f * y, 155f * y);
        }


    }


    public void SetNowUsing(bool b) {
        isnowsp.gameObject.SetActive(true);
        isBig = b;
        if (isBig) {
            self.sprite = sels[2];
        } else {
            self.sprite = sels[0];
        }
    }

}
