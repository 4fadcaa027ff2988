/*
 * Every collider entering this trigger, of any tag, invokes CityManage.nextStation.
 */
using UnityEngine;
using DG.Tweening;
public class ChangeCollider : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {

        CityManage.nextStation.Invoke();
    }
}
