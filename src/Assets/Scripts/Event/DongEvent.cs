/*
 * Shows a two-choice box built from three fixed amounts. After the player picks, it credits money,
 * shows a result box and a log line, and marks the event done. Update fills tempMoney and BoxClick
 * reads it. BoxClick's second branch overwrites tempMoney, so the shown and credited sums come
 * from the same field.
 */
using UnityEngine;

public class DongEvent : GameEvent {
	private int tempMoney;
	private int totalMonthPay;

	public DongEvent(int beginTime) : base(beginTime) {
		this.EventType = GameEventType.event_dong3;
	}

	public DongEvent() : base() {
		this.EventType = GameEventType.event_dong3;
	}

	public override bool Update(int day) {
		base.Update(day);
		if (!Game.GameDataManager.GetIsCanCheckIn()) {
		}
		// Fixed at 2000, so the three figures in the text are 2000, 6000 (three times) and 3000
		// (half of three times).
		tempMoney = 2000;
		int totalMoney = tempMoney * 3;
		int totalTiYongMoeny = (int)(tempMoney * 3 * 0.5f);
		string str = string.Format(LgManager.GetEventDes(55), 
								   LgManager.GetMoneyStr(tempMoney),
								   LgManager.GetMoneyStr(totalMoney),
								   LgManager.GetMoneyStr(totalTiYongMoeny));
		PopBoxInfo info = new PopBoxInfo(string.Empty);
		info.title = string.Empty;
		info.des = str;
		info.btnTitle[0] = LgManager.GetLgById(205);
		info.btnTitle[1] = LgManager.GetLgById(206);
		info.btnTitle[2] = string.Empty;
		info.isShowMoney = true;
		info.onClickEvent = BoxClick;
		Game.Instance.PopBox.Show(info);
		return true;
	}

	/// <summary>
	/// Button 0 credits tempMoney unchanged. Any other index credits half of three times tempMoney,
	/// so 2000 becomes 3000. Both paths set IsDone before the follow-up box is closed.
	/// </summary>
	protected virtual int BoxClick(int type) {
		if (type == 0) {
			//新人加入
			PopBoxInfo tempInfo = new PopBoxInfo(string.Empty);
			tempInfo.title = string.Empty;
			tempInfo.des = string.Format(LgManager.GetEventDes(57), tempMoney);
			tempInfo.btnTitle[0] = LgManager.GetLgById(133);
			tempInfo.isShowMoney = true;
			tempInfo.onClickEvent = BoxClick2;
			string desStr = string.Format(LgManager.GetLgById(125), LgManager.GetMoneyStr(tempMoney));
			Game.GameDataManager.AddMoney(tempMoney);
			Game.Instance.PopBox.Show(tempInfo);
			Game.Instance.LogTextUI.Show(desStr, LogType.LogType_good);
		}
		else {
			//人员提用
			PopBoxInfo tempInfo = new PopBoxInfo(string.Empty);
			tempInfo.title = string.Empty;
			tempInfo.des = LgManager.GetEventDes(56);
			tempInfo.btnTitle[0] = LgManager.GetLgById(34);
			tempInfo.isShowMoney = true;
			tempInfo.onClickEvent = BoxClick2;
			// Overwrites tempMoney so the log text and the credit both use the new sum.
			tempMoney = (int)(tempMoney * 3 * 0.5f);
			string desStr = string.Format(LgManager.GetLgById(125), LgManager.GetMoneyStr(tempMoney));
			Game.GameDataManager.AddMoney(tempMoney);
			Game.Instance.PopBox.Show(tempInfo);
			Game.Instance.LogTextUI.Show(desStr, LogType.LogType_good);
		}
		IsDone = true;
		return 1;
	} 

	/// <summary>
	/// Close handler for the follow-up box; it only sets IsDone again.
	/// </summary>
	protected virtual int BoxClick2(int type) {
		IsDone = true;
		return 0;
	} 
}
