using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Shows the fare a boarding rider paid as "+N" rising for a second; the top mark flags the highest
/// fare draw.
/// </summary>
public class UITicketShow : MonoBehaviour
{
    public Text ticket;
    public GameObject topMark;
    private Vector3 startPos;
    private int shows;

    void Awake()
    {
        startPos = ticket.transform.localPosition;
    }

    public void NewTicketShow(int fare, bool top)
    {
        ticket.text = "+" + fare;
        ticket.transform.localPosition = startPos;
        ticket.gameObject.SetActive(true);
        topMark.SetActive(top);
        // Only the latest show may hide the text, so a quick second fare is not cut short.
        shows++;
        int mine = shows;
        Tweener t = DOTween.To(() => ticket.transform.localPosition, x => ticket.transform.localPosition = x, startPos + new Vector3(0, 50, 0), 1f);
        t.OnComplete(() =>
        {
            if (mine == shows)
            {
                Hide();
            }
        });
    }

    private void Hide()
    {
        ticket.gameObject.SetActive(false);
        topMark.SetActive(false);
        ticket.transform.localPosition = startPos;
    }
}
