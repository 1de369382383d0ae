/*
 * Drives the main in-game panel: a top bar with date, pause indicator, hotel name, money, level
 * and shengwang counter; a scroll area with run/pause and speed buttons; a row of six function
 * tabs; and a scroll list of line charts. Init must run first, because every other method uses the
 * child nodes it looks up by name. Show refreshes the tabs, chart list, recruiting text and speed
 * text. UpdateTime is the repeated refresh and also calls UpdateHotleInfo. Most click handlers set
 * Game.TurnBased.IsPause to true before opening another UI, so the game is paused while that UI is
 * open. Renaming runs InputUI, then a confirm pop box, then ad playback, then EditHotleName, and
 * tempEditName holds the typed name between those steps.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class FuncUI : MonoBehaviour, IUIManager
{
    /// <summary>
    /// Cycles through 0..3 in UpdateTime to pick the next frame of the animated pause text.
    /// </summary>
    private int pauseIndex = 0;
    private Transform topNode;
    private Transform downNode;
    private Transform uiNode;

    private Text timeText;
    private Text weekText;
    private Text pauseText;

    [SerializeField] private Text zhaoPinNumText;

    private Text hotelNameText;
    private Text totolMoneyText;
    private Text hotelLvlText;
    private Text hotelShengWangText;

    private Button runBtn;
    private Text runtext;

    /// <summary>
    /// Must match both the number of "fun0".."fun5" children under "down" and the tab indices that
    /// ClickFunc handles.
    /// </summary>
    private const int funSize = 6;
    private Button[] funcBtn;

    /// <summary>
    /// Stays -1 until UpdateCDKState finds that ads are removed and sets it to 100; after that the
    /// removal check is no longer made.
    /// </summary>
    private int isfirstInfo = -1;
    private Text sudutext;
    private ScroViewList scroViewList;
    private ScrollRect uirect;

    [SerializeField] private Button zichanbtn;

    /// <summary>
    /// Keeps the name typed in the input dialog until the ad callback applies it, since the pop box
    /// and ad steps do not pass it along.
    /// </summary>
    private string tempEditName;
    private int showIndex;

    [SerializeField] private Button cdkBtn;

    /// <summary>
    /// Before in-game day 60 the cdk button is hidden and nothing else is checked. While
    /// isfirstInfo is still -1, the ad-removal state is queried, and a positive answer moves
    /// isfirstInfo to 100.
    /// </summary>
    public void UpdateCDKState()
    {
        int nYear = DateTime.Now.Year;
        int nMonth = DateTime.Now.Month;
        int nDay = DateTime.Now.Day;
        int beginCount = 60;
        int day = Game.GameDataManager.Day;
        if (day < beginCount)
        {
            cdkBtn.gameObject.SetActive(false);
            return;
        }

        if (isfirstInfo == -1)
        {
            bool isRemove = Game.GameDataManager.ChengJiuM.IsRemoveAds();
            if (isRemove)
            {
                isfirstInfo = 100;
            }
            cdkBtn.gameObject.SetActive(!isRemove);
        }
        else
        {
            cdkBtn.gameObject.SetActive(false);
        }

        cdkBtn.gameObject.SetActive(false);
    }


    public void UpdateMoney()
    {
        // Text id 46 is used as a two-argument label/value template throughout this panel, filled
        // here with label 19 and the money string.
        string format = LgManager.GetLgById(46);
        string totalformat = string.Format(format, LgManager.GetLgById(19), Game.GameDataManager.GetHotelMoneyStr());

        // When GetMoneyStr2 returns an empty string, only the label/value text is shown; otherwise
        // that string is appended in parentheses.
        string moneyStr = LgManager.GetMoneyStr2(Game.GameDataManager.HotelMoney);
        if (moneyStr != string.Empty)
        {
            totolMoneyText.text = string.Format("{0}  ({1})", totalformat, moneyStr);
        }
        else
        {
            totolMoneyText.text = totalformat;
        }
    }
    public void UpdateShengWang()
    {
        string format = LgManager.GetLgById(46);
        int lvl = Game.GameDataManager.HotelLvl;
        int swLimit = GlobaleData.GetSWLvlLimit(lvl);

        // Shows progress against the cap for the current level, for example "350 / 1000" when the
        // level's limit is 1000.
        string swstr = string.Format("{0} / {1}", Game.GameDataManager.HotelShengWang, swLimit);
        hotelShengWangText.text = string.Format(format, LgManager.GetLgById(112), swstr);
    }
    /// <summary>
    /// Refreshes the name and level lines, then the money, shengwang and cdk parts. Both UpdateTime
    /// and a successful rename call it.
    /// </summary>
    public void UpdateHotleInfo()
    {
        hotelNameText.text = Game.GameDataManager.GetHotleName2();
        string format = LgManager.GetLgById(46);

        hotelLvlText.text = string.Format(format, LgManager.GetLgById(21), Game.GameDataManager.GetHotelLvlStr());

        UpdateMoney();
        UpdateShengWang();
        UpdateCDKState();
    }
    /// <summary>
    /// Every lookup is by child name, so a renamed or missing node makes Find return null and the
    /// following GetComponent call throw.
    /// </summary>
    public void Init()
    {
        topNode = transform.Find("top");
        downNode = transform.Find("down");
        uiNode = transform.Find("ui");
        timeText = topNode.Find("time").GetComponent<Text>();
        weekText = topNode.Find("week").GetComponent<Text>();
        pauseText = topNode.Find("pause").GetComponent<Text>();
        hotelNameText = topNode.Find("hotel").GetComponent<Text>();
        var editNameBtn = hotelNameText.transform.Find("editname").GetComponent<Button>();

        totolMoneyText = topNode.Find("totalMoney").GetComponent<Text>();
        hotelLvlText = topNode.Find("level").GetComponent<Text>();
        hotelShengWangText = topNode.Find("shengwang").GetComponent<Text>();

        uirect = uiNode.GetComponent<ScrollRect>();

        var con = uirect.content;

        runBtn = con.Find("run").GetComponent<Button>();
        runtext = runBtn.transform.Find("Text").GetComponent<Text>();

        sudutext = con.Find("sudu").Find("Text").GetComponent<Text>();


        // Button i comes from child "fun{i}", so its array index matches the type number that
        // ClickFunc and UpdateFunState use.
        funcBtn = new Button[funSize];

        for (int i = 0; i < funSize; i++)
        {
            Button btn = downNode.Find(string.Format("fun{0}", i)).GetComponent<Button>();
            funcBtn[i] = btn;
        }

        scroViewList = transform.Find("Scroll View").GetComponent<ScroViewList>();

        // InitInfo runs before the spacing and the cell delegate are set. OnUpdateCellInfo then
        // fills every cell the list shows.
        scroViewList.InitInfo();
        scroViewList.SpaceRow = 40;
        scroViewList.onUpdateDelegate = OnUpdateCellInfo;
    }

    public void UpdateZhaoPinNum()
    {
        zhaoPinNumText.text = Game.GameDataManager.ZhaoPinManager.GetZhaoPinInfoString();
    }

    /// <summary>
    /// Raises the speed by 0.5 each press and wraps back to 1.0 once the level's cap is passed. At
    /// level 2 the cap is 2.01, so presses give 1.5, 2.0, then 2.5 &gt; 2.01, which resets to 1.0.
    /// Levels above 10 keep the 2.1 default. The extra .01 on each cap lets a sum such as 2.0 or
    /// 3.5 stay under it.
    /// </summary>
    public void SuDuClick()
    {
        float nowSpeed = Game.TurnBased.Speed;
        float maxSpeed = 2.1f;
        int lvl = Game.GameDataManager.HotelLvl;
        if (lvl <= 2)
        {
            maxSpeed = 2.01f;
        }
        else if (lvl <= 3)
        {
            maxSpeed = 2.51f;
        }
        else if (lvl <= 5)
        {
            maxSpeed = 3.01f;
        }
        else if(lvl <= 8)
        {
            maxSpeed = 3.51f;
        }
        else if (lvl <= 10)
        {
            maxSpeed = 4.51f;
        }

        nowSpeed += 0.5f;

        if (maxSpeed < nowSpeed)
        {
            nowSpeed = 1.0f;
        }
        Game.TurnBased.Speed = nowSpeed;
        UpdateSuDuText();
    }

    private void UpdateSuDuText()
    {
        var nSpeed = Game.TurnBased.Speed;
        sudutext.text = string.Format(LgManager.GetLgById(232), nSpeed);
    }

    /// <summary>
    /// Show(string) clears clickEvent, so the callback must be assigned after Show or it would be
    /// wiped.
    /// </summary>
    public void EditNameClick()
    {
        Game.TurnBased.IsPause = true;

        Game.Instance.UpdateInitPauseState();
        string nName = Game.GameDataManager.HotleName;
        Game.Instance.InputUI.Show(nName);
        Game.Instance.InputUI.clickEvent = EditNameClick;
    }
    /// <summary>
    /// Type 0 is the confirm button. Returning 1 keeps InputUI open behind the pop box; any other
    /// type returns 0, so InputUI hides and, if a game is running, resumes it.
    /// </summary>
    public int EditNameClick(int type, string newName)
    {
        if (type == 0)
        {
            tempEditName = newName;
            PopBoxInfo info = new PopBoxInfo(string.Empty);
            info.title = LgManager.GetLgById(64);
            info.des = LgManager.GetLgById(156);
            info.btnTitle[0] = LgManager.GetLgById(34);
            info.isReport = false;
            info.isShowClose = true;
            info.onClickEvent = EditNamePopBoxClick;
            Game.Instance.PopBox.Show(info);

            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Confirming the pop box starts an ad and returns 1. The rename itself waits for
    /// PlayAdsCallBack.
    /// </summary>
    private int EditNamePopBoxClick(int type)
    {
        if (type == 0)
        {
            PalyAdsInfo info = new PalyAdsInfo();
            info.palyAdsCallBack = PlayAdsCallBack;
            AdsManager.Instance.PlayAds(info);
            return 1;
        }
        return 0;

    }

    /// <summary>
    /// Only a finished ad (AdsState_playOk) applies tempEditName, closes both dialogs, counts the
    /// ad and refreshes the top bar. Any other state leaves both dialogs open.
    /// </summary>
    private void PlayAdsCallBack(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            Game.GameDataManager.EditHotleName(this.tempEditName);
            var pop = Game.Instance.PopBox;
            pop.Hide();
            var input = Game.Instance.InputUI;
            input.Hide();
            Game.GameDataManager.ChengJiuM.AddPalyAdsCount();
            this.UpdateHotleInfo();

        }
    }

    /// <summary>
    /// The data must be a LineChatinfo, or the cast throws. The chart is cleared first so a reused
    /// cell keeps no old points. With a count of zero it stays empty.
    /// </summary>
    private void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo  dataInfo)
    {
        var itemInfo = (LineChatinfo)dataInfo;
        var lineChat = cell.transform.Find("linechat").GetComponent<LineChat>();
        var title = cell.transform.Find("title").GetComponent<Text>();

        title.text = itemInfo.title;
        Vector2[] datas;
        var count = itemInfo.GetDataArr(out datas);

        lineChat.Clear();
        if (0 < count)
        {
            lineChat.AddDatas(datas);
        }
    }

    public void UpdateLineChatList()
    {
        List<CellDataInfo> list;

        Game.GameDataManager.GetLineChatList(out list);

        scroViewList.UpdateShow(list, false);
    }

    /// <summary>
    /// Resets the tab highlight to index 0 and scrolls the area to normalized position (0,0), the
    /// bottom-left of its content.
    /// </summary>
    public void Show()
    {
        this.gameObject.SetActive(true);
        UpdateFunState(0);

        UpdateLineChatList();

        UpdateZhaoPinNum();
        UpdateSuDuText();
        uirect.normalizedPosition = new Vector2(0, 0);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// When paused, the pause text is shown and animated through four frames, and time, week and
    /// pause text turn red. When running, the pause text is hidden and time and week take the other
    /// color. The zichan button is hidden below hotel level 2.
    /// </summary>
    public void UpdateTime()
    {
        var timeInfo = Game.GameDataManager.GetTimeInfo();
        timeText.text = string.Format(LgManager.GetLgById(7), timeInfo.year, timeInfo.month, timeInfo.day,timeInfo.totalDay);
        weekText.text = LgManager.GetWeekName(timeInfo.weekDay);
        if (Game.TurnBased.IsPause)
        {
            pauseText.gameObject.SetActive(true);
            pauseIndex++;
            // Wraps the frame index, for example 3 → 4 → 0.
            pauseIndex = pauseIndex % 4;
            pauseText.text = LgManager.GetPauseStr(pauseIndex);

            //这种情况用红色暂用！
            var color = GlobaleData.GetUIColor(UIColor.hongse1);
            timeText.color = color;
            weekText.color = color;
            pauseText.color = color;
        }
        else
        {
            pauseText.gameObject.SetActive(false);
            var color = GlobaleData.GetUIColor(UIColor.biaotibai);

            timeText.color = color;
            weekText.color = color;
        }

        UpdateHotleInfo();

        UpdateRunState(Game.TurnBased.IsPause);

        int level = Game.GameDataManager.HotelLvl;
        if (level < 2)
        {
            zichanbtn.gameObject.SetActive(false);
        }
        else
        {
            zichanbtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The label names the action a press will take, so a paused game shows text 29 and a running
    /// one text 28.
    /// </summary>
    public void UpdateRunState(bool isPause)
    {
        if (isPause)
        {
            runtext.text = LgManager.GetLgById(29);//"开始运营";
        }
        else
        {
            runtext.text = LgManager.GetLgById(28);//"暂停运营";
        }
    }
    public void RemoveAdsClick()
    {
        Game.TurnBased.IsPause = true;
        Game.Instance.RemoveadsUI.Show();
    }

    /// <summary>
    /// Toggles the pause, syncs the game's pause state, updates the label, and resets the tab
    /// highlight to index 0.
    /// </summary>
    public void RunClick()
    {
        Game.TurnBased.IsPause =!Game.TurnBased.IsPause;
        Game.Instance.UpdateInitPauseState();
        UpdateRunState(Game.TurnBased.IsPause);
        UpdateFunState(0);
    }

    public void ZhaoPingClick()
    {
        Game.TurnBased.IsPause = true;
        Game.Instance.ZhaoPingUI.Show();
    }

    public void SaveFileClick()
    {
        Game.TurnBased.IsPause = true;
        Game.Instance.SaveFileUI.Show(SaveType.saveFile);
    }

    public void FetchFileClick()
    {
        Game.TurnBased.IsPause = true;
        Game.Instance.SaveFileUI.Show(SaveType.fetchFile);

    }

    public void ReportClick()
    {
        Game.TurnBased.IsPause = true;
        Game.Instance.ReportUI.Show();
    }

    public void OtherClick()
    {
        Game.TurnBased.IsPause = true;
        Game.Instance.OtherUI.Show();

    }

    /// <summary>
    /// Exactly one button is marked selected when index is 0..5; for any other value, none is.
    /// </summary>
    private void UpdateFunState(int index)
    {
        showIndex = index;
        for (int i = 0; i < funSize; i++)
        {
            var btn = funcBtn[i];
            if(showIndex == i)
            {
                GlobaleData.SetBtnSelState(btn,true);
            }
            else
            {
                GlobaleData.SetBtnSelState(btn, false);
            }
        }
    }

    /// <summary>
    /// The tab is highlighted and the game paused before the state switch. A type outside 0..5 only
    /// clears the highlight and pauses.
    /// </summary>
    public void ClickFunc(int type)
    {
        UpdateFunState(type);
        Game.TurnBased.IsPause = true;
        if (type==0)
        {
            Game.Instance.SetGameState(GameState.GameState_funcUI);
        }
        else if(type ==1 )
        {
            Game.Instance.SetGameState(GameState.GameState_roomUI);
        }
        else if (type == 2)
        {
            Game.Instance.SetGameState(GameState.GameState_departmentUI);
        }
        else if (type == 3)
        {
            Game.Instance.SetGameState(GameState.GameState_chengJiuUI);
        }
        else if (type == 4)
        {
            Game.Instance.SetGameState(GameState.GameState_settUI);
        }
        else if (type == 5)
        {
            Game.Instance.SetGameState(GameState.GameState_zichanUI);
        }
    }
}
