/*
 * Animates a coin label toward the balance stored in CityData. RollIntoCoin rolls up gradually
 * when the balance is at or above the shown value and jumps at once when it is lower. While ro is
 * set, each FixedUpdate reads the current number back from the label, steps toward Target and
 * rewrites the text through RollAt, which also records nowCoin.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cumulative : MonoBehaviour
{
    int Target;
    Text rollText;
    bool ro = false;

    public int nowCoin;
    private int nowCoinSave;
    void Awake()
    {
        rollText = transform.GetComponent<Text>();
    }
    void Start()
    {
    }
    void FixedUpdate()
    {
        if (ro)
        {
            RollingAdd();
        }
    }
    public void RollIntoCoin()
    {
        if (CityData.city_c.city[0].coin >= nowCoin)
        {
            Target = CityData.city_c.city[0].coin;
            ro = true;
        }
        else if (CityData.city_c.city[0].coin < nowCoin)
        {
            CoinReduceSet();
        }
    }
    public void CoinReduceSet()
    {
        Target = CityData.city_c.city[0].coin;
        RollAt(Target);
        ro = false;
    }
    public void SetRolling(int tar)
    {
        int x;
        if (nowCoinSave >= 10000000)
        {
            x = nowCoinSave;
        }
        else
        {
            x = GetTextInt();
        }
        // If a roll is still running, the amount is added to the pending target; otherwise it is
        // added to the shown value.
        if (x < Target)
        {
            Target += tar;
        }
        else
        {
            Target = x + tar;
        }
        ro = true;
    }
    int GetTextInt()
    {
        // From 10,000,000 up the label ends in k and cannot be parsed, so the stored value is used
        // instead; for example, 12,345,678 shows as 12345k.
        if (nowCoinSave >= 10000000)
        {
            return nowCoinSave;
        }
        else
        {
            // Four or more characters means RollAt inserted a comma; for example, "12,045" splits
            // into 12 * 1000 + 45 = 12045.
            if (rollText.text.Length >= 4)
            {
                string[] s = rollText.text.Split(',');
                return int.Parse(s[0]) * 1000 + int.Parse(s[1]);
            }
            else
            {
                return int.Parse(rollText.text);
            }
        }
    }
    void RollingAdd()
    {
        int now;
        now = GetTextInt();
        // Each step covers 2% of the gap plus 10. From 1000 toward 2000 the first step reaches
        // 1000 + 20 + 10 = 1030, so large gaps close quickly and small ones finish in steps of
        // about 10.
        int one = now + Mathf.RoundToInt((Target - now) * 0.02f) + 10;
        if (one >= Target)
        {
            RollAt(Target);
            ro = false;
        }
        else
        {
            RollAt(one);
        }

    }
    void RollAt(int t)
    {
        nowCoin = t;
        nowCoinSave = t;
        if (t >= 10000000)
        {
            rollText.text = (t / 1000) + "k";
        }
        else if (t >= 1000)
        {
            int m = t % 1000;
            string y;
            if (m < 10)
            {
                y = "00" + m.ToString();
            }
            else if (m < 100)
            {
                y = "0" + m.ToString();
            }
            else
            {
                y = m.ToString();
            }
            rollText.text = (t / 1000) + "," + y;
        }
        else
        {
            rollText.text = t.ToString();
        }
    }

}
