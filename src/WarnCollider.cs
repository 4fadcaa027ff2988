/*
 * When an object tagged Train enters this trigger, asks CityManage to judge the stop and shows the
 * bellow button unless auto mode is on.
 */
using UnityEngine;

public class WarnCollider : MonoBehaviour {
    public CityManage citymanage;
    public Bellow bellow;
    //列车进入检测碰撞体时判断停车
    void OnTriggerEnter(Collider other)
    {

        if (other.transform.CompareTag("Train"))
        {
            citymanage.JudgingStop();
            bellow.SetBtnShow(!AutoModel.auto);
        }
      

    }

}
