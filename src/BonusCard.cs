/*
 * Serializable card record, filled from Card.json by LitJson matching JSON keys to these public
 * field names.
 */
using UnityEngine;
[System.Serializable]
public class BonusCard
{
    public int id;

    public int sprite_id;
    public bool used;
    
    
    public string name;
    public double milk_speed;
    public double milk_bonus;
    public double ticketmax_bonus;
    public double ice_speed;
    public double ice_bonus;
    public double ticket_max;
    public double ticket_bonus;
    public int egg_total;
    public int egg_have;
    public int sale_gem;
    public int jem;
    public int type;
    public int egg_rand;

}
