using UnityEngine;

/// <summary>
/// Effects over a rider's head: the fare paid, a lost amount, or a lucky leave. Each shows for
/// one second.
/// </summary>
public class Eff_CoinP : MonoBehaviour
{
    public TextMesh coin;
    public GameObject unluck;
    public GameObject leave;

    public void PersonCoinShow(int t)
    {
        coin.text = "+" + t;
        coin.gameObject.SetActive(true);
        Invoke("Hide", 1f);
    }

    public void Unluck(int t)
    {
        // The amount is shown too, so the loss can be read.
        coin.text = "-" + t;
        coin.gameObject.SetActive(true);
        unluck.SetActive(true);
        Invoke("Hide", 1f);
    }

    public void LuckyLeave()
    {
        leave.SetActive(true);
        Invoke("Hide", 1f);
    }

    private void Hide()
    {
        coin.gameObject.SetActive(false);
        unluck.SetActive(false);
        leave.SetActive(false);
    }
}
