/*
 * Static wrappers over PlayerPrefs for the sound state, the chosen icon and per-icon unlock flags;
 * unlock keys join "icon" and the id, so icon 3 uses "icon3".
 */
using UnityEngine;

/// <summary>
/// 游戏数据
/// </summary>
public static class GameData
{
	public static string GetSoundKey()
	{
		return "sound";
	}
	public static int GetSoundState()
	{
		int res = 1;
		// Returns 1 when nothing was ever saved.
		res = PlayerPrefs.GetInt(GetSoundKey(), 1);
		return res;
	}

	public static string GetCurIconIdKey()
	{
		return "curIconId";
	}

	public static int GetCurIconId()
	{
		int res = 0;
		res = PlayerPrefs.GetInt(GetCurIconIdKey(), 0);
		return res;
	}

	public static void SetCurIconId(int iconid)
	{
		PlayerPrefs.SetInt(GetCurIconIdKey(), iconid);
	}

	public static string GetIconKey(int iconId)
	{
		return "icon" + iconId;
	}

	public static int GetBgCellIsUnLock(int iconId)
	{
		int res = 0;
		res = PlayerPrefs.GetInt(GetIconKey(iconId), 0);
		// Icons 0 and 1 always report unlocked, whatever is stored.
		if(iconId == 0 || iconId == 1)
		{
			res = 1;
		}
		return res;
	}

	public static void SetBgCellIsUnLock(int iconId, int state)
	{
		PlayerPrefs.SetInt(GetIconKey(iconId), state);
	}

	public static void SetSoundState(int type)
	{
		PlayerPrefs.SetInt(GetSoundKey(), type);
	}
}
