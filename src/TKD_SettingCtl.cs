/*
 * Runs a garage screen where the player picks a tank, unlocks it with gold and buys upgrades for
 * it. Start finds the TK_Manager and reads the saved tank ID from PlayerPrefs, falling back to
 * "TANK0". It loads that tank's upgrade record, builds the list of tank IDs and spawns a demo copy
 * of the selected tank. Every frame, GUI_Update reads the button flags on screen3, switches panels
 * by garage mode and lock state, and carries out at most one navigation or purchase. It then
 * rewrites every label. upgradeInfo is shared by all of these steps, and its id must equal
 * myTankID before any value is read or written.
 */
using UnityEngine;

[System.Serializable]
public class TKD_SettingCtl : MonoBehaviour
{
	/// <summary>
	/// Screen mode read by GUI_Update; only 0, 1 and 2 switch panels, and any other value goes
	/// straight to the flag handling.
	/// </summary>
	public int garage;
	public GameObject locked, buy, price;
	public GameObject upgrades;
	public GameObject battle;
	public GameObject home;
	public GameObject Cam;
	/// <summary>
	/// Index of the last tank GUI_Update saw as usable (unlocked in modes 0 and 1, any tank in mode
	/// 2); the back flag restores myTankIdx from it.
	/// </summary>
	public int id;
	
	public Screen3 screen3;
	public TextMesh gold;
	public TextMesh nameTank;
	public TextMesh armor;
	public TextMesh armorUp;
	public TextMesh armorCost;
	public TextMesh speed;
	public TextMesh speedUp;
	public TextMesh speedCost;
	public TextMesh reload;
	public TextMesh reloadUp;
	public TextMesh reloadCost;
	public TextMesh shellT;
	public TextMesh shellTCost;
	public TextMesh shellC;
	public TextMesh resuply;
	public TextMesh fuel;
	public TextMesh fuelUp;
	public TextMesh fuelCost;
	public TextMesh goldTank;
	public TextMesh hawkUp;
	public TextMesh hawkCost;
	public TextMesh magnetUp;
	public TextMesh magnetCost;
	public TextMesh greaseUp;
	public TextMesh greaseCost;
	
	public TK_Manager			tankMngObj;
	public TK_TankCtl			myTankCtl;
	public UserUpgradeInfo	upgradeInfo;

	/// <summary>
	/// Tank IDs in the order tankInfoTable enumerates its keys; myTankIdx indexes this list and the
	/// next/back buttons wrap around its length.
	/// </summary>
	public UnityScript.Lang.Array	tankIDarr = new UnityScript.Lang.Array();
	public int	myTankIdx;
	/// <summary>
	/// Derived from tankIDarr[myTankIdx] in SpawnTank and saved under the PlayerPrefs key
	/// "myTankID".
	/// </summary>
	public string	myTankID;

	/// <summary>
	/// Handler given to each spawned demo tank; its body is empty, so tank events have no effect
	/// here unless a subclass overrides it.
	/// </summary>
	virtual public void CallBackFunc(TK_EVENT eid, TK_TankCtl tkCtl, GameObject go, string param)
	{
	}


	virtual public void Start()
	{
		// GameObject.Find returns null when no object has this name, and the GetComponent call on
		// it then throws, so the scene must contain the manager object.
		tankMngObj = (TK_Manager)GameObject.Find("TankKitManager").GetComponent(typeof(TK_Manager));
		upgradeInfo = new UserUpgradeInfo();
		myTankID = PlayerPrefs.GetString("myTankID");
		// PlayerPrefs.GetString returns an empty string when the key has never been saved, which
		// is why the default tank is chosen here.
		if ( myTankID == string.Empty ) {
			myTankID = "TANK0";
		}
		
		upgradeInfo.id = myTankID;
		upgradeInfo.LoadUpgradeInfo();

		
		// If the saved ID matches no key, myTankIdx keeps its default 0, so SpawnTank replaces
		// myTankID with the first listed tank.
		var i = 0;
		foreach(var k in tankMngObj.tankInfoTable.Keys) {
			tankIDarr.Push( k.ToString() );
			if ( myTankID == k.ToString() ) {
				myTankIdx = i;
			}
			++i;
		}

		// SpawnTank runs before the first GUI_Update because it sets myTankID from the index, and
		// GUI_Update looks up tank info by that ID.
		SpawnTank();
		GUI_Update();

	}
	
