/*
 * Holds the four loaded tables in one static shared instance, city_c.
 */
using UnityEngine;
using LitJson;
[System.Serializable]
public class CityData
{
    public Subway_storage[] Subways;
    public Station_storage[] Stations;
    public BonusCard[] Cards;
    public City[] city;

    public static CityData city_c = new CityData();
}
