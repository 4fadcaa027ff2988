using UnityEngine;
using DG.Tweening;
/// <summary>
/// Has no code of its own; any effect comes from being attached.
/// </summary>
public class HelpCollider : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
