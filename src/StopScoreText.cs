/*
 * Shows a pop-up score label with an optional combo count and a sound. ShowColorScoreLevel fills
 * the label and activates it. OnEnable then grows it from 0.1 to 1 in 0.6s, shrinks it to 0.95,
 * fires expfly.FlyExp, grows it back to 1, and hides it at the end.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StopScoreText : MonoBehaviour {

    private AudioSource audio_p;
    public AudioClip[] clips;
    public Text xTime;
    public GameObject tback;
    public Text stopLevel;

    public GameObject coinMany;

    public ExpTrailEff expfly;

    private void Awake() {
        audio_p = GetComponent<AudioSource>();
    }

    /// <param name="s1">文本内容</param>
    /// <param name="v1">文本颜色</param>
    /// <param name="tim">连击数</param>
    /// <param name="aid">额外连击加成</param>
    public void ShowColorScoreLevel(string s1, Vector4 v1, int tim, int aid) {
        if (tim > 0) {
            xTime.text = tim.ToString();
            xTime.gameObject.SetActive(true);
            tback.gameObject.SetActive(true);
            // After the count is shown it is lowered by one, so a single hit adds nothing to the
            // bonus below.
            tim--;
        } else {
            xTime.gameObject.SetActive(false);
            tback.gameObject.SetActive(false);
        }
        // coinMany is only ever turned on here, never off.
        if (tim + aid > 0) {
            coinMany.SetActive(true);
        }
        stopLevel.text = s1;
        stopLevel.color = v1;
        // The object is activated before the sound plays, because an AudioSource on an inactive
        // object does not play. If the object is already active, OnEnable does not run again and
        // the tween is not restarted.
        this.gameObject.SetActive(true);

        // With tim 3 and aid 1, tim becomes 2 and clip 3 is chosen; the index is clamped to the
        // last clip.
        audio_p.clip = clips[Mathf.Clamp(tim + aid, 0, clips.Length - 1)];
        audio_p.time = 0;
        audio_p.Play();
    }

    private void OnEnable() {
        transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Tweener t1 = DOTween.To(() => transform.localScale,
          x => transform.localScale = x, new Vector3(1, 1, 1), 0.6f);
        t1.OnComplete(Tween2);
    }

    private void Tween2() {
        Tweener t1 = DOTween.To(() => transform.localScale,
         x => transform.localScale = x, new Vector3(0.95f, 0.95f, 0.95f), 0.2f);
        t1.OnComplete(Tween3);
    }

    private void Tween3() {
        expfly.FlyExp();
        Tweener t1 = DOTween.To(() => transform.localScale,
     x => transform.localScale = x, new Vector3(1, 1, 1), 0.2f);
        t1.OnComplete(Once);
    }

    private void Once() {
        this.gameObject.SetActive(false);
        transform.localScale = new Vector3(1, 1, 1);
    }

    // Update is called once per frame
    private void Update() {

    }
}
