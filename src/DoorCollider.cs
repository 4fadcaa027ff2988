/*
 * Door trigger that boards and unboards passengers by tag. A waiting PersonOutside is retagged
 * Person, given a two-point walk path, passed to Train.GetOnDetection and credited a fare. A
 * Person re-entering only gets a new path, and a PersonInside goes to Train.GetOutDetection and
 * then CityManage.recycleWaiting.
 */
using UnityEngine;
using DG.Tweening;
public class DoorCollider : MonoBehaviour
{
    public Transform left;
    public Transform right;
    public Train tr;
    public UITicketShow uiticket;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.CompareTag("PersonOutside"))
        {
            // Retagging first sends any later entry through the Person branch, so the fare is
            // credited once per boarding.
            other.transform.tag = "Person";
            //上车
            SetOnTrain(other);
            Person p = other.GetComponent<Person>();
            //通知成员计算锁定
            Train.GetOnDetection(p);
            AddTicketCoin(p);
        }
        else if (other.transform.CompareTag("Person"))
        {
            SetOnTrain(other);
        }
        else if (other.transform.CompareTag("PersonInside"))
        {
            //下车
            Person p = other.GetComponent<Person>();
            Train.GetOutDetection(p);
            CityManage.recycleWaiting(p);

        }
    }
    //增加金币
    private void AddTicketCoin(Person p)
    {
        int cc = StUnlock.GetStationUsedCount();
        // Random.Range with ints excludes the maximum, so rr runs from 0 to cc - 1.
        int rr = UnityEngine.Random.Range(0, cc);
        //增加票价
        int leftPrice = Ticket_Level.GetTicketPrice();
        int tm = Ticket_Max.GetTicketMax();
        //票价
        int ticket = leftPrice + Mathf.RoundToInt(rr * (tm - leftPrice) / (float)cc);
        int nn;
        if (tr.GetBonusIf())
        {
            // With the bonus active, the fare is multiplied by the city ticket bonus and then by
            // the bonus of the car in use (using_car is 1-based).
            nn = Mathf.RoundToInt(ticket * (float)CityData.city_c.city[0].ticket_bonus * (float)CityData.city_c.Subways[CityData.city_c.city[0].using_car - 1].bonus);
        }
        else
        {
            nn = Mathf.RoundToInt(ticket * (float)CityData.city_c.city[0].ticket_bonus);
        }
        CoinControl.coinAdd(nn);
        StationOpen.ticketAdd(nn);
        // The second argument flags the highest possible draw, rr = cc - 1.
        uiticket.NewTicketShow(nn, rr >= cc - 1);
    }
    private void ShowTicket(Person p, int t)
    {
        p.ShowTicketBuy(t);
    }

    private void SetOnTrain(Collider other)
    {
        Person p = other.GetComponent<Person>();
        p.path.Clear();
        // The first waypoint's z is the door's z minus 0.3, kept within [-0.85, 0.3]; for example,
        // a door z of 0.5 gives 0.2.
        float z = Mathf.Clamp((transform.position.z - 0.3f), -0.85f, 0.3f);
        Vector3 nn = new Vector3((other.transform.position.x + transform.position.x) / 2, other.transform.position.y, z);
        p.path.Clear();
        p.path.Add(nn);
        float t = UnityEngine.Random.Range(-1.4f, 1.4f);
        float t2 = UnityEngine.Random.Range(-0.6f, 0.2f);
        // The second waypoint takes a random x within 1.4 of the parent's x and a random absolute
        // z in [-0.6, 0.2].
        Vector3 n2 = new Vector3(t + transform.parent.position.x, other.transform.position.y, t2);
        p.path.Add(n2);
    }
}
