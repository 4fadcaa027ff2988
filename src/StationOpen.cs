using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Timed unlock panel for the first station whose used flag is false. Progress arrives through the
/// static callbacks, and the countdown advances once per TimeReverse call.
/// </summary>
public class StationOpen : MonoBehaviour
{
    /// <summary>
    /// 开通按钮
    /// </summary>
    public Button btn_open;

    /// <summary>
    /// 计算目标是否完成
    /// </summary>
    private bool taskSuccess;
    private Tween spin;
    /// <summary>
    /// 任务进度条
    /// </summary>
    public Slider taskSlider;

    public Slider taskSlederCopy;

    /// <summary>
    /// UIPanel
    /// </summary>
    public UIPanelControl uipc;
    /// <summary>
    /// 锁链
    /// </summary>
    public StUnlock stunlock;
    /// <summary>
    /// 传送带
    /// </summary>
    public CreatStationPoint creatp;
    /// <summary>
    /// 小火车
    /// </summary>
    public Train train;

    /// <summary>
    /// 任务失败
    /// </summary>
    public OpenFailed openfailed;
    /// <summary>
    /// 目标类型
    /// </summary>
    public Image tar;
    /// <summary>
    /// 任务图片
    /// </summary>
    public Sprite[] sp_tar;
    /// <summary>
    /// 任务时间
    /// </summary>
    private int task_time;


    /// <summary>
    /// Callback signature for progress. The argument is the amount just gained.
    /// </summary>
    public delegate void COpen(int t);
    /// <summary>
    /// 门店信息
    /// </summary>
    private Station_storage lockStation;
    /// <summary>
    /// 任务目标提示
    /// </summary>
    public Text taskCoin;

    public Text taskCoinCopy;

    public Text cop_otime;

    public Text cop_otime2;

    public Text cop_alltime;
    /// <summary>
    /// 剩余时间小时
    /// </summary>
    public Text taskTime_hour;
    /// <summary>
    /// 剩余时间分钟
    /// </summary>
    public Text taskTime_minute;
    /// <summary>
    /// 剩余时间秒
    /// </summary>
    public Text taskTime_second;
    /// <summary>
    /// 开始游戏脚本
    /// </summary>
    public GameStart gamestart;
    /// <summary>
    /// 控制第一个图标位置和大小缩小
    /// </summary>
    private DG.Tweening.Tweener t1;

    private DG.Tweening.Tweener t2;


    //任务目标数值
    private int task_coinTarget;

    private int task_milkTarget;

    private int task_iceTarget;

    private int task_ticketTarget;
    //任务总数值
    /// <summary>
    /// 任务总共进度
    /// </summary>
    private int task_totalGet;

    private int task_milkGet;

    private int task_iceGet;

    private int task_ticketGet;

    private int SliderValue;
    private int SliderMax;

    /// <summary>
    /// Static, so any component can report progress. Instances attach in Start and detach in OnDestroy.
    /// </summary>
    public static COpen totalAdd;//总收入回调接口

    public static COpen iceAdd;

    public static COpen milkAdd;

    public static COpen ticketAdd;

    /// <summary>
    /// While true, TimeReverse counts down. TaskSuccess clears it, which freezes the timer once the
    /// goal is met.
    /// </summary>
    public static bool tasking;
    private void Start()
    {
        MakeSureLockStation();
        // Ice, milk and ticket gains also go through TotalAdd, so the total counts every kind of
        // income.
        totalAdd += TotalAdd;
        iceAdd += IceAdd;
        milkAdd += MilkAdd;
        ticketAdd += TicketAdd;
        SetTweener();
        // This runs after SetTweener, so the paused t1 targets the value vv1 held before this
        // copy.
        vv1 = tv1.position;
        vv2 = tv2.position;
    }

    private void OnDestroy()
    {
        totalAdd -= TotalAdd;
        iceAdd -= IceAdd;
        milkAdd -= MilkAdd;
        ticketAdd -= TicketAdd;
    }

    /// <summary>
    /// 设置移动动画，但关闭动画
    /// </summary>
    private void SetTweener()
    {
        t1 = DOTween.To(() => transform.position, x => transform.position = x, vv1, 1.5f);
        t2 = DOTween.To(() => transform.localScale, x => transform.localScale = x, new Vector3(0.7f, 0.7f, 0.7f), 1.5f);
        t1.Pause();
        t2.Pause();
    }
    /// <summary>
    /// 播放位置和大小变化动画播放
    /// </summary>
    public void TweenPlay()
    {
        // Tweens are rebuilt on each call, so they start from the current position and scale
        // rather than those captured in Start.
        t1 = DOTween.To(() => transform.position, x => transform.position = x, vv2, 1.5f);
        t2 = DOTween.To(() => transform.localScale, x => transform.localScale = x, new Vector3(0.7f, 0.7f, 0.7f), 1.5f);
        GetComponent<Image>().enabled = false;

        t1.Restart(true, -1);
        t2.Restart(true, -1);


    }
    private void TicketAdd(int t)
    {
        task_ticketGet += t; TotalAdd(t);
    }

