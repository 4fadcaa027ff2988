/*
 * On Start, instantiates every prefab in t1 at the world origin, gives each copy its prefab's name
 * instead of the (Clone) suffix, and parents it here.
 */
using UnityEngine;
using DG.Tweening;
public class ChangeModel : MonoBehaviour
{
    public GameObject[] t1;
    // Use this for initialization
    void Start()
    {
        ChangingPaste();
    }
    private void ChangingPaste()
    {
        for (int i = 0; i < t1.Length; i++)
        {
            GameObject car = Instantiate(t1[i], Vector3.zero, Quaternion.identity);
            car.transform.name = t1[i].transform.name;
            car.transform.SetParent(transform);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
