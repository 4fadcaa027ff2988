using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The car's durability warnings and the timed experience bonus. The bonus factor is kept in
/// PlayerPrefs "expBonus", where the experience code reads it back.
/// </summary>
public class Eff_Durable : MonoBehaviour
{
    public GameObject insufficient;
    public GameObject zero;
    public Text bonusTime;
    private int bonusLeft;

    /// <summary>
    /// Shows or hides the low-durability warning.
    /// </summary>
    public void DurableInsufficient(bool b)
    {
        insufficient.SetActive(b);
    }

    /// <summary>
    /// Shows or hides the broken-car effect.
    /// </summary>
    public void DurableZero(bool b)
    {
        zero.SetActive(b);
    }

    /// <summary>
    /// Multiplies experience by times for the given seconds; a new bonus replaces the old one.
    /// </summary>
    public void BonusExp(int times, int seconds)
    {
        PlayerPrefs.SetFloat("expBonus", times);
        bonusLeft = seconds;
        bonusTime.text = bonusLeft + "s";
        bonusTime.gameObject.SetActive(true);
    }

    /// <summary>
    /// Called on every clock tick; counts the bonus down and ends it at 0.
    /// </summary>
    public void BonusTimeReverse()
    {
        if (bonusLeft > 0)
        {
            bonusLeft--;
            bonusTime.text = bonusLeft + "s";
            if (bonusLeft == 0)
            {
                PlayerPrefs.SetFloat("expBonus", 1f);
                bonusTime.gameObject.SetActive(false);
            }
        }
    }
}
