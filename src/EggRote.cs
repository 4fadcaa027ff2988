/*
 * On start, tweens the egg's rotation toward a z angle of 180 over 1.5 seconds with linear easing,
 * repeating 1000 times.
 */
using DG.Tweening;
using UnityEngine;

public class EggRote : MonoBehaviour
{
    public Transform egg;
    Tween tegg;
    void Start()
    {
        SpecialShowEgg();
    }
    void SpecialShowEgg()
    {
        tegg = DOTween.To(() => { return egg.transform.rotation; }, x => egg.transform.rotation = x, new Vector3(0, 0, 180), 1.5f).SetEase(Ease.Linear).SetLoops(1000);

    }
    void EggClick()
    {
    }
    // Update is called once per frame
    void Update()
    {

    }
}
