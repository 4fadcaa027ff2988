/*
 * Holds the result tiles of a multi-egg opening and pages through them ten at a time. CreatShow
 * instantiates a tile from ori under this transform and appends it to show. Clicking p1 destroys
 * the oldest ten tiles, and it hides p1 once ten or fewer were left. Disabling the view resets the
 * card animation through EggOpened.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResultShow : MonoBehaviour
{
    public EggResult ori;
    public List<EggResult> show;
    public GameObject p1;
    public EggOpened eop;

    private void Awake()
    {
        p1.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(NextPage);
    }

    private void OnEnable()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Every child's scale is reset to 1 each time the view opens.
            transform.GetChild(i).localScale = new Vector3(1f, 1f, 1f);
        }
    }

    private void OnDisable()
    {
        eop.EggCardResetZero();
    }

    public EggResult CreatShow(Sprite sr, string na)
    {
        GameObject a = Instantiate(ori.gameObject, transform.position, transform.rotation);
        EggResult b = a.GetComponent<EggResult>();
        show.Add(b);
        Debug.Log(show.Count);
        b.PasteEggResult(sr, na);
        a.transform.SetParent(transform);
        if (show.Count > 10)
        {
            b.gameObject.SetActive(true);
        }
        else
        {
            b.gameObject.SetActive(true);
        }
        return b;
    }

    public void ChangeToGems(Sprite sr, string na, Sprite ssr, string sna)
    {
        EggResult a = CreatShow(sr, na);
        a.ChangeToGem(ssr, sna);
    }

    private void NextPage()
    {
        Debug.Log(show.Count);
        if (show.Count <= 10)
        {
            for (int k = show.Count - 1; k >= 0; k--)
            {
                GameObject a = show[k].gameObject;
                Destroy(a);
                show.RemoveAt(k);
            }
            p1.SetActive(false);
        }
        else
        {
            // With 15 tiles, indices 9 down to 0 are removed, leaving the last 5. Going downward
            // keeps each remaining index valid during removal.
            for (int l = 0; l < 10; l++)
            {
                GameObject a = show[9 - l].gameObject;
                Destroy(a);
                show.RemoveAt(9 - l);
            }
        }
    }
}
