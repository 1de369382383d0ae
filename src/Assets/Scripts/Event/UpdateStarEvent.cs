/*
 * Checks whether the hotel meets its current level's requirements to rise one level. It shows
 * either a box that applies the upgrade when closed, or a requirements-not-met box. Each level
 * sets a room count, a money amount and extra conditions on departments, a room type, staff count,
 * or car and ShaTan sizes. Levels other than 1–5 and 8 end the event at once, and Update returns
 * false. BoxClick calls SWJiangChange with a fifth of HotelShengWang plus 1–9, then calls
 * HotelUpLvl.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class UpdateStarEvent : GameEvent {
	public UpdateStarEvent(int beginTime) : base(beginTime) {
		this.EventType = GameEventType.event_updateStar;
	}

	public UpdateStarEvent() : base() {
		this.EventType = GameEventType.event_updateStar;
	}

	public override bool Update(int day) {
		base.Update(day);
		GameDataManager gameData = Game.GameDataManager;
		int lvl = gameData.HotelLvl;
		int curRoomNum = gameData.GetTotalRoomCount();
		long ownMoney = gameData.HotelMoney;
		// isMakeCond starts true and each unmet extra condition clears it. isCanUpdata also
		// requires the room and money thresholds.
		bool isCanUpdata = false;
		bool isMakeCond = true;
		int needRoomNum = 0;
		long needMoney = 0;

		if (lvl == 1) {
			needRoomNum = 50;
			needMoney = 2000000;
		}else if (lvl == 2) {
			needRoomNum = 100;
			needMoney = 15000000;
			DepInfo baoan = gameData.GetDepartInfo(DepType.DepType_baoan);
			if (!baoan.IsOpen) {
				isMakeCond = false;
			}
		}else if (lvl == 3) {
			needRoomNum = 200;
			needMoney = 100000000;
			DepInfo canyin = gameData.GetDepartInfo(DepType.DepType_canyin);
			if (!canyin.IsOpen) {
				isMakeCond = false;
			}
		}else if (lvl == 4) {
			needRoomNum = 500;
			needMoney = 300000000;
			DepInfo kangle = gameData.GetDepartInfo(DepType.DepType_kangle);
			if (!kangle.IsOpen) {
				isMakeCond = false;
			}
			RoomInfo zt = gameData.GetRoomInfo(RoomType.RoomType_zongtongfang);
			if (zt.IsOpen && 10 <= zt.RoomCount) {

			} else {
				isMakeCond = false;
			}
		}else if (lvl == 5) {
			needRoomNum = 3000;
			needMoney = 1000000000;
			RoomInfo zt = gameData.GetRoomInfo(RoomType.RoomType_zongtongfang);
			int peopleCount = gameData.GetTotalPeoPleCount();
			// Needs at least 50 rooms of this type and a people count of at least twice the room
			// total, so 3000 rooms need 6000 people. Then every room and every department must be
			// open at level 10 or above, and the first failure stops the scan.
			if (zt.IsOpen && 50 <= zt.RoomCount && 2 * curRoomNum <= peopleCount) {
				List<CellDataInfo> roomList;
				gameData.GetRoomList(out roomList);
				foreach (CellDataInfo item in roomList)
				{
					RoomInfo info = (RoomInfo) item;
					if (info.IsOpen && 10 <= info.Level) {

					} else {
						isMakeCond = false;
						break;
					}
				}
				if (isMakeCond) {
					List<CellDataInfo> depList;
					gameData.GetDepartmentList(out depList);
					foreach (CellDataInfo item in depList)
					{
						DepInfo info = (DepInfo) item;
						if (info.IsOpen && 10 <= info.Level) {

						} else {
							isMakeCond = false;
							break;
						}
					}
				}
			} else {
				isMakeCond = false;
			}
		}else if (lvl == 8) {
			int carSize = Game.GameDataManager.GetTotalCarSize();
			int needCarSize = GlobaleData.GetCarSize();
			int shaTan = Game.GameDataManager.GetTotalShaTanSize();
			int needShaTan = GlobaleData.GetShaTanSize();
			// No room threshold is set at this level, so needRoomNum stays 0 and only money, car,
			// ShaTan and room-type checks apply.
			needMoney = 10000000000;
			if (carSize < needCarSize || shaTan < needShaTan) {
				isMakeCond = false;
			}
            RoomInfo zt = gameData.GetRoomInfo(RoomType.RoomType_zongtongfang);
            if (zt.IsOpen && 2000 <= zt.RoomCount) {

            } else {
                isMakeCond = false;
            }
		}else {
			// Levels 6, 7, above 8, and 0 or below have no rule here.
			IsDone = true;
			return false;
		}

		if (isMakeCond && needRoomNum <= curRoomNum && needMoney <= ownMoney) {
			isCanUpdata = true;
		}

		if (isCanUpdata && isMakeCond) {
			string nextName = LgManager.GetHotelLvlStr(lvl + 1);
			PopBoxInfo info = new PopBoxInfo(string.Empty);
			info.title = string.Empty;
			info.des = string.Format(LgManager.GetLgById(165), nextName, gameData.GetHotleName2());
			info.btnTitle[0] = LgManager.GetLgById(34);
            info.isShowMoney = true;
			info.onClickEvent = BoxClick;
			Game.Instance.PopBox.Show(info);
		} else {
			PopBoxInfo info = new PopBoxInfo(string.Empty);
			info.title = string.Empty;
			info.des = LgManager.GetLgById(166);
			info.btnTitle[0] = LgManager.GetLgById(34);
            info.isShowMoney = true;
			info.onClickEvent = BoxClick2;
			Game.Instance.PopBox.Show(info);
		}
		return true;
	}

	protected int BoxClick2(int type) {
		IsDone = true;
        return 0;
	}

	/// <summary>
	/// Sets IsDone first, and reads the bonus before HotelUpLvl. A value of 50 gives 10 plus 1–9,
	/// since the int Range excludes 10.
	/// </summary>
	protected int BoxClick(int type) {
		IsDone = true;
		int shengWang = Game.GameDataManager.HotelShengWang;
		int additionSW = (int)(shengWang * 0.2f) + UnityEngine.Random.Range(1, 10);
        Game.GameDataManager.SWJiangChange(additionSW);
        Game.GameDataManager.HotelUpLvl();
        return 0;
	}
}
