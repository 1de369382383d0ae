/*
 * Asks the player to pay a compensation sum scaled by hotel level, or to refuse. Update stores
 * Money and shows one of four texts; it ends at once when GetIsCanCheckIn is false. BoxClick
 * either deducts Money or, on refusal, has a 70% chance of a larger charge that BoxClick2 takes
 * when that box closes. Otherwise refusal ends through BoxClick3.
 */
using UnityEngine;

public class PeiChangEvent : GameEvent {
	public int Money { get; set; }

	public PeiChangEvent(int beginTime) : base(beginTime) {
		this.EventType = GameEventType.event_peichang;
	}

	public PeiChangEvent() :base() {
		this.EventType = GameEventType.event_peichang;
	}

	public override bool Update(int day) {
		base.Update(day);
		if (!Game.GameDataManager.GetIsCanCheckIn()) {
			this.IsDone = true;
			return true;
		}
		PopBoxInfo info = new PopBoxInfo(string.Empty);
		info.title = string.Empty;
		long ownMoney = Game.GameDataManager.HotelMoney;
		int lvl = Game.GameDataManager.HotelLvl;
		// Adds lvl×400 to a value in 100·lvl..1000·lvl−1, then rounds down to a multiple of 100.
		// At level 2: 800 + 1234 = 2034, which becomes 2000.
		Money = lvl * 400 + Random.Range(100 * lvl, 1000 * lvl);
		Money = (Money / 100) * 100;
		int[] desArray = new int[] { 37, 38, 39, 40 };
		int index = Random.Range(0, desArray.Length);
		info.des = string.Format(LgManager.GetEventDes(desArray[index]), LgManager.GetMoneyStr(Money));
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
                // A failed payment shows the error and ShowPoChan, and the event stays open.
                Game.Instance.PopBox.ShowPoChan();
                return 1;
            }
		}else {
			//客人不赔偿
			if (Random.Range(0f, 1f) <= 0.7f) {
				PopBoxInfo info = new PopBoxInfo(string.Empty);
				info.title = LgManager.GetLgById(117);
                info.isShowMoney = true;
				long ownMoney = Game.GameDataManager.HotelMoney;
				int lvl = Game.GameDataManager.HotelLvl;
				// Multiplies by 2 to 5, then caps at the money owned at this moment.
				Money = Money * Random.Range(2, 6);
				Money = (int)Mathf.Min(ownMoney, Money);
				info.des = string.Format(LgManager.GetEventDes(41), LgManager.GetMoneyStr(Money));
				info.btnTitle[0] = LgManager.GetLgById(34);
				info.onClickEvent = BoxClick2;
				Game.Instance.PopBox.Show(info);
			}
			else {
				PopBoxInfo info = new PopBoxInfo(string.Empty);
				info.title = LgManager.GetLgById(117);
				info.des = LgManager.GetEventDes(47);
				info.btnTitle[0] = LgManager.GetLgById(138);
				info.onClickEvent = BoxClick3;
				Game.Instance.PopBox.Show(info);
			}
		}
        return 1;
	}

    /// <summary>
    /// Deducts Money without checking the result, then ends the event.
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
