/*
 * Drives the department screen: a scroll list of departments whose cells show stats and offer
 * upgrade, hire, fire, info, staff view and unlock actions, plus a fire panel listing one
 * department's staff. Init must run first to find child nodes and wire the list delegates. Cell
 * clicks arrive in FuncClick, which stores the clicked department in curdepInfo and the action
 * index in curType. The upgrade, unlock and fire popup callbacks and the fire-list refresh all act
 * on that stored department, and the fire callback also acts on curpeopleInfo. Money and prestige
 * changes go through GameDataManager, and the affected list is rebuilt after each change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DepartmentUI : MonoBehaviour , IUIManager
{
    Text peoNumText;
    Text firePeoNumText;

    /// <summary>
    /// Action index of the last cell click, 0 to 5 as dispatched in FuncClick; UpgradeBoxCallBack
    /// only acts while it is 0.
    /// </summary>
    int curType = 0;//当前选中的类型
    /// <summary>
    /// Set on every click before the null check, so it becomes null when the clicked data is not a
    /// DepInfo.
    /// </summary>
    DepInfo curdepInfo;//当前选中的部门信息

    PeopleInfo curpeopleInfo;//当员工信息

    ScroViewList scroViewList;
    Transform fireUI;//解雇员工界面
    ScroViewList fireScroViewList;

    /// <summary>
    /// Index matches cursortType: 0 and 1 sort by Ability, 2 and 3 by EntryTime, and odd indices
    /// sort descending; SwitchToggleState keeps exactly one of them on.
    /// </summary>
    Toggle[] sorttoggle = new Toggle[4];
    int cursortType = 0;
    Toggle boyToggle;
    Toggle girlToggle;

    /// <summary>
    /// Looks up every child node by name once; the sort toggles must be named "sort0" to "sort3",
    /// with "boy" and "girl" beside them under fireUI/paixu/Panel, because Find returns null for a
    /// missing name and the chained GetComponent call then throws.
    /// </summary>
    public void Init()
    {
        scroViewList = transform.Find("Scroll View").GetComponent<ScroViewList>();
        scroViewList.onUpdateDelegate = OnUpdateCellInfo;
        scroViewList.onClickDelegate = FuncClick;
        scroViewList.InitInfo();

        fireUI = transform.Find("fireUI");
        fireScroViewList = fireUI.Find("fireList").GetComponent<ScroViewList>();
        fireScroViewList.InitInfo();
        fireScroViewList.onUpdateDelegate = OnUpdateFireCellInfo;
        fireScroViewList.onClickDelegate = FireListFireEvent;

        peoNumText = transform.Find("num").GetComponent<Text>();

        Transform paixuNode = fireUI.Find("paixu");
        Transform subNode = paixuNode.Find("Panel");
        for(int i = 0; i < sorttoggle.Length; i++)
        {
            string mName = "sort" + i;
            sorttoggle[i] = subNode.Find(mName).GetComponent<Toggle>();
        }
        boyToggle = subNode.Find("boy").GetComponent<Toggle>();
        girlToggle = subNode.Find("girl").GetComponent<Toggle>();

        firePeoNumText = fireUI.Find("num").GetComponent<Text>();
    }

    /// <summary>
    /// Resets the fire panel filters to sort 0 (ability ascending) with both sexes shown.
    /// </summary>
    void InitToggleState()
    {
        SwitchToggleState(0);
        boyToggle.isOn = true;
        girlToggle.isOn = true;
    }


    //切换toggle状态
    void SwitchToggleState(int type)
    {
        // Stored before the toggles change so that the sort in UpdateFireList reads the new type.
        cursortType = type;
        for (int i = 0; i < sorttoggle.Length; i++)
        {
            if(i == type)
            {
                sorttoggle[i].isOn = true;
            }
            else
            {
                sorttoggle[i].isOn = false;
            }
        }
    }

    public void SortClick(int type)
    {
        // The list is rebuilt with isReset true after a sort change, while the removal in
        // FireBoxClick rebuilds it with false.
        SwitchToggleState(type);
        UpdateFireList(true);
    }

    public void SexClick(int type)
    {
        // The type argument is ignored; UpdateFireList reads both sex toggles directly, so any
        // toggle change simply re-filters the list.
        UpdateFireList(true);
    }

    /// <summary>
    /// Fills one department cell. String 46 is a two-slot format used as a label/value pair for
    /// each stat line, and the five lines are joined with newlines into text1.
    /// </summary>
    void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        DepInfo mDepInfo = dataInfo as DepInfo;

        Text text1 = cell.transform.Find("text1").GetComponent<Text>();
        string master = LgManager.GetLgById(46);

        string nameStr = string.Format(master, LgManager.GetLgById(3), mDepInfo.GetName());
        string levelStr = string.Format(master, LgManager.GetLgById(45), mDepInfo.Level);
        string pNumStr = string.Format(master, LgManager.GetLgById(5), mDepInfo.PeopleCount());
        string tiriedStr = string.Format(master, LgManager.GetLgById(4), mDepInfo.GetTiredStr());
        string tValue = string.Format(master, LgManager.GetLgById(6), mDepInfo.GetTotalSalaryStr());
        string dsstr = string.Format("{0}\n{1}\n{2}\n{3}\n{4}", nameStr, levelStr, pNumStr, tiriedStr, tValue);
        text1.text = dsstr;

        Transform btnNode = cell.transform.Find("Panel").transform;
        //升级按钮
        Button upgradeBtn = btnNode.transform.Find("btn1").GetComponent<Button>();
        int upState = mDepInfo.UpgradeTime;
        // The upgrade button state is driven by the department's UpgradeTime value, while the hire
        // button always gets state 0.
        GlobaleData.UpdateBtnState(upgradeBtn, upState, 49, 50, false);
        //招聘按钮
        Button zhaoPinBtn = btnNode.transform.Find("btn2").GetComponent<Button>();
        GlobaleData.UpdateBtnState(zhaoPinBtn, 0, 32, 0, false);
        //裁人按钮
        Button fireBtn = btnNode.transform.Find("btn3").GetComponent<Button>();
        //查看
        Button viewBtn =  btnNode.transform.Find("btn4").GetComponent<Button>();

        //如果没有人则不允许升级
        if (mDepInfo.PeopleCount() == 0)
        {
            // With no staff the upgrade button is set with its last flag true and the fire button
            // gets state 1; staffed departments give the fire button state 0.
            GlobaleData.UpdateBtnState(upgradeBtn, upState, 49, 49, true);
            GlobaleData.UpdateBtnState(fireBtn, 1, 51, 51, false);
        }
        else
        {
            GlobaleData.UpdateBtnState(fireBtn, 0, 51, 51, false);
        }

        Transform noOpenNode = cell.transform.Find("noopen").transform;
        // The noopen overlay covers locked departments; its tip and unlock button are only
        // adjusted below while the department is locked.
        noOpenNode.gameObject.SetActive(!mDepInfo.IsOpen);

        Button unlockBtn = noOpenNode.Find("btn").GetComponent<Button>();
        Text unlockText = unlockBtn.transform.Find("Text").GetComponent<Text>();
        unlockText.text = string.Format("{0}{1}", LgManager.GetLgById(204), mDepInfo.GetName());

        if (!mDepInfo.IsOpen)
        {
            int mLvl = Game.GameDataManager.HotelLvl;
            int unlockLvl = mDepInfo.GetUnLockLvl();

            Text tipsText = noOpenNode.Find("unlock").GetComponent<Text>();

            if (mLvl < unlockLvl)//如果等级不够
            {
                tipsText.gameObject.SetActive(true);
                unlockBtn.gameObject.SetActive(false);

                // Example: hotel level 2 against an unlock level of 3 shows this tip with the
                // required level and the department name, and hides the unlock button.
                tipsText.text = string.Format(LgManager.GetLgById(209), LgManager.GetHotelLvlStr(unlockLvl), mDepInfo.GetName());
            }
            else
            {
                tipsText.gameObject.SetActive(false);
                unlockBtn.gameObject.SetActive(true);
            }
        }
    }


    /// <summary>
    /// Fills one staff cell of the fire panel across three text blocks; ability is rounded to a
    /// whole number for display, so 7.6 shows as 8.
    /// </summary>
    void OnUpdateFireCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        PeopleInfo mPeopleInfo = dataInfo as PeopleInfo;

        Text text1 = cell.transform.Find("text1").GetComponent<Text>();
        Text text2 = cell.transform.Find("text2").GetComponent<Text>();
        Text text3 = cell.transform.Find("text3").GetComponent<Text>();
        Button fireBtn = cell.transform.Find("fireBtn").GetComponent<Button>();

        string master = LgManager.GetLgById(46);
        //数据
        string dstr1 = string.Format(master, LgManager.GetLgById(61), mPeopleInfo.GetName());
        string dstr2 = string.Format(master, LgManager.GetLgById(62), LgManager.GetDepartmentName(mPeopleInfo.DepType));
        string dstr3 = string.Format(master, LgManager.GetLgById(78), (int)Mathf.Round(mPeopleInfo.Ability));
        string dstr4 = string.Format(master, LgManager.GetLgById(79), mPeopleInfo.GetWages());

        string dstr5 = string.Format(master, LgManager.GetLgById(80), LgManager.GetXueLitName(mPeopleInfo.XueLi));
        string dstr6 = string.Format(master, LgManager.GetLgById(81), mPeopleInfo.Age);
        string dstr7 = string.Format(master, LgManager.GetLgById(82), LgManager.GetSex(mPeopleInfo.Sex));
        string dstr8 = mPeopleInfo.FireWagesString();
        string dstr9 = string.Format(master, LgManager.GetLgById(83), dstr8);

        string dstr10 = string.Format(master, LgManager.GetLgById(84) ,mPeopleInfo.GetEntryYearStr());
        string dstr11 = string.Format(master, LgManager.GetLgById(271), mPeopleInfo.Loyal);


        string str1 = string.Format("{0}\n{1}\n{2}\n{3}", dstr1, dstr2, dstr3, dstr4);//名字  工作类型  能力值  工资
        text1.text = str1;
        string str2 = string.Format("{0}\n{1}\n{2}\n{3}", dstr5, dstr6, dstr7, dstr9);//学历  年龄  性别 月收入
        text2.text = str2;
        string str3 = string.Format("{0}\n{1}", dstr10, dstr11);//员工的入职年限 忠诚度
        text3.text = str3;
    }


    //裁员按钮回调
    void FireListFireEvent(CellDataInfo cellinfo, int type)
    {
        PeopleInfo mPeople = cellinfo as PeopleInfo;
        // Remembered so that FireBoxClick knows which employee the popup refers to.
        curpeopleInfo = mPeople;
        string wagedstr = mPeople.FireWagesString();
        //计算需要支付的工资
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = LgManager.GetLgById(51);
        info.des = string.Format(LgManager.GetLgById(58), mPeople.GetName(), wagedstr);
        info.btnTitle[0] = LgManager.GetLgById(59);
        info.btnTitle[1] = LgManager.GetLgById(60);
        info.isShowMoney = true;
        info.isShowClose = true;
        info.onClickEvent = FireBoxClick;

        Game.Instance.PopBox.Show(info, 0);
    }


    //解雇员工弹出回调
    int FireBoxClick(int type)
    {
        if (type == 0)//系统开支
        {
            int value = 0;
            // Only the returned cost is charged; the ref value output is not used here.
            int cost = curpeopleInfo.FireWages(ref value);//计算需要支付的工资
            if (Game.GameDataManager.DeductMoney(cost))//酒店付款
            {
                //酒店付款成功
                Game.Instance.LogTextUI.Show(string.Format(LgManager.GetLgById(76), curpeopleInfo.GetName()),LogType.LogType_good);
                //解雇不增加声望
                curdepInfo.DelPeople(curpeopleInfo);

                // Rebuilt with isReset false after the removal, keeping the current sort and
                // filters.
                UpdateFireList(false);

                return 0;
            }
            else
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
                return 1;
            }
        }
        else if(type == 1)
        {
            //支付一块钱声望方法
            int ws = 1;
            string deslog = string.Format(LgManager.GetLgById(77), curpeopleInfo.GetName(), ws);
            Game.Instance.LogTextUI.Show(deslog, LogType.LogType_good);

            // Unlike button 0, this path also writes the message to the report.
            curdepInfo.DelPeople(curpeopleInfo);

            //声望减去1块钱
            Game.GameDataManager.AddShengWang(-ws);
            Game.GameDataManager.AddReport(deslog);

            UpdateFireList(false);
            return 0;
        }
        // Any other button index does nothing and returns 0.
        return 0;
    }



    /// <summary>
    /// Dispatches a department cell click by type: 0 upgrade popup, 1 hiring screen, 2 fire panel,
    /// 3 description tip, 4 staff list, 5 unlock popup.
    /// </summary>
    void FuncClick(CellDataInfo cellinfo, int type)
    {
        curType = type;
        DepInfo info = cellinfo as DepInfo;
        curdepInfo = info;

        if (info == null)
        {
            return;
        }

        if (curType == 0)//升级
        {
            int cost = 0; int time = 0;
            // UpgradeCost fills both the price and the duration shown in the popup;
            // UpgradeBoxCallBack and UpgradeEvent call it again instead of keeping these values.
            info.UpgradeCost(ref cost, ref time);
            PopBoxInfo pop1 = new PopBoxInfo(string.Empty);
            pop1.title = LgManager.GetLgById(49);
            pop1.des = string.Format(LgManager.GetLgById(52), info.GetName(), time, LgManager.GetMoneyStr(cost));
            pop1.btnTitle[0] = LgManager.GetLgById(250);//看广告直接升级
            pop1.btnTitle[1] = LgManager.GetLgById(249);//直接升级
            pop1.isShowMoney = true;
            pop1.isShowClose = true;
            pop1.onClickEvent = UpgradeBoxCallBack;
            Game.Instance.PopBox.Show(pop1, 0);
        }
        else if (curType == 1)//招聘
        {
            Game.Instance.ZhaoPingUI.Show(info.DepType);
        }
        else if (curType == 2)//解雇
        {
            ShowFireList();
        }
        else if (curType == 3)//介绍
        {
            Game.Instance.TipsUI.Show(info.GetName(), string.Format("{0}\n\n{1}", LgManager.GetDepartmentDes(info.DepType), LgManager.GetLgById(85)));
        }
        else if(curType == 4)
        {
            string tString = string.Format("{0}{1}", info.GetName(), LgManager.GetLgById(149));

            List<CellDataInfo> curList;
            info.GetPeopleList(out curList);

            // PeopleListUI takes a PeopleInfo list, so each entry is converted with as, and any
            // entry of another type would become null.
            List<PeopleInfo> cList = new List<PeopleInfo>();
            foreach (CellDataInfo cell in curList)
            {
                cList.Add(cell as PeopleInfo);
            }

            Game.Instance.PeopleListUI.Show(cList, tString);
        }
        else if(curType == 5)
        {
            PopBoxInfo pop1 = new PopBoxInfo(string.Empty);
            pop1.title = string.Empty;
            int costValue = info.GetUnLockCost();
            string costStr = LgManager.GetMoneyStr(costValue);

            pop1.des = string.Format(LgManager.GetLgById(155), costStr, info.GetName());
            pop1.btnTitle[0] = LgManager.GetLgById(34);
            pop1.isShowMoney = true;
            pop1.isReport = false;
            pop1.isShowClose = true;
            pop1.onClickEvent = UnLockPopBoxCLick;
            Game.Instance.PopBox.Show(pop1, 0);
        }
    }



    /// <summary>
    /// Only button 0 buys the unlock; when DeductMoney fails it shows error 69, calls ShowPoChan
    /// and returns 1.
    /// </summary>
    int UnLockPopBoxCLick(int type)
    {
        if(type == 0)
        {
            int costValue = curdepInfo.GetUnLockCost();
            if(Game.GameDataManager.DeductMoney(costValue))
            {
                curdepInfo.IsOpen = true;
                string log = string.Format(LgManager.GetLgById(144), curdepInfo.GetName());
                Game.Instance.LogTextUI.Show(log, LogType.LogType_good);
                Game.GameDataManager.AddReport(log);

                // Rebuilding the list refreshes the cells, so the unlocked department loses its
                // noopen overlay.
                UpdateList();
                return 0;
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

    //升级函数回调
    void PlayAdsCallBackUpgrade(PalyAdsInfo info)
    {
        // Only a completed ad leads to the upgrade; any other state leaves everything as it is.
        // The upgrade is still charged through UpgradeEvent.
        if (info.asdState == AdsState.AdsState_playOk)
        {
            Game.Instance.PopBox.Hide();
            Game.GameDataManager.ChengJiuM.AddPalyAdsCount();
            Game.GameDataManager.ChengJiuM.AddPlayAdsCD();
            UpgradeEvent(true);
        }
    }

    void UpgradeEvent(bool isPlayAds)
    {
        DepInfo info = curdepInfo;
        int cost = 0; int time = 0;
        info.UpgradeCost(ref cost, ref time);
        // The result of DeductMoney2 is not checked here; UpgradeBoxCallBack compares HotelMoney
        // with the cost before either path reaches this method.
        Game.GameDataManager.DeductMoney2(cost);
        //占用费的
        info.BeginUpgrade(isPlayAds);
        UpdateList();
    }

    /// <summary>
    /// Both buttons require HotelMoney to be at least the cost. Button 0 starts an ad and returns
    /// 1, leaving the upgrade to PlayAdsCallBackUpgrade; button 1 upgrades at once and returns 0.
    /// </summary>
    int UpgradeBoxCallBack(int nType)
    {
        DepInfo info = curdepInfo;
        if (curType == 0)
        {
            if (nType == 0 || nType == 1)
            {
                int cost = 0; int time = 0;
                info.UpgradeCost(ref cost, ref time);
                long curmonex = Game.GameDataManager.HotelMoney;
                // Example: a cost of 5000 with 4000 in hand shows error 69 and returns 1 for
                // either button.
                if (curmonex < cost)
                {
                    Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
                    return 1;
                }
                if(nType == 0)//看广告加速
                {
                    if (!Game.GameDataManager.ChengJiuM.IsCanPlayADs(true))
                    {
                        return 1;
                    }

                    PalyAdsInfo adsinfo;
                    adsinfo = new PalyAdsInfo();
                    adsinfo.palyAdsCallBack = PlayAdsCallBackUpgrade;
                    AdsManager.Instance.PlayAds(adsinfo);
                    return 1;
                }
                else//直接升级
                {
                    UpgradeEvent(false);
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Rebuilds the department list from GameDataManager, hides the fire panel and refreshes the
    /// total staff count.
    /// </summary>
    void UpdateList()
    {
        List<CellDataInfo> list;
        Game.GameDataManager.GetDepartmentList(out list);
        SetIsShowFireList(false);
        scroViewList.gameObject.SetActive(true);
        scroViewList.UpdateShow(list,true);
        UpdatePeoNum();
    }

    //更新员工数量
    public void UpdatePeoNum()
    {
        // Counts staff across all departments, not only the current one.
        int peoNum = Game.GameDataManager.GetTotalPeoPleCount();
        string iStr = LgManager.GetLgById(46);
        string pStr = string.Format(iStr, LgManager.GetLgById(217), peoNum);
        peoNumText.text = pStr;
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);

        UpdateList();
    }

    public void CloseFireList()
    {
        UpdateList();
        SetIsShowFireList(false);
    }

    //显示需要解雇的员工
    void ShowFireList()
    {
        // Filters are reset before the panel is shown, so the first build uses sort 0 with both
        // sexes.
        InitToggleState();
        SetIsShowFireList(true);
        UpdateFireList(true);
    }


    void SetIsShowFireList(bool b)
    {
        fireUI.gameObject.SetActive(b);
    }


    /// <summary>
    /// Builds the fire panel from curdepInfo. It keeps the staff whose sex toggle is on (Sex false
    /// passes under boy, true under girl), sorts them and shows the count as kept/total. With both
    /// toggles off the list is empty, for example 0/5.
    /// </summary>
    void UpdateFireList(bool isReset)
    {
        DepInfo info = curdepInfo;

        List<CellDataInfo> showlist;
        info.GetPeopleList(out showlist);

        List<CellDataInfo> retList = new List<CellDataInfo>();
        bool isboy = boyToggle.isOn;
        bool isgirl = girlToggle.isOn;
        //以类型过滤
        for (int i = 0; i < showlist.Count; i++)
        {
            PeopleInfo cp = (PeopleInfo)showlist[i];
            bool isS = cp.Sex;
            if (isboy && isS == false)
            {
                retList.Add(cp);
            }
            else if (isgirl && isS == true)
            {
                retList.Add(cp);
            }
        }

        // Odd indices reverse the order: 0 ability ascending, 1 descending, 2 entry time
        // ascending, 3 descending.
        int dir = 1;
        if (cursortType % 2 != 0)
        {
            dir = -1;
        }

        retList.Sort(delegate (CellDataInfo x, CellDataInfo y)
        {
            PeopleInfo t1 = (PeopleInfo)x;
            PeopleInfo t2 = (PeopleInfo)y;

            if (cursortType == 0 || cursortType == 1)
            {
                // Values within Mathf.Epsilon count as equal and fall back to JobNumber ascending;
                // dir does not flip this, so tied staff keep the same order in both directions.
                if (System.Math.Abs(t1.Ability - t2.Ability) < Mathf.Epsilon)
                {
                    return t1.JobNumber.CompareTo(t2.JobNumber);
                }
                return dir * t1.Ability.CompareTo(t2.Ability);
            }
            else
            {
                if (System.Math.Abs(t1.EntryTime - t2.EntryTime) < Mathf.Epsilon)
                {
                    return t1.JobNumber.CompareTo(t2.JobNumber);
                }
                return dir * t1.EntryTime.CompareTo(t2.EntryTime);
            }
        });

        // Example: 3 of 5 staff passing the sex filter shows 3/5.
        string tdstr = string.Format("{0}/{1}", retList.Count, showlist.Count);
        string mtr = LgManager.GetLgById(46);
        firePeoNumText.text = string.Format(mtr, LgManager.GetLgById(231),tdstr);

        fireScroViewList.UpdateShow(retList,isReset);
    }


    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void BackClick()
    {
        // The list's cells are hidden before the whole screen is hidden.
        scroViewList.HideAllCell();
        Hide();
    }
}
