/*
 * Reports staff who left: Update passes leaveList to the data manager's LeaveJobEvent and ends at
 * once if the list is then empty; otherwise it shows the count in a box. The first button opens
 * the people list and keeps the event open, and any other button finishes it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 辞职事件
/// </summary>
public class LeaveJobEvent : GameEvent
{
	List<PeopleInfo> leaveList = new List<PeopleInfo>();
	public LeaveJobEvent(int beginTime) : base(beginTime)
	{
		EventType = GameEventType.event_leaveJob;
	}
	public LeaveJobEvent()
	{
		EventType = GameEventType.event_leaveJob;
	}
	// 触发
	public override bool Update(int day)
	{
		base.Update(day);
		Game.GameDataManager.LeaveJobEvent(leaveList);
		if(leaveList.Count == 0)
		{
			IsDone = true;
			return true;
		}
		PopBoxInfo info = new PopBoxInfo(string.Empty);
		info.title = string.Empty;
		info.des = string.Format(LgManager.GetEventDes(4), leaveList.Count);
		info.btnTitle[0] = LgManager.GetLgById(92);
		info.btnTitle[1] = LgManager.GetLgById(34);
		info.onClickEvent = BoxClick;
		Game.Instance.PopBox.Show(info);
		return true;
	}

	protected int BoxClick(int type)
	{
		if(type == 0)
		{
			Game.Instance.PeopleListUI.Show(leaveList, LgManager.GetLgById(122));
			return 1;
		}
		IsDone = true;
		return 0;
	}
}
