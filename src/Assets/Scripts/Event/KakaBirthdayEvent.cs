/*
 * Offers a reward of a tenth of the hotel's money, never less than 200000, paid only after a
 * rewarded ad finishes. Update computes and stores money, and BoxClick starts the ad.
 * PlayAdsCallBack calls ResultEvent on success, which pays, logs, reports and ends the event.
 */
using UnityEngine;

public class KakaBirthdayEvent : GameEvent {
	private long money;

	public KakaBirthdayEvent(int beginTime) : base(beginTime) {
		this.EventType = GameEventType.event_kakaBirthday;
	}

	public KakaBirthdayEvent() : base() {
		this.EventType = GameEventType.event_kakaBirthday;
	}

	public override bool Update(int day) {
		base.Update(day);
		int lvl = Game.GameDataManager.HotelLvl;
		long ownMoney = Game.GameDataManager.HotelMoney;
		money = ownMoney / 10;
		// Applies the 200000 floor. With 1,500,000 owned, a tenth is 150000, so 200000 is offered;
		// with 5,000,000 owned, 500000 is offered.
		money = System.Math.Max(200000, money);
		string str1 = string.Format(LgManager.GetLgById(188), LgManager.GetMoneyStr(money));
		string des = string.Format("{0}\n{1}", LgManager.GetKakaBirthday(), str1);
		PopBoxInfo info = new PopBoxInfo(string.Empty);
		info.title = LgManager.GetLgById(187);
		info.des = des;
		info.btnTitle[0] = LgManager.GetLgById(124);
		info.isShowMoney = true;
        info.isShowClose = true;
		info.onClickEvent = BoxClick;
		Game.Instance.PopBox.Show(info);
		return true;
	}

	/// <summary>
	/// Button 0 starts the ad and leaves the event open. Any other button ends it with no reward.
	/// </summary>
	protected int BoxClick(int type) {
		if (type == 0) { //播放视频
			PalyAdsInfo info;
			info = new PalyAdsInfo();
			info.palyAdsCallBack = PlayAdsCallBack;
			AdsManager.Instance.PlayAds(info);
            return 1;
		}else {
			IsDone = true;
            return 0;
		}
	}

	private void ResultEvent() {
		long addMoney = money;
		long mol = 1;
		// The int Range returns 0..99, so 70 of the 100 values double the payout, for example
		// 200000 to 400000.
		if (Random.Range(0, 100) < 70) {
			mol = 2;
			addMoney = addMoney * mol;
		}
        Game.GameDataManager.ChengJiuM.AddPalyAdsCount();
		string rmbStr = LgManager.GetMoneyStr(money, (int)mol);
		string str = string.Format(LgManager.GetLgById(189), rmbStr);
		Game.Instance.LogTextUI.Show(str, LogType.LogType_good);
		Game.GameDataManager.AddMoney(addMoney);
		Game.Instance.PopBox.Hide();
		Game.GameDataManager.AddReport(str);
		IsDone = true;
	}

	/// <summary>
	/// Any ad state other than AdsState_playOk pays nothing and leaves IsDone false.
	/// </summary>
	private void PlayAdsCallBack(PalyAdsInfo info) {
		if (info.asdState == AdsState.AdsState_playOk) {
			ResultEvent();
		}
	}
}
