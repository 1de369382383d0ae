/*
 * Holds four free-form strings as a CellDataInfo entry, all initially empty.
 */
using UnityEngine;


public class StringInfo : CellDataInfo
{
    public string str1 = string.Empty;
    public string str2 = string.Empty;
    public string str3 = string.Empty;
    public string str4 = string.Empty; 
}
