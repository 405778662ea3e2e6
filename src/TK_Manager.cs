/*
 * Holds the tank and upgrade catalogues as editable arrays, indexes both by id when the component
 * wakes, and builds tank objects from a catalogue entry. The lookups and SpawnTank read the tables
 * that Awake fills, so they give nothing useful before Awake has run. SpawnTank names, tags and
 * places a new object, then hands it a controller that carries only the tank's speed and reload
 * time.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections.Specialized;

[System.Serializable]
public class TK_Manager : MonoBehaviour
{
	/// <summary>
	/// Here name is a key for TK_I18N and gold is the unlock price, which is 0 for TANK0.
	/// </summary>
	public TankInfo[]	tankInfos = {
		new TankInfo { id = "TANK0", name = "TANK_LIGHT", maxArmor = 100, maxSpeed = 6, reloadTime = 1.5f, shellType = 0, shellCapacity = 20, resupplyTime = 10, maxFuel = 100, gold = 0 },
		new TankInfo { id = "TANK1", name = "TANK_MEDIUM", maxArmor = 160, maxSpeed = 5, reloadTime = 2, shellType = 1, shellCapacity = 15, resupplyTime = 12, maxFuel = 120, gold = 1000 },
		new TankInfo { id = "TANK2", name = "TANK_HEAVY", maxArmor = 250, maxSpeed = 4, reloadTime = 3, shellType = 2, shellCapacity = 10, resupplyTime = 15, maxFuel = 150, gold = 3000 },
	};
	/// <summary>
	/// In each entry, cost has exactly max items, so cost[level] exists for every level below max;
	/// for example, SHELL at level 2 costs 400 for level 3.
	/// </summary>
	public UpgradeInfo[]	upgradeInfos = {
		new UpgradeInfo { id = "SHELL", max = 3, cost = new int[] { 100, 200, 400 } },
		new UpgradeInfo { id = "RELOAD", max = 5, cost = new int[] { 50, 100, 150, 200, 250 } },
		new UpgradeInfo { id = "HAWKEYE", max = 3, cost = new int[] { 150, 300, 600 } },
		new UpgradeInfo { id = "ENGINE", max = 5, cost = new int[] { 50, 100, 150, 200, 250 } },
		new UpgradeInfo { id = "ARMOR", max = 5, cost = new int[] { 50, 100, 150, 200, 250 } },
		new UpgradeInfo { id = "FUEL", max = 5, cost = new int[] { 50, 100, 150, 200, 250 } },
		new UpgradeInfo { id = "MAGNET", max = 3, cost = new int[] { 150, 300, 600 } },
		new UpgradeInfo { id = "GREASE", max = 3, cost = new int[] { 150, 300, 600 } },
	};
	public TK_I18N	ip_I18NObj = new TK_I18N();

	// Keyed by tank id, in the order of tankInfos.
	public OrderedDictionary	tankInfoTable = new OrderedDictionary();
	Dictionary<string, UpgradeInfo>	upgradeInfoTable = new Dictionary<string, UpgradeInfo>();

	virtual public void Awake()
	{
		// Indexer assignment lets a repeated id replace the earlier entry instead of throwing, and
		// the OrderedDictionary keeps its first position.
		foreach(TankInfo info in tankInfos) tankInfoTable[info.id] = info;
		foreach(UpgradeInfo info in upgradeInfos) upgradeInfoTable[info.id] = info;
	}

	virtual public TankInfo GetTankInfoByID(string id)
	{
		// An id not in the table yields null here, whereas GetUpgradeInfoByID throws
		// KeyNotFoundException for an unknown id.
		return (TankInfo)tankInfoTable[id];
	}

	virtual public UpgradeInfo GetUpgradeInfoByID(string id)
	{
		return upgradeInfoTable[id];
	}

	virtual public TK_TankCtl SpawnTank(string name, string tag, string tankID, Vector3 position, Quaternion rotation)
	{
		TankInfo info = GetTankInfoByID(tankID);
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = position;
		go.transform.rotation = rotation;

		// The returned controller starts in gear 0 with auto fire on, so it stands still but fires
		// every reloadTime unless the caller changes these.
		TK_TankCtl tankCtl = go.AddComponent<TK_TankCtl>();
		tankCtl.maxSpeed = info.maxSpeed;
		tankCtl.reloadTime = info.reloadTime;
		return tankCtl;
	}
}
