/*
 * Runs the countdown shown after an unlock fails. OpenLockFailed shows the panel and pauses
 * through CityManage. Each enable starts at 10 and loops a one-second colour tween 10 times. The
 * tween ignores time scale, so the count still runs while paused. Each loop lowers the count, and
 * at 0 the panel hides and asks stationopen to retry.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OpenFailed : MonoBehaviour {

    public Text lockTime;
    private int lTime;

    public StationOpen stationopen;

    private void Start() {
        Button b = gameObject.AddComponent<Button>();
        b.onClick.AddListener(SeeAdvertising);
    }

    private void OnEnable() {
        // lTime is reset here so that every showing counts down again from 10.
        lTime = 10;
        Tweener t1 = DOTween.To(() => lockTime.color,
              x => lockTime.color = x, Color.white, 1).SetUpdate(true).SetLoops(10);
        t1.OnStepComplete(OneSecondChangeTime);
    }

    private void OneSecondChangeTime() {
        lTime--;
        lockTime.text = lTime.ToString();
        if (lTime <= 0) {
            StationReOpen();
        }
    }

    private void StationReOpen() {
        this.gameObject.SetActive(false);
        stationopen.ReTask();
    }

    private void SeeAdvertising() {
    }

    public void OpenLockFailed() {
        this.gameObject.SetActive(true);
        CityManage.pauseCall();
    }

    // Update is called once per frame
    private void Update() {

    }
}
