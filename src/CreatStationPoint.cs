/*
 * Builds a horizontal strip of StationPoint markers under the image t, one per entry in
 * CityData.city_c.Stations, and highlights the station the train is at. ComeOnStation moves the
 * highlight from the previous marker to the new one and sets a scroll target, which Update eases
 * the scrollbar toward each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class CreatStationPoint : MonoBehaviour
{
    public StationPoint p;
    public Image t;
    public Scrollbar stBar;
    List<StationPoint> stLine;
    StationPoint ns;
    bool roll = false;
    float rollValue;
    public RectTransform content_image;
    // Use this for initialization
    void Awake()
    {
        stLine = new List<StationPoint>();
        CreatPoint();
        // Content width is 60 per station (20 stations give 1200), although the markers themselves
        // are spaced 76 apart.
        content_image.sizeDelta = new Vector2(60 * CityData.city_c.Stations.Length, 40.5f);
        // using_site is taken as 1-based, since ComeOnStation reads stLine[t - 1].
        ComeOnStation(CityData.city_c.city[0].using_site);

    }
    public void ReStart()
    {
        // Reuses the markers made by CreatPoint, so stLine must already hold one marker per
        // station.
        for (int i = 0; i < CityData.city_c.Stations.Length; i++)
        {
            stLine[i].transform.SetParent(t.transform);
            // Integer division centres the row: 5 stations sit at -152, -76, 0, 76, 152, while 4
            // run from -152 to 76.
            stLine[i].GetComponent<RectTransform>().localPosition = new Vector3((i - CityData.city_c.Stations.Length / 2) * 76, 0);
            stLine[i].GetComponent<StationPoint>().SetPoint(CityData.city_c.Stations[i].id, CityData.city_c.Stations[i].used);

        }
    }
    int nn = 0;
    private void Next()    //test
    {
        nn++;
        int nz0 = Mathf.Clamp(nn, 1, stLine.Count);
        ComeOnStation(nz0);
    }

    private void CreatPoint()
    {
        for (int i = 0; i < CityData.city_c.Stations.Length; i++)
        {
            GameObject p2 = Instantiate(p.gameObject, Vector3.zero, Quaternion.identity);
            stLine.Add(p2.GetComponent<StationPoint>());
            p2.transform.SetParent(t.transform);
            p2.transform.name = "point" + i;
            p2.GetComponent<RectTransform>().localPosition = new Vector3((i - CityData.city_c.Stations.Length / 2) * 76, 0);
            p2.GetComponent<StationPoint>().SetPoint(CityData.city_c.Stations[i].id, CityData.city_c.Stations[i].used);
        }
    }
    public void ComeOnStation(int t)
    {
        if (ns != null)
        {
            ns.TrainLeft();
        }
        ns = stLine[t - 1];
        ns.TrainComing();
        // The target grows with t and is pulled toward 0 for early stations: with 20 stations, t =
        // 10 gives 0.5 + 0.3 = 0.8, and t = 3 gives 0.15 - 0.4, clamped to 0.
        rollValue = Mathf.Clamp(t / (float)stLine.Count + (t - 7) * 0.1f, 0f, 1);
        roll = true;
    }
    //增加列表滑动
    // Update is called once per frame
    void Update()
    {
        if (roll)
        {
            if (Mathf.Abs(rollValue - stBar.value) >= 0.02f)
            {
                // Covers 5% of the remaining gap per frame (0 toward 0.8 goes 0.04, 0.078, ...)
                // and stops once within 0.02.
                stBar.value += (rollValue - stBar.value) * 0.05f;
            }
            else
            {
                roll = false;
            }
        }
    }
}
