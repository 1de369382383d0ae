/*
 * Builds and runs a panel with two lists of buyable items, cars and shatan entries, with one
 * clickable ZiChanCell per item. Init creates the cells from the global counts and wires their
 * clicks. A click stores the item's kind, index and info in shared fields and opens a popup. The
 * popup's button callback, ZiChanClick, reads those fields to buy the item: it deducts money, logs
 * a report, marks the item owned, refreshes that list and adds ShengWang. Show re-reads saved
 * ownership for both lists each time the panel opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZiChanUI : MonoBehaviour, IUIManager
{
    Text carInfoText;
    ZiChanCell[] carlist;

    Text shaTanInfoText;
    ZiChanCell[] shatanlist;

    [SerializeField] Transform listContent;
    [SerializeField] ZiChanCell zichancellPrefab;

    CarCell curCarInfo;
    ShaTanCell curShanCanInfo;

    /// <summary>
    /// These two fields hold the last clicked cell and its kind (0 car, 1 shatan). ZiChanClick
    /// relies on them, so they must be set by ZiChaoCellClick before the popup button fires.
    /// </summary>
    int curclickIndex = 0;
    int curZiChanType = 0;
    public void Init()
    {
        Transform cartra = listContent.Find("car");
        this.carInfoText = cartra.Find("text").GetComponent<Text>();
        Transform panel = cartra.Find("Panel");

        int carsize = GlobaleData.GetCarSize();
        carlist = new ZiChanCell[carsize];
        for (int i = 0; i < carsize; i++)
        {
            int index = i;
            CarCell carcell = LgManager.GetCarInfo(index);
            ZiChanCell zcell = Instantiate(zichancellPrefab);
            zcell.KeyIndex = index;
            zcell.Title = carcell.name;
            // Every cell starts unowned here. Real ownership is applied by UpdateCarInfo and
            // UpdateShatanInfo when Show runs.
            zcell.IsGet = false;
            zcell.transform.SetParent(panel.transform);
            // SetParent keeps the world scale by default, so the local scale is reset to 1 to
            // match the panel's layout.
            zcell.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            zcell.onClickCallBack = CarCLick;
            carlist[i] = zcell;
        }

        Transform shatantra = listContent.Find("shatan");
        this.shaTanInfoText = shatantra.Find("text").GetComponent<Text>();
        Transform panel1 = shatantra.Find("Panel");
        int shatansize = GlobaleData.GetShaTanSize();
        shatanlist = new ZiChanCell[shatansize];
        for (int i = 0; i < shatansize; i++)
        {
            int index = i;
            ShaTanCell cell = LgManager.GetShaTaninfo(index);
            ZiChanCell zcell = Instantiate(zichancellPrefab);
            zcell.KeyIndex = index;
            zcell.Title = cell.name;
            zcell.IsGet = false;
            zcell.transform.SetParent(panel1.transform);
            zcell.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            zcell.onClickCallBack = ShanTanCLick;
            shatanlist[i] = zcell;
        }
        // The panel starts hidden after building. Show makes it visible and refreshes it.
        this.Hide();
    }

    public void CarCLick(ZiChanCell cell)
    {
        ZiChaoCellClick(0, cell);
    }

    public void ShanTanCLick(ZiChanCell cell)
    {
        ZiChaoCellClick(1, cell);
    }

    void ZiChaoCellClick(int type, ZiChanCell cell) // type:0车子 1沙滩
    {
        string name = string.Empty;
        string info = string.Empty;
        string des = string.Empty;
        bool isHas = false;


        curZiChanType = type;
        if (type == 0)
        {
            CarCell ca = LgManager.GetCarInfo(cell.KeyIndex);
            curCarInfo = ca;
            name = ca.name;
            // The price line joins the label text 253 with the price from two money formatters.
            // info then places it under the item description, wrapped in >>> and <<<.
            des = string.Format("{0}:{1} ({2})", LgManager.GetLgById(253), LgManager.GetMoneyStr(ca.Price()), LgManager.GetMoneyStr2(ca.Price()));
            info = string.Format("{0}\n>>>{1}<<<", ca.des, des);
            isHas = Game.GameDataManager.IsGetCar(cell.KeyIndex);
        }
        else
        {
            ShaTanCell ca = LgManager.GetShaTaninfo(cell.KeyIndex);
            curShanCanInfo = ca;
            name = ca.name;
            des = string.Format("{0}:{1} ({2})", LgManager.GetLgById(253), LgManager.GetMoneyStr(ca.Price()), LgManager.GetMoneyStr2(ca.Price()));
            info = string.Format("{0}\n>>>{1}<<<", ca.des, des); 
            isHas = Game.GameDataManager.IsGetShaTan(cell.KeyIndex);
        }
        // Stored before the popup opens so the purchase callback knows which item to act on.
        curclickIndex = cell.KeyIndex;
        PopBoxInfo boxInfo = new PopBoxInfo(string.Empty);

        boxInfo.title = name;
        boxInfo.des = info;

        // An owned item gets button text 258. An unowned one gets text 254 plus a close button.
        if (isHas)
        {
            boxInfo.btnTitle[0] = LgManager.GetLgById(258);
        }
        else
        {
            boxInfo.btnTitle[0] = LgManager.GetLgById(254);
            boxInfo.isShowClose = true;
        }
        boxInfo.isShowMoney = true;
        boxInfo.isReport = false;
        // The popup passes the pressed button's type to this callback.
        boxInfo.onClickEvent = this.ZiChanClick;
        Game.Instance.PopBox.Show(boxInfo, 0);
    }

    public int ZiChanClick(int type)
    {
        // A type of -1 returns 0 without checking or buying anything.
        if (type == -1)
            return 0;

        bool isHas = false;
        if (curZiChanType == 0)
            isHas = Game.GameDataManager.IsGetCar(curclickIndex);
        else
            isHas = Game.GameDataManager.IsGetShaTan(curclickIndex);
        // Only button 0 on an owned item stops here. Any other non -1 type goes on to the purchase
        // steps.
        if (isHas && type == 0)
        {
            return 0;
        }
        long needMoney = 0;
        int addShengWang = 0;
        string name = string.Empty;

        if (curZiChanType == 0)
        {
            needMoney = curCarInfo.Price();
            // The ShengWang gained is fixed per kind: 200 for a car and 400 for a shatan item.
            addShengWang = 200;
            name = curCarInfo.name;
        }
        else
        {
            needMoney = curShanCanInfo.Price();
            addShengWang = 400;
            name = curShanCanInfo.name;
        }

        // The item is marked owned only if DeductMoney returns true. If it does not, message 69 is
        // shown as an error and 1 is returned instead of 0.
        if (Game.GameDataManager.DeductMoney(needMoney))
        {
            string info = string.Format(LgManager.GetLgById(257), name);
            // The report text fills text 259 with the formatted price, the item name and the
            // ShengWang amount, for example 200 for a car.
            string rep = string.Format(LgManager.GetLgById(259), LgManager.GetMoneyStr(needMoney), name, addShengWang);
            Game.GameDataManager.AddReport(rep);
            Game.Instance.LogTextUI.Show(info, LogType.LogType_good);

            if (curZiChanType == 0)
            {
                Game.GameDataManager.SetGetCar(curclickIndex);
                this.UpdateCarInfo();
            }
            else
            {
                Game.GameDataManager.SetGetShaTan(curclickIndex);
                this.UpdateShatanInfo();
            }
            Game.GameDataManager.AddShengWang(addShengWang);
        }
        else
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
            return 1;
        }

        return 0;
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        // Moving the panel to the last sibling draws it above the other UI under the same parent.
        this.transform.SetAsLastSibling();
        this.UpdateInfo();
    }

    public void UpdateInfo()
    {
        this.UpdateCarInfo();
        this.UpdateShatanInfo();
    }

    void UpdateCarInfo()
    {
        int sum = Game.GameDataManager.GetTotalCarSize();
        // Text 255 receives the owned count and the cell count, for example 2 and 5 when two of
        // five cars are owned.
        carInfoText.text = string.Format(LgManager.GetLgById(255), sum, carlist.Length);
        for (int i = 0; i < carlist.Length; i++)
        {
            // The loop index doubles as the item key, because Init set each cell's KeyIndex to its
            // array position.
            carlist[i].IsGet = Game.GameDataManager.IsGetCar(i);
            carlist[i].UpdateInfo();
        }
    }

    void UpdateShatanInfo()
    {
        int sum = Game.GameDataManager.GetTotalShaTanSize();
        shaTanInfoText.text = string.Format(LgManager.GetLgById(256), sum, shatanlist.Length);
        for (int i = 0; i < shatanlist.Length; i++)
        {
            shatanlist[i].IsGet = Game.GameDataManager.IsGetShaTan(i);
            shatanlist[i].UpdateInfo();
        }
    }

    public void DuBoClick(int type)
    {
        // Only type 0 opens DuBoUI. Other values do nothing.
        if (type == 0)
        {
            Game.Instance.DuBoUI.Show();
        }
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
