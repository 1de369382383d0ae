/*
 * Medium-priority event that calls Game.DailySettlement as soon as it fires and finishes in the
 * same call, with no box.
 */
using UnityEngine;

/// <summary>
/// 每日结算事件
/// </summary>
public class DailySettlementEvent : GameEvent
{
	public DailySettlementEvent(int beginTime) : base(beginTime)
	{
		Priority = EventPriority.medium;
		EventType = GameEventType.event_dailySettlement;
	}
	public DailySettlementEvent()
	{
		Priority = EventPriority.medium;
		EventType = GameEventType.event_dailySettlement;
	}
	// 触发
	public override bool Update(int day)
	{
		base.Update(day);
		Game.Instance.DailySettlement();
		IsDone = true;
		return true;
	}
}
