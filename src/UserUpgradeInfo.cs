using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The user's values, kept in PlayerPrefs: LOCK (0 = unlocked) and the upgrade levels per tank, and
/// one GOLD purse for the user.
/// </summary>
[System.Serializable]
public class UserUpgradeInfo
{
	public string	id;
	public string	freeTankID = "TANK0";
	public int		startGold = 1200;
	public string[]	keys = { "LOCK", "GOLD", "SHELL", "RELOAD", "HAWKEYE", "ENGINE", "ARMOR", "FUEL", "MAGNET", "GREASE" };

	Dictionary<string, int>	values = new Dictionary<string, int>();

	virtual public void LoadUpgradeInfo()
	{
		foreach(string key in keys) {
			int defaultVal = 0;
			if(key == "GOLD") defaultVal = startGold;
			else if(key == "LOCK" && id != freeTankID) defaultVal = 1;
			values[key] = PlayerPrefs.GetInt(PrefsKey(key), defaultVal);
		}
	}

	virtual public int GetUpgradeValByKey(string key)
	{
		return values[key];
	}

	virtual public void SetUpgradeValByKey(string key, int val)
	{
		values[key] = val;
		PlayerPrefs.SetInt(PrefsKey(key), val);
	}

	string PrefsKey(string key)
	{
		return key == "GOLD" ? key : id + "_" + key;
	}
}
