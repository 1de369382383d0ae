/*
 * The start menu. Begin asks for a name through InputUI and then starts a new game. Load opens the
 * save list in fetch mode. On iOS, Show switches between two promo objects by day of the month.
 * GameClick and GameClick2 open a store page chosen by Game.Instance.PlatformType.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainUI : MonoBehaviour, IUIManager
{
    private Button loadBtn;

    [SerializeField]
    private GameObject gameob;

    [SerializeField]
    private GameObject gameob2;
    public void Init()
    {
        loadBtn = transform.Find("load").GetComponent<Button>();
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        this.transform.SetAsLastSibling();
        UpdateGameShow();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Begin()
    {
        // The ads manager is made ready on both the new-game and load paths.
        AdsManager.Instance.Ready();
        Game.Instance.InputUI.Show(string.Empty);
        // Set after Show, because InputUI.Show(string) clears clickEvent.
        Game.Instance.InputUI.clickEvent = BeginEvent;
    }

    /// <summary>
    /// On confirm, the entered name plus text 20 is put into report template 175 and recorded, then
    /// the game begins. Every path returns 0, so InputUI closes; cancel starts nothing.
    /// </summary>
    private int BeginEvent(int type,string inputStr)
    {
        if (type == 0)
        {
            string str = string.Format("{0}{1}", inputStr, LgManager.GetLgById(20));
            string report = string.Format(LgManager.GetLgById(175), str);
            Game.GameDataManager.AddReport(report);
            Game.Instance.BeginGame(inputStr);
            return 0;
        }
        return 0;
    }

    public void Load()
    {
        AdsManager.Instance.Ready();
        Game.Instance.SaveFileUI.Show(SaveType.fetchFile);
    }

    private void UpdateGameShow()
    {
        MyPlatformType type = Game.Instance.PlatformType;
        // On other platforms both promo objects keep whatever active state they had.
        if (type != MyPlatformType.Platform_Ios)
        {
            return;
        }
        //是苹果
        //按日期单双数出现不同图标
        int nYear = System.DateTime.Now.Year;
        int nMonth = System.DateTime.Now.Month;
        int nDay = System.DateTime.Now.Day;
        Debug.Log(string.Format("{0}-{1}-{2}",nYear, nMonth, nDay));


        // An even day shows gameob and an odd one gameob2; for example, day 14 shows gameob and
        // day 15 shows gameob2.
        if(nDay %2 == 0)
        {
            this.gameob.SetActive(true);
            this.gameob2.SetActive(false);
        }
        else
        {
            this.gameob.SetActive(false);
            this.gameob2.SetActive(true);
        }
    }

    public void GameClick()
    {
        // This default link is used when the platform matches none of the branches below.
        string url = "https://www.taptap.com/app/TAPTAP_APP_ID_1";
        MyPlatformType type = Game.Instance.PlatformType;
        if(type == MyPlatformType.Platform_Ios)
        {
            url = "https://apps.apple.com/app/idAPPSTORE_APP_ID_1";
        }
        else if(type == MyPlatformType.Platform_Tap)
        {
            url = "https://www.taptap.com/app/TAPTAP_APP_ID_2";
        }
        else if (type == MyPlatformType.Platform_haouyou)
        {
            url = "https://www.3839.com/a/HAOYOU_APP_ID_1.htm";
        }
        else if(type == MyPlatformType.Platform_4399)
        {
            url = "http://a.4399.cn/game-id-GAME4399_APP_ID_1.html";
        }
        Application.OpenURL(url);
    }

    public void GameClick2()
    {
        // The default matches the Platform_Tap case, so that platform and any unmatched one open
        // the same page.
        string url = "https://www.taptap.com/app/TAPTAP_APP_ID_3";
        MyPlatformType type = Game.Instance.PlatformType;
        switch(type)
        {
            case MyPlatformType.Platform_Tap:
                url = "https://www.taptap.com/app/TAPTAP_APP_ID_3";
                break;
            case MyPlatformType.Platform_Ios:
                url = "https://apps.apple.com/app/idAPPSTORE_APP_ID_2";
                break;
            case MyPlatformType.Platform_haouyou:
                url = "https://www.3839.com/a/HAOYOU_APP_ID_2.htm";
                break;
            case MyPlatformType.Platform_4399:
                url = "http://a.4399.cn/game-id-GAME4399_APP_ID_2.html";
                break;
            default:
                break;
        }
        Application.OpenURL(url);
    }
}
