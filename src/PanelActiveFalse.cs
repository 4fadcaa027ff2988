using UnityEngine;

/// <summary>
/// Hides every object in arr while this object is enabled and shows them all again when it is
/// disabled.
/// </summary>
public class PanelActiveFalse : MonoBehaviour {
    public GameObject[] arr;

    private void OnEnable() {
        for (int i = 0; i < arr.Length; i++) {
            arr[i].SetActive(false);
        }
    }

    private void OnDisable() {
        for (int i = 0; i < arr.Length; i++) {
            arr[i].SetActive(true);
        }
    }

    private void Update() {
    }
}
