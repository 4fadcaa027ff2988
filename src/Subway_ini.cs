using UnityEngine;
/// <summary>
/// Per-car setup values. personNumber is the number of riders per boarding.
/// </summary>
public class Subway_ini
{
    public int id;
    public bool CanUse;//是否开启
    public int level;//等级
    public int coin;//解锁需要的Coin
    
    public int type;//特长类型
    public double bonus;//特长奖励
    public int personNumber;//单次上车人数
}
