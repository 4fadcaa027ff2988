/*
 * Toggles the static auto flag on each button click. Turning it on plays the tween taken from the
 * DOTweenAnimation forward; turning it off rewinds and pauses it. Either way the label text
 * changes and the click sound replays from the start.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AutoModel : MonoBehaviour
{
    public static bool auto;
    public Text autoT;
    public DOTweenAnimation dta;
    public Tween aut;
    AudioSource audio_a;

    // Start is called before the first frame update
    void Start()
    {
        audio_a = GetComponent<AudioSource>();
        aut = dta.tween;
        transform.GetComponent<Button>().onClick.AddListener(OnAutoClick);
    }

    // Update is called once per frame
    void Update()
    {

    }


    void OnAutoClick()
    {
        auto = !auto;
        if (auto)
        {
            AutoStart();
            autoT.text = "Auto Driving";
        }
        else
        {
            AutoTermination();
            autoT.text = "Manual Driving";
        }
        audio_a.time = 0;
        audio_a.Play();
    }
    void AutoStart()
    {
        aut.PlayForward();
    }
    void AutoTermination()
    {
        // Restart followed by Pause leaves the tween at its start and stopped, ready for the next
        // PlayForward.
        aut.Restart(true, -1f);
        aut.Pause();
    }
}
