using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏数据管理 (骨架)
/// </summary>
public class GameDataManager : MonoBehaviour
{
    public void AddFileCount() { }
    public void AddKeLiuLiangRate(float rate) { }
    public void AddLineReport() { }
    public void AddMoney(long money) { }
    public void AddReport(string str) { }
    public void AddShengWang(int v) { }
    public void AddTimeReport() { }
    public void BeginZhaoPin(ZhaoPingType type, int num) { }
    public void BirthdayEvent(List<PeopleInfo> list) { }
    public ChengJiuManager ChengJiuM { get; private set; } = new ChengJiuManager();
    public void DailySettlement() { }
    public int Day { get; private set; }
    public bool DeductMoney(long money) { return default; }
    public int DeductMoney2(int money) { return default; }
    public void DeleteFile(int index) { }
    public void EditHotleName(string name) { }
    public GameEventManager GameEventM { get; private set; }
    public void GetCanUseDepList(out List<DepType> list) { list = null; }
    public int GetChengJiuList(List<CellDataInfo> list) { return default; }
    public int GetCurCanUseRoomNum() { return default; }
    public void GetDepPayOff(ref long pay, ref long payOffVal) { }
    public long GetDepWages() { return default; }
    public DepInfo GetDepartInfo(DepType type) { return default; }
    public void GetDepartmentList(out List<CellDataInfo> list) { list = null; }
    public float GetExternKeLiuLiangRate() { return default; }
    public int GetFileCount() { return default; }
    public string GetHotelLvlStr() { return default; }
    public string GetHotelMoneyStr() { return default; }
    public string GetHotleName2() { return default; }
    public string GetHotleName2(string hotelName) { return default; }
    public bool GetIsCanCheckIn() { return default; }
    public void GetLineChatList(out List<CellDataInfo> list) { list = null; }
    public List<string> GetReportStr() { return default; }
    public RoomInfo GetRoomInfo(RoomType type) { return default; }
    public void GetRoomList(out List<CellDataInfo> list) { list = null; }
    public void GetRoomPayOff(ref long pay, ref long payOffVal) { }
    public TimeInfo GetTimeInfo() { return default; }
    public int GetTotalCarSize() { return default; }
    public int GetTotalPeoPleCount() { return default; }
    public int GetTotalRoomCount() { return default; }
    public float GetTotalRoomFactor() { return default; }
    public int GetTotalShaTanSize() { return default; }
    public ZhaoPinInfo GetZhaoPinInfo(ZhaoPingType type) { return default; }
    public void GetZhaoPingList(out List<CellDataInfo> list) { list = null; }
    public int HotelLvl { get; private set; }
    public long HotelMoney { get; private set; }
    public int HotelShengWang { get; private set; }
    public void HotelUpLvl() { }
    public string HotleName { get; private set; }
    public void HuaiYuanGongEvent(List<PeopleInfo> list) { }
    public void InitInfo() { }
    public bool IsGetCar(int index) { return default; }
    public bool IsGetShaTan(int index) { return default; }
    public void LeaveJobEvent(List<PeopleInfo> list) { }
    public void NewGame(string hotelName) { }
    public void NextDay() { }
    public void OpenFile(int index) { }
    public void OpenFileHeader(FileInfo info) { }
    public void OpenGameBaseInfo() { }
    public void RemoveZhaoPingPeople(PeopleInfo info) { }
    public void Reset() { }
    public void SWJiangChange(int v) { }
    public void SaveChengJiu() { }
    public void SaveFile(int index) { }
    public void SaveGame() { }
    public void SetGetCar(int index) { }
    public void SetGetShaTan(int index) { }
    public void TuiXiuEvent(List<PeopleInfo> list) { }
    public ZhaoPinManager ZhaoPinManager { get; private set; }
    public void ZhaoPinPeople(PeopleInfo info) { }
}
