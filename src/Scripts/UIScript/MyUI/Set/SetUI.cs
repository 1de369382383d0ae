/*
 * Settings window that confirms going back to the main menu or quitting, saving the game first in
 * both cases, checks redeem keys typed by the player, and opens a store page for the current
 * platform. Init fills the fixed texts and hides the window; Show resets the key field and shows
 * the version.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class SetUI : MonoBehaviour,IUIManager
{
    private Text titleText;
    private Text desText;
    [SerializeField]
    private Text versionText;

    [SerializeField]
    private GameObject cdkNode;
    [SerializeField]
    private InputField cdkInputfield;
    [SerializeField]
    private Text cdkText;

    public void SetCDKISShow(bool b)
    {
        cdkNode.SetActive(b);
    }

    /// <summary>
    /// The input must be exactly the prefix length plus CDKLength characters; the characters after
    /// the first three are taken as the key and GetServerStr's result is shown. Example: with a
    /// CDKLength of 8 the input must be 11 characters, and characters 3 to 10 are kept.
    /// </summary>
    public void CDKSureClick()
    {
        string inputstr = cdkInputfield.text;

        string head = "cdk";//cdk是通用的
        int nH = head.Length;
        int end = GlobaleData.CDKLength();
        int nE= nH + end;
        if( nE != inputstr.Length)
        {
            cdkText.text = "error";
            return;
        }
        string nstr = string.Empty;
        for(int i=nH;i<nE;++i)
        {
            nstr += inputstr[i];
        }
        Debug.Log("input key = " + nstr);

        //解析+已经用的不能用
        string success =  GlobaleData.GetServerStr(nstr);
        cdkText.text = success;
    }

    public void Init()
    {
        titleText = transform.Find("title").GetComponent<Text>();
        desText = transform.Find("des").GetComponent<Text>();
        Text backMainT = transform.Find("backmain").Find("Text").GetComponent<Text>();
        Text endGameT = transform.Find("exitGame").Find("Text").GetComponent<Text>();
        backMainT.text = LgManager.GetLgById(159);
        endGameT.text = LgManager.GetLgById(160);
        desText.text = string.Format("{0}\n{1}",LgManager.GetLgById(162), LgManager.GetJoinQQStr());
        Hide();
    }

    public void Show()
    {
        this.transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
        versionText.text =  GlobaleData.GetGameVersion();
        cdkInputfield.text = string.Empty;
        cdkText.text = "input key";
    }

    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    public void BackClick()
    {
        Hide();
    }


    public void BackMainClick()
    {
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.des = string.Format(LgManager.GetLgById(161), LgManager.GetLgById(159));
        info.title = LgManager.GetLgById(64);
        info.btnTitle[0] = LgManager.GetLgById(34);
        // Only this popup clears the third button title.
        info.btnTitle[2] = string.Empty;
        info.isReport = false;
        info.isShowClose = true;
        info.onClickEvent = this.BackMain;
        Game.Instance.PopBox.Show(info);
    }
    public void EndGameClick()
    {
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.des = string.Format(LgManager.GetLgById(161), LgManager.GetLgById(160));
        info.title = LgManager.GetLgById(64);
        info.btnTitle[0] = LgManager.GetLgById(34);
        info.isReport = false;
        info.isShowClose = true;
        info.onClickEvent = this.EndGame;
        Game.Instance.PopBox.Show(info);
    }
    /// <summary>
    /// Type 0 is the confirm button; the game is saved before going to the main menu here, or
    /// before quitting in EndGame.
    /// </summary>
    public int BackMain(int type)
    {
        if (type == 0)
        {
            Game.GameDataManager.SaveGame();
            Game.Instance.BackToMainUI();
        }
        return 0;
    }
    public int EndGame(int type)
    {
        if (type == 0)
        {
            Game.GameDataManager.SaveGame();
            GlobaleData.QuitGame();
        }
        return 0;
    }
    /// <summary>
    /// Picks the store page by platform; any platform not listed keeps the default page.
    /// </summary>
    public void VersionCLick()
    {
        //打开评论
        string url = "https://www.taptap.com/app/TAPTAP_APP_ID";
        MyPlatformType platform = Game.Instance.PlatformType;
        if(platform == MyPlatformType.Platform_Ios)
        {
            url = "https://apps.apple.com/app/idAPPSTORE_APP_ID";
        }
        else if(platform == MyPlatformType.Platform_Android)
        {
            url = "https://www.taptap.com/app/TAPTAP_APP_ID";
        }
        else if(platform == MyPlatformType.Platform_haouyou)
        {
            url = "https://www.3839.com/a/HAOYOU_APP_ID.htm";
        }
        else if(platform == MyPlatformType.Platform_4399)
        {
            url = "https://www.taptap.com/app/TAPTAP_APP_ID";
        }
        Application.OpenURL(url);
    }
}
