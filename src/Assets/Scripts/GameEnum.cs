/// <summary>
/// 事件类型 (存档中按数值保存)
/// </summary>
public enum GameEventType
{
    /// <summary>
    /// Members take 0, 1, 2 and on in order, so event_huaiyuangong is 30. Because saves keep the
    /// number, a member added anywhere but the end shifts every later value for old saves.
    /// </summary>
    event_null,
    event_payoff,
    event_tips,
    event_pause,
    event_nextday,
    event_dailySettlement,
    event_baohufei,
    event_chafangshijian,
    event_leaveJob,
    event_palyAds,
    event_yanchanghui,
    event_nopeopleTips,
    event_peichang,
    event_xingzhengbu,
    event_caiwubu,
    event_gongchengbu,
    event_kefangbu,
    event_dianmingzhou,
    event_unlockcanyinbu,
    event_unlockkanglebu,
    event_updateStar,
    event_xinguan,
    event_kakaBirthday,
    event_otherBirthday,
    event_nianzhongjiang,
    event_dong3,
    event_yuyue,
    event_tuixiu,
    event_qinglvdongj,
    event_zanzhu,
    event_huaiyuangong,
}

/// <summary>
/// 部门类型 (0号位舍弃, 对应招聘设置字符串的索引)
/// </summary>
public enum DepType
{
    /// <summary>
    /// Starting at 1 makes DepType_caiwu 2 and DepType_baoan 7.
    /// </summary>
    DepType_xingzheng = 1,  //行政部(秘书)
    DepType_caiwu,          //财务部
    DepType_gongcheng,      //工程部
    DepType_kefang,         //客房部
    DepType_canyin,         //餐饮部
    DepType_kangle,         //康乐部
    DepType_baoan,          //保安部
    /// <summary>
    /// This is an alias equal to DepType_xingzheng, 1. A switch cannot list both names, and
    /// ToString may give either.
    /// </summary>
    DepType_canshi = DepType_xingzheng,
}

/// <summary>
/// 房间类型
/// </summary>
public enum RoomType
{
    /// <summary>
    /// RoomType_zero holds 0, so the room kinds run from 1 (RoomType_biaozhunjian) to 8
    /// (RoomType_zongtongfang).
    /// </summary>
    RoomType_zero,
    RoomType_biaozhunjian,
    RoomType_dachuangfang,
    RoomType_qinglvfang,
    RoomType_shangwu,
    RoomType_jiejing,
    RoomType_gaojitaofang,
    RoomType_xingzhengtaofang,
    RoomType_zongtongfang,
}

/// <summary>
/// 招聘渠道
/// </summary>
public enum ZhaoPingType
{
    ZhaoPingType_shehui,    //社会招聘
    ZhaoPingType_xuexiao,   //校园招聘
    ZhaoPingType_lietou,    //猎头
    /// <summary>
    /// Both aliases equal ZhaoPingType_shehui, 0, so the type has three distinct values and an
    /// aliased channel cannot be told apart from it at run time.
    /// </summary>
    ZhaoPingType_shijie = ZhaoPingType_shehui,
    ZhaoPingType_office = ZhaoPingType_shehui,
}

/// <summary>
/// 学历
/// </summary>
public enum XueLiType
{
    XueLi_gaozhong,
    XueLi_dazhuan,
    XueLi_benke,
    XueLi_yanjiusheng,
    XueLi_boshi,
}

/// <summary>
/// 界面颜色 (GlobaleData.GetUIColor 的索引)
/// </summary>
public enum UIColor
{
    /// <summary>
    /// The ten members give the indexes 0 (beijing0) to 9 (disable).
    /// </summary>
    beijing0,
    beijing1,
    beijing2,
    biaotibai,              //标题白
    wenziweixuanzhongbai,   //文字未选中白
    wenzibai,
    xuanzhonglan,           //选中蓝
    huise,
    hongse1,                //红色1
    disable,                //灰色
}

/// <summary>
/// 其他游戏
/// </summary>
public enum GameType
{
    GameType_kjxxl,
    GameType_kjxxl2,
    GameType_yibixiao,
    GameType_litijihe6,
    GameType_lifangqishi,
    GameType_heibaidiedai,
    GameType_liusemipan,
    GameType_renshengzhilu,
    GameType_fanhkuaiguiwei,
    GameType_zhixingyingjkiu,
    GameType_shuzimiti,
    /// <summary>
    /// GameType_count follows the 11 games, so it equals 11 and works as their count while it stays
    /// last.
    /// </summary>
    GameType_count,
}

/// <summary>
/// 提示信息类型
/// </summary>
public enum LogType
{
    logType_normal,
    LogType_error,
    /// <summary>
    /// LogType_good equals logType_normal, 0, so only two values exist: 0 and LogType_error, 1.
    /// </summary>
    LogType_good = logType_normal,
}

/// <summary>
/// 存档界面类型
/// </summary>
public enum SaveType
{
    saveFile,
    fetchFile,
    /// <summary>
    /// SaveType_Save is another name for saveFile, 0.
    /// </summary>
    SaveType_Save = saveFile,
}

/// <summary>
/// 事件优先级
/// </summary>
public enum EventPriority
{
    /// <summary>
    /// high is 0 and very_low is 3: the value grows as the named priority falls.
    /// </summary>
    high,
    medium,
    low,
    very_low,
}

/// <summary>
/// 游戏界面状态
/// </summary>
public enum GameState
{
    GameState_mainUI,
    GameState_funcUI,
    GameState_roomUI,
    GameState_departmentUI,
    GameState_chengJiuUI,
    GameState_settUI,
    GameState_zichanUI,
}

/// <summary>
/// 发布平台
/// </summary>
public enum MyPlatformType
{
    Platform_Tap,
    Platform_Ios,
    Platform_Android,
    Platform_haouyou,
    Platform_4399,
}

/// <summary>
/// 按钮状态
/// </summary>
public enum BtnState
{
    BtnState_n,
    BtnState_p,
    BtnState_h,
    BtnState_d,
}

/// <summary>
/// 赌博状态
/// </summary>
public enum DuBoState
{
    DuBoState_ready,
    DuBoState_ing,
    DuBoState_end,
}

/// <summary>
/// 声音类型
/// </summary>
public enum SoundType
{
    SoundType_bgm,
    SoundType_btn,
    SoundType_cell,
    SoundType_refresh,
}
