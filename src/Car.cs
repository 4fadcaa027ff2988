/*
 * Slides a train car's four door panels with DOTween and reports back to the static Train calls
 * when a move ends. Awake records the closed local positions. OpenDoor and CloseDoor tween every
 * panel over 0.2 s, and only the completion of door1_left's tween triggers the follow-up. While
 * the pause flag is set, closing keeps re-arming itself instead of reporting departure.
 */
using UnityEngine;
using DG.Tweening;

public class Car : MonoBehaviour
{
    public GameObject door1_left;
    public GameObject door1_right;
    public GameObject door2_left;
    public GameObject door2_right;
    Tweener l1;
    Tweener l2;
    Tweener r1;
    Tweener r2;
    /// <summary>
    /// Opening offset along local x: left panels move by minus this, right panels by plus this.
    /// </summary>
    Vector3 op = new Vector3(0.3f, 0, 0);
    private Vector3[] doov = new Vector3[4];
    private bool gamePause_door;

    void Awake()
    {
        doov[0] = door1_left.transform.localPosition;
        doov[1] = door1_right.transform.localPosition;
        doov[2] = door2_left.transform.localPosition;
        doov[3] = door2_right.transform.localPosition;
    }
    public void OpenDoor()
    {

        l1 = DOTween.To(() => door1_left.transform.localPosition, (x) => door1_left.transform.localPosition = x, doov[0] - op, 0.2f);
        r1 = DOTween.To(() => door1_right.transform.localPosition, (x) => door1_right.transform.localPosition = x, doov[1] + op, 0.2f);
        l2 = DOTween.To(() => door2_left.transform.localPosition, (x) => door2_left.transform.localPosition = x, doov[2] - op, 0.2f);
        r2 = DOTween.To(() => door2_right.transform.localPosition, (x) => door2_right.transform.localPosition = x, doov[3] + op, 0.2f);
        l1.PlayForward();
        r1.PlayForward();
        l2.PlayForward();
        r2.PlayForward();
        // One callback is enough because all four tweens share the 0.2 s duration.
        l1.OnComplete(Open);
    }

    public void GamePause_Door(bool tb)
    {
        gamePause_door = tb;
    }

    public void Open()
    {
        Train.DoorOpenClose(true);
        Train.arriving();
    }
    public void CloseDoor()
    {
        l1 = DOTween.To(() => door1_left.transform.localPosition, (x) => door1_left.transform.localPosition = x, doov[0], 0.2f);
        r1 = DOTween.To(() => door1_right.transform.localPosition, (x) => door1_right.transform.localPosition = x, doov[1], 0.2f);
        l2 = DOTween.To(() => door2_left.transform.localPosition, (x) => door2_left.transform.localPosition = x, doov[2], 0.2f);
        r2 = DOTween.To(() => door2_right.transform.localPosition, (x) => door2_right.transform.localPosition = x, doov[3], 0.2f);
        l1.PlayForward();
        r1.PlayForward();
        l2.PlayForward();
        r2.PlayForward();
        l1.OnComplete(DoorClosing);
    }
    void DoorClosing()
    {
        Shutdown();
    }
    /// <summary>
    /// While paused, this starts a 0.3 s tween of door1_left to its closed spot, and its completion
    /// calls DoorClosing, which comes back here. The check therefore repeats every 0.3 s until
    /// GamePause_Door(false), and then departure is called once.
    /// </summary>
    public void Shutdown() 
    {
        if (gamePause_door)
        {
            l1 = DOTween.To(() => door1_left.transform.localPosition, (x) => door1_left.transform.localPosition = x, doov[0], 0.3f);
            l1.OnComplete(DoorClosing);
        }
        else {
            Train.departure();
        }
        
    }
}
