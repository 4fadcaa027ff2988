/*
 * Plays the task-success transition. On enable, t1 and t2 start 700 units apart and slide to their
 * Awake positions, then wait 0.5s and fly 2500 units out in opposite directions. Next, cov rises
 * from below the screen to the centre, the camera moves to the new station and cov slides off the
 * top. FireWorkSeeComplete, called from outside, ends the sequence. It resets the camera, restores
 * ChangeC, switches to panel 0, hides this object and restarts the task.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TaskSuccess : MonoBehaviour {
    public Transform t1, t2;
    private Vector3 localpos1, localpos2;
    public CameraC camc;
    public Image cov, ChangeC;
    public StationOpen stationopen;

    private void Awake() {
        // The resting positions are read once in Awake, before the first enable moves t1 and t2.
        localpos1 = t1.position;
        localpos2 = t2.position;
    }

    private void OnEnable() {
        // cov starts 1.5 screen heights down, so it is off screen until ShowOver raises it.
        cov.transform.localPosition = new Vector3(0, -Screen.height * 1.5f);
        TweenOneStart();
        t1.position = localpos1 + new Vector3(700, 0, 0);
        t2.position = localpos2 - new Vector3(700, 0, 0);
        ChangeC.enabled = false;
    }

    private void TweenOneStart() {
        // SetUpdate(true) keeps the two slide stages running while time scale is zero; the cov
        // tweens do not use it.
        Tweener test1 = DOTween.To(() => t1.position,
          x => t1.position = x, localpos1, 0.4f).SetUpdate(true);
        DOTween.To(() => t2.position,
           x => t2.position = x, localpos2, 0.4f).SetUpdate(true);
        test1.OnComplete(TweenTwoStart);
    }

    private void TweenTwoStart() {
        Tweener test1 = DOTween.To(() => t1.position,
           x => t1.position = x, localpos1 - new Vector3(2500, 0, 0), 0.4f).SetUpdate(true).SetDelay(0.5f);
        DOTween.To(() => t2.position,
           x => t2.position = x, localpos2 + new Vector3(2500, 0, 0), 0.4f).SetUpdate(true).SetDelay(0.5f);
        test1.OnComplete(ShowOver);
    }

    private void ShowOver() {
        Tweener test2 = DOTween.To(() => cov.transform.localPosition,
      x => cov.transform.localPosition = x, new Vector3(0, 0), 1f);
        test2.OnComplete(MaskAll);
    }

    private void MaskAll() {
        camc.ToNewStation();
        DOTween.To(() => cov.transform.localPosition,
     x => cov.transform.localPosition = x, new Vector3(0, Screen.height), 1.2f);
    }

    public void FireWorkSeeComplete() {
        OpenOver();
    }

    private void OpenOver() {
        camc.ChangeCameraState(0);
        ChangeC.enabled = true;
        UIPanelControl.changePanel(0);
        gameObject.SetActive(false);
        stationopen.ReTask();
    }

    // Start is called before the first frame update
    private void Start() {
    }

    // Update is called once per frame
    private void Update() {

    }
}
