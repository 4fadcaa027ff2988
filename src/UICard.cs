/*
 * One row of the card collection, bound to a BonusCard through SetCard. showHave is the count on
 * screen: it starts at egg_have and drops by one while the card is in use. Buying or selling
 * changes both egg_have and showHave, while using or releasing changes only showHave. Each change
 * ends in ReadAdjustCard, which rewrites the name, count, bonus lines, image, background and price
 * texts. It also resets card_t.used from egg_have.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICard : MonoBehaviour {

    public BonusCard card_t;
    public Text card_name;
    public Text[] card_bonus;
    public Image[] card_sprites;
    public Text[] bonusNumecial;
    public Text card_gem;
    public Text card_egg;
    public Text sale_gem;
    public Text count;
    public Button have;
    public Button jemBuy;
    public Button eggBuy;
    public Button jemSale;
    public Image image_card;
    public Sprite[] bp;
    public Image i_back;
    public Sprite[] s_back;
    public Image tagNew;
    private PageCreat fatherBy;
    private int showHave;
    
    
    

    // Use this for initialization
    void Start () {
        this.gameObject.AddComponent<Button>().onClick.AddListener(ClickBack);
	}

    private void ClickBack()
    {
        IsClick();
    }

    private void IsClick()
    {
        SetIsNew(false);
    }

    //使用这个卡牌的点击事件
    public void ClickUse()
    {
        // The page first releases its previous row and takes one copy from this row's display,
        // then this row is redrawn.
        fatherBy.ChangUIcard(this, card_t);
        ReadAdjustCard();
    }

    public void SetUse()
    {
        CountChangeShow(-1);
    }

    public void UnUse()
    {
        CountChangeShow(1);
    }

    private void CountChange(int c)
    {
        // Changes the stored copies as well as the display, unlike SetUse and UnUse.
        card_t.egg_have += c;
        CountChangeShow(c);
    }

    private void CountChangeShow(int c)
    {
        showHave += c;
        count.text = showHave.ToString();
        ReadAdjustCard();
    }

    public void ClickGemBuy()
    {
        // Buying costs jem diamonds and adds one copy; nothing happens if the player cannot pay.
        if(CityData.city_c.city[0].diamond >= card_t.jem)
        {
            GemControl.gemAdd(-card_t.jem);
            card_t.used = true;
            CountChange(1);
        }
    }

    public void ClickSaleToGem()
    {
        // Selling needs at least one stored copy and gives back sale_gem diamonds.
        if(card_t.egg_have >= 1)
        {
            GemControl.gemAdd(card_t.sale_gem);
            CountChange(-1);
            if (card_t.egg_have <= 0) card_t.used = false;
            ReadAdjustCard();
        }
    }

    private BonusCard FindCard(int id)
    {
        for (int j = 0; j < CityData.city_c.Cards.Length; j++)
        {
            if (CityData.city_c.Cards[j].id == id)
            {
                return CityData.city_c.Cards[j];
            }
        }
        return null;
    }

    public void ClickEggBuy()
    {
        UIPanelControl.changePanelOver(6);
    }

    public void SetIsNew(bool b)
    {
        tagNew.gameObject.SetActive(b);
        if (b)
        {
            transform.SetSiblingIndex(0);
            // A new card moves to the top and the displayed count rises by one, unless the row was
            // built after the copy was added and already counts it.
            if (showHave < card_t.egg_have) CountChangeShow(1);
        }
    }

    private void JudgeUsed()
    {
        if (card_t.egg_have > 0)
        {
            // Background sprite 0 marks a card with copies, and sprite 1 marks one with none.
            i_back.sprite = s_back[0];
        }
        else
        {
            i_back.sprite = s_back[1];
        }
        i_back.rectTransform.sizeDelta = new Vector2(670f, 160f);
    }
    
    //在这里由卡池直接赋值
    public void SetCard(BonusCard b,PageCreat f)
    {
        this.card_t = b;
        this.fatherBy = f;
        showHave = card_t.egg_have;
        ReadAdjustCard();
        
    }

    //把card打包成方法，就是用来每次使用或者未使用的。
    private void ReadAdjustCard()
    {
        card_name.text = card_t.name;
        count.text = showHave.ToString();
        ChooseBonus();
        PasteImage();
        JudgeUsed();
        SetJemAndEgg();
    }

    private void PasteImage()
    {
        Sprite s = Resources.Load<Sprite>("cardResrouce/"+ card_t.sprite_id);
        image_card.sprite = s;
    } 

    private void ChooseBonus()
    {
        int j = 0;
        if (card_t.milk_speed != 0f)
        {
            // Stats equal to zero are skipped, so the shown lines fill slots from 0 upward. The
            // fourth argument picks the icon: 0 milk, 1 ice, 2 ticket max, 3 per-station tickets.
            // For example, a milk_speed of 0.5 shows "50%" in green in slot 0.
            PastBonus(card_t.milk_speed * 100 + "%","POPULAR",j,0,card_t.milk_speed > 0);
            j++;
        }
        if(card_t.milk_bonus != 0f)
        {
            PastBonus(card_t.milk_bonus * 100 + "%", "PIRZE", j, 0, card_t.milk_bonus > 0);
            j++;
        }
        if (card_t.ice_speed != 0f)
        {
            PastBonus(card_t.ice_speed * 100 + "%", "POPULAR", j, 1, card_t.ice_speed > 0);
            j++;
        }
        if (card_t.ice_bonus != 0f)
        {
            PastBonus(card_t.ice_bonus* 100 + "%", "PIRZE", j, 1, card_t.ice_bonus > 0);
            j++;
        }
        if(card_t.ticket_max != 0f)
        {
            PastBonus(card_t.ticket_max * 100 + "%", "MAX  ", j, 2,card_t.ticket_max>0);
            j++;
        }
        if(card_t.ticket_bonus != 0f)
        {
            PastBonus(card_t.ticket_bonus * 100 + "%", "perStaion", j, 3,card_t.ticket_bonus>0);
            j++;
        }
    }



    private void PastBonus(string t,string s, int ti,int sp,bool b)
    {
        card_bonus[ti].text = s;
        card_bonus[ti].gameObject.SetActive(true);
        card_sprites[ti].sprite = bp[sp];
        card_sprites[ti].gameObject.SetActive(true);
        bonusNumecial[ti].text = t;
        bonusNumecial[ti].gameObject.SetActive(true);
        // Positive values show in green and negative ones in red.
        if (b)
        {
            bonusNumecial[ti].color = Color.green;
        }
        else
        {
            bonusNumecial[ti].color = Color.red;
        }
        
    }

    private void SetJemAndEgg()
    {
        if (Mathf.RoundToInt(card_t.jem / 1000) > 0)
        {
            // Prices from 1000 up get a comma, with the remainder padded to three digits: a jem of
            // 1050 gives "1,050", while 850 gives "850".
            card_gem.text = Mathf.RoundToInt(card_t.jem / 1000) + "," + (card_t.jem % 1000).ToString("000");           
        }
        else
        {
            card_gem.text = (card_t.jem % 1000).ToString();
        }
        card_egg.text = card_t.egg_have + "/" + card_t.egg_total.ToString();
        sale_gem.text = card_t.sale_gem.ToString();
        // The stored used flag follows egg_have on every refresh, replacing what ClickGemBuy or
        // ClickSaleToGem set.
        if (card_t.egg_have <= 0) card_t.used = false;
        else card_t.used = true;
        // The use and sell buttons show only while the displayed count is above zero; otherwise
        // the egg-buy button takes their place.
        have.gameObject.SetActive(showHave>0);
        jemSale.gameObject.SetActive(showHave>0);
        eggBuy.gameObject.SetActive(showHave<=0);
    }

    // Update is called once per frame
    void Update () {

    }
}