	virtual public void SpawnTank()
	{
        // Removes the previous demo tank at once so only one stands at the origin when the next is
        // spawned.
        if (myTankCtl)
        {
            Object.DestroyImmediate(myTankCtl.gameObject);
        }

        myTankID = tankIDarr[myTankIdx].ToString();
        // Saving here makes the next Start reopen on whichever tank was last shown.
        PlayerPrefs.SetString("myTankID", myTankID);

        // Every demo tank appears at the origin, turned 230 degrees around the up axis.
        myTankCtl = tankMngObj.SpawnTank("DemoTank", "Demo", tankIDarr[myTankIdx].ToString(), new Vector3(0, 0, 0), Quaternion.AngleAxis(230, Vector3.up));
		myTankCtl.CallBackFunction = this.CallBackFunc;
		myTankCtl.reloadTime = 1;
		myTankCtl.autoFireFlag = false;
	}

	virtual public void Update()
	{
		// GUI_Update runs every frame, so a flag set by screen3 is handled on the next frame after
		// it is set.
		GUI_Update();
	}



	virtual public void GUI_Update()
	{
		TankInfo	tankInfo = tankMngObj.GetTankInfoByID(myTankID);
		UpgradeInfo thisUpgrade=null;
		int tankUpval;
		string upgradeName;

		// The id is set before LOCK and GOLD are read, so those reads use the current tank's
		// record.
		upgradeInfo.id = myTankID;
		if(garage==0){ //HIRE
			// A LOCK value of 0 means the tank is unlocked.
			if(upgradeInfo.GetUpgradeValByKey("LOCK")==0){ 
				id = myTankIdx;
				battle.gameObject.SetActive(true);
				upgrades.gameObject.SetActive(true);
				buy.gameObject.SetActive(true);
				price.gameObject.SetActive(true);
				Cam.gameObject.SetActive(true);
				locked.gameObject.SetActive(false);
				
			}else{
				battle.gameObject.SetActive(false);
				upgrades.gameObject.SetActive(false);
				buy.gameObject.SetActive(false);
				price.gameObject.SetActive(false);
				Cam.gameObject.SetActive(false);
				locked.gameObject.SetActive(true);

			}

			
		}else if(garage==1){ //TANKS
			if(upgradeInfo.GetUpgradeValByKey("LOCK")==0){
				id = myTankIdx;
				battle.gameObject.SetActive(true);
				upgrades.gameObject.SetActive(true);
				locked.gameObject.SetActive(false);
				buy.gameObject.SetActive(false);
				price.gameObject.SetActive(false);

				// Clears a buy press made on an already unlocked tank, so it cannot buy the next
				// locked tank shown.
				if(screen3.buy)
					screen3.buy=false;
			}else{
				battle.gameObject.SetActive(false);
				upgrades.gameObject.SetActive(false);
				price.gameObject.SetActive(true);
				// Buying needs gold at least equal to the price; for example, with GOLD 500 and a
				// price of 300, pressing buy leaves GOLD 200 and LOCK 0, and the next frame takes
				// the unlocked branch.
				if(upgradeInfo.GetUpgradeValByKey("GOLD")>=tankInfo.gold){
					locked.gameObject.SetActive(false);
					buy.gameObject.SetActive(true);
					if (screen3.buy){
						upgradeInfo.SetUpgradeValByKey("GOLD",upgradeInfo.GetUpgradeValByKey("GOLD")-tankInfo.gold);
						upgradeInfo.SetUpgradeValByKey("LOCK",0); //unlock
						screen3.buy=false;
					}
					
				}else{
					locked.gameObject.SetActive(true);
					buy.gameObject.SetActive(false);
				}

			}

			
		}else if(garage==2){ //SKILLS
			id = myTankIdx;

		}
		
		
		
		// screen3.back is not reset in this method, so this branch reloads the stored tank on
		// every frame the flag stays set.
		if(screen3.back){
			myTankIdx = id;
			SpawnTank();
			upgradeInfo.id = myTankID;
			upgradeInfo.LoadUpgradeInfo();
		}else
		if(screen3.next_Tank){
			myTankIdx++;
			// With 3 tanks, index 2 becomes 3, which is greater than 2, so it wraps to 0.
			if(myTankIdx > tankIDarr.length-1) myTankIdx =0;
			SpawnTank();
			upgradeInfo.id = myTankID;
			upgradeInfo.LoadUpgradeInfo();
			screen3.next_Tank=false;
		}else
		if(screen3.back_Tank){
			myTankIdx--;
			// With 3 tanks, index 0 becomes -1 and wraps to 2.
			if(myTankIdx < 0 ) myTankIdx = tankIDarr.length-1;
			SpawnTank();
			upgradeInfo.id = myTankID;
			upgradeInfo.LoadUpgradeInfo();
			screen3.back_Tank=false;
		}else


		//Skills
		if(screen3.shell_Tank){
			
			upgradeName="SHELL";
			// The current level indexes the cost table. Buying needs level below max and strictly
			// more gold than the cost. With max 5, level 2, cost[2] 150 and GOLD 200, GOLD drops
			// to 50 and the level becomes 3.
			thisUpgrade = tankMngObj.GetUpgradeInfoByID(upgradeName);
			tankUpval = upgradeInfo.GetUpgradeValByKey(upgradeName);

			if(thisUpgrade.max > tankUpval && upgradeInfo.GetUpgradeValByKey("GOLD") > thisUpgrade.cost[tankUpval]) {
				upgradeInfo.SetUpgradeValByKey("GOLD",upgradeInfo.GetUpgradeValByKey("GOLD")-thisUpgrade.cost[tankUpval]);
				tankUpval++;
				upgradeInfo.SetUpgradeValByKey(upgradeName, tankUpval);
				GetUpgradeButton(upgradeName, shellT, shellTCost, "");
			}
			// The flag is cleared whether or not the purchase went through, so a failed attempt is
			// not retried each frame.
			screen3.shell_Tank=false;
			
		}else
		if(screen3.reload_Tank){
			// Same purchase steps as SHELL, under the RELOAD key.
			upgradeName="RELOAD";
			thisUpgrade = tankMngObj.GetUpgradeInfoByID(upgradeName);
			tankUpval = upgradeInfo.GetUpgradeValByKey(upgradeName);

			if(thisUpgrade.max > tankUpval && upgradeInfo.GetUpgradeValByKey("GOLD") > thisUpgrade.cost[tankUpval]) {
				upgradeInfo.SetUpgradeValByKey("GOLD",upgradeInfo.GetUpgradeValByKey("GOLD")-thisUpgrade.cost[tankUpval]);
				tankUpval++;
				upgradeInfo.SetUpgradeValByKey(upgradeName, tankUpval);
				GetUpgradeButton(upgradeName, reloadUp, reloadCost, "+");
			}
			screen3.reload_Tank=false;
			
		}else
		if(screen3.hawk_Tank){
			// HAWKEYE, MAGNET and GREASE use the three-argument overload because their labels read
			// "Level n" with no mark.
			upgradeName="HAWKEYE";
			thisUpgrade = tankMngObj.GetUpgradeInfoByID(upgradeName);
			tankUpval = upgradeInfo.GetUpgradeValByKey(upgradeName);
			if(thisUpgrade.max > tankUpval && upgradeInfo.GetUpgradeValByKey("GOLD") > thisUpgrade.cost[tankUpval]) {
				upgradeInfo.SetUpgradeValByKey("GOLD",upgradeInfo.GetUpgradeValByKey("GOLD")-thisUpgrade.cost[tankUpval]);
				tankUpval++;
				upgradeInfo.SetUpgradeValByKey(upgradeName, tankUpval);
				GetUpgradeButton(upgradeName, hawkUp, hawkCost);
			}
			screen3.hawk_Tank=false;
			
		}else
		if(screen3.speed_Tank){
			upgradeName="ENGINE";
			thisUpgrade = tankMngObj.GetUpgradeInfoByID(upgradeName);
			tankUpval = upgradeInfo.GetUpgradeValByKey(upgradeName);
			
			if(thisUpgrade.max > tankUpval && upgradeInfo.GetUpgradeValByKey("GOLD") > thisUpgrade.cost[tankUpval]) {
				upgradeInfo.SetUpgradeValByKey("GOLD",upgradeInfo.GetUpgradeValByKey("GOLD")-thisUpgrade.cost[tankUpval]);
				tankUpval++;
				upgradeInfo.SetUpgradeValByKey(upgradeName, tankUpval);
				GetUpgradeButton(upgradeName, speedUp, speedCost, "+");
			}
			screen3.speed_Tank=false;
			
		}else
		if(screen3.armor_Tank){
			upgradeName="ARMOR";
			thisUpgrade = tankMngObj.GetUpgradeInfoByID(upgradeName);
			tankUpval = upgradeInfo.GetUpgradeValByKey(upgradeName);
			
			if(thisUpgrade.max > tankUpval && upgradeInfo.GetUpgradeValByKey("GOLD") > thisUpgrade.cost[tankUpval]) {
				upgradeInfo.SetUpgradeValByKey("GOLD",upgradeInfo.GetUpgradeValByKey("GOLD")-thisUpgrade.cost[tankUpval]);
				tankUpval++;
				upgradeInfo.SetUpgradeValByKey(upgradeName, tankUpval);
				GetUpgradeButton(upgradeName, armorUp, armorCost, "+");				
			}
			screen3.armor_Tank=false;
			
		}else
		if(screen3.fuel_Tank){
			upgradeName="FUEL";
			thisUpgrade = tankMngObj.GetUpgradeInfoByID(upgradeName);
			tankUpval = upgradeInfo.GetUpgradeValByKey(upgradeName);
			
			if(thisUpgrade.max > tankUpval && upgradeInfo.GetUpgradeValByKey("GOLD") > thisUpgrade.cost[tankUpval]) {
				upgradeInfo.SetUpgradeValByKey("GOLD",upgradeInfo.GetUpgradeValByKey("GOLD")-thisUpgrade.cost[tankUpval]);
				tankUpval++;
				upgradeInfo.SetUpgradeValByKey(upgradeName, tankUpval);
				GetUpgradeButton(upgradeName, fuelUp, fuelCost, "+");
			}
			screen3.fuel_Tank=false;
			
		}else
		if(screen3.magnet_Tank){
			upgradeName="MAGNET";
			thisUpgrade = tankMngObj.GetUpgradeInfoByID(upgradeName);
			tankUpval = upgradeInfo.GetUpgradeValByKey(upgradeName);
			
			if(thisUpgrade.max > tankUpval && upgradeInfo.GetUpgradeValByKey("GOLD") > thisUpgrade.cost[tankUpval]) {
				upgradeInfo.SetUpgradeValByKey("GOLD",upgradeInfo.GetUpgradeValByKey("GOLD")-thisUpgrade.cost[tankUpval]);
				tankUpval++;
				upgradeInfo.SetUpgradeValByKey(upgradeName, tankUpval);
				GetUpgradeButton(upgradeName, magnetUp, magnetCost);
			}
			screen3.magnet_Tank=false;
			
		}else
		if(screen3.grease_Tank){
			upgradeName="GREASE";
			thisUpgrade = tankMngObj.GetUpgradeInfoByID(upgradeName);
			tankUpval = upgradeInfo.GetUpgradeValByKey(upgradeName);
			
			if(thisUpgrade.max > tankUpval && upgradeInfo.GetUpgradeValByKey("GOLD") > thisUpgrade.cost[tankUpval]) {
				upgradeInfo.SetUpgradeValByKey("GOLD",upgradeInfo.GetUpgradeValByKey("GOLD")-thisUpgrade.cost[tankUpval]);
				tankUpval++;
				upgradeInfo.SetUpgradeValByKey(upgradeName, tankUpval);
				GetUpgradeButton(upgradeName, greaseUp, greaseCost);
			}
			screen3.grease_Tank=false;
			
		}

		// The refresh runs after the action step, so labels show a purchase made in the same
		// frame; any label left unassigned is skipped.
		if(nameTank!=null) nameTank.text = ""+tankMngObj.ip_I18NObj.GetGlobalString(tankInfo.name);
		if(armor!=null) armor.text = ""+tankInfo.maxArmor;
		if(armorUp!=null) armorUp.text =		"+"+upgradeInfo.GetUpgradeValByKey("ARMOR");
		// The cost label shows the price of the next level, cost[level], or "max" once the level
		// reaches the upgrade's max.
		if(armorCost!=null) armorCost.text =	""+
			(upgradeInfo.GetUpgradeValByKey("ARMOR") >= tankMngObj.GetUpgradeInfoByID("ARMOR").max ? "max" : ""+tankMngObj.GetUpgradeInfoByID("ARMOR").cost[upgradeInfo.GetUpgradeValByKey("ARMOR")]);
		
		if(speed!=null) speed.text =		""+tankInfo.maxSpeed;
		if(speedUp!=null) speedUp.text =		"+"+upgradeInfo.GetUpgradeValByKey("ENGINE");
		if(speedCost!=null) speedCost.text =	""+
			(upgradeInfo.GetUpgradeValByKey("ENGINE") >= tankMngObj.GetUpgradeInfoByID("ENGINE").max ? "max" : ""+tankMngObj.GetUpgradeInfoByID("ENGINE").cost[upgradeInfo.GetUpgradeValByKey("ENGINE")]);
		
		if(reload!=null) reload.text =		""+tankInfo.reloadTime;
		if(reloadUp!=null) reloadUp.text =		"+"+upgradeInfo.GetUpgradeValByKey("RELOAD");
		if(reloadCost!=null) reloadCost.text =	""+
			(upgradeInfo.GetUpgradeValByKey("RELOAD") >= tankMngObj.GetUpgradeInfoByID("RELOAD").max ? "max" : ""+tankMngObj.GetUpgradeInfoByID("RELOAD").cost[upgradeInfo.GetUpgradeValByKey("RELOAD")]);
		
		// Shows (shellType + SHELL level + 1) * 10; for example, shell type 1 with SHELL level 2
		// gives 40.
		if(shellT!=null) shellT.text =		""+( (tankInfo.shellType+upgradeInfo.GetUpgradeValByKey("SHELL")+1) *10);
		if(shellTCost!=null) shellTCost.text =	""+
			(upgradeInfo.GetUpgradeValByKey("SHELL") >= tankMngObj.GetUpgradeInfoByID("SHELL").max ? "max" : ""+tankMngObj.GetUpgradeInfoByID("SHELL").cost[upgradeInfo.GetUpgradeValByKey("SHELL")]);
		if(shellC!=null) shellC.text =	""+tankInfo.shellCapacity;
		if(resuply!=null) resuply.text =	""+tankInfo.resupplyTime;

		if(fuel!=null) fuel.text =		""+tankInfo.maxFuel;
		if(fuelUp!=null) fuelUp.text =		"+"+upgradeInfo.GetUpgradeValByKey("FUEL");
		if(fuelCost!=null) fuelCost.text =	""+
			(upgradeInfo.GetUpgradeValByKey("FUEL") >= tankMngObj.GetUpgradeInfoByID("FUEL").max ? "max" : ""+tankMngObj.GetUpgradeInfoByID("FUEL").cost[upgradeInfo.GetUpgradeValByKey("FUEL")]);
		
		if(goldTank!=null) goldTank.text =""+tankInfo.gold;
		if(gold!=null) gold.text =""+upgradeInfo.GetUpgradeValByKey("GOLD");

		// These three skills show "Level n", while armor, engine, reload and fuel show "+n".
		if(hawkUp!=null) hawkUp.text =		"Level "+upgradeInfo.GetUpgradeValByKey("HAWKEYE");
		if(hawkCost!=null) hawkCost.text =	""+
			(upgradeInfo.GetUpgradeValByKey("HAWKEYE") >= tankMngObj.GetUpgradeInfoByID("HAWKEYE").max ? "max" : ""+tankMngObj.GetUpgradeInfoByID("HAWKEYE").cost[upgradeInfo.GetUpgradeValByKey("HAWKEYE")]);
		
		if(magnetUp!=null) magnetUp.text =		"Level "+upgradeInfo.GetUpgradeValByKey("MAGNET");
		if(magnetCost!=null) magnetCost.text =	""+
			(upgradeInfo.GetUpgradeValByKey("MAGNET") >= tankMngObj.GetUpgradeInfoByID("MAGNET").max ? "max" : ""+tankMngObj.GetUpgradeInfoByID("MAGNET").cost[upgradeInfo.GetUpgradeValByKey("MAGNET")]);
		
		if(greaseUp!=null) greaseUp.text =		"Level "+upgradeInfo.GetUpgradeValByKey("GREASE");
		if(greaseCost!=null) greaseCost.text =	""+
			(upgradeInfo.GetUpgradeValByKey("GREASE") >= tankMngObj.GetUpgradeInfoByID("GREASE").max ? "max" : ""+tankMngObj.GetUpgradeInfoByID("GREASE").cost[upgradeInfo.GetUpgradeValByKey("GREASE")]);


	}

