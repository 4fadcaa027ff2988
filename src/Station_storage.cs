using UnityEngine;
/// <summary>
/// Fields map by name to the keys in Stations.json. id is used to look up entries in the array.
/// </summary>
[System.Serializable]
public class Station_storage
{
    public int id;//站台ID用于查找数组
    public bool used;//是否开启
    public int coin_ice;//IcCmillk数量
    public int coin_milk;
    public int challenge_coin;//个人挑战记录
    public int challenge_milk;//产量
    public int challenge_ice;//产量2
    public int challenge_ticket;//Inspiration数量
    public int challenge_second;//用时
}
