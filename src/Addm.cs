using UnityEngine;
using DG.Tweening;
/// <summary>
/// Assigns m to every MeshRenderer under this object, including its own. Inactive children are
/// skipped.
/// </summary>
public class Addm : MonoBehaviour
{
    public Material m;
    // Use this for initialization
    void Start()
    {
        MeshRenderer[] t2 = transform.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < t2.Length; i++)
        {
            // Setting material replaces only the first slot on renderers that have several.
            t2[i].material = m;
        }


    }

    // Update is called once per frame
    void Update()
    {

    }
}