    private void TotalAdd(int t)
    {
        task_totalGet += t;
        TaskSlider();
    }
    private void IceAdd(int t)
    {
        task_iceGet += t;
        TotalAdd(t);
    }

    private void MilkAdd(int t)
    {
        task_milkGet += t;
        TotalAdd(t);
    }
    /// <summary>
    /// 确保需要开通门店锁定
    /// </summary>
    private void MakeSureLockStation()
    {
        // Picks the first unused station in array order. If every station is used, lockStation
        // is null and no challenge opens.
        lockStation = null;
        for (int i = 0; i < CityData.city_c.Stations.Length; i++)
        {
            if (!CityData.city_c.Stations[i].used)
            {
                lockStation = CityData.city_c.Stations[i];
                break;
            }
        }
        if (lockStation != null)
        {
            OpenTask();
        }
    }
    /// <summary>
    /// 计时器
    /// </summary>
    public void TimeReverse()
    {
        // With every station open there is no challenge to time.
        if (tasking && lockStation != null)
        {
            // The timer fails only below zero, so "00:00:00" stays on screen for one full tick
            // before TaskDefeat.
            task_time--;
            if (task_time < 0) TaskDefeat();
            else
            {
                ShowTaskTime();
            }
        }
        // The hint text refreshes even when no challenge is running.
        TaskText();

    }
    /// <summary>
    /// 任务时间完成后任务失败
    /// </summary>
    private void TaskDefeat()
    {
        openfailed.OpenLockFailed();
        gameObject.SetActive(false);

    }

    public void OpenTask()
    {
        task_time = lockStation.challenge_second;

        task_totalGet = 0;
        task_milkGet = 0;
        task_iceGet = 0;
        task_ticketGet = 0;

        // Only the first nonzero target is tracked, in the order coin, ice, milk, ticket (see
        // TaskText).
        task_coinTarget = lockStation.challenge_coin;
        task_iceTarget = lockStation.challenge_ice;
        task_milkTarget = lockStation.challenge_milk;
        task_ticketTarget = lockStation.challenge_ticket;

        ShowTaskTime();
        TaskText();
        TaskSlider();
        ShowAllTime();

        tasking = true;
    }

    public Transform tv1;
    public Transform tv2;
    public Vector3 vv1;
    public Vector3 vv2;
    /// <summary>
    /// 显示总共任务事件
    /// </summary>
    private void ShowAllTime()
    {
        cop_alltime.text = string.Empty;

        // Integer division already truncates, so RoundToInt changes nothing. Minutes are not
        // capped at 59: 3725 seconds shows "62:05".
        int minute = Mathf.RoundToInt(lockStation.challenge_second / 60);
        int second = lockStation.challenge_second % 60;
        if (minute < 10) cop_alltime.text += "0" + minute;
        else cop_alltime.text += minute.ToString();

        if ( second < 10) cop_alltime.text += ":0" + second;
        else cop_alltime.text += ":" + second.ToString();


    }

    /// <summary>
    /// 任务提示显示
    /// </summary>
    private void TaskText()
    {
        string str = string.Empty;
        str += "Earn ";

        // Coin progress is measured against task_totalGet, which sums every income kind. The
        // remaining amount is clamped to between 0 and the target.
        if (task_coinTarget != 0)
        {
            str += "<color=#FC7900>"
                + Mathf.Clamp(task_coinTarget - task_totalGet, 0, task_coinTarget)
                + "</color> Coin";
            tar.sprite = sp_tar[0];
            SetSlider(task_coinTarget, task_totalGet);
        }
        else if (task_iceTarget != 0)
        {
            str += "<color=#FC7900>"
                + Mathf.Clamp(task_iceTarget - task_iceGet, 0, task_iceTarget)
                + "</color> Icecream";
            tar.sprite = sp_tar[1];
            SetSlider(task_iceTarget, task_iceGet);
        }
        else if (task_milkTarget != 0)
        {
            str += "<color=#FC7900>"
                + Mathf.Clamp(task_milkTarget - task_milkGet, 0, task_milkTarget)
                + "</color> Milk";
            tar.sprite = sp_tar[2];
            SetSlider(task_milkTarget, task_milkGet);
        }
        else if (task_ticketTarget != 0)
        {
            str += "<color=#FC7900>"
                + Mathf.Clamp(task_ticketTarget - task_ticketGet, 0, task_ticketTarget)
                + "</color>Ticket";
            tar.sprite = sp_tar[3];
            SetSlider(task_ticketTarget, task_ticketGet);
        }
        // If all targets are zero, SetSlider is not called and the slider keeps its previous
        // values.
        str += " in";
        taskCoin.text = str;


    }

