/*
 * Switches between card pages and keeps the two card slots of one Subway_storage in step.
 * OpenThisPanel stores the storage in panelPasting and fills the cardused displays from its
 * using_card1 and using_card2. PageCreat reports choices through ChangUsedCard. OnDisable copies
 * the cards in use into the matching CityData.city_c.Subways entry and refreshes showcar.
 * panelPasting must be set before ChangUsedCard or OnDisable runs.
 */
using UnityEngine;

public class PageIndex : MonoBehaviour {
    
    public PageCreat[] pageBook;
    public CardUsingSet[] cardused;
    private Subway_storage panelPasting;//存储界面被打开时的Panel
    public CameraC camc;
    public ShowCar showcar;




    // Use this for initialization
    void Start () {
        IniPage(0);
    }

    public void NewCardGet(int id,int ty)
    {
        // Card types start at 1, so type 1 goes to pageBook[0].
        pageBook[ty - 1].NewCard(id);
    }

    private void OnDisable()
    {
        if (pageBook[0].GetUsingCard() != null)
        {
            // Subway ids start at 1. A slot whose page has no card in use keeps its stored value.
            CityData.city_c.Subways[panelPasting.id - 1].using_card1 = pageBook[0].GetUsingCard().id;
        }
        if (pageBook[1].GetUsingCard() != null)
        {
            CityData.city_c.Subways[panelPasting.id - 1].using_card2 = pageBook[1].GetUsingCard().id;
        }
        showcar.RefreshCard();
    }

    public void OpenThisPanel(Subway_storage T)
    {
        panelPasting = T;
        UIPanelControl.changePanelOver(5);
        PastUsingCard();
    }

    public void ChangUsedCard(BonusCard b,int d)
    {
        // Slots 1 and 2 store the card id, or 0 when the card is removed; any other slot number
        // changes nothing.
        if(d == 1)
        {
            if(b == null)
            {
                panelPasting.using_card1 = 0;
                return;
            }
            panelPasting.using_card1 = b.id;
        }else if(d == 2)
        {
            if (b == null)
            {
                panelPasting.using_card2 = 0;
                return;
            }
            panelPasting.using_card2 = b.id;
        }
    }

    private void PastUsingCard()
    {
        CardJudgeUsedAndPast(panelPasting.using_card1, cardused[0]);
        CardJudgeUsedAndPast(panelPasting.using_card2, cardused[1]);
    }
    
    private void CardJudgeUsedAndPast(int id,CardUsingSet cus)
    {
        // Ids above 0 name a card, and FindCard returns null for an unknown one; 0 or less clears
        // and hides the display.
        if(id > 0)
        {
            BonusCard b = FindCard(id);
            cus.SetThisCardUsing(b);
        }
        else
        {
            cus.SetThisCardUsing(null);
            cus.gameObject.SetActive(false);
        }
    }

    public void ChangePage(int t)
    {
        IniPage(t); 
    }


    private void SetOneUsingCard(int cardId,CardUsingSet T)
    {
        if (cardId>0)
        {
            T.gameObject.SetActive(true);
            BonusCard b = FindCard(cardId);
            panelPasting.using_card1 = b.id;
            T.SetThisCardUsing(b);
        }
        else
        {
            T.gameObject.SetActive(false);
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



    private void IniPage(int t)
    {
        // Every page is hidden first, so only page t ends up shown.
        for (int i = 0; i < pageBook.Length; i++)
        {
            pageBook[i].SetShow(false);
        }
        pageBook[t].SetShow(true);
    }

    // Update is called once per frame
    void Update () {
        
    }
}
