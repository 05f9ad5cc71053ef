/*
 * Flies an arcing shot under gravity inside the game panel, turning it to face its velocity.
 * setProjectile must run first to place it and give its launch velocity. The shot is marked
 * Deleted after 3 seconds, on any trigger contact, or after it kills Player1 by coming within 30
 * units on both axes.
 */
using UnityEngine;

public class Projectile : BaseSpawnable
{
	public Projectile()
	{
	}

	private float life;
	private float gravity = 600f;
	private Vector2 vel;
	public GameObject mAnim;
	private bool destroyMe;

	public void setProjectile(Vector3 pos, float angle, float force)
	{
		base.transform.parent = GameManager.Instance.panelGame.transform;
		base.transform.localPosition = new Vector3(pos.x, pos.y, -500f);
		base.transform.localScale = Vector3.one;
		// The angle is in degrees, and 0.017453292 converts it to radians. For example, angle 90
		// with force 200 gives velocity (0, 200).
		this.vel = new Vector2(Mathf.Cos(angle * 0.017453292f) * force, Mathf.Sin(angle * 0.017453292f) * force);
		this.destroyMe = false;
		this.life = 3f;
	}

	private void Update()
	{
		if (GameManager.Instance.Status != GameManager.RUNNING)
		{
			return;
		}
		if (this.Deleted)
		{
			return;
		}
		float deltaTime = Time.deltaTime;
		Vector3 localPosition = base.transform.localPosition;
		// Uses the constant-acceleration step y += v·dt − g·dt²/2 before updating velocity, so
		// each step matches an exact parabola.
		localPosition.y += -this.gravity * deltaTime * deltaTime / 2f + this.vel.y * deltaTime;
		this.vel.y += -this.gravity * deltaTime;
		localPosition.x += this.vel.x * deltaTime;
		base.transform.localPosition = localPosition;
		// 57.29578 converts radians to degrees so the sprite points along its flight.
		base.transform.eulerAngles = new Vector3(0f, 0f, 57.29578f * Mathf.Atan2(this.vel.y, this.vel.x));
		this.life -= Time.deltaTime;
		if (this.life < 0f)
		{
			this.Deleted = true;
			return;
		}
		if (Mathf.Abs(base.transform.localPosition.x - GameManager.Instance.Player1.transform.localPosition.x) < 30f && Mathf.Abs(base.transform.localPosition.y - GameManager.Instance.Player1.transform.localPosition.y) < 30f)
		{
			GameManager.Instance.Player1.laMort();
			this.Deleted = true;
		}
		if (this.destroyMe)
		{
			this.Deleted = true;
		}
	}

	public void OnTriggerEnter(Collider c)
	{
		// Only sets a flag; the next running Update marks the shot Deleted.
		this.destroyMe = true;
	}
}
