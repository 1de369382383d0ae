/*
 * Runs the month-end bill. Update reads the room and department PayOff values, their pay amounts
 * and the wages, adds a 20% shuishou charge on net above 1,000,000, and shows the breakdown in the
 * payoff box with this month's ZhaZu flag. BoxClick either opens MonthSettleUI, pays the bill, or
 * plays an ad whose callback adds money and ShengWang. The event finishes only after a successful
 * payment.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 月底事件
/// </summary>
public class PayoffEvent : GameEvent
{
	/// <summary>
	/// Amount charged by BoxClick type 1: pays and wages from Update, plus the shuishou charge.
	/// </summary>
	long totalMonthPay;
	/// <summary>
	/// Handed to MonthSettleUI when the player takes the next step.
	/// </summary>
	long needShuiShou;
	public PayoffEvent(int beginTime) : base(beginTime)
	{
		EventType = GameEventType.event_payoff;
	}
	public PayoffEvent()
	{
		EventType = GameEventType.event_payoff;
	}

	public override bool Update(int day)
	{
		base.Update(day);
		long roomPay = 0;
		long roomPayOffVal = 0;
		Game.GameDataManager.GetRoomPayOff(ref roomPay, ref roomPayOffVal);
		long depPay = 0;
		long depPayOffVal = 0;
		Game.GameDataManager.GetDepPayOff(ref depPay, ref depPayOffVal);
		long wagesPay = Game.GameDataManager.GetDepWages();
		totalMonthPay = roomPay + depPay + wagesPay;
		List<ShowListDesCellInfo> cellInfoList = new List<ShowListDesCellInfo>();
		string totalStrFormat = LgManager.GetLgById(46);
		string totalJinE = string.Format(totalStrFormat, LgManager.GetLgById(87), LgManager.GetMoneyStr(roomPayOffVal));
		ShowListDesCellInfo info1 = new ShowListDesCellInfo(LgManager.GetLgById(87), LgManager.GetMoneyStr(roomPayOffVal));

		string totalPrice = string.Format(totalStrFormat, LgManager.GetLgById(88), LgManager.GetMoneyStr(roomPay));
		ShowListDesCellInfo info2 = new ShowListDesCellInfo(LgManager.GetLgById(88), LgManager.GetMoneyStr(roomPay));

		string totalDepJinE = string.Format(totalStrFormat, LgManager.GetLgById(89), LgManager.GetMoneyStr(depPayOffVal));
		ShowListDesCellInfo info3 = new ShowListDesCellInfo(LgManager.GetLgById(89), LgManager.GetMoneyStr(depPayOffVal));

		string totalDepPrice = string.Format(totalStrFormat, LgManager.GetLgById(90), LgManager.GetMoneyStr(depPay));
		ShowListDesCellInfo info4 = new ShowListDesCellInfo(LgManager.GetLgById(90), LgManager.GetMoneyStr(depPay));

		string totalWages = string.Format(totalStrFormat, LgManager.GetLgById(93), LgManager.GetMoneyStr(wagesPay));
		ShowListDesCellInfo info5 = new ShowListDesCellInfo(LgManager.GetLgById(93), LgManager.GetMoneyStr(wagesPay));

		// Net before shuishou is the two PayOff values minus pays and wages; the part above
		// 1,000,000 is charged 20%, so 1,500,000 pays 100,000 and 900,000 pays nothing.
		long total = roomPayOffVal + depPayOffVal - totalMonthPay;
		long minMoney = 1000000;
		long shuishou = 0;
		if(minMoney < total)
		{
			shuishou = (long)((total - minMoney) * 0.2f);
		}
		needShuiShou = shuishou;
		// Added after total was taken, so the net shown in haveStr excludes it.
		totalMonthPay += needShuiShou;
		string needPay = string.Format(LgManager.GetLgById(102), LgManager.GetMoneyStr(totalMonthPay));
		ShowListDesCellInfo info6 = new ShowListDesCellInfo(LgManager.GetLgById(102), LgManager.GetMoneyStr(totalMonthPay));


		string shuishouStr = string.Format(totalStrFormat, LgManager.GetLgById(251), LgManager.GetMoneyStr(shuishou));
		ShowListDesCellInfo shuishouInfo = new ShowListDesCellInfo(LgManager.GetLgById(251), LgManager.GetMoneyStr(shuishou));

		string haveStr = string.Empty;
		// GetMoneyStr receives the absolute value and the minus sign is prefixed by hand.
		if(total < 0)
		{
			haveStr = LgManager.GetMoneyStr(-total);
			haveStr = string.Format("-{0}", haveStr);
		}
		else
		{
			haveStr = LgManager.GetMoneyStr(total);
		}
		string haveHave = string.Format(LgManager.GetLgById(210), haveStr);
		ShowListDesCellInfo haveInfo = new ShowListDesCellInfo(LgManager.GetLgById(210), haveStr);

		string des = string.Format("{0}\n{1}\n{2}\n{3}\n{4}\n{5}\n{6}\n{7}\n{8}", totalJinE, totalDepJinE, totalPrice, totalDepPrice, totalWages, shuishouStr, needPay, haveHave, LgManager.GetLgById(218));
		// The list order differs from des: the net line comes before the amount due.
		cellInfoList.Add(info1);
		cellInfoList.Add(info3);
		cellInfoList.Add(info2);
		cellInfoList.Add(info4);
		cellInfoList.Add(info5);
		cellInfoList.Add(shuishouInfo);
		cellInfoList.Add(haveInfo);
		cellInfoList.Add(info6);
		PopBoxInfo showInfo = new PopBoxInfo(string.Empty);
		showInfo.title = LgManager.GetLgById(86);
		showInfo.des = des;
		showInfo.btnTitle[0] = LgManager.GetLgById(92);
		showInfo.btnTitle[1] = LgManager.GetLgById(91);
		showInfo.btnTitle[2] = LgManager.GetLgById(268);
		showInfo.isShowMoney = true;
		showInfo.onClickEvent = BoxClick;
		Game.Instance.PayOffbox.Show(showInfo, cellInfoList);
		int hotelLvl = Game.GameDataManager.HotelLvl;
		TimeInfo timeInfo = GlobaleData.GetTimeInfo(day);
		// Level is clamped to 1–4; level 1 sets the flag in even months, and higher levels when
		// the month divides by level+1 (level 2 every third month, level 4 every fifth).
		hotelLvl = Mathf.Max(1, hotelLvl);
		hotelLvl = Mathf.Min(4, hotelLvl);
		bool isHave = false;
		if (hotelLvl == 1)
		{
			if (timeInfo.month % 2 == 0)
			{
				isHave = true;
			}
		}
		else
		{
			if (timeInfo.month % (hotelLvl + 1) == 0)
			{
				isHave = true;
			}
		}

		Game.Instance.PayOffbox.SetIsZhaZu(isHave);
		return true;
	}
	//type = 0 下一步 type = 1 支付 其他 看广告
	protected virtual int BoxClick(int type)
	{
		if (type == 0)
		{
			// Keeps the event open; the shuishou value is passed before the screen is shown.
			Game.Instance.MonthSettleUI.shuiShou = needShuiShou;
			Game.Instance.MonthSettleUI.Show();
			return 1;
		}
		else if (type == 1)
		{
			// Success falls through to IsDone; failure shows the ShowPoChan view and leaves the
			// event open.
			if(Game.GameDataManager.DeductMoney(totalMonthPay))
			{
			}
			else
			{
				Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
				Game.Instance.PayOffbox.ShowPoChan();
				return 1;
			}
		}
		//奖励
		else
		{
			PalyAdsInfo info;
			info = new PalyAdsInfo();
			info.palyAdsCallBack = ZhanzhuPlayAdsCallBack;
			// Returns 1 without finishing: the callback adds money, but the bill still has to be
			// paid.
			AdsManager.Instance.PlayAds(info);
			return 1;
		}
		IsDone = true;
		return 0;
	}
	void ZhanzhuPlayAdsCallBack(PalyAdsInfo info)
	{
		if (info.asdState == AdsState.AdsState_playOk)
		{
			int hotelLvl = Game.GameDataManager.HotelLvl;
			long moneyMin = 50000;
			long moneyMax = moneyMin * 2;

			int randMin = 15;
			int randMax = 10;
			long hotelMonney = Game.GameDataManager.HotelMoney;
			float randMinF = 1.0f / randMin;
			float randMaxF = 1.0f / randMax;


			// Range is 1/15 to 1/10 of HotelMoney, with floors of 50,000 and 100,000: 3,000,000
			// gives 200,000–300,000.
			long fanMoneyMin = (long)(hotelMonney * randMinF);
			long fanMoneyMax = (long)(hotelMonney * randMaxF);

			fanMoneyMin = System.Math.Max(moneyMin, fanMoneyMin);
			fanMoneyMax = System.Math.Max(moneyMax, fanMoneyMax);
			if (fanMoneyMax < fanMoneyMin)
			{
				long lastMax = fanMoneyMax;
				fanMoneyMax = fanMoneyMin;
				fanMoneyMin = lastMax;
			}

			// The long bounds convert to Unity's float Random.Range, and the result is truncated
			// back to long.
			long fanMoney = (long)Random.Range(fanMoneyMin, fanMoneyMax);
			// Yields 0–99, and 81 of those values are ≤80, so ShengWang equal to HotelLvl is added
			// 81% of the time.
			long swV = Random.Range(0, 100);
			int fanSWVal = 0;
			if (swV <= 80)
			{
				fanSWVal = GetZhanZhuSW();
				Game.GameDataManager.AddShengWang(fanSWVal);
			}
			Game.GameDataManager.AddMoney(fanMoney);

			Game.Instance.PopBox.Hide();
			Game.Instance.InputUI.Hide();
			Game.GameDataManager.ChengJiuM.AddPalyAdsCount();
			string logStr = string.Format(LgManager.GetLgById(213), LgManager.GetMoneyStr(fanMoney), fanSWVal);
			Game.GameDataManager.AddReport(logStr);
			Game.Instance.LogTextUI.Show(logStr, LogType.LogType_good);
			// Clears the ZhaZu flag on the payoff box, then refreshes the money shown there and in
			// the hotel info.
			Game.Instance.PayOffbox.SetIsZhaZu(false);
			Game.Instance.UpdateHotleShowInfo();
			Game.Instance.PayOffbox.UpdateMoney();
		}
	}
	int GetZhanZhuSW()
	{
		int hotelLvl = Game.GameDataManager.HotelLvl;
		return hotelLvl;
	}
}
