using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD egg button's badge: how many free eggs wait to be opened (city randTime).
/// </summary>
public class EggBtn : MonoBehaviour
{
    public Text count;

    /// <summary>
    /// Called on every clock tick; the badge is hidden when no egg waits.
    /// </summary>
    public void OneSecond()
    {
        int randTime = CityData.city_c.city[0].randTime;
        count.text = randTime.ToString();
        count.gameObject.SetActive(randTime > 0);
    }
}
