/*
 * Shows a newly gained car. Enabling puts the camera in state 1 and the canvas in mode 1, and
 * disabling restores both and hides the car model that was shown. NewCarIs marks the car used and
 * pops its model from 0.1 scale to 1.1 over 0.75s, then chains Tween2 and Tween3 to settle it at
 * 0.9 and then 1, each over 0.4s.
 */
using UnityEngine;
using DG.Tweening;

public class NewCarGet : MonoBehaviour {
    public GameObject[] carsObj;
    private Subway_storage th;
    private Tweener t1;
    public CameraC camc;

    // Start is called before the first frame update
    private void Start() {
    }

    private void OnEnable() {
        camc.ChangeCameraState(1);
        camc.CanvasMode1();
    }

    private void OnDisable() {
        camc.CanvasMode0();
        camc.ChangeCameraState(0);
        // This assumes NewCarIs has already set th.
        carsObj[th.id - 1].gameObject.SetActive(false);
    }

    private void Tween2() {
        Tweener t2 = DOTween.To(() => carsObj[th.id - 1].transform.localScale,
           x => carsObj[th.id - 1].transform.localScale = x, new Vector3(0.9f, 0.9f, 0.9f), 0.4f);
        t2.OnComplete(Tween3);
    }

    private void Tween3() {
        DOTween.To(() => carsObj[th.id - 1].transform.localScale,
       x => carsObj[th.id - 1].transform.localScale = x, new Vector3(1, 1, 1), 0.4f);
    }

    public void NewCarIs(Subway_storage c) {
        // Car ids start at 1, so id minus one indexes both Subways and carsObj.
        CityData.city_c.Subways[c.id - 1].used = true;
        th = c;
        carsObj[th.id - 1].transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        carsObj[th.id - 1].gameObject.SetActive(true);
        t1 = DOTween.To(() => carsObj[th.id - 1].transform.localScale,
                 x => carsObj[th.id - 1].transform.localScale = x, new Vector3(1.1f, 1.1f, 1.1f), 0.75f);
        t1.OnComplete(Tween2);
    }

    public void ClosNewCarPanel() {
        // Panel 4 is closed through UIPanelControl.
        UIPanelControl.closePanel(4);
    }
}
