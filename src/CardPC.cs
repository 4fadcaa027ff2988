/*
 * Empty component whose per-frame Update does nothing.
 */
using UnityEngine;

public class CardPC : MonoBehaviour
{
    private void Update()
    {
    }
}
