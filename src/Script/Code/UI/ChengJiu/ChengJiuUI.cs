/*
 * Runs the achievement list panel. Init finds the child widgets, wires the scroll list's draw and
 * click callbacks and hides the panel, so it must run before Show. Show brings the panel to the
 * front and fills the list from the game data manager, and OnUpdateCellInfo draws each cell.
 * Clicking a finished but unclaimed achievement grants its reward, saves achievement data, posts a
 * message and refreshes the list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


/// <summary>
/// 成就界面
/// </summary>
public class ChengJiuUI : MonoBehaviour, IUIManager
{
    private Text titleText;
    private Text numText;
    private ScroViewList scroViewList;

    public void Init()
    {
        titleText = transform.Find("title").GetComponent<Text>();
        numText = transform.Find("num").GetComponent<Text>();
        scroViewList = transform.Find("list").GetComponent<ScroViewList>();
        scroViewList.InitInfo();
        scroViewList.onUpdateDelegate = OnUpdateCellInfo;
        scroViewList.onClickDelegate = this.OnCellClick;

        Hide();
    }

    private void OnCellClick(CellDataInfo dataInfo, int type)
    {
        ChengJiuInfo cInfo = (ChengJiuInfo)dataInfo;
        // Only finished entries whose IsGet is still false pay out, which stops a second claim;
        // IsGet is set before the reward and before Save, so the saved data records the claim.
        if (cInfo.IsFinish && !cInfo.IsGet)
        {
            cInfo.IsGet = true;
            cInfo.GetReward();
            Game.GameDataManager.ChengJiuM.Save();

            string strtext = string.Format(LgManager.GetLgById(269), cInfo.GetName());
            Game.Instance.LogTextUI.Show(strtext, LogType.LogType_good);


        }
        // Refreshes on every click, even when nothing was claimed, passing false where Show passes
        // true.
        UpdateList(false);
    }
    private void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo  dataInfo)
    {
        ChengJiuInfo cInfo = (ChengJiuInfo)dataInfo;

        Text name = cell.transform.Find("name").GetComponent<Text>();
        Text text1 = cell.transform.Find("text1").GetComponent<Text>();
        GameObject finish = cell.transform.Find("finish").gameObject;
        finish.SetActive(cInfo.IsFinish);
        GameObject getObj = cell.transform.Find("get").gameObject;
        // Turned off first so a cell that showed a claimable entry does not keep the marker for an
        // entry that is not claimable.
        getObj.SetActive(false);
        if(cInfo.IsFinish && !cInfo.IsGet)
        {
            getObj.SetActive(true);
        }


        string str1 = LgManager.GetLgById(46);
        string str = cInfo.GetName();
        name.text = str;

        // Text 46 is a two-slot template reused for all three lines, label then value:
        // description, progress such as "30/100", and reward.
        string str1A = string.Format(str1, LgManager.GetLgById(145), cInfo.GetDes());

        RewardInfo ReWardInfo = new RewardInfo();
        // A fresh RewardInfo goes in by ref; only the returned value is shown, as
        // current/MaxValue.
        long curV = cInfo.GetCurValue(ref ReWardInfo);
        string curVstr = string.Format("{0}/{1}", curV, cInfo.MaxValue);
        string str1B = string.Format(str1, LgManager.GetLgById(150), curVstr);

        string str1C = string.Format(str1, LgManager.GetLgById(270), cInfo.GetRewardStr());

        string des = string.Format("{0}\n{1}\n{2}", str1A, str1B, str1C);

        text1.text = des;
    }


    public void Show()
    {
        titleText.text = LgManager.GetLgById(147);
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();

        UpdateList(true);
    }
    /// <summary>
    /// //刷新列表
    /// </summary>
    private void UpdateList(bool isreset)
    {
        List<CellDataInfo> list = new List<CellDataInfo>();
        int curnum =  Game.GameDataManager.GetChengJiuList(list);
        scroViewList.UpdateShow(list,isreset);
        // Shows the count returned by GetChengJiuList against the full list size, for example
        // "label:3/20".
        numText.text = string.Format("{0}:{1}/{2}",LgManager.GetLgById(148),curnum,list.Count);

    }
    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }


    public void BackClick()
    {
        // Leaving through the back button hides the list cells and then the panel.
        scroViewList.HideAllCell();
        Hide();
    }
}
