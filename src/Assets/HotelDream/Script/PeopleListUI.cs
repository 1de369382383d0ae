/*
 * Shows a scrolling list of PeopleInfo records. Init sets OnUpdateCellInfo as the ScroViewList's
 * cell-fill delegate. Show(list, title) upcasts the records to CellDataInfo, hands them to the
 * list, and shows a placeholder text when the list is empty. Each displayed cell gets three
 * multi-line text blocks built from localized labels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PeopleListUI : MonoBehaviour ,IUIManager
{
    Text titleText;
    Text nopeopleText;
    ScroViewList scroViewList;
    public void Init()
    {
        titleText = transform.Find("title").GetComponent<Text>();
        nopeopleText = transform.Find("nopeople").GetComponent<Text>();
        scroViewList = transform.Find("list").GetComponent<ScroViewList>();

        scroViewList.InitInfo();

        // The list calls this delegate for each cell it fills. The cast in OnUpdateCellInfo
        // assumes every item given to UpdateShow is a PeopleInfo, which Show ensures.
        scroViewList.onUpdateDelegate = new ScroViewList.MyUpdateCellDelegate(OnUpdateCellInfo);

        Hide();
    }

    void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        PeopleInfo info = (PeopleInfo)dataInfo;
        Text text1 = cell.transform.Find("text1").GetComponent<Text>();
        Text text2 = cell.transform.Find("text2").GetComponent<Text>();
        Text text3 = cell.transform.Find("text3").GetComponent<Text>();
        DepInfo deptypetxt = Game.GameDataManager.GetDepartInfo(info.DepType);
        // Text 46 is a label-value format; every line below reuses it with a different label id.
        string format = LgManager.GetLgById(46);
        string nametxt = string.Format(format, LgManager.GetLgById(61),info.GetName() );
        string deptxt = string.Format(format, LgManager.GetLgById(62), LgManager.GetDepartmentName(info.DepType));


        // Ability is rounded to the nearest whole number before display; for example, 7.6 shows as
        // 8.
        string abilitytxt = string.Format(format, LgManager.GetLgById(78) , (int)Mathf.Round(info.Ability));

        string wagestxt = string.Format(format,LgManager.GetLgById(79) ,info.GetWages() );
        string xuelitxt = string.Format(format, LgManager.GetLgById(80) ,LgManager.GetXueLitName(info.XueLi) );
        string agetxt = string.Format(format, LgManager.GetLgById(81) ,info.Age);
        string sextxt = string.Format(format, LgManager.GetLgById(82) ,LgManager.GetSex( info.Sex) );
        string dingqitxt = string.Format(format, LgManager.GetLgById(84) , info.GetEntryYearStr());
        string birthtxt = string.Format(format,LgManager.GetLgById(190), info.GetBirthStr());
        string loyaltxt = string.Format(format, LgManager.GetLgById(271), info.Loyal);

        // text1 gets name, department, ability and wages; text2 gets XueLi, age and sex; text3
        // gets entry year, birth and loyalty.
        string msg = string.Format("{0}\n{1}\n{2}\n{3}", nametxt, deptxt, abilitytxt, wagestxt);

        text1.text = msg;

        msg = string.Format("{0}\n{1}\n{2}", xuelitxt, agetxt, sextxt);

        text2.text = msg;

        msg = string.Format("{0}\n{1}\n{2}", dingqitxt,birthtxt ,loyaltxt);
        text3.text = msg;
    }



    public void Show()
    {
        gameObject.SetActive(true);
        transform.SetAsLastSibling();

    }

    public void Show(List<PeopleInfo> cellList , string title = "")
    {
        // An empty or omitted title falls back to text 121.
        if(title == string.Empty)
        {
            titleText.text = LgManager.GetLgById(121);
        }
        else
        {
            titleText.text = title;
        }
        // The records are copied into a new list because List<T> is invariant, so a
        // List<PeopleInfo> cannot be passed where a List<CellDataInfo> is expected.
        List<CellDataInfo> newlist = new List<CellDataInfo>();
        for (int i = 0; i < cellList.Count; i++)
        {
            newlist.Add(cellList[i]);
        }


        scroViewList.UpdateShow(newlist,true);

        nopeopleText.gameObject.SetActive(newlist.Count == 0);

        Show();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void BackClick()
    {
        // The list's cells are hidden before the panel itself is deactivated.
        scroViewList.HideAllCell();

        Hide();
    }
}
