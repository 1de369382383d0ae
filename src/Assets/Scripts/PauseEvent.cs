/*
 * Pauses TurnBased when reached, then copies that pause into InitPauseState so Game.ResumePause
 * cannot undo it.
 */
using UnityEngine;

/// <summary>
/// 设置暂停事件 作用当回合制时间轮叫到此事件时 立马暂停时间轮
/// </summary>
public class PauseEvent : GameEvent
{
	public PauseEvent(int beginTime) : base(beginTime)
	{
		EventType = GameEventType.event_pause;
	}
	public PauseEvent()
	{
		EventType = GameEventType.event_pause;
	}
	public override bool Update(int day)
	{
		base.Update(day);
		Game.TurnBased.IsPause = true;
		Game.Instance.UpdateInitPauseState();
		IsDone = true;
		return true;
	}
}
