/// <summary>
/// Maps a key to display text by its index in keys, returning unknown keys unchanged.
/// </summary>
[System.Serializable]
public class TK_I18N
{
	public string[]	keys = { "TANK_LIGHT", "TANK_MEDIUM", "TANK_HEAVY" };
	public string[]	texts = { "Light Tank", "Medium Tank", "Heavy Tank" };

	virtual public string GetGlobalString(string key)
	{
		int i = System.Array.IndexOf(keys, key);
		return i < 0 ? key : texts[i];
	}
}
