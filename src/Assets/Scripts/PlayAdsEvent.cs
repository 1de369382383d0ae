/*
 * Offers money for watching an ad. Update fixes the reward at once and shows a random description
 * with the possible range. The first button plays the ad and keeps the event open, and any other
 * button ends it. A completed ad makes the callback pay the stored reward, hide the box and finish
 * the event.
 */
using UnityEngine;

/// <summary>
/// 播放广告奖励 事件
/// </summary>
public class PlayAdsEvent : GameEvent
{
	long money;
	public PlayAdsEvent(int beginTime) : base(beginTime)
	{
		EventType = GameEventType.event_palyAds;
	}
	public PlayAdsEvent()
	{
		EventType = GameEventType.event_palyAds;
	}
	// 触发
	public override bool Update(int day)
	{
		base.Update(day);
		long hotelMoney = Game.GameDataManager.HotelMoney;
		// HotelMoney is floored at 500,000, so the range is at least 25,000–50,000; 2,000,000
		// gives 100,000–200,000.
		hotelMoney = (long)Mathf.Max(500000.0f, hotelMoney);
		long moneyMin = hotelMoney / 20;
		long moneyMax = hotelMoney / 10;
		money = (long)Random.Range(moneyMin, moneyMax);
		int[] eventList = { 5, 6, 7, 8, 9, 10, 11, 12 };
		// Int Random.Range excludes its maximum, giving indexes 0–7.
		int randVal = Random.Range(0, eventList.Length);

		PopBoxInfo info = new PopBoxInfo(string.Empty);
		info.title = string.Empty;
		string totalDes = string.Format("{0}\n( {1} ~ {2} )", LgManager.GetEventDes(eventList[randVal]), LgManager.GetMoneyStr(moneyMin), LgManager.GetMoneyStr(moneyMax));
		info.des = totalDes;
		info.btnTitle[0] = LgManager.GetLgById(124);
		info.isShowClose = true;
		info.isShowMoney = true;
		info.onClickEvent = BoxClick;
		Game.Instance.PopBox.Show(info);
		return true;
	}
	protected int BoxClick(int type)
	{
		if (type == 0)
		{
			PalyAdsInfo info;
			info = new PalyAdsInfo();
			info.palyAdsCallBack = PlayAdsCallBack;
			AdsManager.Instance.PlayAds(info);
			return 1;
		}
		IsDone = true;
		return 0;
	}
	//播放广告回调
	void PlayAdsCallBack(PalyAdsInfo info)
	{
		// Any other ad state leaves the box open and the event unfinished.
		if (info.asdState == AdsState.AdsState_playOk)
		{
			string addMony = string.Format(LgManager.GetLgById(125), LgManager.GetMoneyStr(money));

			Game.Instance.LogTextUI.Show(addMony, LogType.LogType_good);
			Game.GameDataManager.AddMoney(money);
			Game.GameDataManager.AddReport(addMony);
			Game.Instance.PopBox.Hide();
			IsDone = true;
			Game.GameDataManager.ChengJiuM.AddPalyAdsCount();
		}
	}
}
