/*
 * Plain record for one saved game entry, with public fields and settable Index and IsNull
 * properties, and no logic of its own.
 */
using System;
using System.IO;
using System.Security.Cryptography;

public class FileInfo : CellDataInfo
{
    public string hotleName;
    public int lvl;
    public long money;
    public int shengwang;
    public int day;
    public string time;
    public long timeLong;
    public bool isNew;
    public bool isUnLock;

    public int Index { get; set; }
    public bool IsNull { get; set; }
}
