/*
 * Replays its DOTween animation on start and on each enable. GameBegin grows the object to 1.5
 * scale over one second, sets StationOpen.tasking and starts sopen's tween. When the growth ends,
 * scale goes back to 1 and the parent is hidden.
 */
using UnityEngine;
using DG.Tweening;

public class GameStart : MonoBehaviour {

    public StationOpen sopen;

    private DOTweenAnimation dta;

    private void Awake() {
        dta = GetComponent<DOTweenAnimation>();
    }

    private void Start() {
        dta.DORestart(false);
    }

    private void OnEnable() {
        dta.DORestart(false);
    }

    public void GameBegin() {
        Tweener t1 = DOTween.To(() => transform.localScale,
          x => transform.localScale = x, new Vector3(1.5f, 1.5f, 1.5f), 1).SetEase(Ease.OutQuart);
        t1.PlayForward();
        StationOpen.tasking = true;
        t1.OnComplete(SetDisable);
        sopen.TweenPlay();
    }

    public void GameTapReset(bool t) {
        // Scale goes back to 1 so the object starts at normal size the next time its parent is
        // shown.
        transform.localScale = new Vector3(1, 1, 1);
        transform.parent.gameObject.SetActive(t);
    }

    private void SetDisable() {
        GameTapReset(false);
    }

    // Update is called once per frame
    private void Update() {

    }
}
