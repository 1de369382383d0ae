/*
 * Shows a plain notice box with a literal "ok" button and a close option; any click only marks the
 * event done.
 */
using UnityEngine;

/// <summary>
/// 一些场景提示事件 无实质的事件内容
/// </summary>
public class TipsEvent : GameEvent
{
	public TipsEvent(int beginTime) : base(beginTime)
	{
		EventType = GameEventType.event_tips;
	}
	public TipsEvent()
	{
		EventType = GameEventType.event_tips;
	}
	// 触发
	public override bool Update(int day)
	{
		base.Update(day);
		PopBoxInfo info = new PopBoxInfo(string.Empty);
		info.title = string.Empty;
		info.des = LgManager.GetEventDes(0);
		info.btnTitle[0] = "ok";
		info.isShowClose = true;
		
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
