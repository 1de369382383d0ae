using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ZhaoPingUI : MonoBehaviour, IUIManager
{
	private Text noPeopleText;
	//当前选中的人员信息
	private PeopleInfo curpeopleInfo;
	
	private ScroViewList scroViewList;
	//招聘功能按钮
	private Button zhaoPinFuncBtn;
	//当前招聘类型
	private ZhaoPingType  curZhaoPinType;
	//当前部门过滤开关
	private Toggle allToggle;
	private Toggle [] depToggle;
	
	//设置部门过滤开关
	private Toggle allToggle_set;
	private Toggle [] depToggle_set;
	 
	//每个部门
	private DepType [] typeArr = new DepType[]{
		DepType.DepType_xingzheng,//秘书
		DepType.DepType_caiwu,
		DepType.DepType_gongcheng,
		DepType.DepType_kefang,
		DepType.DepType_canyin,
		DepType.DepType_kangle,
		DepType.DepType_baoan,
	};

	
	public void Init()
	{
		
		scroViewList = base.transform.Find("Scroll View").GetComponent<ScroViewList>();
		scroViewList.InitInfo();
		
		scroViewList.onUpdateDelegate = new ScroViewList.MyUpdateCellDelegate(this.OnUpdateCellInfo);
		scroViewList.onClickDelegate = new ScroViewList.MyClickCellDelegate(this.OnClickCell);
		
		noPeopleText = base.transform.Find("nopeople").GetComponent<Text>();
		
		depToggle = new Toggle[7];
		var shaixuanNode = base.transform.Find("shaixuan").Find("Panel");
		for(int i=0;i<7;i++){
			string nodename = string.Format("dep_{0}", i);
			Toggle depT = shaixuanNode.Find(nodename).GetComponent<Toggle>();
			depT.isOn = false;
			depToggle[i] = depT;
		}
		allToggle = shaixuanNode.Find("all").GetComponent<Toggle>();
		
		//验证部门权限开关
		depToggle_set = new Toggle[7];
		var setkaiguanNode = zhaoPinSetNode.transform.Find("plane").Find("deplist");
		for(int i=0; i<7;i++){
			string nodename = string.Format("dep_{0}", i);
			Toggle depT = setkaiguanNode.Find(nodename).GetComponent<Toggle>();
			depT.isOn = false;
			depToggle_set[i] = depT;
		}
		allToggle_set = setkaiguanNode.Find("all").GetComponent<Toggle>();
		
		
		var oneNode = base.transform.Find("one");
		oneZhaoPin = oneNode.Find("btn1").GetComponent<Button>();
		oneRefuse = oneNode.Find("btn2").GetComponent<Button>();
		
		this.Hide();
	}
	
	[SerializeField]
	private GameObject zhaoPinSetNode;
	
	//一键招聘
	private int zhaoPinNum = 1;
	private Button oneZhaoPin;
	//一键拒绝
	private Button oneRefuse;

	private void UpdateOneBtnState(int num)
	{
		if(num==0){
			oneZhaoPin.interactable = false;
			GlobaleData.SetBtnTextState(oneZhaoPin, BtnState.BtnState_d);
			oneRefuse.interactable = false;
			GlobaleData.SetBtnTextState(oneRefuse, BtnState.BtnState_d);
		}else{
			oneZhaoPin.interactable = true;
			GlobaleData.SetBtnTextState(oneZhaoPin, BtnState.BtnState_n);
			oneRefuse.interactable = true;
			GlobaleData.SetBtnTextState(oneRefuse, BtnState.BtnState_n);
		}
	}
	
	void Update()
	{
		if(!gameObject.activeSelf){
			return ;
		}
		
		float progressSpeed = 0.01f;
		
		bool bAllFinish = true;
		for(int i=0;i<depToggle.Length;i++){
			DepType type = typeArr[i];
			bool isSet = Game.GameDataManager.ZhaoPinManager.IsSetDep(type);
			if(!isSet){
				 bAllFinish = false;
			}
			Image img = depToggle[i].transform.Find("ing").GetComponent<Image>();
			if(isSet){
				float progress = img.fillAmount;
				progress+=progressSpeed;
				if (progress > 1f)
                {
                    progress = 0f;
					
                }
				img.fillAmount = progress;
			}else{
				img.fillAmount = 0;
			}
		}
		
		Image allImg = allToggle.transform.Find("ing").GetComponent<Image>();
		if(bAllFinish){
			float progress = allImg.fillAmount;
			progress+=progressSpeed;
			if (progress > 1f)
            {
                progress = 0f;
            }
			allImg.fillAmount = progress;
		}else{
			allImg.fillAmount = 0;
		}
		
	}

	//一键招聘猎头
	public void OneZhaoPing()
	{
		List<CellDataInfo> cellDataList;
		
		int totalCount = GetCurSelPeopleList(out cellDataList);
		int count = cellDataList.Count;
		if(count == 0){
			return ;
		}
		
		ZhaoPinInfo info = GetZhaoPinInfo(ZhaoPingType.ZhaoPingType_lietou);
		float cost = info.GetCost()/100f;
		int allPrice = 0;
		for(int i=0;i<count; i++){
			PeopleInfo peopleInfo = cellDataList[i]  as PeopleInfo;
			if (peopleInfo.ZhaoPinType == ZhaoPingType.ZhaoPingType_lietou){
				allPrice+=(int)(peopleInfo.GetWages()*cost);
			}
		}
		
		string moneyStr = LgManager.GetMoneyStr(allPrice);
		string str = string.Format(LgManager.GetLgById(219), count, moneyStr);
		
		
		PopBoxInfo box_info=new PopBoxInfo(string.Empty);
		box_info.title = string.Empty;
		box_info.des = str;
		box_info.btnTitle[0] = LgManager.GetLgById(34);
		box_info.isShowMoney = true;
		box_info.isReport = false;
		box_info.isShowClose = true;
		box_info.onClickEvent = new PopBoxDelegate(this.OneZhaoPingBoxClick);
		Game.Instance.PopBox.Show(box_info, 0);
	}
	
	public int OneZhaoPingBoxClick(int type)
	{
		if (type == 0) // 确定
		{
			List<CellDataInfo> cellDataList;
			int totalCount = GetCurSelPeopleList(out cellDataList);
			int count = cellDataList.Count;
			ZhaoPinInfo info = GetZhaoPinInfo(ZhaoPingType.ZhaoPingType_lietou);
			float cost = info.GetCost()/100f;
			int allPrice = 0;
			for(int i=0;i<count; i++){
				PeopleInfo peopleInfo = cellDataList[i]  as PeopleInfo;
				if (peopleInfo.ZhaoPinType == ZhaoPingType.ZhaoPingType_lietou && !peopleInfo.IsOutTime()){
					allPrice+=(int)(peopleInfo.GetWages()*cost);
				}
			}
			
			long money = Game.GameDataManager.HotelMoney;
			if (money < allPrice ){ // 金钱不足
				Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
				return 1;
			}else{
				int len = 0;
				int _yg = 0;
				for(int i=count-1;i>=0; i--){
					PeopleInfo peopleInfo = cellDataList[i]  as PeopleInfo;
					if(peopleInfo.IsOutTime()){
						
					}else{
						if(peopleInfo.ZhaoPinType==ZhaoPingType.ZhaoPingType_lietou){
							int price = (int)(peopleInfo.GetWages()*cost);
							Game.GameDataManager.DeductMoney(price);
						}
						if(peopleInfo.ZhaoPinType==ZhaoPingType.ZhaoPingType_xuexiao){
							_yg += 1;
						}
						Game.GameDataManager.ZhaoPinPeople(peopleInfo);
						len+=1;
					}
					Game.GameDataManager.RemoveZhaoPingPeople(peopleInfo);
				}
				
				if(0<_yg){
					Game.GameDataManager.ChengJiuM.AddXiaoZhaoYGCount2(_yg);
				}
				
				string str = string.Format(LgManager.GetLgById(220), len);
				Game.Instance.LogTextUI.Show(str, LogType.LogType_good);
				Game.GameDataManager.AddReport(str);
				
				curpeopleInfo = null;
				this.UpdateList(false);
				this.UpdateFuncList();
			}
		}
		
		return 0;
	}
	
	public void OneRefuse()
	{
		List<CellDataInfo> cellDataList;
		int totalCount = GetCurSelPeopleList(out cellDataList);
		int count = cellDataList.Count;
		if(count == 0){
			return ;
		}
		
		string str  = string.Format(LgManager.GetLgById(221), count);
		
		PopBoxInfo box_info=new PopBoxInfo(string.Empty);
		box_info.title = string.Empty;
		box_info.des = str;
		box_info.btnTitle[0] = LgManager.GetLgById(34);
		box_info.isShowMoney = true;
		box_info.isReport = false;
		box_info.isShowClose = true;
		box_info.onClickEvent = new PopBoxDelegate(this.OneRefuseBoxClick);
		Game.Instance.PopBox.Show(box_info, 0);
	}
	
	public int OneRefuseBoxClick(int type)
	{
		if (type == 0) // 确定
		{
			List<CellDataInfo> cellDataList;
			int totalCount = GetCurSelPeopleList(out cellDataList);
			int count = cellDataList.Count;
			for(int i=count-1;i>=0; i--){
				PeopleInfo peopleInfo = cellDataList[i]  as PeopleInfo;
				Game.GameDataManager.RemoveZhaoPingPeople(peopleInfo);
			}
			curpeopleInfo = null;
			this.UpdateList(false);
			this.UpdateFuncList();
			
			string str = string.Format(LgManager.GetLgById(222), count);
			Game.Instance.LogTextUI.Show(str, LogType.LogType_good);
			Game.GameDataManager.AddReport(str);
		}
		return 0;
	}

	//部门开关
	public void SelAllDep()
	{
		allToggle.isOn = true;
		ToggleAllClick();
	}
	
	//部门开关
	public void ToggleAllClick()
	{
		bool ison = allToggle.isOn;
		Debug.Log("all ison:"+ison);
		for(int i=0; i < depToggle.Length;i++){
			depToggle[i].isOn = ison;
		}
		this.UpdateList(true);
	}
	
	public void ToggleClick()
	{
		bool is_all_select = true;
		for(int i=0; i < depToggle.Length;i++){
			if(!depToggle[i].isOn){
				is_all_select = false;
			}
		}
		this.allToggle.isOn = is_all_select;
		Debug.Log("ToggleClick");
		this.UpdateList(true);
	}


	//更新验证部门的显示
	//================================================================
	//打开验证界面
	public void ZhaoPinSetClick(){
		zhaoPinSetNode.SetActive(true);
		this.UpdateZhaoPinSet();
	}
	
	public void CloseZhaoPinSetClick(){
		SaveZhaoPinSet();
		zhaoPinSetNode.SetActive(false);
	}
	
	public void SaveZhaoPinSet(){
		for(int i=0; i < depToggle_set.Length;i++){
			DepType type = typeArr[i];
			Game.GameDataManager.ZhaoPinManager.SetZhaoPinDep(type, depToggle_set[i].isOn);
		}
	}
	
	//更新显示状态
	public void UpdateZhaoPinSet(){
		//部门验证权限
		bool allopen = true;
		for(int i=0; i < depToggle_set.Length;i++){
			DepType type = typeArr[i];
			bool isSet = Game.GameDataManager.ZhaoPinManager.IsSetDep(type);
			depToggle_set[i].isOn = isSet;
			
			if(!isSet)
				allopen = false;
		}
		allToggle_set.isOn = allopen;
	}

	public void SelAllDep_set()
	{
		allToggle_set.isOn = true;
		ToggleAllClick_set();
	}
	
	//部门开关
	public void ToggleAllClick_set()
	{
		bool ison = allToggle_set.isOn;
		
		for(int i=0; i < depToggle_set.Length;i++){
			depToggle_set[i].isOn = ison;
		}
	}
	
	public void ToggleClick_set()
	{
		bool is_all_select = true;
		for(int i=0; i < depToggle_set.Length;i++){
			if(!depToggle_set[i].isOn){
				is_all_select = false;
			}
		}
		this.allToggle_set.isOn = is_all_select;
	}

	//更新功能的按钮
	private void UpdateFuncList(){
		var planNode = base.transform.Find("Panel").transform;
		for(int i=0; i < 3;i++){
			Button btn = planNode.Find("btn"+(i+1).ToString()).GetComponent<Button>();
			this.UpdateZhaoPinFuncBtn(btn, (ZhaoPingType)i);
		}
	}

	private ZhaoPinInfo GetZhaoPinInfo(ZhaoPingType type)
	{
		return Game.GameDataManager.GetZhaoPinInfo(type);
	}
	
	//更新招聘按钮的状态
	private void UpdateZhaoPinFuncBtn(Button btn,ZhaoPingType type)
	{
		var nameText = btn.transform.Find("Text").GetComponent<Text>();
		var leavetext = btn.transform.Find("leave").GetComponent<Text>();
		var info = GetZhaoPinInfo(type);
		int curCount = info.GetCurPeopleCount();
		int maxCount = ZhaoPinInfo.GetZhaopinSaveCount();
		string str = LgManager.GetCurAndMax(curCount, maxCount);
		
		
		nameText.text = info.GetName();
		if(0 < info.Time){
			string timeStr = string.Format(LgManager.GetLgById(42), info.Time.ToString());
			leavetext.text = string.Format("( {0} )  ( {1} )", timeStr, str);
		}else{
			leavetext.text = string.Format("( {0} )", str);
		}
		
		
	}
	
	/// <summary>
	/// 更新cell显示信息
	/// </summary>
	/// <param name="cell">Cell.</param>
	/// <param name="dataInfo">Data info.</param>
	private void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
	{
		var info = dataInfo as PeopleInfo;
		
		Text nameText = cell.transform.Find("name").GetComponent<Text>();
		Text bumenText = cell.transform.Find("bumen").GetComponent<Text>();
		Text xuelilText = cell.transform.Find("xueli").GetComponent<Text>();
		Text ageText = cell.transform.Find("age").GetComponent<Text>();
		Text sexText = cell.transform.Find("sex").GetComponent<Text>();
		Text wagesText = cell.transform.Find("wages").GetComponent<Text>();
		Text nengliText = cell.transform.Find("nengli").GetComponent<Text>();
		Text laiyuanText = cell.transform.Find("laiyuan").GetComponent<Text>();
		Text timeText = cell.transform.Find("time").GetComponent<Text>();
		
		nameText.text = info.GetName();
		bumenText.text = LgManager.GetDepartmentName(info.DepType);
		xuelilText.text = LgManager.GetXueLitName(info.XueLi);
		ageText.text = string.Format("{0}", info.Age);
		sexText.text = LgManager.GetSex(info.Sex);
		wagesText.text = LgManager.GetMoneyStr(info.BaseWages);
		nengliText.text = string.Format("{0}", Mathf.Round(info.Ability));
		laiyuanText.text = LgManager.GetZhaoPingStr(info.ZhaoPinType);
		timeText.text = string.Format(LgManager.GetLgById(66), info.GetJianLiHaveTime());
		
	}

	private void OnClickCell(CellDataInfo data, int clicktype)
	{
		ZhaoPingPeopleBox(data as PeopleInfo);
	}

    // 显示界面
    public void Show(DepType type)
    {
		zhaoPinSetNode.SetActive(false);
		
		this.allToggle.isOn = false;
		for(int i=0; i < depToggle.Length;i++){
			DepType curtype = typeArr[i];
			if(curtype == type){
				depToggle[i].isOn = true;
			}else{
				depToggle[i].isOn = false;
			}
		}
		
		gameObject.SetActive(true);
		this.UpdateList(true);
		
		this.UpdateFuncList();
    }

    // 显示界面
    public void Show()
    {
		zhaoPinSetNode.SetActive(false);
		
		//全部开起
		this.SelAllDep();
		gameObject.SetActive(true);
		this.UpdateList(true);
		
		this.UpdateFuncList();
    }
	
	private int GetCurSelPeopleList(out List<CellDataInfo> cellDataList)
	{
		cellDataList = new List<CellDataInfo>();
		List<CellDataInfo> allDataList;
		Game.GameDataManager.GetZhaoPingList(out allDataList);
		
		bool isall = allToggle.isOn;
		int count = cellDataList.Count;		
		if(isall){
			for(int i=0; i < allDataList.Count;i++){
				cellDataList.Add(allDataList[i]);
			}
		}else{
			for(int i=0; i < allDataList.Count;i++){
				PeopleInfo peopleInfo = allDataList[i] as PeopleInfo;
				bool isok = false;
				for(int j=0;j < depToggle.Length;j++){
					DepType type = typeArr[j];
					if(peopleInfo.DepType == type){
						isok = depToggle[j].isOn;
						break;
					}
				}
				
				if(isok){
					cellDataList.Add(peopleInfo);
				}
			}
		}
		
		return allDataList.Count;
	}


	/// <summary>
	/// 更新列表数据
	/// </summary>
	private void UpdateList( bool isReset)
	{
		List<CellDataInfo> cellDataList;
		
		int count = GetCurSelPeopleList(out cellDataList);
		
		scroViewList.UpdateShow(cellDataList, isReset);
		if (count == 0)
        {
            noPeopleText.gameObject.SetActive(true);
        }
        else
        {
            noPeopleText.gameObject.SetActive(false);
        }
		
		UpdateOneBtnState(cellDataList.Count);
	}


    // 隐藏界面
    public void Hide()
    {
		
        gameObject.SetActive(false);
    }

    void Start()
    {
    }
	
	public void BackClick()
	{
		scroViewList.HideAllCell();
		
		this.Hide();
		Game.Instance.ResumePause();
		
		//更新招聘的显示
		Game.Instance.FuncUI.UpdateZhaoPinNum();
	}
	
	public void HelpClick()
	{
		string tiele = string.Empty;
		string context = string.Format(LgManager.GetLgById(65), ZhaoPinInfo.GetZhaopinSaveCount(),LgManager.GetZhaoPingStr(ZhaoPingType.ZhaoPingType_shehui));
		Game.Instance.TipsUI.Show(tiele, context);
	}
	
	/// <summary>
	/// 弹出窗口通过或者申请。
	/// </summary>
	/// <param name="data"></param>
	public void ZhaoPingPeopleBox(PeopleInfo data)
	{
		PeopleInfo peopleInfo = data;
		curpeopleInfo = data ;
		if(null==peopleInfo){
			return ;
		}
		PopBoxInfo box_info=new PopBoxInfo(string.Empty);


		box_info.title = LgManager.GetLgById(36);
		//猎头为招聘
		if(peopleInfo.ZhaoPinType == ZhaoPingType.ZhaoPingType_lietou){
			ZhaoPinInfo info = GetZhaoPinInfo(peopleInfo.ZhaoPinType);
			int price =peopleInfo.BaseWages * info.GetCost() /100;
			string priceStr = LgManager.GetMoneyStr(price);
			box_info.isShowMoney = true;
			box_info.des = string.Format(LgManager.GetLgById(70), peopleInfo.GetName(), LgManager.GetDepartmentName(peopleInfo.DepType), priceStr);
		}else{
			box_info.isShowMoney = false;
			box_info.des = string.Format(LgManager.GetLgById(37),peopleInfo.GetName(), LgManager.GetDepartmentName(peopleInfo.DepType));
		}


		box_info.btnTitle[0] = LgManager.GetLgById(32);
		box_info.btnTitle[1] = LgManager.GetLgById(33);
		box_info.isReport = false;
		box_info.isShowClose = true;
        box_info.onClickEvent = new PopBoxDelegate(this.ZhaoPingPeopleBoxCallBack);
		
		Game.Instance.PopBox.Show(box_info, 0);
	}

			
	//删除列表中的人员信息
	private void RemovePeoPleInfo(PeopleInfo info)
	{
		Game.GameDataManager.RemoveZhaoPingPeople(info);
		this.UpdateList(false);
	}
				
	/// <summary>
	/// 弹出窗口通过或者申请的响应
	/// </summary>
	/// <param name="nType"></param>
	/// <returns></returns>
	private int ZhaoPingPeopleBoxCallBack(int nType)
	{
		if (nType == 0) // 确定 通过
		{
			int ret = 0;
			if(curpeopleInfo.IsOutTime()){
				//过期
				PopBoxInfo papInfo=new PopBoxInfo(string.Empty);
				papInfo.title = LgManager.GetLgById(68);
				papInfo.des = LgManager.GetLgById(67);
				papInfo.btnTitle[0] = LgManager.GetLgById(34);
                papInfo.onClickEvent = null;
				Game.Instance.PopBox.Show(papInfo, 0);
				ret = 1;
			}else{
				int price = 0;
				ZhaoPinInfo zpInfo = GetZhaoPinInfo(curpeopleInfo.ZhaoPinType);
				if(curpeopleInfo.ZhaoPinType == ZhaoPingType.ZhaoPingType_lietou){//猎头
					//人员基础薪资 * 预定的份额 = 需要的费用
					 price = (curpeopleInfo.BaseWages * zpInfo.GetCost())/100 ;
				}
				//判断玩家钱是否足够
				if(Game.GameDataManager.DeductMoney(price)){
					Game.GameDataManager.ZhaoPinPeople(curpeopleInfo);
					string str= string.Format(LgManager.GetLgById(71), curpeopleInfo.GetName());
					Game.Instance.LogTextUI.Show(str, LogType.LogType_good);
					string logStr= string.Format(LgManager.GetLgById(178), curpeopleInfo.GetName(), zpInfo.GetName());
					Game.GameDataManager.AddReport(logStr);
				}else{
					Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
					return 1;
				}
				if(curpeopleInfo.ZhaoPinType == ZhaoPingType.ZhaoPingType_xuexiao){
					Game.GameDataManager.ChengJiuM.AddXiaoZhaoYGCount();
				}
			}
			this.RemovePeoPleInfo(curpeopleInfo);
			curpeopleInfo = null;
			this.UpdateFuncList();
			return ret;
		}else if (nType == 1){
			this.RemovePeoPleInfo(curpeopleInfo);
			curpeopleInfo = null;
			this.UpdateFuncList();
			return 0;
		}
		return 0;
	}
	
	/// <summary>
	/// 招聘功能
	/// </summary>
	/// <param name="type"></param>
	public void ZhaoPinFunClick(int type)
	{
		curZhaoPinType = (ZhaoPingType) type;
		ZhaoPinInfo info = GetZhaoPinInfo(curZhaoPinType);
		
		zhaoPinNum = 1;
		PopBoxInfo box_info=new PopBoxInfo(string.Empty);
		box_info.des = GetZhaoPinDes(zhaoPinNum);
		box_info.title = info.GetName();
		box_info.btnTitle[0] = LgManager.GetLgById(34);
		box_info.isShowMoney = true;
		box_info.isShowClose = true;
		
		box_info.IsShowNumBtn = false;
		if(Game.GameDataManager.HotelLvl >= 3){
			box_info.IsShowNumBtn = true;
			box_info.onNumClickEvent = new PopBoxDelegate(this.ZhaopinNumClick);
		}
		
		box_info.isReport = false;
		box_info.onClickEvent = new PopBoxDelegate(this.ZhaoPingBoxClick);
		Game.Instance.PopBox.Show(box_info, 0);
	}
	
	private int ZhaopinNumClick(int num)
	{
		zhaoPinNum = num;
		Game.Instance.PopBox.UpdateDes(GetZhaoPinDes(num));
		return 0;
	}
	
	private int ZhaoPingBoxClick(int type)
	{
		if (type == 0) // 确定
		{
			ZhaoPinInfo info = GetZhaoPinInfo(curZhaoPinType);
			
			int continueTime = 0;
			long cost = 0;
			
			GetZhaoPinCost(zhaoPinNum, ref continueTime, ref cost);
			
			if(curZhaoPinType==ZhaoPingType.ZhaoPingType_lietou){
				cost = 0;
			}
			
			//金钱判断
			if(Game.GameDataManager.DeductMoney(cost))
			{
				string str= string.Format(LgManager.GetLgById(75), info.GetName());
				Game.Instance.LogTextUI.Show(str, LogType.LogType_good);
				
				//添加数值到日志记录
				Game.GameDataManager.AddReport(str);
				
				
				
				Game.GameDataManager.BeginZhaoPin(curZhaoPinType, zhaoPinNum);
				this.UpdateFuncList();
			}
			else
			{
				Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
				return 1;
			}
		}

		return 0;
	}
	
	/// <summary>
	/// 获取招聘时间和花费
	/// </summary>
	/// <param name="num">招聘次数</param>
	/// <param name="time">招聘的时间</param>
	/// <param name="money">花费</param>
	private void GetZhaoPinCost(int num, ref int time, ref long money)
	{
		ZhaoPinInfo info = GetZhaoPinInfo(curZhaoPinType);
		int price = info.GetCost();
			
		time = info.GetContinueTime()*num;
		money = price*num;
		
		if(info.ZhaoPinType == ZhaoPingType.ZhaoPingType_lietou){
			money = price;
		}
	}
	
	/// <summary>
	/// 获取不同数量的招聘内容
	/// </summary>
	/// <returns>The zhao pin des.</returns>
	/// <param name="num">Number.</param>
	private string GetZhaoPinDes(int num)
	{
		string str = string.Empty;
		ZhaoPinInfo info = GetZhaoPinInfo(curZhaoPinType);
		int continueTime = 0;
		long cost = 0;
		
		GetZhaoPinCost(num, ref continueTime, ref cost);
		
		//学校
		if(curZhaoPinType == ZhaoPingType.ZhaoPingType_xuexiao || curZhaoPinType == ZhaoPingType.ZhaoPingType_shehui){
			str = string.Format(LgManager.GetLgById(56), info.GetName(),continueTime, LgManager.GetMoneyStr(cost));
		}else{
			str = string.Format(LgManager.GetLgById(57),new object[]{info.GetName(), continueTime, info.GetName(), LgManager.GetMoneyStr(cost)});
		}
		return str;
	}
}
