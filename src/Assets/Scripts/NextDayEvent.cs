/*
 * Settles ChengJiu for the given day, adds a line report, then advances through Game.NextDay and
 * finishes at once; only the timed constructor sets very low priority.
 */
using UnityEngine;

/// <summary>
/// 切换到下一天 事件・
/// </summary>
public class NextDayEvent : GameEvent
{
	public NextDayEvent(int beginTime) : base(beginTime)
	{
		EventType = GameEventType.event_nextday;
		Priority = EventPriority.very_low;
	}
	public NextDayEvent()
	{
		EventType = GameEventType.event_nextday;
	}
	public override bool Update(int day)
	{
		base.Update(day);
		Game.GameDataManager.ChengJiuM.DailySettlement(day);
		Game.GameDataManager.AddLineReport();
		Game.Instance.NextDay();
		IsDone = true;
		return true;
	}
}
