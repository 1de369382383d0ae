//弹出窗口按钮回调
public delegate int PopBoxDelegate(int type);
//输入窗口按钮回调
public delegate int InputInfoBoxDelegate(int type, string str);
//资产格子点击回调
public delegate void MyClickCellDelegate(ZiChanCell cell);
