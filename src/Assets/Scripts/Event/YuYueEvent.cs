/*
 * Offers a fixed reward of 488880, paid only after a rewarded ad plays to the end, with a 30%
 * chance of doubling. BoxClick starts the ad. PlayAdsCallBack calls ResultEvent only on
 * AdsState_playOk, which credits, logs, hides the box, reports and ends the event.
 */
using UnityEngine;

public class YuYueEvent : GameEvent {
	int tempmoeny;

	public YuYueEvent(int beginTime) : base(beginTime) {
		this.EventType = GameEventType.event_yuyue;
	}

	public YuYueEvent() : base() {
		this.EventType = GameEventType.event_yuyue;
	}

	public override bool Update(int day) {
		base.Update(day);
		tempmoeny = 488880;
		string str = string.Format(LgManager.GetEventDes(58), 8000000, LgManager.GetMoneyStr(tempmoeny));
		PopBoxInfo info = new PopBoxInfo(string.Empty);
		info.title = LgManager.GetLgById(207);
		info.des = str;
		info.btnTitle[0] = LgManager.GetLgById(265);
		info.isShowMoney = true;
        info.isShowClose = true;
		info.onClickEvent = BoxClick;
		Game.Instance.PopBox.Show(info);
		return true;
	}

	/// <summary>
	/// Button 0 leaves the event open while the ad plays; any other button ends it with no reward.
	/// </summary>
	protected int BoxClick(int type) {
		if (type == 0) { //播放视频
			PalyAdsInfo info;
			info = new PalyAdsInfo();
			info.palyAdsCallBack = PlayAdsCallBack;
			AdsManager.Instance.PlayAds(info);
            return 1;
		}
        IsDone = true;
        return 0;
	}

	private void ResultEvent() {
		int addMoney = tempmoeny;
		int mol = 1;
		// Values 0..29 out of 0..99 double the reward to 977760.
		if (Random.Range(0, 100) < 30) {
			mol = 2;
			addMoney = addMoney * mol;
		}

		// The base amount and the multiplier are passed separately, while addMoney already holds
		// the product.
		string rmbStr = LgManager.GetMoneyStr(tempmoeny, mol);
		string str = string.Format(LgManager.GetLgById(208), rmbStr);
		Game.Instance.LogTextUI.Show(str, LogType.LogType_good);
		Game.GameDataManager.AddMoney(addMoney);
		Game.Instance.PopBox.Hide();
		
		Game.GameDataManager.AddReport(str);
		IsDone = true;
	}

	private void PlayAdsCallBack(PalyAdsInfo info) {
		if (info.asdState == AdsState.AdsState_playOk) {
			ResultEvent();
		}
	}
}