	/// <summary>
	/// Rewrites only the cost label, right after a purchase, using the same "max" or next-level
	/// price rule as the per-frame refresh.
	/// </summary>
	virtual public void GetUpgradeButton(string upgradeName, TextMesh textUp, TextMesh textCost, string mark){
		UpgradeInfo	thisUpgrade = null;
		int v;
		
		thisUpgrade	= tankMngObj.GetUpgradeInfoByID(upgradeName); 
		v 	= upgradeInfo.GetUpgradeValByKey(upgradeName);

		textCost.text =	""+ (v >= thisUpgrade.max ? "max" : ""+thisUpgrade.cost[v]);
	}

	
	/// <summary>
	/// Same as the GetUpgradeButton above, for upgrades shown as "Level n" without a mark.
	/// </summary>
	virtual public void GetUpgradeButton(string upgradeName, TextMesh textUp, TextMesh textCost){
		UpgradeInfo	thisUpgrade = null;
		int v;

		thisUpgrade	= tankMngObj.GetUpgradeInfoByID(upgradeName); 
		v 	= upgradeInfo.GetUpgradeValByKey(upgradeName);
		
		// With max 3, level 3 shows "max"; level 1 shows cost[1].
		textCost.text =	""+ (v >= thisUpgrade.max ? "max" : ""+thisUpgrade.cost[v]);
	}
}
