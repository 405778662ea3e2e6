/// <summary>
/// One tank model's catalogue values; TK_Manager copies maxSpeed and reloadTime onto spawned tanks.
/// </summary>
[System.Serializable]
public class TankInfo
{
	public string	id;
	public string	name;
	public int		maxArmor;
	public float	maxSpeed;
	public float	reloadTime;
	public int		shellType;
	public int		shellCapacity;
	public float	resupplyTime;
	public float	maxFuel;
	public int		gold;
}
