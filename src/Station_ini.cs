/*
 * Unlike the storage classes, this carries no Serializable attribute.
 */
using UnityEngine;
public class Station_ini
{
    public int id;

    public int coin;//收集列车金币
    public double personNumber; //乘客倍数
}
