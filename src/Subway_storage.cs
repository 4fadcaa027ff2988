using UnityEngine;
/// <summary>
/// Fields map by name to the keys in Subways.json. Entry n-1 belongs to car id n. durable is
/// clamped to a cap that depends on the level.
/// </summary>
[System.Serializable]
public class Subway_storage
{
    public int id;//列车ID用于查找数组
    public bool used;//是否开启
    public int level;//等级
    public int type;//特长类型
    public int coin;//解锁需要的Coin
    public int jem;//解锁需求钻石数
    public int spLevel;//特长
    public int spOpen;
    public int station;//目的地
    public double bonus;//特长奖励
    public int exp;//经验
    public int durable;//耐久
    public int durable_max;//耐久上限
    public int using_card1;//使用中卡片1
    public int using_card2;//使用中卡片2
    public int spriteId;//图片ID
    public string name;//卡片名字
}
