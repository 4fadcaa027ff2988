using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Colour flash at the front of the train: a good flash that fades out, or a steady warning.
/// </summary>
public class WarnFade : MonoBehaviour
{
    public Image img;
    public Color good;
    public Color warn;
    public GameObject warning;

    public void DoGood()
    {
        img.color = good;
        DOTween.To(() => img.color, x => img.color = x, Color.clear, 0.5f);
    }

    public void DoWarning(bool b)
    {
        warning.SetActive(b);
        img.color = b ? warn : Color.clear;
    }
}
