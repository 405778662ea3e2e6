/*
 * Drives TKD_SettingCtl through the frame player with its garage field set, and checks what it
 * shows and what it writes to PlayerPrefs. The checks cover the tank it opens on, browsing that
 * wraps round, locked tanks, unlocking at the tank's price and upgrades at cost[level]. They also
 * cover gold as one purse shared by all tanks while levels stay per tank. Saved rereads a tank's
 * values from PlayerPrefs as a fresh run would, and each test starts with its own empty
 * PlayerPrefs.txt from SceneTest.
 */
using UnityEngine;
using Xunit;

public class GarageTests : SceneTest
{
	static TKD_SettingCtl Garage(int garage, params string[] frames)
	{
		return Run<TKD_SettingCtl>(new[] { "garage=" + garage }, frames);
	}

	static UserUpgradeInfo Saved(string tankID)
	{
		var info = new UserUpgradeInfo { id = tankID };
		info.LoadUpgradeInfo();
		return info;
	}

	/// <summary>
	/// The id can stay null because PrefsKey leaves GOLD unprefixed.
	/// </summary>
	static void SetGold(int gold) { new UserUpgradeInfo().SetUpgradeValByKey("GOLD", gold); }

	[Fact]
	public void OpensOnTheSavedTank()
	{
		// With no saved myTankID the garage opens on TANK0, whose name key TANK_LIGHT TK_I18N
		// shows as Light Tank.
		TKD_SettingCtl garage = Garage(0);
		Assert.Equal("TANK0", garage.myTankID);
		Assert.Equal("Light Tank", garage.nameTank.text);

		PlayerPrefs.SetString("myTankID", "TANK2");
		garage = Garage(0);
		Assert.Equal(2, garage.myTankIdx);
		GameObject demo = GameObject.Find("DemoTank");
		TK_TankCtl tank = (TK_TankCtl)demo.GetComponent(typeof(TK_TankCtl));
		Assert.Equal("Demo", demo.tag);
		Assert.Equal(230, demo.transform.rotation.eulerAngles.y, 2);
		Assert.Equal(1, tank.reloadTime);
		Assert.False(tank.autoFireFlag);
		Assert.Equal("Heavy Tank", garage.nameTank.text);
		// These values trace to the catalogues: 250 is TANK2's maxArmor, 50 is ARMOR's cost[0] at
		// level 0, 3000 is TANK2's gold and 1200 is the startGold default.
		Assert.Equal("250", garage.armor.text);
		Assert.Equal("+0", garage.armorUp.text);
		Assert.Equal("50", garage.armorCost.text);
		Assert.Equal("Level 0", garage.hawkUp.text);
		Assert.Equal("30", garage.shellT.text);
		Assert.Equal("3000", garage.goldTank.text);
		Assert.Equal("1200", garage.gold.text);
	}

	[Fact]
	public void BrowsingWrapsRoundBothWaysAndReloadsTheTank()
	{
		TKD_SettingCtl garage = (TKD_SettingCtl)Player.Load("TKD_SettingCtl");
		// Previous from TANK0 wraps to the last tank, TANK2, and the choice is saved at once; a
		// locked TANK2 shows LOCK 1.
		Player.Frame("Previous");
		Player.Frame();
		Assert.Equal("TANK2", garage.myTankID);
		Assert.Equal("TANK2", PlayerPrefs.GetString("myTankID"));
		Assert.Equal(1, garage.upgradeInfo.GetUpgradeValByKey("LOCK"));
		Player.Frame("Next");
		Player.Frame();
		// Next from TANK2 wraps back to TANK0, and the lock value is reloaded for the tank now
		// shown.
		Assert.Equal("TANK0", garage.myTankID);
		Assert.Equal(0, garage.upgradeInfo.GetUpgradeValByKey("LOCK"));
	}

	[Fact]
	public void HireHidesTheControlsOfALockedTank()
	{
		TKD_SettingCtl garage = Garage(0);
		Assert.True(garage.battle.activeSelf && garage.upgrades.activeSelf && garage.buy.activeSelf && garage.price.activeSelf && garage.Cam.activeSelf);
		Assert.False(garage.locked.activeSelf);

		garage = Garage(0, "Next", "");
		Assert.False(garage.battle.activeSelf || garage.upgrades.activeSelf || garage.buy.activeSelf || garage.price.activeSelf || garage.Cam.activeSelf);
		Assert.True(garage.locked.activeSelf);
	}

	[Fact]
	public void TanksSellsALockedTankTheUserCanPay()
	{
		TKD_SettingCtl garage = Garage(1, "Next", "");
		Assert.True(garage.buy.activeSelf);
		Assert.False(garage.locked.activeSelf);

		// Buying TANK1 leaves 1200 − 1000 = 200, less than TANK2's 3000, so the next tank shows as
		// locked rather than offering buy.
		garage = Garage(1, "Buy", "Next", "");
		Assert.Equal(0, Saved("TANK1").GetUpgradeValByKey("LOCK"));
		Assert.Equal("200", garage.gold.text);
		Assert.Equal("TANK2", garage.myTankID);
		Assert.True(garage.locked.activeSelf);
		Assert.False(garage.buy.activeSelf);
	}

