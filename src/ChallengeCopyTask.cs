/*
 * Each time it is enabled, copies the slider value, three texts and one image sprite from the
 * copyby_ widgets into its own widgets.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeCopyTask : MonoBehaviour {
    public Slider sl1;
    public Text t1, t2, t3;
    public Image t4;

    public Slider copyby_sl1;
    public Text copyby_t1, copyby_t2, copyby_t3;
    public Image copyby_t4;

    private void OnEnable() {
        sl1.value = copyby_sl1.value;
        t1.text = copyby_t1.text;
        t2.text = copyby_t2.text;
        t3.text = copyby_t3.text;
        t4.sprite = copyby_t4.sprite;
    }
}
