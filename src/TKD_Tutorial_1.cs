/*
 * Drives a single tank from the keyboard. Start finds the TK_Manager and spawns tank "TANK0" at
 * the origin facing 180 degrees with autofire off. Update maps held keys to tank calls each frame.
 * OnGUI draws a button that loads the "Menu" scene.
 */
using UnityEngine;

[System.Serializable]
public class TKD_Tutorial_1 : MonoBehaviour
{
	
	public TK_Manager			tankMngObj;
	public TK_TankCtl			myTankCtl;
	
	
	virtual public void Start()
	{
		tankMngObj = (TK_Manager)GameObject.Find("TankKitManager").GetComponent(typeof(TK_Manager));
		myTankCtl = tankMngObj.SpawnTank("PlayerTank", "Player", "TANK0", new Vector3(0, 0, 0), Quaternion.Euler(0, 180, 0));
		myTankCtl.autoFireFlag = false;
	}

	virtual public void Update()
	{
		if(Input.GetKey(KeyCode.Space)) myTankCtl.Fire();

		// Gear returns to 0 on any frame without W or S, so the tank moves only while one is held;
		// the other key pairs send nothing when released.
		if(Input.GetKey(KeyCode.W)) myTankCtl.SetGear(1);
		else if(Input.GetKey(KeyCode.S)) myTankCtl.SetGear(-1);
		else myTankCtl.SetGear(0);

		if(Input.GetKey(KeyCode.A)) myTankCtl.BodyRotateByDirection(-1);
		else if(Input.GetKey(KeyCode.D)) myTankCtl.BodyRotateByDirection(1);

		if(Input.GetKey(KeyCode.LeftArrow)) myTankCtl.TurnTurret(-1);
		else if(Input.GetKey(KeyCode.RightArrow)) myTankCtl.TurnTurret(1);

		if(Input.GetKey(KeyCode.UpArrow)) myTankCtl.MoveGun(-1);
		else if(Input.GetKey(KeyCode.DownArrow)) myTankCtl.MoveGun(1);
	}

	virtual public void OnGUI()
	{
		bool doTransition = GUI.Button( new Rect( Screen.width/2 - 100, 550, 200, 50), "Goto Menu" ); 
		if(doTransition) Application.LoadLevel("Menu");
	}

}
