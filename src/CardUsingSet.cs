using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One card slot of the car being edited in the card book; card_t is the card in it, or null.
/// </summary>
public class CardUsingSet : MonoBehaviour
{
    public BonusCard card_t;
    public Text card_name;
    public Image card_image;

    public void SetThisCardUsing(BonusCard b)
    {
        card_t = b;
        if (b != null)
        {
            card_name.text = b.name;
            // The folder name is spelled so in the game's resources.
            card_image.sprite = Resources.Load<Sprite>("cardResrouce/" + b.sprite_id);
            gameObject.SetActive(true);
        }
        else
        {
            card_name.text = "";
            card_image.sprite = null;
            gameObject.SetActive(false);
        }
    }
}
