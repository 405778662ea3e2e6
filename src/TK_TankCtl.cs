/*
 * Moves one tank along its facing each frame by gear and speed, accumulates turret and gun angles
 * from steering input, and spawns shells under a reload timer. Each shot is reported through
 * CallBackFunction. Callers set the gear and call the turn methods per frame, and Update then
 * moves the tank and, with autoFireFlag, tries to fire.
 */
using UnityEngine;

public delegate void TK_CallBack(TK_EVENT eid, TK_TankCtl tkCtl, GameObject go, string param);

[System.Serializable]
public class TK_TankCtl : MonoBehaviour
{
	public float	maxSpeed;
	public float	reloadTime;
	public float	bodyTurnSpeed = 60;
	public float	turretTurnSpeed = 90;
	public float	gunMoveSpeed = 30;
	public bool		autoFireFlag = true;
	public int		gear;
	public float	turretAngle;
	public float	gunAngle;
	public TK_CallBack	CallBackFunction;

	float	nextFireTime;

	virtual public void Update()
	{
		// With a gear of 1, a maxSpeed of 6 and 0.1 s frames, the tank moves 0.6 units per frame;
		// a negative gear reverses it.
		transform.position = transform.position + transform.forward * (gear * maxSpeed * Time.deltaTime);
		if(autoFireFlag) Fire();
	}

	virtual public void SetGear(int g)
	{
		gear = g;
	}

	virtual public void BodyRotateByDirection(float d)
	{
		transform.rotation = transform.rotation * Quaternion.Euler(0, d * bodyTurnSpeed * Time.deltaTime, 0);
	}

	virtual public void TurnTurret(float d)
	{
		turretAngle += d * turretTurnSpeed * Time.deltaTime;
	}

	virtual public void MoveGun(float d)
	{
		gunAngle += d * gunMoveSpeed * Time.deltaTime;
	}

	/// <summary>
	/// Shoots only once reloadTime has passed since the last shot: a "Shell" at the tank, facing where
	/// the turret and the gun point.
	/// </summary>
	virtual public void Fire()
	{
		if(Time.time < nextFireTime) return;
		// nextFireTime starts at 0, so the first call fires at once.
		nextFireTime = Time.time + reloadTime;

		GameObject shell = new GameObject("Shell");
		shell.transform.position = transform.position;
		shell.transform.rotation = transform.rotation * Quaternion.Euler(gunAngle, turretAngle, 0);
		if(CallBackFunction != null) CallBackFunction(TK_EVENT.FIRE, this, shell, "");
	}
}
