/*
 * Slides the bep transform between its starting position and x = 1000 with a quarter-second linear
 * tween, reversing direction on each button click. The flag b chooses the direction and flips
 * after every click. SetBtnShow forces b to a given value before triggering a click, so the caller
 * picks which way the next move goes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class Bellow : MonoBehaviour
{
    Tweener shrink;
    public Transform t1;
    public Transform t2;
    public Transform bep;
    public RectTransform BepBtn;
    float fy;
    float fy1;
    Vector3 v1;
    Vector3 v2;
    bool b;

    void Awake()
    {
        b = true;
        v1 = bep.transform.position;
        v2 = t2.position;
        fy1 = v1.y;
        fy = BepBtn.transform.position.y;
        Debug.Log("bep" + bep.transform.position);
        Debug.Log("bepbtn" + BepBtn.transform.position);
        GetComponent<Button>().onClick.AddListener(ClickBtm);
    }
    void ClickBtm()
    {
        if (b == true)
        {
            // The outward target keeps the original z but takes the y of t2 as captured in Awake,
            // so the move changes both x and y.
            var r = DOTween.To(() => { return bep.transform.position; }, x => bep.transform.position = x, new Vector3(1000, v2.y, v1.z), 0.25f);
            r.SetEase(Ease.Linear);
        }
        else
        {
            shrink = DOTween.To(() => { return bep.transform.position; }, x => bep.transform.position = x, v1, 0.25f);
            shrink.SetEase(Ease.Linear);
        }
        b = !b;
    }
    public void SetBtnShow(bool tb)
    {
        b = tb;
        ClickBtm();
    }
    // Update is called once per frame
    void Update()
    {

    }
}
