/*
 * Lists the hotel's rooms and runs the popups for upgrading, expanding, viewing info on and
 * unlocking a room. Init hooks OnUpdateCellInfo and FuncBox into the ScroViewList, which calls
 * them to fill each cell and on each cell button. FuncBox stores the chosen room and action in
 * curRoomInfo and curType, then opens a popup whose callbacks read that state later, either paying
 * at once or starting an ad whose success callback finishes the action. Each completed action ends
 * in UpdateList, which reloads the room list and the total room count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class RoomUI : MonoBehaviour,IUIManager
{
    Text roomNumText;
    /// <summary>
    /// Action code from the last cell click: 0 upgrade, 1 expand, 2 info, 3 unlock;
    /// BoxClickCallBack branches on it.
    /// </summary>
    int curType = 0;
    /// <summary>
    /// Room from the last cell click, read by the popup, number and ad callbacks after FuncBox has
    /// returned.
    /// </summary>
    RoomInfo curRoomInfo;
    ScroViewList scroViewList;
    public void Init()
    {
        scroViewList = transform.Find("Scroll View").GetComponent<ScroViewList>();
        scroViewList.InitInfo();
        scroViewList.onUpdateDelegate = this.OnUpdateCellInfo;
        scroViewList.onClickDelegate = this.FuncBox;
        roomNumText = transform.Find("num").GetComponent<Text>();
    }

    private void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        RoomInfo data = (RoomInfo)dataInfo;
        Text showText = cell.transform.Find("text1").GetComponent<Text>();
        // Text 46 is a format taking a label and a value, reused for each line of the cell.
        string cFormat = LgManager.GetLgById(46);
        string nameStr = string.Format(cFormat, LgManager.GetLgById(0), data.GetName());
        string rCount = string.Format(cFormat, LgManager.GetLgById(1), data.RoomCount);
        string cLvl = string.Format(cFormat, LgManager.GetLgById(45), data.Level);
        string bPrice = string.Format(cFormat, LgManager.GetLgById(2), LgManager.GetMoneyStr(data.Price));
        string showStr = string.Format("<size=34>{0}</size>\n{1}\n{2}\n{3}", nameStr, rCount, cLvl, bPrice);
        showText.text = showStr;
        Transform btnNode = cell.transform.Find("Panel").transform;
        Button upgradeBtn = btnNode.transform.Find("btn1").GetComponent<Button>();
        Button expendBtn = btnNode.transform.Find("btn2").GetComponent<Button>();
        Button helpBtn = cell.transform.Find("help").GetComponent<Button>();
        int upgradeTime = data.UpgradeTime;
        int expandTime = data.ExpandTime;
        // Only one timer is shown at a time: if both are running, the upgrade wins and the expand
        // time is treated as zero.
        if (0 < upgradeTime)
        {
            expandTime = 0;
        }
        if (0 < expandTime)
        {
            upgradeTime = 0;
        }
        GlobaleData.UpdateBtnState(upgradeBtn, upgradeTime, 38, 39);
        GlobaleData.UpdateBtnState(expendBtn, expandTime, 40, 41);

        // A running timer on one action disables the other action's button and sets its text to
        // the BtnState_d state.
        if (0 < upgradeTime)
        {
            expendBtn.interactable = false;
            GlobaleData.SetBtnTextState(expendBtn, BtnState.BtnState_d);
        }

        if (0 < expandTime)
        {
            upgradeBtn.interactable = false;
            GlobaleData.SetBtnTextState(upgradeBtn, BtnState.BtnState_d);
        }

        //未开启的节点,文本框的显示
        Transform noopenNode = cell.transform.Find("noopen").transform;
        // The locked overlay shows for rooms that are not open, with a caption naming the room.
        noopenNode.gameObject.SetActive(!data.IsOpen);
        Button unlockBtn = noopenNode.Find("btn").GetComponent<Button>();
        Text unLockText = unlockBtn.transform.Find("Text").GetComponent<Text>();
        unLockText.text = string.Format("{0}{1}", LgManager.GetLgById(204), data.GetName());
    }
    public void UpdateRoomNum()
    {
        int tol = Game.GameDataManager.GetTotalRoomCount();
        string roomformat = LgManager.GetLgById(46);
        string numStr = string.Format(roomformat, LgManager.GetLgById(202), tol);
        roomNumText.text = numStr;
    }

    public void Show()
    {
        this.transform.gameObject.SetActive(true);
        UpdateList();
    }
    void UpdateList()
    {
        List<CellDataInfo> list;
        Game.GameDataManager.GetRoomList(out list);
        scroViewList.UpdateShow(list);
        UpdateRoomNum();
    }


    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }
    /// <summary>
    /// Both ad callbacks act only on a finished ad; they close the popup themselves, record the ad
    /// for the cooldown and the count, then run the action with the ad flag set.
    /// </summary>
    private void PlayAdsCallBackExpand(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            Game.Instance.PopBox.Hide();
            Game.GameDataManager.ChengJiuM.AddPlayAdsCD();
            Game.GameDataManager.ChengJiuM.AddPalyAdsCount();
            ExpandEvent(true);
        }
    }
    private void PlayAdsCallBackUpgrade(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            Game.Instance.PopBox.Hide();
            Game.GameDataManager.ChengJiuM.AddPlayAdsCD();
            Game.GameDataManager.ChengJiuM.AddPalyAdsCount();
            UpgradeEvent(true);
        }
    }
    private void ExpandEvent(bool isPlayAds)
    {
        RoomInfo selectRoom = curRoomInfo;
        int cost = 0;
        int time = 0;
        // The count is read from the popup when the action runs, so the value left in the number
        // selector is used.
        int num = Game.Instance.PopBox.GetCurNum();
        selectRoom.GetExpandFinalCost(ref cost, ref time, num);
        if (isPlayAds)//看广告减半
        {
            // An ad halves the expand time, rounded down and at least 1: 7 becomes 3, and 1
            // becomes 0 and then 1.
            time = (int)(time * 0.5f);
            time = Mathf.Max(1, time);
        }
        // The money check is made in BoxClickCallBack before this point; the result of
        // DeductMoney2 is not looked at here.
        Game.GameDataManager.DeductMoney2(cost);
        Game.Instance.LogTextUI.Show(LgManager.GetLgById(74), LogType.LogType_good);
        selectRoom.BeginExpand(num, time);
        UpdateList();
    }
    private void UpgradeEvent(bool isPlayAds)
    {
        RoomInfo selectRoom = curRoomInfo;
        int cost = 0;
        int time = 0;
        selectRoom.GetUpgradeFinalCost(ref cost, ref time);
        Game.GameDataManager.DeductMoney2(cost);
        Game.Instance.LogTextUI.Show(LgManager.GetLgById(73), LogType.LogType_good);
        // Upgrade time is not changed here; the ad flag is passed to BeginUpgrade instead.
        selectRoom.BeginUpgrade(isPlayAds);
        UpdateList();
    }
    /// <summary>
    /// nType 0 is the ad button and 1 the direct button; both first require HotelMoney to cover the
    /// cost. Returns 1 after a failed check or once an ad is started, and 0 otherwise; the value
    /// goes back to the popup.
    /// </summary>
    private int BoxClickCallBack(int nType)
    {
        RoomInfo selectRoom = curRoomInfo;
        if (curType == 0)
        {
            if (nType == 0 || nType == 1)
            {
                int cost = 0;
                int time = 0;
                selectRoom.GetUpgradeFinalCost(ref cost, ref time);
                long dollor = Game.GameDataManager.HotelMoney;
                if (dollor < cost)
                {
                    Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
                    return 1;
                }

                if (nType == 0)
                {
                    // If ads may not be played now, nothing else happens.
                    if (!Game.GameDataManager.ChengJiuM.IsCanPlayADs(true))
                    {
                        return 1;
                    }
                    PalyAdsInfo info = new PalyAdsInfo();
                    info.palyAdsCallBack = PlayAdsCallBackUpgrade;
                    AdsManager.Instance.PlayAds(info);
                    return 1;
                }
                else
                {
                    UpgradeEvent(false);
                }
            }
        }
        else
        {
            if (nType == 0 || nType == 1)
            {
                int cost = 0;
                int time = 0;
                int num = Game.Instance.PopBox.GetCurNum();
                selectRoom.GetExpandFinalCost(ref cost, ref time, num);
                long dollor = Game.GameDataManager.HotelMoney;
                if (dollor < cost)
                {
                    Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
                    return 1;
                }
                if (nType == 0)
                {
                    if (!Game.GameDataManager.ChengJiuM.IsCanPlayADs(true))
                    {
                        return 1;
                    }
                    PalyAdsInfo info = new PalyAdsInfo();
                    info.palyAdsCallBack = PlayAdsCallBackExpand;
                    AdsManager.Instance.PlayAds(info);
                    return 1;
                }
                else
                {
                    ExpandEvent(false);
                }
            }
        }
        return 0;
    }
    private void FuncBox(CellDataInfo cellinfo, int type)
    {
        curType = type;
        RoomInfo selectRoom = (RoomInfo)cellinfo;
        curRoomInfo = selectRoom;
        // A cell with no room data only logs and opens nothing.
        if (selectRoom == null)
        {
            Debug.Log("curRoomInfo == null");
            return;
        }
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        if (curType == 0)
        {
            int cost = 0;
            int time = 0;
            selectRoom.GetUpgradeFinalCost(ref cost, ref time);
            info.title = LgManager.GetLgById(38);
            info.des = string.Format(LgManager.GetLgById(43), selectRoom.GetName(), time, LgManager.GetMoneyStr(cost));
            info.btnTitle[0] = LgManager.GetLgById(246);
            info.btnTitle[1] = LgManager.GetLgById(245);
            info.isShowMoney = true;
            info.isReport = false;
            info.isShowClose = true;
            info.onClickEvent = this.BoxClickCallBack;
            Game.Instance.PopBox.Show(info);
        }
        else if (curType == 1)
        {
            int cost = 0;
            int time = 0;
            // The expand popup starts at 5 rooms with the selector ranging from 1 to 199;
            // ExpendNumClick rewrites the description on each change.
            int num = 5;
            selectRoom.GetExpandFinalCost(ref cost, ref time, num);
            info.title = LgManager.GetLgById(40);
            info.des = GetExpendDes(num);
            info.btnTitle[0] = LgManager.GetLgById(248);
            info.btnTitle[1] = LgManager.GetLgById(247);
            info.isShowMoney = true;
            info.IsShowNumBtn = true;
            info.isShowClose = true;
            info.curNum = num;
            info.minNum = 1;
            info.maxNum = 199;
            info.isReport = false;
            info.onClickEvent = this.BoxClickCallBack;
            info.onNumClickEvent = this.ExpendNumClick;
            Game.Instance.PopBox.Show(info);
        }
        else if (curType == 2)
        {
            string msg = string.Empty;
            string cFormat = LgManager.GetLgById(46);
            string nameStr = string.Format(cFormat, LgManager.GetLgById(0), selectRoom.GetName());
            // Info needs no confirmation, so it goes to the tips window instead of the popup.
            msg = string.Format("<size=36>{0}</size>\n\n{1}\n\n({2})", nameStr, LgManager.GetRoomDes(selectRoom.RoomType), LgManager.GetLgById(72));
            Game.Instance.TipsUI.Show(string.Empty, msg);
        }
        else if (curType == 3)
        {
            info.title = string.Empty;
            int cost = selectRoom.GetUnLockCost();
            string str = LgManager.GetMoneyStr(cost);
            info.des = string.Format(LgManager.GetLgById(203), str, selectRoom.GetName());
            info.btnTitle[0] = LgManager.GetLgById(34);
            info.isShowMoney = true;
            info.isReport = false;
            info.isShowClose = true;
            info.onClickEvent = this.UnLockPopBoxCLick;
            Game.Instance.PopBox.Show(info);
        }
    }
    /// <summary>
    /// Checks and deducts the unlock cost in one DeductMoney call; on success it logs the message
    /// and also adds it to the report list, on failure it shows an error and ShowPoChan and returns
    /// 1.
    /// </summary>
    private int UnLockPopBoxCLick(int type)
    {
        if (type == 0)
        {
            int cost = curRoomInfo.GetUnLockCost();
            if (Game.GameDataManager.DeductMoney(cost))
            {
                curRoomInfo.UnLockRoom();
                string msg = string.Format(LgManager.GetLgById(144), curRoomInfo.GetName());
                Game.Instance.LogTextUI.Show(msg, LogType.LogType_good);
                Game.GameDataManager.AddReport(msg);
                UpdateList();
            }
            else
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
                Game.Instance.PopBox.ShowPoChan();
                return 1;
            }
        }
        return 0;
    }
    /// <summary>
    /// Builds the expand text for a given count from the current room's level, name, time and cost.
    /// </summary>
    string GetExpendDes(int num)
    {
        int cost = 0;
        int time = 0;
        curRoomInfo.GetExpandFinalCost(ref cost, ref time, num);
        string msg = string.Format(LgManager.GetLgById(44), num, curRoomInfo.Level, curRoomInfo.GetName(), time, LgManager.GetMoneyStr(cost));
        return msg;
    }

    private int ExpendNumClick(int num)
    {
        Game.Instance.PopBox.UpdateDes(GetExpendDes(num));
        return 0;
    }
    /// <summary>
    /// Hides pooled cells before leaving, then hands control back to the function menu state.
    /// </summary>
    public void BackClick()
    {
        scroViewList.HideAllCell();
        Hide();
        Game.Instance.SetGameState(GameState.GameState_funcUI);
    }
}
