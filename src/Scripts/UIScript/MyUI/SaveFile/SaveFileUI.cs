/*
 * Shows the save slots and lets the player save into, load from, delete or unlock a slot, with the
 * mode chosen by Show(SaveType). UpdateList rebuilds the slot list from file headers on every
 * refresh and hands it to ScroViewList, which fills cells through OnUpdateCellInfo and routes
 * clicks to SaveFetchBox. The clicked slot is kept in curFileInfo, which the popup callbacks
 * DelFileBox and BoxCallBack read after the player confirms. Slot 0 is labelled Auto and gets its
 * own messages.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
public class SaveFileUI : MonoBehaviour,IUIManager
{
    FileInfo curFileInfo;
    /// <summary>
    /// Save or load mode; the plain Show keeps whichever mode was set last.
    /// </summary>
    SaveType savetype;
    ScroViewList scroViewList;
    Text titleText;
    public void Init()
    {
        titleText = transform.Find("title").GetComponent<Text>();
        scroViewList = transform.Find("Scroll View").GetComponent<ScroViewList>();
        scroViewList.InitInfo();
        scroViewList.onUpdateDelegate = this.OnUpdateCellInfo;
        scroViewList.onClickDelegate = this.OnClickCell;
        Hide();
    }

    private void OnClickCell(CellDataInfo data,int type)
    {
        SaveFetchBox((FileInfo)data,type);
    }

    private void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        FileInfo data = (FileInfo)dataInfo;
        Text rTxt = cell.transform.Find("text1").GetComponent<Text>();
        Text timeTxt = cell.transform.Find("text2").GetComponent<Text>();
        Image indexImage = cell.transform.Find("Image").GetComponent<Image>();
        Text indexText = indexImage.transform.Find("biaoji").GetComponent<Text>();
        Transform newT = cell.transform.Find("new");
        // Texts are cleared first because cells are reused and an empty slot writes nothing into
        // them.
        rTxt.text = string.Empty;
        timeTxt.text = string.Empty;
        Button delBtn = cell.transform.Find("del").GetComponent<Button>();
        if (!data.IsNull)
        {
            string cFormat = LgManager.GetLgById(46);
            string hName = Game.GameDataManager.GetHotleName2(data.hotleName);
            hName = string.Format("<size=30>{0}</size>", hName);
            string hMoney = string.Format(cFormat, LgManager.GetLgById(19), LgManager.GetMoneyStr(data.money));
            string hLvl = string.Format(cFormat, LgManager.GetLgById(21), LgManager.GetHotelLvlStr(data.lvl));
            TimeInfo timeInfo = GlobaleData.GetTimeInfo(data.day);
            string fDay = string.Format(LgManager.GetLgById(7), timeInfo.year,timeInfo.month, timeInfo.day,timeInfo.totalDay);
            string curDay = string.Format(cFormat, LgManager.GetLgById(107), fDay);
            string repu = string.Format(cFormat, LgManager.GetLgById(112), data.shengwang);
            string time = data.time;
            rTxt.text = string.Format("{0}\n{1}\n{2}\n{3}",hName, hMoney,repu, hLvl);
            timeTxt.text = string.Format("{0}\n{1}", fDay, time);
        }
        if(data.Index == 0)
        {
            indexText.text = "Auto";
        }
        else
        {
            indexText.text = data.Index.ToString();
        }
        // The newest slot gets the new marker and locked slots show the lock overlay.
        newT.gameObject.SetActive(data.isNew);
        Transform lockT = cell.transform.Find("unlock");
        lockT.gameObject.SetActive(!data.isUnLock);
    }

    void DelFile()
    {
        // The clicked delete button is found through the event system, and its parent must hold
        // the ScroViewCell, so the button has to be a direct child of the cell. An empty slot asks
        // nothing.
        GameObject ob = EventSystem.current.currentSelectedGameObject;
        ScroViewCell cell = ob.transform.parent.GetComponent<ScroViewCell>();
        FileInfo fileinfo = (FileInfo)cell.CellData;
        curFileInfo = fileinfo;
        if(curFileInfo.IsNull)
        {
            return;
        }
        PopBoxInfo info = new PopBoxInfo(string.Empty);
       if(curFileInfo.Index == 0)
        {
            info.des = LgManager.GetLgById(113);
        }
        else
        {
            info.des = string.Format(LgManager.GetLgById(114),curFileInfo.Index);
        }
        info.title = LgManager.GetLgById(64);
        info.btnTitle[0] = LgManager.GetLgById(34);
        info.isReport = false;
        info.isShowClose = true;
        info.onClickEvent = this.DelFileBox;
        Game.Instance.PopBox.Show(info);
    }

    private int DelFileBox(int type)
    {
        if(type == 0)
        {
            // Only the confirm button (type 0) deletes; the rebuild then shows the slot as empty.
            Game.GameDataManager.DeleteFile(curFileInfo.Index);
            UpdateList();
        }
        return 0;
    }
    public void Show()
    {
        this.transform.gameObject.SetActive(true);
        UpdateList();
        transform.SetAsLastSibling();
    }
    /// <summary>
    /// Sets the mode and its title, then shows and fills the list.
    /// </summary>
    public void Show(SaveType type)
    {
        savetype = type;
        if(savetype ==SaveType.SaveType_Save)
        {
            titleText.text = LgManager.GetLgById(103);
            Debug.Log("saveFile");
        }
        else
        {
            titleText.text = LgManager.GetLgById(104);
            Debug.Log("fetchFile");
        }
        Show();
    }
    void UpdateList()
    {
        List<CellDataInfo> list = new List<CellDataInfo>();
        InitDataList(list);
        scroViewList.UpdateShow(list);
    }
    /// <summary>
    /// Adds one entry per owned slot, 0 to fileCount-1, filled from its header, marks the non-empty
    /// one with the largest timeLong as new, and if fewer than MaxFileCount slots are owned adds
    /// one locked empty slot. Example: 3 owned of 5 gives 4 entries, the last locked at index 3.
    /// </summary>
    void InitDataList(List<CellDataInfo> list)
    {
        FileInfo newFile = null;
        int fileCount = Game.GameDataManager.GetFileCount();
        int maxFile = GlobaleData.MaxFileCount;
        //添加自动存档点
        for (int i=0;i<fileCount;i++)
        {
            FileInfo info = new FileInfo();
            info.Index = i;
            info.isNew = false;
            info.isUnLock = true;
            Game.GameDataManager.OpenFileHeader(info);
            list.Add(info);
            if (!info.IsNull)
            {
                if(newFile == null)
                {
                    newFile = info;
                }
                else if(newFile.timeLong< info.timeLong)
                {
                    newFile = info;
                }
            }
        }
        if(newFile!=null&&!newFile.IsNull)
        {
            newFile.isNew = true;
        }
        if(fileCount<maxFile)
        {
            FileInfo info = new FileInfo();
            info.Index = fileCount;
            info.isNew = false;
            info.IsNull = true;
            info.isUnLock = false;
            list.Add(info);
        }
    }
    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }
    public void BackClick()
    {
        Hide();
        //解除暂停
        Game.Instance.ResumePause();
    }
    public void UnlockClick()
    {
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = LgManager.GetLgById(64);
        info.des = LgManager.GetLgById(164);
        info.btnTitle[0] = LgManager.GetLgById(34);
        info.isReport = false;
        info.isShowClose = true;
        info.onClickEvent = this.UnlockPopBoxClick;
        Game.Instance.PopBox.Show(info);
    }

    /// <summary>
    /// Confirming starts an ad and returns 1 while it plays; the success callback closes the popup
    /// itself.
    /// </summary>
    private int  UnlockPopBoxClick(int type)
    {
        if(type == 0)
        {
            //播放广告
            PalyAdsInfo info = new PalyAdsInfo();
            info.palyAdsCallBack = PlayAdsCallBack;
            AdsManager.Instance.PlayAds(info);
            return 1;
        }
        return 0;
    }

    private void PlayAdsCallBack(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            Game.Instance.PopBox.Hide();
            // A watched ad adds one owned slot, so the rebuild turns the locked entry into a
            // usable slot and, while still under the cap, appends a new locked one.
            Game.GameDataManager.AddFileCount();
            Game.GameDataManager.ChengJiuM.AddPalyAdsCount();
            UpdateList();
        }
    }

    /// <summary>
    /// 按住，保存或者读取档案
    /// </summary>
    public void SaveFetchBox(FileInfo data, int clicktype)
    {
        curFileInfo = data;
        // Click type 2 unlocks and 1 deletes; any other type saves or loads depending on the mode.
        if (clicktype == 2)
        {
            UnlockClick();
            return;
        }
        else if(clicktype == 1)
        {
            DelFile();
            return;
        }
        if (savetype == SaveType.SaveType_Save)
        {
            PopBoxInfo info = new PopBoxInfo(string.Empty);
            // Saving over a used slot asks first; an empty slot saves at once through
            // BoxCallBack(0).
            if(!curFileInfo.IsNull)
            {
                if(curFileInfo.Index == 0)
                {
                    info.des = LgManager.GetLgById(106);
                }
                else
                {
                    info.des = string.Format(LgManager.GetLgById(110), curFileInfo.Index);
                }
                info.title = LgManager.GetLgById(64);
                info.btnTitle[0] = LgManager.GetLgById(243);
                info.isReport = false;
                info.isShowClose = true;
                info.onClickEvent = this.BoxCallBack;
                Game.Instance.PopBox.Show(info);
            }
            else
            {
                BoxCallBack(0);
            }
        }
        else
        {
            if (!curFileInfo.IsNull)
            {
                PopBoxInfo info = new PopBoxInfo(string.Empty);
                if (curFileInfo.Index == 0)
                {
                    info.des = LgManager.GetLgById(105);
                }
                else
                {
                    info.des = string.Format(LgManager.GetLgById(109), curFileInfo.Index);
                }
                info.title = LgManager.GetLgById(64);
                info.btnTitle[0] = LgManager.GetLgById(242);
                info.isReport = false;
                info.isShowClose = true;
                info.onClickEvent = this.BoxCallBack;
                Game.Instance.PopBox.Show(info);
            }
            else
            {
                // For an empty slot in load mode, BoxCallBack sees IsNull and does nothing.
                BoxCallBack(0);
            }
        }
    }
    //执行存档
    int BoxCallBack(int nType)
    {
        if (nType == 0)
        {
            // Saving writes to the slot's index and refreshes the list; loading hides this window
            // before LoadGame, and only for a slot with data.
            if (savetype == SaveType.SaveType_Save)
            {
                Game.GameDataManager.SaveFile(curFileInfo.Index);
                UpdateList();
            }
            else
            {
                if(!curFileInfo.IsNull)
                {
                    Hide();
                    Game.Instance.LoadGame(curFileInfo.Index);
                }
            }
        }
        return 0;
    }
}
