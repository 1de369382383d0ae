/*
 * ShowListDesCellInfo pairs a title with a value for one row. PayOffBox is a modal that writes
 * those rows into existing children of "list" named 0, 1, 2 and so on. It takes its buttons from
 * the first PopBoxInfo.btnSize children of "btnlist" and hides any button whose title is empty. A
 * button click goes to the PopBoxInfo callback, and a result of 0, or having no callback, closes
 * the box. Init must run before either Show.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public struct ShowListDesCellInfo
{
    public string strtitle;
    public string strvalue;
    public ShowListDesCellInfo(string keystr , string valuestr )
    {
        strtitle = keystr;
        strvalue = valuestr;
    }
}

public class PayOffBox : MonoBehaviour
{
    Text titletext;
    Text moneyText;
    PopBoxInfo popBoxInfo;
    /// <summary>
    /// Sized from the shared static PopBoxInfo.btnSize when the component is constructed, so it
    /// must match the number of "btnlist" children.
    /// </summary>
    Button[] funcBtn = new Button[PopBoxInfo.btnSize];
    Button pochan;
    Transform listnode;


    [SerializeField]
    Transform zhanzhutext;
    public void Init()
    {
        Transform plane = transform.Find("plane").transform;
        titletext = plane.Find("title").GetComponent<Text>();
        listnode = plane.Find("list");
        Transform btnnode = plane.Find("btnlist").transform;
        for (int i = 0; i < PopBoxInfo.btnSize; i++)
        {
            funcBtn[i] = btnnode.Find(i.ToString()).GetComponent<Button>();
        }

        moneyText = plane.Find("money").GetComponent<Text>();
        pochan = plane.Find("pochan").GetComponent <Button>();

        Hide();
    }

    public void UpdateMoney()
    {
        // Text 46 is a format that takes a label and a value. Here the label is text 19 and the
        // value is the hotel money string.
        string str = LgManager.GetLgById(46);
        moneyText.text = string.Format(str,LgManager.GetLgById(19),Game.GameDataManager.GetHotelMoneyStr() );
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


    /// <summary>
    /// Passes the button index to the stored callback. Any nonzero return keeps the box open.
    /// </summary>
    public void BtnClickEvent(int nType)
    {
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

    public void Show(PopBoxInfo info , List<ShowListDesCellInfo> celllist)
    {
        // info is a copy, so filling in the default title (text 64) affects only the stored
        // popBoxInfo and the display.
        if (info.title == string.Empty)
        {
            info.title = LgManager.GetLgById(64);
        }

        popBoxInfo = info;
        titletext.text = info.title;
        // Each entry needs a child named by its index under "list". Rows beyond celllist.Count
        // keep whatever text they showed before.
        for (int i = 0; i < celllist.Count; i++)
        {
            Transform node = listnode.Find(i.ToString());
            Text titlel = node.Find("title").GetComponent<Text>();
            Text valuel = node.Find("value").GetComponent<Text>();
            titlel.text = celllist[i].strtitle;
            valuel.text = celllist[i].strvalue;
        }
        for (int i = 0; i < PopBoxInfo.btnSize; i++)
        {
            Button btn = funcBtn[i];
            Text ntext = btn.transform.Find("Text").GetComponent<Text>();
            if (info.btnTitle[i] == string.Empty)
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
            UpdateMoney();
        }

        // The pochan button starts hidden on every Show; call ShowPoChan afterwards to reveal it.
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

    /// <summary>
    /// Toggles zhanzhutext and the third button (index 2) together. Call it after Show, because
    /// Show resets that button from btnTitle.
    /// </summary>
    public void SetIsZhaZu(bool b)
    {
        zhanzhutext.gameObject.SetActive(b);
        funcBtn[2].gameObject.SetActive(b);
    }
}
