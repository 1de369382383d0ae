/*
 * Drives the game clock. Each frame, time scaled by Speed accumulates, and once it reaches
 * stepTime (0.4 seconds at speed 1) the day is settled, unless a popup or an unfinished game event
 * holds it back. While paused, a separate accumulator calls Game.Instance.PauseDay on the same
 * period instead. NextDay zeroes the day progress so counting starts again.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurnBased : MonoBehaviour, IGameManager
{
    private float curStep = 0;          //游戏 一天进度
    private float pauseStep = 0;
    private float stepTime = 0.4f;      //每天耗时
    private bool isPause = true;        //暂停
    public float Speed { get; set; }        //游戏速度
    public bool IsPause
    {
        get
        {
            return isPause;
        }
        set
        {
            isPause = value;
            // Called on every assignment, whether pausing or resuming.
            Game.Instance.PauseDay();
        }
    }

    public void Reset()
    {
        Speed = 1;
        curStep = 0;
        pauseStep = 0;
    }
    public void NextDay()
    {
        curStep = 0;
    }
    public void InitInfo()
    {
        Reset();
    }

    /// <summary>
    /// 更新事件  有未结束的事件返回true
    /// </summary>
    /// <returns></returns>
    private bool GameEventUpdate()
    {
        if(Game.Instance.PopBox.IsShowIng()|| Game.Instance.PayOffbox.IsShowIng())
        {
            return true;
        }
        GameEventManager ge = Game.GameDataManager.GameEventM;
        return ge.UpdateEvent(Game.GameDataManager.Day);
    }
    void Update()
    {
        // The ad cooldown uses raw frame time before the pause check, so it keeps counting while
        // paused and ignores Speed.
        Game.GameDataManager.ChengJiuM.UpdatePlayAdsCD(Time.deltaTime);
        if (IsPause)
        {
            pauseStep += Speed * Time.deltaTime;
            if (stepTime <= pauseStep)
            {
                Game.Instance.PauseDay();
                pauseStep = 0;

            }
            return;
        }

        curStep += Speed * Time.deltaTime;
        // curStep is not reset here, only in NextDay and Reset, so once it passes stepTime the
        // event check and settlement are tried again every frame until NextDay is called.
        if (stepTime <= curStep)
        {
            if (GameEventUpdate())
            {
                return;
            }
            DailySettlement();
        }



    }
    /// <summary>
    /// 日结算
    /// </summary>
    private void DailySettlement()
    {

        // Saves to slot 0 when the settled day is the first of the month.
        if (Game.GameDataManager.GetTimeInfo().day == 1)
        {
            //游戏数据   每月  保存
            Game.GameDataManager.SaveFile(0);
        }


        GameEventManager ge = Game.GameDataManager.GameEventM;
        ge.AddDailySettlementEvent();
    }


}
