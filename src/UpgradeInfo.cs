[System.Serializable]
public class UpgradeInfo
{
	public string	id;
	public int		max;
	// cost[level] is the price of the next level.
	public int[]	cost;
}
