/*
 * A single reward tile showing a sprite and a text. gemState tracks a 10-gem payout: 1 means owed,
 * and GemJudge pays it once and moves it to 2. A tile given a replacement through ChangeToGem
 * fades its image to white over one second when enabled, then swaps in the stored sprite and text
 * and plays its particles.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

//用于蛋蛋开奖的背景板，
public class EggResult : MonoBehaviour {
    public Image result_sprite;
    public Text result_text;
    public ParticleSystem partical;
    private Sprite sc;
    private string ss;
    private int gemState = 0;

    private void OnEnable()
    {
        if (sc != null)
        {
            Tweener t = DOTween.To(() => result_sprite.color, x => result_sprite.color = x, Color.white, 1);
            t.OnComplete(PlayInstead);
            partical.gameObject.SetActive(true);
        }
        GemJudge();
    }

    private void GemJudge()
    {
        if(gemState == 1)
        {
            GemControl.gemAdd(10);
            gemState = 2;
        }
    }

    public void PasteEggResult(Sprite s,string t)
    {
        transform.localScale = new Vector3(1f, 1f, 1f);
        result_sprite.sprite = s;
        result_text.text = t;
        // Clearing sc makes a plain result skip the fade-and-swap in OnEnable.
        sc = null;
        ss = null;
        if (t == "10")
        {
            gemState = 1;
        }
    }

    public void ChangeToGem(Sprite s,string t)
    {
        sc = s;
        ss = t;
        partical.transform.SetParent(transform);
        partical.transform.localPosition = Vector3.zero;
        gemState = 1;
        GemJudge();
        transform.name = "this";
    }

    private void PlayInstead()
    {
        partical.Play(true);
        result_sprite.sprite = sc;
        result_text.text = ss;
    }
}
