/*
 * On Start, renames itself to dashes and lays 30 copies of trc 2.43 units apart along world x,
 * spanning 70.47 units, all parented here.
 */
using UnityEngine;
using DG.Tweening;

public class CreatTracks : MonoBehaviour
{
    public GameObject trc;
    // Use this for initialization
    void Start()
    {
        transform.name = "------------";
        for (int i = 0; i < 30; i++)
        {
            Vector3 n1 = new Vector3(transform.position.x + i * 2.43f, transform.position.y, transform.position.z);
            GameObject g = Instantiate(trc, n1, transform.rotation);
            g.transform.SetParent(transform);
        }
    }
}
