/*
 * Builds and manages one page of the card collection, holding the cards whose type, as text,
 * equals this object's name. PageCreatCards creates a UICard row for each matching card the first
 * time it runs, either from Start or from an earlier NewCard. ChangUIcard and RemoveUnload track
 * the one row in use on this page. They forward that choice to the CardUsingSet and to PageIndex,
 * with the page name as the slot number.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PageCreat : MonoBehaviour {

    public UICard ori;
    public List<UICard> index;
    
    public Transform tp;
    public PageIndex pi;
    public GameObject page;
    public Image[] sh;
    public Sprite[] s_back;
    public Sprite[] s_on;
    public CardUsingSet cus;
    public PageIndex pageindex;
    public RectTransform content;
    private UICard cardusing;
    private bool creat;
    public GameObject pageBtn;
    

    // Use this for initialization
    void Start () {
        pageBtn.GetComponent<Button>().onClick.AddListener(PageChange);
        PageCreatCards();
    }

    public BonusCard GetUsingCard()
    {
        return cus.card_t;
    }

    public void NewCard(int id)
    {
        if(!creat) PageCreatCards();
        UICard a = FindUICard(CityData.city_c.Cards[id].id);
        // FindUICard returns null when no row has the card's id.
        a.SetIsNew(true);
    }

    public UICard FindUICard(int id)
    {
        for (int i = 0; i < index.Count; i++)
        {
            if (index[i].card_t.id==id)
            {
                return index[i];
            }
        }
        return null;
    }

    public void CreatSetThisCardUsing(BonusCard c)
    {
        cus.SetThisCardUsing(c);
        // The object name must parse as an integer; it also serves as the slot number PageIndex
        // expects, 1 or 2.
        pageindex.ChangUsedCard(c,int.Parse(transform.name));
    }

    public void ChangUIcard(UICard uc, BonusCard ut)
    {
        if (cardusing != null)
        {
            // The previous row gets its displayed count back before the new row's count drops by
            // one.
            cardusing.UnUse();
        }
        cardusing = uc;
        cardusing.SetUse();
        CreatSetThisCardUsing(ut);
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void RemoveUnload()
    {
        // Expects a row to be in use, because cardusing is not checked for null.
        cardusing.UnUse();
        cardusing = null;
        CreatSetThisCardUsing(null);
    }

    public void SetShow(bool t)
    {
        page.SetActive(t);
        if (t)
        {
            sh[0].sprite = s_back[0];
            sh[1].sprite = s_on[0];
        }
        else
        {
            sh[0].sprite = s_back[1];
            sh[1].sprite = s_on[1];
        }
    }

    public void PageChange()
    {
        // Page names start at 1 and pageBook starts at 0, so page "2" opens pageBook[1].
        pi.ChangePage(int.Parse(transform.name)-1);
    }

    private void PageCreatCards()
    {
        if (!creat)
        {
            cus.gameObject.SetActive(false);
            int num = 0;
            //创建列表
            index = new List<UICard>();
            //创建card卡牌
            for (int i = 0; i < CityData.city_c.Cards.Length; i++)
            {
                if (CityData.city_c.Cards[i].type.ToString() == transform.name)
                {
                    num++;
                    GameObject a = Instantiate(ori.gameObject, tp.transform.position, transform.rotation);
                    UICard b = a.GetComponent<UICard>();
                    b.SetCard(CityData.city_c.Cards[i], this);
                    index.Add(b);
                    a.transform.SetParent(tp);
                    if (b.card_t.used)
                    {
                        // Rows of cards marked used move to the top of the list.
                        b.transform.SetSiblingIndex(0);
                    }
                    a.transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }
            // Each row takes 170 units, less 10 overall, so three cards make the content 500 high.
            content.sizeDelta = new Vector2(-17f, 170 * num - 10);
            creat = true;
        }
    }
}
