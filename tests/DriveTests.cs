/*
 * Runs each driving script through the frame player and checks the PlayerTank it spawns: steering
 * and firing by key, the reload limit on held Space, stopping on release, and the menu button.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DriveTests : SceneTest
{
	static TK_TankCtl Drive(string script, params string[] frames)
	{
		Player.Run(script, new string[0], frames);
		return (TK_TankCtl)GameObject.Find("PlayerTank").GetComponent(typeof(TK_TankCtl));
	}

	static int Shells() { return GameObject.scene.Count(go => go.name == "Shell"); }

	[Theory]
	[InlineData("TKD_Tutorial_1")]
	[InlineData("TKD_SimpleDemoCtl")]
	public void KeysDriveTheSpawnedTank(string script)
	{
		// At 0.1 s a frame: two W frames at speed 6 cover 1.2, A gives 60 × 0.1 = 6 degrees of
		// body turn, LeftArrow 9 of turret and UpArrow 3 of gun, and the second Space falls inside
		// the 1.5 s reload. The shell's yaw is therefore 174 − 9 = 165, and its pitch of −3 reads
		// as 357.
		TK_TankCtl tank = Drive(script, "W", "W", "A", "LeftArrow", "UpArrow", "Space", "Space");

		Assert.Equal("Player", tank.gameObject.tag);
		Assert.False(tank.autoFireFlag);
		Assert.Equal(-1.2f, tank.transform.position.z, 3);
		Assert.Equal(0, tank.transform.position.x, 3);
		Assert.Equal(174, tank.transform.rotation.eulerAngles.y, 2);
		Assert.Equal(-9, tank.turretAngle, 3);
		Assert.Equal(-3, tank.gunAngle, 3);
		Assert.Equal(1, Shells());
		Vector3 shell = GameObject.Find("Shell").transform.rotation.eulerAngles;
		Assert.Equal(357, shell.x, 2);
		Assert.Equal(165, shell.y, 2);
	}

	[Fact]
	public void HeldSpaceFiresAtTheReloadRate()
	{
		// TANK0 reloads in 1.5 s; 20 frames are 2 s.
		Drive("TKD_Tutorial_1", Enumerable.Repeat("Space", 20).ToArray());
		// The first shot comes at time 0 and the next 1.5 s later; a third would need 3 s, more
		// than the 21 frames Run plays.
		Assert.Equal(2, Shells());
	}

	[Fact]
	public void ReleasingWStopsTheTank()
	{
		TK_TankCtl tank = Drive("TKD_SimpleDemoCtl", "W", "");
		Assert.Equal(0, tank.gear);
		Assert.Equal(-0.6f, tank.transform.position.z, 3);
	}

	[Fact]
	public void GotoMenuLoadsTheMenu()
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		// LoadLevel only prints, so the request is read from captured console output, which is
		// restored even if the run throws.
		try { Drive("TKD_Tutorial_1", "Goto Menu"); }
		finally { Console.SetOut(console); }
		Assert.Contains("Application.LoadLevel: Menu", output.ToString());
	}
}