    /// <summary>
    /// 设置工具栏显示的数值
    /// </summary>
    /// <param name="value">数值上限</param>
    /// <param name="target">当前完成度</param>
    private void SetSlider(int value, int target)
    {
        SliderValue = target;
        SliderMax = value;
        taskCoinCopy.text = value.ToString();
    }
    /// <summary>
    /// 显示剩余时间
    /// </summary>
    private void ShowTaskTime()
    {
        // Example: 3725 seconds gives hours 1, minutes 2 and seconds 5, shown as "01:02:05".
        int hour = Mathf.RoundToInt(task_time / 3600);
        int lastTime = task_time % 3600;
        int minute = Mathf.RoundToInt(lastTime / 60);
        // task_time % 60 equals lastTime % 60, because 3600 is a multiple of 60.
        int second = task_time % 60;
        if (hour < 10)
        {
            taskTime_hour.text = "0" + hour;
        }
        else
        {
            taskTime_hour.text = hour.ToString();
        }
        if (minute < 10)
        {
            taskTime_minute.text = "0" + minute;
        }
        else
        {
            taskTime_minute.text = minute.ToString();
        }
        if (second < 10)
        {
            taskTime_second.text = "0" + second;
        }
        else
        {
            taskTime_second.text = second.ToString();
        }

        cop_otime.text = taskTime_hour.text + ":" + taskTime_minute.text + ":" + taskTime_second.text;
        cop_otime2.text = taskTime_hour.text + ":" + taskTime_minute.text + ":" + taskTime_second.text;
    }
    /// <summary>
    /// 任务显示
    /// </summary>
    private void TaskSlider()
    {
        // TaskText must run first, because it fills SliderValue and SliderMax for the division
        // below.
        TaskText();
        // When SliderMax is 0, this gives NaN for 0/0, so the button stays hidden. A positive
        // amount over 0 gives infinity, which counts as success.
        float target = SliderValue / (float)SliderMax;

        taskSlider.value = target;
        taskSlederCopy.value = target;
        // This is reached on every gain, so each gain at or above the target calls TaskSuccess
        // again.
        if (target >= 1 && lockStation != null)
        {
            TaskSuccess();
        }
        else
        {
            btn_open.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 任务成功设置开通按钮动画
    /// </summary>
    private void TaskSuccess()
    {
        btn_open.gameObject.SetActive(true);
        // Rotates the button 180 degrees per second. The spin starts once a challenge; TaskRestart
        // clears taskSuccess for the next one.
        if (!taskSuccess)
        {
            taskSuccess = true;
            spin = DOTween.To(
                () => btn_open.transform.eulerAngles,
                x => btn_open.transform.eulerAngles = x,
                btn_open.transform.eulerAngles + new Vector3(0,0,180),
                1);
            // Linear ease keeps the spin smooth between loops.
            spin.SetLoops(1000).SetEase(Ease.Linear);
        }
        tasking = false;
    }

    /// <summary>
    /// 任务完成
    /// </summary>
    public void StateSuccessOpenStation()
    {
        btn_open.gameObject.SetActive(false);
        DOTween.Kill(spin);
        UIPanelControl.changePanel(1);
        gameObject.SetActive(true);
        // Marking the station used makes the next MakeSureLockStation skip it.
        lockStation.used = true;
        train.SetPause(false);
        train.ChangPersonEmotion(-1);
    }
    /// <summary>
    /// 任务结束第二次开始之前UI界面
    /// </summary>
    public void ReTask()
    {
        // Saves before the restart so the station marked used in StateSuccessOpenStation is
        // stored.
        TableSave_T.saveData();
        gameObject.SetActive(true);
        train.SetPause(true);
        TaskRestart();
        // OpenTask already sets this when a station is found. This also covers the case where none
        // is found.
        tasking = true;

    }
    /// <summary>
    /// 新开通
    /// </summary>
    public void TaskRestart()
    {
        taskSuccess = false;
        MakeSureLockStation();
        stunlock.ReStart();
        creatp.ReStart();
        TaskShowReset();
    }
    /// <summary>
    /// 回归原位和原大小
    /// </summary>
    private void TaskShowReset()
    {
        // Resets to screen coordinates: horizontal centre, a quarter of the way up from the
        // bottom.
        transform.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.25f, 0f);
        transform.localScale = new Vector3(1, 1, 1);
        GetComponent<Image>().enabled = true;
        gamestart.GameTapReset(true);
    }

	void Update ()
    {
		
	}
}
