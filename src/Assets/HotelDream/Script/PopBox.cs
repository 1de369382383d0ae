/*
 * PopBoxInfo carries everything one popup needs: title, description, up to btnSize button titles,
 * click callbacks, and an optional number picker with current, minimum and maximum values. PopBox
 * keeps its own copy from the last Show(info) and updates that copy as the user changes the
 * number. The step, min and max handlers set or clamp curNum, redraw it and forward it to
 * onNumClickEvent. Button presses go to onClickEvent, and the popup closes unless that returns
 * nonzero. While isReport is set, each description shown is also passed to AddReport.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 弹出窗口信息
/// </summary>
public struct PopBoxInfo
{
    public string title;
    public string des;
    public string[] btnTitle;
    public PopBoxDelegate onClickEvent;
    public bool isShowMoney;
    public bool isShowClose;

    public bool IsShowNumBtn;
    public int curNum;
    public int minNum;
    public int maxNum;
    public PopBoxDelegate onNumClickEvent;

    public bool isReport;
    /// <summary>
    /// Defaults: no buttons (every title empty, which Show treats as hidden), the picker off with
    /// range 1 to 199 starting at 1, reporting on, and the close button off.
    /// </summary>
    public PopBoxInfo(string _title)
    {
        title = _title;
        des = string.Empty;
        btnTitle = new string[btnSize];
        for (int i = 0; i < btnSize; i++)
        {
            btnTitle[i] = string.Empty;
        }
        onClickEvent = null;
        isShowMoney = false;

        IsShowNumBtn = false;
        minNum = 1;
        curNum = minNum;
        maxNum = 199;
        onNumClickEvent = null;
        isReport = true;
        isShowClose = false;
    }

    /// <summary>
    /// Shared by both popups: it sizes btnTitle here and the button arrays and loops in PopBox and
    /// PayOffBox, so it must match the number of "btnlist" children.
    /// </summary>
    public static int btnSize = 3;
}


public class PopBox : MonoBehaviour ,IUIManager
{
    Text titletext;
    Text destext;
    Text moneyText;

    Transform numNode;
    Text numText;
    Button addBtn;
    Button reduceBtn;

    [SerializeField]
    Button closebtn;
    Button[] funcBtn = new Button[PopBoxInfo.btnSize];
    /// <summary>
    /// A struct copy, so changes to curNum or des never reach the caller's PopBoxInfo. Callers read
    /// the number back through GetCurNum.
    /// </summary>
    PopBoxInfo popBoxInfo;
    Button pochan;
    public void Init()
    {
        Transform plane = transform.Find("plane").transform;
        titletext = plane.Find("title").GetComponent<Text>();
        destext = plane.Find("des").GetComponent<Text>();
        Transform btnnode = plane.Find("btnlist").transform;
        for (int i = 0; i < PopBoxInfo.btnSize; i++)
        {
            funcBtn[i] = btnnode.Find(i.ToString()).GetComponent<Button>();
        }

        moneyText = plane.Find("money").GetComponent<Text>();

        numNode = plane.Find("num").transform;
        numText = numNode.Find("num").GetComponent<Text>();
        addBtn = numNode.Find("add").GetComponent<Button>();
        reduceBtn = numNode.Find("reduce").GetComponent<Button>();

        pochan = plane.Find("pochan").GetComponent<Button>();

        Hide();
    }

    /// <summary>
    /// The label shows the stored popBoxInfo.des, while the argument is what gets reported. Both
    /// callers set these to the same text first.
    /// </summary>
    void UpdateDesText(string strDes)
    {
        destext.text = popBoxInfo.des;
        if (popBoxInfo.isReport)
        {
            Game.GameDataManager.AddReport(strDes);
        }
    }
    public void UpdateDes(string strDes)
    {
        popBoxInfo.des = strDes;
        UpdateDesText(strDes);
    }

    void UpdateNum()
    {
        numText.text = popBoxInfo.curNum.ToString();
    }

    public int GetCurNum()
    {
        return popBoxInfo.curNum;
    }

    public bool IsShowIng()
    {
        return gameObject.activeSelf;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }



    //增加或者减少当前数量的事件(1或者-1)
    public void NumClickEvent(int nType)
    {
        // Clamps after the step. With range 1 to 199, curNum 1 and nType -1 gives 0, which is
        // raised back to 1; curNum 199 and +1 gives 200, which is lowered to 199. If minNum were
        // above maxNum, the result would be maxNum, since Min runs last.
        popBoxInfo.curNum += nType;
        popBoxInfo.curNum = Mathf.Max(popBoxInfo.curNum, popBoxInfo.minNum);
        popBoxInfo.curNum = Mathf.Min(popBoxInfo.curNum, popBoxInfo.maxNum);
        UpdateNum();

        if (popBoxInfo.onNumClickEvent != null)
        {
            popBoxInfo.onNumClickEvent(popBoxInfo.curNum);
        }
    }


    public void BtnClickEvent(int nType)
    {
        // With no callback the popup always closes; a nonzero callback result keeps it open.
        int result = 0;
        if (popBoxInfo.onClickEvent != null)
        {
            result = popBoxInfo.onClickEvent(nType);
        }
        if (result == 0)
        {
            Hide();
        }
    }

    public void MinClickEvent()
    {
        popBoxInfo.curNum = popBoxInfo.minNum;
        UpdateNum();

        if (popBoxInfo.onNumClickEvent != null)
        {
            popBoxInfo.onNumClickEvent(popBoxInfo.curNum);
        }
    }

    public void MaxClickEvent()
    {
        popBoxInfo.curNum = popBoxInfo.maxNum;
        UpdateNum();
        if (popBoxInfo.onNumClickEvent != null)
        {
            popBoxInfo.onNumClickEvent(popBoxInfo.curNum);
        }
    }

    /// <summary>
    /// Replaces the whole state with info, so nothing from a previous popup carries over. An empty
    /// title becomes text 64.
    /// </summary>
    public void Show(PopBoxInfo info , int v = 0)
    {
        if (info.title == string.Empty)
        {
            info.title = LgManager.GetLgById(64);
        }

        popBoxInfo = info;


        titletext.text = info.title;
        // Runs on every Show, so each shown description is added to the report unless isReport is
        // false.
        UpdateDesText(info.des);

        for(int i = 0; i < PopBoxInfo.btnSize; i++)
        {
            Button btn = funcBtn[i];
            Text ntext = btn.transform.Find("Text").GetComponent<Text>();
            if(info.btnTitle[i] == string.Empty)
            {
                btn.gameObject.SetActive(false);
            }
            else
            {
                btn.gameObject.SetActive(true);
                ntext.text = info.btnTitle[i];
            }
        }

        moneyText.gameObject.SetActive(info.isShowMoney);
        if (info.isShowMoney)
        {
            string tp = LgManager.GetLgById(46);
            moneyText.text = string.Format(tp,LgManager.GetLgById(19) , Game.GameDataManager.GetHotelMoneyStr());
        }

        closebtn.gameObject.SetActive(info.isShowClose);

        numNode.gameObject.SetActive(info.IsShowNumBtn);
        // The picker label is refreshed only when the picker is enabled.
        if (info.IsShowNumBtn)
        {
            UpdateNum();
        }

        // The pochan button is hidden on every Show; ShowPoChan reveals it afterwards.
        pochan.gameObject.SetActive(false);

        Show();
    }

    public void ShowPoChan()
    {
        pochan.gameObject.SetActive(true);
    }

    public void PoChanClick()
    {
        Game.Instance.PoChanUI.Show();
    }
}
