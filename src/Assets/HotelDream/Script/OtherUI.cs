/*
 * Runs a panel with four tab buttons under "top" and a scroll view whose content holds one child
 * "elmN" per tab; Init hides tabs 1 and 3. ClickFunc selects a tab through UpdateFunState, which
 * highlights the matching button and shows only the matching content node. It then resets the
 * scroll and refreshes either tab 0 (star-level rewards) or tab 1 (the other-games list). Init
 * must run before Show or ClickFunc, because it looks up every node they use. Three more handlers
 * open fixed store pages.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OtherUI : MonoBehaviour ,IUIManager
{
    private Text titleText;


    private Transform topNode;


    /// <summary>
    /// Number of tab buttons, named fun0 to fun3. It also bounds the elm0 to elm3 lookups in
    /// UpdateFunState.
    /// </summary>
    private const int funSize = 4;
    private Button[] funcBtn;
    private int showIndex = 0;


    ScrollRect scroview;

    public void Init()
    {
        titleText = transform.Find("title").GetComponent<Text>();

        topNode = transform.Find("top");


        funcBtn = new Button[funSize];
        for (int i = 0; i < funSize; i++)
        {
            Button btn = topNode.Find(string.Format("fun{0}",i)).GetComponent<Button>();
            funcBtn[i] = btn;
            // Only fun0 and fun2 stay visible.
            if(i == 1 || i == 3)
            {
                btn.gameObject.SetActive(false);
            }
        }

        scroview = transform.Find("list0").GetComponent<ScrollRect>();

        Hide();
    }

    void UpdateFunState(int index)
    {
        showIndex = index;
        for (int i = 0; i < funSize; i++)
        {
            Button btn = funcBtn[i];
            if (showIndex == i)
            {
                GlobaleData.SetBtnSelState2(btn, true);
            }
            else
            {
                GlobaleData.SetBtnSelState2(btn, false);
            }

            Transform node = GetElmNode(i);
            // A tab with no elmN child is skipped, so only content nodes that exist are shown or
            // hidden.
            if (node)
            {
                node.gameObject.SetActive(i == showIndex);
            }
        }
    }


    public void ClickFunc(int type)
    {
        UpdateFunState(type);

        // (0,1) is the top-left of the normalized range, so every tab switch starts scrolled to
        // the top.
        scroview.normalizedPosition = new Vector2(0,1);

        if (type == 0)
        {
            //星级
            UpdateStarLvlUI();

        }
        else if(type == 1)
        {
            UpdateOtherGameUI();
        }
    }

    Transform GetElmNode(int index)
    {
        Transform parent = scroview.content.transform;
        string elmstr = string.Format("elm{0}", index);
        Transform node = scroview.content.transform.Find(elmstr);

        return node;
    }



    // 星级奖励
    void UpdateStarLvlUI()
    {
        Transform node = GetElmNode(0);
        // Star levels that have a reward row; each row is a child of elm0 named by its number. For
        // example, with HotelLvl 4 the "ok" markers under 2, 3 and 4 show, and those under 5, 8
        // and 10 are hidden.
        int[] alllvl = new int[] {2,3,4,5,8,10 };
        int hotelLvl = Game.GameDataManager.HotelLvl;

        for (int i = 0; i < alllvl.Length; i++)
        {
            string key = alllvl[i].ToString();
            Transform node2 = node.Find(key);
            Transform ok = node2.Find("ok");
            ok.gameObject.SetActive(alllvl[i] <= hotelLvl);
        }
    }

    void UpdateOtherGameUI()
    {
        Transform node = GetElmNode(1);
        OtherGame otherGame = node.Find("games").GetComponent<OtherGame>();
        // InitInfo builds the cells only on the first call, so reopening this tab reuses them.
        otherGame.InitInfo();
    }
    public void Show()
    {
        gameObject.SetActive(true);
        ClickFunc(0);
        UpdateFunState(0);
        transform.SetAsLastSibling();
    }


    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void BackClick()
    {
        Hide();
        // Closing the panel hands control back to the game through ResumePause.
        Game.Instance.ResumePause();
    }

    public void TapClick()
    {
        Application.OpenURL("https://www.taptap.com/app/200242");
    }
    public void HaoYouClick()
    {
        Application.OpenURL("https://www.3839.com/a/127083.htm");
    }
    public void AppStoreClick()
    {
        Application.OpenURL("https://apps.apple.com/cn/app/id1539303832");
    }

}
