/*
 * Gives IsTouched as a public method with an empty body, so calling it does nothing.
 */
using UnityEngine;

public class TouchStart : MonoBehaviour {
    public void IsTouched() {


    }
}
