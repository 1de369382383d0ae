/*
 * A two-button dialog: Init sets fixed button texts 153 and 154. Show fills the title and a
 * message built from text 152 with the hotel name and the current year, month and day, then
 * activates the panel. PoChangClick records one more count in ChengJiuM, saves it and returns to
 * the main UI, while CloseClick only hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class PoChanUI : MonoBehaviour ,IUIManager
{
    Text titleText;
    Text contextText;

    public void Init()
    {
        Transform plane = transform.Find("plane").transform;
        titleText = plane.Find("title").GetComponent<Text>();
        contextText = plane.Find("des").GetComponent<Text>();

        Transform btnnode = plane.Find("btnlist").transform;

        Text t1 = btnnode.Find("0").Find("Text").GetComponent<Text>();
        t1.text = LgManager.GetLgById(153);

        Text t2 = btnnode.Find("1").Find("Text").GetComponent<Text>();
        t2.text = LgManager.GetLgById(154);

        Hide();
    }

    public void Show()
    {

        titleText.text = LgManager.GetLgById(151);
        string name = Game.GameDataManager.GetHotleName2();
        TimeInfo time = Game.GameDataManager.GetTimeInfo();
        // Format 152 receives four arguments in this order: name, year, month, day.
        string msg = string.Format(LgManager.GetLgById(152), name ,time.year ,time.month ,time.day);
        contextText.text = msg;

        gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void PoChangClick()
    {
        Game.GameDataManager.ChengJiuM.AddPoChangCount();
        // Saved before leaving, so the increased count persists after returning to the main UI.
        Game.GameDataManager.SaveChengJiu();
        Game.Instance.BackToMainUI();
    }

    public void CloseClick()
    {
        Hide();
    }
}