	[Fact]
	public void UnlockTakesGoldEqualToThePriceButAnUpgradeNeedsMoreThanItsCost()
	{
		// With 1000 gold, an amount equal to TANK1's price, the unlock goes through and leaves 0;
		// with 50 gold against ARMOR's first cost of 50, nothing is bought.
		SetGold(1000);
		TKD_SettingCtl garage = Garage(1, "Next", "Buy");
		Assert.Equal(0, garage.upgradeInfo.GetUpgradeValByKey("LOCK"));
		Assert.Equal(0, garage.upgradeInfo.GetUpgradeValByKey("GOLD"));

		SetGold(50);
		garage = Garage(1, "Armor");
		Assert.Equal(0, garage.upgradeInfo.GetUpgradeValByKey("ARMOR"));
		Assert.Equal("50", garage.gold.text);
	}

	[Fact]
	public void EachUpgradeButtonBuysTheNextLevel()
	{
		SetGold(10000);
		TKD_SettingCtl garage = Garage(0, "Shell", "Reload", "Hawkeye", "Engine", "Armor", "Fuel", "Magnet", "Grease");
		UserUpgradeInfo saved = Saved("TANK0");
		foreach (string key in new[] { "SHELL", "RELOAD", "HAWKEYE", "ENGINE", "ARMOR", "FUEL", "MAGNET", "GREASE" })
			Assert.Equal(1, saved.GetUpgradeValByKey(key));
		// The first level of each upgrade costs 100 + 50 + 150 + 50 + 50 + 50 + 150 + 150 = 750,
		// so 10000 − 750 = 9250.
		Assert.Equal("9250", garage.gold.text);
		Assert.Equal("+1", garage.speedUp.text);
		Assert.Equal("Level 1", garage.magnetUp.text);
		// The price shown for SHELL is now cost[1], which is 200.
		Assert.Equal("200", garage.shellTCost.text);
	}

	[Fact]
	public void TheTopLevelShowsMaxAndIsNotBoughtPast()
	{
		SetGold(10000);
		new UserUpgradeInfo { id = "TANK0" }.SetUpgradeValByKey("SHELL", 2);
		TKD_SettingCtl garage = Garage(0, "Shell", "Shell");
		Assert.Equal(3, garage.upgradeInfo.GetUpgradeValByKey("SHELL"));
		Assert.Equal("max", garage.shellTCost.text);
		// Only the step from level 2 to 3 is paid, 10000 − 400 = 9600; the second click at level 3
		// buys nothing.
		Assert.Equal("9600", garage.gold.text);
	}

	[Theory]
	[InlineData(1, "TANK0")]
	[InlineData(2, "TANK1")]
	public void BackReturnsToTheLastTankThatPassed(int panel, string tankID)
	{
		TKD_SettingCtl garage = Garage(panel, "Next", "", "Back");
		Assert.Equal(tankID, garage.myTankID);
	}

	[Fact]
	public void APendingBuyIsDroppedOnAnUnlockedTank()
	{
		// Buy is clicked while TANK0, already unlocked, is shown; the request is expected to be
		// cleared rather than carried over to TANK1, which stays locked with gold untouched.
		TKD_SettingCtl garage = Garage(1, "Buy", "Next", "");
		Assert.False(garage.screen3.buy);
		Assert.Equal(1, garage.upgradeInfo.GetUpgradeValByKey("LOCK"));
		Assert.Equal("1200", garage.gold.text);
	}

	[Fact]
	public void LevelsAreKeptPerTankWhileGoldIsShared()
	{
		SetGold(10000);
		// The armor level bought for TANK0 costs 50 from the shared gold, but TANK1 still shows
		// its own +0.
		TKD_SettingCtl garage = Garage(0, "Armor", "Next", "");
		Assert.Equal("+0", garage.armorUp.text);
		Assert.Equal("9950", garage.gold.text);
		Assert.Equal(1, Saved("TANK0").GetUpgradeValByKey("ARMOR"));
	}

	[Fact]
	public void WhatTheGarageChangesIsThereOnTheNextRun()
	{
		// The first run unlocks TANK1 for 1000 and buys its first armor level for 50, leaving 1200
		// − 1000 − 50 = 150. The second run reads the same PlayerPrefs.txt and opens on the saved
		// TANK1.
		Garage(1, "Next", "Buy", "Armor");
		TKD_SettingCtl garage = Garage(1);
		Assert.Equal("TANK1", garage.myTankID);
		Assert.Equal(0, garage.upgradeInfo.GetUpgradeValByKey("LOCK"));
		Assert.Equal("+1", garage.armorUp.text);
		Assert.Equal("150", garage.gold.text);
	}
}
