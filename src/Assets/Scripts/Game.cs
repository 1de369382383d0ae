/*
 * Boots the game and switches screens. Awake publishes the component as Instance and fetches
 * GameDataManager and TurnBased from the same GameObject, which RequireComponent guarantees. It
 * then initialises them and then each UI panel, so events reach shared state through Game.Instance
 * and the static properties. SetGameState shows one panel and hides the others, pausing TurnBased
 * for every panel but the function screen, which may resume it. BeginGame and LoadGame reset data
 * and turns, and the IsEnterGame and InitPauseState flags decide whether the clock may run again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏核心管理和UI控制
/// </summary>
[RequireComponent(typeof(GameDataManager))]
[RequireComponent(typeof(TurnBased))]
public class Game : MonoBehaviour
{

	/// <summary>
	/// Assigned in Awake; code reading it before this component's Awake sees null.
	/// </summary>
	public static Game Instance;
	//存储游戏公共数据
	public static GameDataManager GameDataManager { get; private set; }
	//存储回合制生成系统
	public static TurnBased TurnBased { get; private set; }


	public void UpdateTestText(string str)
	{
		testText.text = str;
	}
	public GameState GetGameState()
	{
		return gameState;
	}
	//主场景
	[SerializeField]
	MainUI mainUI = null;
	private GameState gameState = GameState.GameState_mainUI;
	//部门 管理
	[SerializeField]
	private DepartmentUI departmentUI = null;

	[SerializeField]
	private FuncUI funcUI = null;

	[SerializeField]
	private RoomUI roomUI = null;

	[SerializeField]
	private PopBox popBox = null;

	[SerializeField]
	private PayOffBox payoffbox = null;

	[SerializeField]
	private ZhaoPingUI zhaoPingUI = null;

	[SerializeField]
	private TipsUI tipsUI = null;

	[SerializeField]
	private LogTextUI logTextUI = null;

	[SerializeField]
	private MonthSettleUI monthSettleUI = null;

	[SerializeField]
	private SaveFileUI savefileUI = null;

	[SerializeField]
	private PeopleListUI peopleListUI = null;

	[SerializeField]
	private ChengJiuUI chengjiuUI = null;

	[SerializeField]
	private SetUI setUI = null;

	[SerializeField]
	private OtherUI otherUI = null;

	[SerializeField]
	private PoChanUI pochanUI = null;

	[SerializeField]
	private InputUI inputUI = null;

	[SerializeField]
	private Text testText = null;

	[SerializeField]
	private ReportUI reportUI = null;

	[SerializeField]
	private RemoveadsUI removeadsui = null;

	[SerializeField]
	private ZiChanUI zichanUI = null;

	[SerializeField]
	private DuBoUI duboUI = null;

	//是否进入游戏了
	public bool IsEnterGame { get; set; }
	//是否初始化的时候就暂停了
	public bool InitPauseState { get; set; }
	/// <summary>
	/// Copies TurnBased's current pause flag into InitPauseState, so a pause set by an event is not
	/// undone by ResumePause.
	/// </summary>
	public void UpdateInitPauseState()
	{
		if(TurnBased.IsPause)
		{
			Instance.InitPauseState = true;
		}
		else
		{
			Instance.InitPauseState = false;
		}
	}
	//平台
	public MyPlatformType PlatformType { get; private set; }
	// Awake is called when the script instance is being loaded.
	void Awake()
	{
		IsEnterGame = false;
		PlatformType = MyPlatformType.Platform_Tap;
		// Set before any Init call below, so code running during those calls can already use
		// Game.Instance.
		Instance = this;
		GameDataManager = GetComponent<GameDataManager>();
		GameDataManager.InitInfo();
		GameDataManager.ChengJiuM.InitInfo();
		GameDataManager.OpenGameBaseInfo();
		TurnBased = GetComponent<TurnBased>();
		TurnBased.InitInfo();
		MainUI.Init();
		DepartmentUI.Init();
		FuncUI.Init();
		RoomUI.Init();
		PopBox.Init();
		PayOffbox.Init();
		ZhaoPingUI.Init();
		tipsUI.Init();
		LogTextUI.Init();
		MonthSettleUI.Init();
		SaveFileUI.Init();
		PeopleListUI.Init();
		ChengJiuUI.Init();
		SetUI.Init();
		OtherUI.Init();
		PoChanUI.Init();
		InputUI.Init();
		ReportUI.Init();
		RemoveadsUI.Init();
		ZiChanUI.Init();
		DuBoUI.Init();

	}

	public MainUI MainUI
	{
		get { return mainUI; }
	}
	public FuncUI FuncUI
	{
		get { return funcUI; }
	}
	public DepartmentUI DepartmentUI
	{
		get { return departmentUI; }
	}
	public RoomUI RoomUI
	{
		get { return roomUI; }
	}
	public PopBox PopBox
	{
		get { return popBox; }
	}

	public PayOffBox PayOffbox
	{
		get { return payoffbox; }
	}
	public ZhaoPingUI ZhaoPingUI
	{
		get { return zhaoPingUI; }
	}
	public TipsUI TipsUI
	{
		get { return tipsUI; }
	}
	public LogTextUI LogTextUI
	{
		get { return logTextUI; }
	}
	public MonthSettleUI MonthSettleUI
	{
		get { return monthSettleUI; }
	}
	public SaveFileUI SaveFileUI
	{
		get { return savefileUI; }
	}
	public PeopleListUI PeopleListUI
	{
		get { return peopleListUI; }
	}
	public ChengJiuUI ChengJiuUI
	{
		get { return chengjiuUI; }
	}
	public SetUI SetUI
	{
		get { return setUI; }
	}
	public OtherUI OtherUI
	{
		get { return otherUI; }
	}
	public PoChanUI PoChanUI
	{
		get { return pochanUI; }
	}
	public InputUI InputUI
	{
		get { return inputUI; }
	}
	public ReportUI ReportUI
	{
		get { return reportUI; }
	}

	public RemoveadsUI RemoveadsUI
	{
		get { return removeadsui; }
	}

	public ZiChanUI ZiChanUI
	{
		get { return zichanUI; }
	}
	public DuBoUI DuBoUI
	{
		get { return duboUI; }
	}
	

	/// <summary>
	/// Settles the day in the data manager first, then refreshes the function screen's time, line
	/// chart and ZhaoPin count from the updated data.
	/// </summary>
	public void DailySettlement()
	{
		GameDataManager.DailySettlement();
		FuncUI.UpdateTime();
		FuncUI.UpdateLineChatList();
		funcUI.UpdateZhaoPinNum();
	}

	public void NextDay()
	{
		// Advances TurnBased before the data manager, then redraws the time.
		TurnBased.NextDay();
		GameDataManager.NextDay();
		FuncUI.UpdateTime();
	}

	public void PauseDay()
	{
		FuncUI.UpdateTime();
	}
	// Start is called before the first frame update
	void Start()
	{
		SetGameState(GameState.GameState_mainUI);
	}

	public void SetGameState(GameState state)
	{
		switch (state)
		{
			case GameState.GameState_mainUI:
				MainUI.Show();

				FuncUI.Hide();
				DepartmentUI.Hide();
				RoomUI.Hide();
				PopBox.Hide();
				PayOffbox.Hide();
				InputUI.Hide();
				PoChanUI.Hide();
				SetUI.Hide();
				ZiChanUI.Hide();
				OtherUI.Hide();
				// The main menu clears IsEnterGame, so ResumePause cannot restart the clock until
				// a game is begun or loaded.
				IsEnterGame = false;
				break;
			case GameState.GameState_funcUI:
				MainUI.Hide();
				FuncUI.Show();
				RoomUI.Hide();
				DepartmentUI.Hide();
				ChengJiuUI.Hide();
				SetUI.Hide();
				ZiChanUI.Hide();
				// Only the function screen may unpause; each other state below forces
				// TurnBased.IsPause on.
				ResumePause();
				break;
			case GameState.GameState_roomUI:
				MainUI.Hide();
				RoomUI.Show();
				DepartmentUI.Hide();
				ChengJiuUI.Hide();
				SetUI.Hide();
				ZiChanUI.Hide();
				TurnBased.IsPause = true;
				break;
			case GameState.GameState_departmentUI:
				MainUI.Hide();
				RoomUI.Hide();
				DepartmentUI.Show();
				ChengJiuUI.Hide();
				SetUI.Hide();
				ZiChanUI.Hide();
				TurnBased.IsPause = true;
				break;
			case GameState.GameState_chengJiuUI:
				MainUI.Hide();
				RoomUI.Hide();
				DepartmentUI.Hide();
				ChengJiuUI.Show();
				SetUI.Hide();
				ZiChanUI.Hide();
				TurnBased.IsPause = true;
				break;
			case GameState.GameState_settUI:
				MainUI.Hide();
				RoomUI.Hide();
				DepartmentUI.Hide();
				ChengJiuUI.Hide();
				SetUI.Show();
				ZiChanUI.Hide();
				TurnBased.IsPause = true;
				break;
			case GameState.GameState_zichanUI:
				MainUI.Hide();
				RoomUI.Hide();
				DepartmentUI.Hide();
				ChengJiuUI.Hide();
				SetUI.Hide();
				ZiChanUI.Show();
				TurnBased.IsPause = true;
				break;
		}
	}
	public void BackToMainUI()
	{
		// Pauses before the reset so no turn runs on half-cleared data.
		TurnBased.IsPause = true;
		GameDataManager.Reset();
		SetGameState(GameState.GameState_mainUI);
	}

	public void GamesUrl()
	{
		Application.OpenURL("https://www.taptap.com/developer/00000/apps");
	}
	// Update is called once per frame
	void Update()
	{

	}

	public void UpdateHotleShowInfo()
	{
		FuncUI.UpdateHotleInfo();
	}
	public void ResumePause()
	{
		// Unpauses only inside a game whose pause was not fixed at entry or by a PauseEvent, that
		// is IsEnterGame true and InitPauseState false.
		if(IsEnterGame && !InitPauseState)
		{
			TurnBased.IsPause = false;
		}
	}
	public void BeginGame(string hotelName)
	{
		// IsEnterGame stays false while SetGameState runs, so its ResumePause does nothing;
		// InitPauseState is then set true, so later ResumePause calls also leave the clock alone.
		IsEnterGame = false;
		GameDataManager.NewGame(hotelName);
		TurnBased.Reset();
		SetGameState(GameState.GameState_funcUI);
		FuncUI.UpdateTime();
		InitPauseState = true;
		IsEnterGame = true;
	}
	/// <summary>
	/// Same sequence as BeginGame, but it opens save slot index and forces TurnBased paused.
	/// </summary>
	public void LoadGame(int index)
	{
		IsEnterGame = false;
		GameDataManager.OpenFile(index);
		TurnBased.Reset();
		SetGameState(GameState.GameState_funcUI);
		FuncUI.UpdateTime();
		TurnBased.IsPause = true;
		InitPauseState = true;
		IsEnterGame = true;
	}
	int BoxCallBack(int type)
	{
		TurnBased.IsPause = false;
		return 0;
	}

}
