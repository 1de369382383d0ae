/*
 * A modal text-input dialog with a title, description, input field, confirm button (index 0) and
 * cancel button (index 1). Show(string) sets the texts, fills in the default and clears
 * clickEvent, so callers assign their callback after calling it. BtnClickEvent sanitizes the typed
 * text and passes it to clickEvent. A return value of 0 closes the dialog and, once a game is
 * running, resumes it; any other value leaves it open. Hide also clears the callback, so a stale
 * handler cannot fire on the next use.
 */
using UnityEngine;
using UnityEngine.UI;



public class InputUI : MonoBehaviour, IUIManager
{
    private Text titleText;
    private Text contextText;

    private InputField inputfield;

    public InputInfoBoxDelegate clickEvent;

    /// <summary>
    /// The text the dialog opened with, compared against the sanitized input to detect an unchanged
    /// value.
    /// </summary>
    private string oldStr;
    public void Init()
    {
        var plane = transform.Find("plane").transform;

        titleText = plane.Find("title").GetComponent<Text>();
        var inputNode = plane.Find("inputNode").transform;

        contextText = inputNode.Find("des").GetComponent<Text>();
        inputfield = inputNode.Find("InputField").GetComponent<InputField>();

        var btnlist = plane.Find("btnlist").transform;
        Text yesTitle = btnlist.Find("0").Find("Text").GetComponent<Text>();
        yesTitle.text = LgManager.GetLgById(34);

        Text cancelTitle = btnlist.Find("1").Find("Text").GetComponent<Text>();
        cancelTitle.text = LgManager.GetLgById(35);
        Hide();
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        //最后一个位置
        this.transform.SetAsLastSibling();
    }

    public void Show(string defaultStr)
    {
        oldStr = defaultStr;
        titleText.text = LgManager.GetLgById(157);
        contextText.text = LgManager.GetLgById(158);
        clickEvent = null;
        inputfield.text = defaultStr;
        Show();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
        clickEvent = null;
    }

    void Start()
    {

    }

    /// <summary>
    /// Turns quotes, ampersand and angle brackets into a full-width question mark, then runs
    /// WordFilter in mode 2 and returns what it outputs. For example, "A&amp;B" becomes "A？B"
    /// before the filter runs.
    /// </summary>
    private string GetNewStr(string inputStr)
    {
        inputStr = inputStr.Replace("\'", "？");
        inputStr = inputStr.Replace("\"", "？");
        inputStr = inputStr.Replace("&", "？");
        inputStr = inputStr.Replace("<", "？");
        inputStr = inputStr.Replace(">", "？");
        string outstr = string.Empty;
        WordFilter.filter(inputStr, out outstr, 2);
        return outstr;
    }

    /// <summary>
    /// Replaces &amp; before &lt; and &gt;, so the ampersands that "&amp;lt" and "&amp;gt" add are
    /// not escaped again. The keyword removal is case-sensitive, so "DELETE" is kept.
    /// </summary>
    public static string FilteSQLStr(string Str)
    {
        //过滤' 单引号
        Str = Str.Replace("\'", string.Empty);
        //过滤" 双引号
        Str = Str.Replace("\"", string.Empty);
        //过滤&
        Str = Str.Replace("&", "&amp");
        //过滤<
        Str = Str.Replace("<", "&lt");
        //过滤>
        Str = Str.Replace(">", "&gt");
        Str = Str.Replace("delete", string.Empty);
        Str = Str.Replace("update", string.Empty);
        Str = Str.Replace("insert", string.Empty);
        return Str;
    }

    /// <summary>
    /// Confirm (0) with empty text is ignored. Cancel (1) with one fixed text shows the cdk
    /// setting. If the sanitized text equals oldStr, the press counts as cancel.
    /// </summary>
    public void BtnClickEvent(int nType)
    {
        if (nType == 1 && inputfield.text == "cdkxl")
        {
            Game.Instance.SetUI.SetCDKISShow(true);
        }

        if (nType == 0&&inputfield.text == string.Empty)
        {
            return;
        }

        string outstr = GetNewStr(inputfield.text);
       
        if (outstr.Equals(oldStr)) //如果没有改变
        {
            nType = 1;
        }
        // Read before the callback runs, so whether to resume depends on the state before the
        // callback, not on a game the callback may have just started.
        bool enterGame = Game.Instance.IsEnterGame;
        int res = 0;
        if (clickEvent!=null)
        {
            res = clickEvent(nType, outstr);
        }

        if (res == 0)
        {
            Hide();
            if (enterGame)
            {
                Game.Instance.ResumePause();
            }
        }     
    }

    public void RandomName()
    {
        string str = LgManager.RandomStudioName();
        this.inputfield.text = str;
    }
}
