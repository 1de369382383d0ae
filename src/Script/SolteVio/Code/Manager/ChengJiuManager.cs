using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 成就奖励 (骨架)
/// </summary>
public class RewardInfo
{
}

/// <summary>
/// 成就信息 (骨架)
/// </summary>
public class ChengJiuInfo : CellDataInfo
{
    public bool IsFinish { get; private set; }
    public bool IsGet { get; set; }
    public long MaxValue { get; private set; }
    public string GetDes() { return default; }
    public long GetCurValue(ref RewardInfo reward) { return default; }
    public void GetReward() { }
    public string GetRewardStr() { return default; }
}

/// <summary>
/// 成就管理 (骨架)
/// </summary>
public class ChengJiuManager
{
    public void AddDaJieCount() { }
    public void AddFeiQiuCount() { }
    public void AddPalyAdsCount() { }
    public void AddPlayAdsCD() { }
    public void AddPoChangCount() { }
    public void AddQingLvRZCount(int count) { }
    public void AddShaiZiCount() { }
    public void AddXiaoZhaoYGCount() { }
    public void AddXiaoZhaoYGCount2(int count) { }
    public void DailySettlement(int day) { }
    public string GetKeyStr() { return default; }
    public void InitInfo() { }
    public void Open() { }
    public int GetChengJiuList(List<CellDataInfo> list) { return 0; }
    public bool IsCanPlayADs(bool showTips) { return default; }
    public bool IsRemoveAds() { return default; }
    public void Save() { }
    public void SaveCDK() { }
    public void UpdatePlayAdsCD(float deltaTime) { }
}
