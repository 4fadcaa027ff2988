/*
 * Runs the station side of the game: which station is shown, the passengers queued on four lines,
 * stop grading and the milk and ice payout. Other objects reach it through static delegates that
 * Awake fills. nextStation moves the city to x = 50 and switches station, and reStation brings it
 * back to the origin. Recycled Person objects wait under waiting and are reused before new prefab
 * copies are made. The current station is CityData.city_c.city[0].using_site, a 1-based index into
 * stationGroup and Stations.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


public class CityManage : MonoBehaviour
{
    public GameObject[] stationGroup;
    public GameObject prefeb_person;
    public GameObject waiting;
    public GameObject stationNow;
    public Train tr;
    public MilkSale mSale;
    public IceSale iSale;
    public MonthSeason Mson;
    public delegate void Way(Vector3 door);
    public delegate void Call();
    public delegate void recycle(Person p);
    public static Way GoLeftDoor=null;
    public static Way GoRightDoor;
    public static Call nextStation;
    public static Call reStation;
    public static Call stationClean;
    public static Call clickStop;
    public static Call settlement;
    public static Call pauseCall ;
    public static Call playCall ;
    public static recycle recycleWaiting;
    private List<Person> waitingPerson;
    private Tweener TWstop;
    private int toward = 1;
    private bool PrepareNext = true;
    private bool gamePause_city;
    public GameObject stopClick;
    public GameObject[] line;
    public static int sceneCamera;
    bool first=true;

    /// <summary>
    /// Handlers are added with += here and taken off in OnDestroy, so a reload leaves no copy behind.
    /// </summary>
    void Awake()
    {
        GoLeftDoor += SetLeftDoor;
        GoRightDoor += SetRightDoor ;
        nextStation += NextStationSet;
        reStation += ReStation;
        recycleWaiting += RecycleWaiting;
        waitingPerson = new List<Person>();
        settlement += Settlement;
        stationClean += StationClean;
        clickStop += ClickTrainStop;
        pauseCall += PauseGame;
        playCall += PlayGame;

        StationWake(CityData.city_c.city [0].using_site);
    }
    void OnDestroy()
    {
        GoLeftDoor -= SetLeftDoor;
        GoRightDoor -= SetRightDoor;
        nextStation -= NextStationSet;
        reStation -= ReStation;
        recycleWaiting -= RecycleWaiting;
        settlement -= Settlement;
        stationClean -= StationClean;
        clickStop -= ClickTrainStop;
        pauseCall -= PauseGame;
        playCall -= PlayGame;
    }
    void PauseGame() {
       gamePause_city=true;
        TWstop?.Pause();
        tr.GamePause_Train();
    }
    void PlayGame() {
        gamePause_city=false;
        tr.PlayGame();
    }
    public void StationClean() {
        // Counts down because RecycleWaiting reparents each person under waiting, which removes it
        // from line[k], so the remaining lower indices stay valid.
        for (int k = line.Length-1; k >= 0; k--)
        {
            for (int i = line[k].transform.childCount-1; i >=0 ; i--)
            {
                Person pe = line[k].transform.GetChild(i).GetComponent<Person>();
                pe.GoHome();
                RecycleWaiting(pe);
            }
        }
    }
    /// <summary>
    /// GoHome tags the person PersonInside and walks it off, which also lets PersonStandStation
    /// accept it again.
    /// </summary>
    void RecycleWaiting(Person p) {
        waitingPerson.Add(p);
        p.transform.name = "+";
        p.transform.parent = waiting .transform;
        p.GoHome();
    }
    void Settlement() {
        int ML = Milk_Level.GetMilkl();
        int IL = Ice_Level.GetIceL();
        float mP,iP;
        // The popup shows level times multiplier, rounded: level 3 at 1.2 gives 3.6, shown as 4.
        // The count shows the station's stored coins.
        Mson.MilkIceSave(ML,IL,out mP,out iP);
        mSale.ChangeMilk(CityData.city_c.Stations[CityData.city_c.city[0].using_site - 1].coin_milk,Mathf.RoundToInt(ML *mP));
        iSale.ChangeIce(CityData.city_c.Stations[CityData.city_c.city[0].using_site-1].coin_ice, Mathf.RoundToInt(IL * iP));
    }
    void ReSettlement() {
        mSale.MilkDisable();
        iSale.IceDisable();
    }
    void SetLeftDoor(Vector3 v)
    {
        SetPosToWayPath(v, line[0]);
        SetPosToWayPath(v, line[1]);

    }
    void SetRightDoor(Vector3 v)
    {
        SetPosToWayPath(v, line[2]);
        SetPosToWayPath(v, line[3]);
    }
    void SetPosToWayPath(Vector3 v,GameObject l) {
        for (int i = 0; i < l.transform.childCount; i++)
        {

            l.transform.GetChild(i).SendMessage("SetGo", v);
        }
    }
    /// <summary>
    /// In manual mode the stop button is shown for the player; in auto mode the train stops itself.
    /// RepairForAway runs in both cases.
    /// </summary>
    public void JudgingStop() {
        if (!AutoModel.auto)
        {
            AutoStop();
            stopClick.gameObject.SetActive(true);
        }
        else {
            tr.Model_AutoStop();
        }
        tr.RepairForAway();

    }
    void AutoStop()
    {
        stopClick.gameObject.SetActive(false);
        if (!first) {
            first = false;
            tr.BadStop();
        }
    }
    public void ClickTrainStop() {
        TWstop?.Pause();
        tr.HandStopTrain();
        stopClick.gameObject.SetActive(false);
        // Grades by x gap between station and train: up to 0.1 perfect, 0.2 great, 0.4 good, else
        // bad; a gap of 0.15 gives great.
        if (Mathf.Abs(this.transform.position.x - tr.transform.position.x) <= 0.1f)
        {
            tr.PerfectStop();
        }
        else if (Mathf.Abs(this.transform.position.x - tr.transform.position.x) <= 0.2f)
        {
            tr.GreatStop();
        }
        else if (Mathf.Abs(this.transform.position.x - tr.transform.position.x) <= 0.4f)
        {
            tr.GoodStop();
        }
        else
        {
            tr.BadStop();
        }
    }
    void Wake() {
        StationWake(CityData.city_c.city[0].using_site);
    }
    void StationWake(int i) {
        if (stationNow != null)
        {
            stationNow.SetActive(false);
        }
        // Site 1 is stationGroup[0]. The previous station is hidden first, so one stays active.
        stationGroup[i-1].gameObject.SetActive(true);
        stationGroup[i-1].transform.localPosition = Vector3.zero;
        stationNow = stationGroup[i-1];
        LinePeople();

    }
    void LinePeople()
    {
        // Integer Random.Range excludes the max, so 10 to 39 people.
        int n=UnityEngine.Random .Range(10,40);
        tr.SetNextStationPersonCount(n);
        int n_rec = (n/4);
        n_rec = Mathf.Clamp(n_rec, 1, 10);
        for (int i = 0; i < n; i++)
        {
            int j = i % 4;
            Vector3 origin = line[j].transform.position + new Vector3(Random.Range(-0.3f, 0.3f), 0.1f, 0.1f * (i/4));
            Person p = PersonStandStation();
            p.GetComponent<Collider>().isTrigger = false;
            p.GetComponent<Rigidbody>().isKinematic = false;
            p.path.Clear();
            p.transform.tag = "PersonOutside";
            p.transform.name += i.ToString();
            p.transform.SetParent(line[j].transform) ;
            p.transform.position = origin;
            p.transform.forward = new Vector3(0, 0, -1);
            p.ChangeModel();
        }

    }
    Person PersonStandStation()
    {
        // Takes the oldest pooled person and drops a second entry if it was pooled twice. Only a
        // person not tagged PersonOutside is reused; otherwise, or with an empty pool, a fresh
        // copy is made.
        if (waitingPerson.Count > 0)
        {
            Person s = waitingPerson[0];
            waitingPerson.Remove(s);
            if (waitingPerson.Contains(s))
            {
                waitingPerson.Remove(s);
            }
            if (s != null&&!s.transform.CompareTag("PersonOutside")) {
                return s;
            }
        }
        GameObject pl = Instantiate(prefeb_person, Vector3.zero, Quaternion.identity);
        return pl.GetComponent<Person>();
    }
    public void NextStationSet()
    {
     // PrepareNext makes the switch run once per departure; ReStation sets it back only after the
     // city has moved at least 10 units in x.
     if (PrepareNext)
        {
            PrepareNext = false;
            ReSettlement();
            this.transform.position = new Vector3(50, 0, 0);
            JudgeChangeSite();

        }
    }
    /// <summary>
    /// Returns the next 1-based site, bouncing between the ends of the used stations: Stations[s]
    /// is the station after site s, and Stations[s-2] is the one before it. With three used
    /// stations, moving forward at site 3, toward flips to -1 and site 2 is returned.
    /// </summary>
    int JudgeNextSite()
    {
        int s = CityData.city_c.city[0].using_site;
        if (toward == 1)
        {
            if (CityData.city_c.Stations.Length <= s)
            {
                toward = -1;
                return s - 1;
            }
            else
            {

                if (CityData.city_c.Stations[s].used)
                {
                    return s+1;
                }
                else
                {
                    toward = -1;
                    return s - 1;
                }
            }
        }
        else
        {
            if (s <= 1)
            {
                toward = 1;
                return s + 1;
            }
            if (CityData.city_c.Stations[s-2].used)
            {
                return s-1;
            }
            else
            {
                toward = 1;
                return s + 1;
            }
        }
    }
    void JudgeChangeSite()
    {
        int s = JudgeNextSite();
        // Writes the site back before StationWake so Settlement and the sale classes read the new
        // station.
        CityData.city_c.city[0].using_site = s;
        StationWake(s);

    }
    void ReStation() {
        AutoStop();
        TWstop?.Pause();
        if (this.transform.position.x >= 10)
        {
            this.transform.position = Vector3.zero;
            PrepareNext = true;
        }
    }
    private void Update()
    {
    }
}
