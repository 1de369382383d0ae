/*
 * Runs a payment demand: Update prices it from HotelMoney and opens a two-button box, and BoxClick
 * settles the choice. Paying deducts the fee and lowers ShengWang. Refusing lets the DepType_baoan
 * department's state decide whether the hotel loses a larger sum and ShengWang or gains ShengWang.
 * Every result box sends its button to BoxClick2, the only place the event is marked done.
 */
using UnityEngine;

/// <summary>
/// 保护费 事件
/// </summary>
public class BaohufeiEvent : GameEvent
{
	public BaohufeiEvent(int beginTime) : base(beginTime)
	{
		EventType = GameEventType.event_baohufei;
	}
	public BaohufeiEvent()
	{
		EventType = GameEventType.event_baohufei;
	}

	/// <summary>
	/// Fee of the current demand; set in Update, and overwritten with the larger loss when a
	/// refusal fails.
	/// </summary>
	int m_money;
	public int Money
	{
		get { return m_money; }
		set { m_money = value; }
	}
	// 触发
	public override bool Update(int day)
	{
		base.Update(day);
		PopBoxInfo info = new PopBoxInfo(string.Empty);
		info.title = string.Empty;
		long hotelMoney = Game.GameDataManager.HotelMoney;
		int hotelLvl = Game.GameDataManager.HotelLvl;
		// 5–8% of HotelMoney, clamped to 20,000–2,000,000: 1,000,000 gives 50,000–80,000, while
		// 100,000 rises to the 20,000 floor.
		Money = (int)(Random.Range(0.05f, 0.08f) * hotelMoney);
		Money = Mathf.Max(20000, Money);
		Money = Mathf.Min(Money, 2000000);
		info.des = string.Format(LgManager.GetEventDes(0), LgManager.GetMoneyStr(Money));
		info.btnTitle[0] = LgManager.GetLgById(115);
		info.btnTitle[1] = LgManager.GetLgById(237);
		info.isShowMoney = true;
		info.onClickEvent = BoxClick;
		Game.Instance.PopBox.Show(info);
		return true;
	}

	void SWJiangChange(int v)
	{
		Game.GameDataManager.SWJiangChange(v);
	}

	protected int BoxClick(int type)
	{
		if (type == 0)//给钱
		{
			if(Game.GameDataManager.DeductMoney(Money))
			{
				PopBoxInfo info = new PopBoxInfo(string.Empty);
				info.title = LgManager.GetLgById(117);
				info.des = LgManager.GetEventDes(1);
				info.btnTitle[0] = LgManager.GetLgById(34);
				info.isShowMoney = true;
				info.onClickEvent = BoxClick2;
				Game.Instance.PopBox.Show(info);
				Game.GameDataManager.ChengJiuM.AddDaJieCount();
				int hotelLvl = Game.GameDataManager.HotelLvl;
				// Unity's int Random.Range excludes its maximum, so the loss runs from level to
				// 2×level−1 (level 3 gives 3–5).
				int shengWang = Random.Range(hotelLvl, Game.GameDataManager.HotelLvl * 2);
				SWJiangChange(-shengWang);
			}
			else
			{
				// This branch does not mark the event done; the ShowPoChan view takes over
				// instead.
				Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
				Game.Instance.PopBox.ShowPoChan();
			}
			
		}
		else
		{
			DepInfo depInfo = Game.GameDataManager.GetDepartInfo(DepType.DepType_baoan);
			int peopleNum = depInfo.PeopleCount();
			float tired = depInfo.GetTired();
			float randValue = Random.Range(0.0f, 1.0f);
			float overV = -1;
			// GetTired sets the chance of losing: ≥3 gives 1.1, so a loss is certain; ≥2, ≥1.5 and
			// ≥1.1 give 92%, 85% and 75%; below 1.1 overV stays −1, so an open, staffed department
			// always wins.
			if (3 <= tired)
			{
				overV = 1.1f;
			}
			else if (2 <= tired)
			{
				overV = 0.92f;
			}
			else if (1.5 <= tired)
			{
				overV = 0.85f;
			}
			else if (1.1 <= tired)
			{
				overV = 0.75f;
			}
			if (!depInfo.IsOpen || peopleNum == 0 || randValue <= overV)
			{
				long hotelMoney = Game.GameDataManager.HotelMoney;
				int hotelLvl = Game.GameDataManager.HotelLvl;
				// The loss is 6–9% of HotelMoney, clamped to 50,000–3,000,000, and is taken
				// through DeductMoney2, not DeductMoney.
				Money = (int)(Random.Range(0.06f, 0.09f) * hotelMoney);
				Money = Mathf.Max(50000, Money);
				Money = Mathf.Min(Money, 3000000);
				PopBoxInfo info = new PopBoxInfo(string.Empty);
				info.title = LgManager.GetLgById(117);
				info.isShowMoney = true;
				if (!depInfo.IsOpen)
				{
					info.des = string.Format(LgManager.GetLgById(238), depInfo.GetName(), LgManager.GetMoneyStr(Money));
				}
				else if (peopleNum == 0)
				{
					info.des = string.Format(LgManager.GetLgById(239), depInfo.GetName(), LgManager.GetMoneyStr(Money));
				}
				else
				{
					info.des = string.Format(LgManager.GetLgById(240), depInfo.GetName(), LgManager.GetMoneyStr(Money));
				}
				Game.GameDataManager.DeductMoney2(Money);
				info.btnTitle[0] = LgManager.GetLgById(34);
				info.onClickEvent = BoxClick2;
				Game.Instance.PopBox.Show(info);

				int curLvl = Game.GameDataManager.HotelLvl;
				// Loses level or level+1 ShengWang; a win below gains level to level+2.
				int shengWang = Random.Range(curLvl, Game.GameDataManager.HotelLvl + 2);
				SWJiangChange(-shengWang);
			}
			else
			{
				PopBoxInfo info = new PopBoxInfo(string.Empty);
				info.title = LgManager.GetLgById(117);
				info.des = string.Format(LgManager.GetLgById(241), depInfo.GetName());
				info.btnTitle[0] = LgManager.GetLgById(34);
				info.onClickEvent = BoxClick2;
				Game.Instance.PopBox.Show(info);
				int curLvl = Game.GameDataManager.HotelLvl;
				int shengWang = Random.Range(curLvl, Game.GameDataManager.HotelLvl + 3);
				SWJiangChange(shengWang);
			}
		}
		// Returns 1 like the other handlers here that leave the event open; 0 goes with IsDone.
		return 1;
	}
	int BoxClick2(int type)
	{
		IsDone = true;
		return 0;
	}
}
