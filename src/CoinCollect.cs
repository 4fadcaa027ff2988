using UnityEngine;
using DG.Tweening;

/// <summary>
/// Flies copies of an icon from a point in the scene to the target (the egg button) and removes
/// them on arrival.
/// </summary>
public class CoinCollect : MonoBehaviour
{
    public GameObject icon;
    public Transform target;

    public void Collect(Vector3 from, int n)
    {
        for (int i = 0; i < n; i++)
        {
            GameObject c = Instantiate(icon, from, Quaternion.identity);
            Tweener t = DOTween.To(() => c.transform.position, x => c.transform.position = x, target.position, 0.8f);
            t.OnComplete(() => Destroy(c));
        }
    }
}
