/*
 * Warns when a department has no staff. Update checks xingzheng, caiwu, gongcheng and kefang in
 * that order and names only the first one with zero people, even if several are empty. If all four
 * are staffed, it marks itself done and returns false without showing a box. Otherwise the box's
 * single button finishes the event.
 */
using UnityEngine;

/// <summary>
/// 没有人提醒 事件
/// </summary>
public class NoPeopleEvent : GameEvent
{
	public NoPeopleEvent(int beginTime) : base(beginTime)
	{
		Priority = EventPriority.high;
		EventType = GameEventType.event_nopeopleTips;
	}
	public NoPeopleEvent()
	{
		Priority = EventPriority.high;
		EventType = GameEventType.event_nopeopleTips;
	}
	// 触发
	public override bool Update(int day)
	{
		base.Update(day);

		DepInfo info_xing = Game.GameDataManager.GetDepartInfo(DepType.DepType_xingzheng);
		DepInfo info_cai = Game.GameDataManager.GetDepartInfo(DepType.DepType_caiwu);
		DepInfo info_gong = Game.GameDataManager.GetDepartInfo(DepType.DepType_gongcheng);
		DepInfo info_ke = Game.GameDataManager.GetDepartInfo(DepType.DepType_kefang);
		string depName = string.Empty;
		if (info_xing.PeopleCount() == 0)
		{
			depName = info_xing.GetName();
		}
		else if(info_cai.PeopleCount() == 0)
		{
			depName = info_cai.GetName();
		}
		else if(info_gong.PeopleCount() == 0)
		{
			depName = info_gong.GetName();
		}
		else if(info_ke.PeopleCount() == 0)
		{
			depName = info_ke.GetName();
		}
		else
		{
			IsDone = true;
			// The only false return among these events, taken when no box was shown.
			return false;
		}
		PopBoxInfo info = new PopBoxInfo(string.Empty);
		info.title = string.Empty;
		info.des = string.Format(LgManager.GetEventDes(15), depName);
		info.btnTitle[0] = LgManager.GetLgById(34);
		info.onClickEvent = BoxClick;
		Game.Instance.PopBox.Show(info);
		return true;
	}

	protected int BoxClick(int type)
	{
		IsDone = true;
		return 0;
	}
}
