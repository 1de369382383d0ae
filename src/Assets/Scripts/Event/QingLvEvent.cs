/*
 * Runs a pay-or-refuse compensation event. It is skipped unless check-in is possible and at least
 * 10 rooms are usable. The demand scales with hotel level and is capped by current funds. Refusing
 * has an 80% chance of a charge 2 to 5 times larger, taken when BoxClick2 closes, plus a loss
 * through SWJiangChange. Otherwise refusal ends with a gain of 1 through SWJiangChange.
 */
using UnityEngine;

public class QingLvEvent : GameEvent {

	public int Money { get; set; }

	public QingLvEvent(int beginTime) : base(beginTime) {
		this.EventType = GameEventType.event_qinglvdongj;
	}

	public QingLvEvent() : base() {
		this.EventType = GameEventType.event_qinglvdongj;
	}

	public override bool Update(int day) {
		base.Update(day);
		int curnum = Game.GameDataManager.GetCurCanUseRoomNum();
		if (!Game.GameDataManager.GetIsCanCheckIn() || curnum < 10) {
			IsDone = true;
			return true;
		}
		PopBoxInfo info = new PopBoxInfo(string.Empty);
		info.title = string.Empty;
		long ownMoney = Game.GameDataManager.HotelMoney;
		int lvl = Game.GameDataManager.HotelLvl;
		// At level 3: 1500 + 1870 = 3370, which rounds down to 3300 before the cap.
		Money = lvl * 500 + Random.Range(200 * lvl, 1000 * lvl);
		Money = (Money / 100) * 100;
		// The cap is applied after rounding, so when funds are lower the result need not be a
		// multiple of 100.
		Money = (int)Mathf.Min(Money, ownMoney);
		info.des = string.Format(LgManager.GetEventDes(60), LgManager.GetMoneyStr(Money));
		info.btnTitle[0] = LgManager.GetLgById(130);
		info.btnTitle[1] = LgManager.GetLgById(116);
		info.isShowMoney = true;
		info.onClickEvent = BoxClick;
		Game.Instance.PopBox.Show(info);
		return true;
	}

	protected int BoxClick(int type) {
		if (type == 0) {
			//扣除赔偿金
			if (Game.GameDataManager.DeductMoney(Money)) {
				IsDone = true;
                return 0;
			} else {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
                Game.Instance.PopBox.ShowPoChan();
                return 1;
            }
		} else {
			//客人不赔偿
			float chance = Random.Range(0f, 1f);
			if (chance <= 0.8f) {
				PopBoxInfo info = new PopBoxInfo(string.Empty);
				info.title = LgManager.GetLgById(117);
				info.isShowMoney = true;
				long ownMoney = Game.GameDataManager.HotelMoney;
				int lvl = Game.GameDataManager.HotelLvl;
				// Int Range(2, 6) multiplies by 2 to 5, and the product is capped again by current
				// funds.
				Money = Money * Random.Range(2, 6);
				Money = (int)Mathf.Min(ownMoney, Money);
				int[] desArray = new int[] { 62, 63 };
				int index = Random.Range(0, desArray.Length);
				info.des = string.Format(LgManager.GetEventDes(desArray[index]), LgManager.GetMoneyStr(Money));
				info.btnTitle[0] = LgManager.GetLgById(34);
				info.onClickEvent = BoxClick2;
				Game.Instance.PopBox.Show(info);
                int nowLvl = Game.GameDataManager.HotelLvl;
                // The upper bound is excluded, so level 3 loses 3 to 5.
                int sub = Random.Range(nowLvl, nowLvl * 2);
                Game.GameDataManager.SWJiangChange(-sub);
            } else {
				PopBoxInfo info = new PopBoxInfo(string.Empty);
				info.title = LgManager.GetLgById(117);
				info.des = LgManager.GetEventDes(61);
				info.btnTitle[0] = LgManager.GetLgById(138);
				info.onClickEvent = BoxClick3;
				Game.Instance.PopBox.Show(info);
                Game.GameDataManager.SWJiangChange(1);
            }
		}
        return 1;
	}

	/// <summary>
	/// Deducts without checking the result, then ends the event.
	/// </summary>
	private int BoxClick2(int type) {
		Game.GameDataManager.DeductMoney(Money);
		IsDone = true;
        return 0;
	}

	private int BoxClick3(int type) {
		IsDone = true;
        return 0;
	}
}
