using UnityEngine;
using DG.Tweening;

/// <summary>
/// A trail that flies from this object to the experience display when the car gains experience.
/// </summary>
public class ExpTrailEff : MonoBehaviour
{
    public Transform trail;
    public Transform target;

    public void FlyExp()
    {
        trail.position = transform.position;
        trail.gameObject.SetActive(true);
        Tweener t = DOTween.To(() => trail.position, x => trail.position = x, target.position, 0.6f);
        t.OnComplete(() => trail.gameObject.SetActive(false));
    }
}
