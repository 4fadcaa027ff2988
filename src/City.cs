/*
 * Serializable per-city progress record; Train reads city[0] for the active car, station and
 * season.
 */
using UnityEngine;
[System.Serializable]
public class City
{
    public string leftTime;
    public int coin;
    public int diamond;
    public int randTime;
    public int using_car;
    public int using_site;
    public int season;
    public int ticket_maxlevel;
    public int ticket_level;
    public int ice_level;
    public int milk_level;

    public double milk_bonus;
    public double ice_bonus;
    public double ticketmax_bonus;
    public double milk_speed;
    public double ice_speed;
    public double ticket_bonus;
}
