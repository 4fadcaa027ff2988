/*
 * Rolling counter for the diamond label. RollIntoGem rolls up toward a higher balance and jumps
 * straight to a lower one. FixedUpdate steps while ro is set, and RollAt formats the value with a
 * thousands comma and records nowGem. Unlike the coin counter, it has no k form, so every value is
 * shown in full.
 */
using UnityEngine;
using UnityEngine.UI;

public class GemCumulative : MonoBehaviour
{
    int Target;
    Text rollText;
    bool ro = false;

    public int nowGem;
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

    public void RollIntoGem()
    {
        if (CityData.city_c.city[0].diamond >= nowGem)
        {
            Target = CityData.city_c.city[0].diamond;
            ro = true;
        }
        else if (CityData.city_c.city[0].diamond < nowGem)
        {
            GemReduceSet();
        }
    }
    public void GemReduceSet()
    {
        Target = CityData.city_c.city[0].diamond;
        RollAt(Target);
        ro = false;
    }
    public void SetRolling(int tar)
    {
        // The requested amount is also written into the GameObject's name, which the log line then
        // prints.
        transform.name = tar.ToString();
        Debug.Log("gem gemg gemgegmegmge g gem " + transform.name);
        int x = GetTextInt();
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
    void RollingAdd()
    {
        int now = GetTextInt();
        // Steps are 10% of the gap plus 10, faster than the coin counter; from 0 toward 500 the
        // first step reaches 0 + 50 + 10 = 60.
        int one = now + Mathf.RoundToInt((Target - now) * 0.1f) + 10;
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
        nowGem = t;
        if (t >= 1000)
        {
            // The remainder is zero-padded to three digits, so 1005 renders as "1,005".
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
