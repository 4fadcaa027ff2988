/*
 * Only holds an inspector-set GameObject array named line, with no behaviour of its own.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Site : MonoBehaviour
{
    public GameObject[] line;

}
