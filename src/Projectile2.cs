/*
 * Flies a spinning shot in a straight line. Awake builds its skeleton child on layer 10 and gives
 * it 1.5 seconds of life. Each running frame it moves by vel and turns 500 degrees per second. It
 * destroys itself when its life ends, or when it comes within 30 units of Player1 on both axes,
 * which also kills that player.
 */
using System;
using UnityEngine;

public class Projectile2 : MonoBehaviour
{
	public Projectile2()
	{
	}

	private SkeletonAnimation sprite;
	private float angle;
	private float life;
	/// <summary>
	/// Velocity in local units per second; nothing in this class sets it, so it stays zero unless
	/// assigned.
	/// </summary>
	public Vector2 vel;

	public void Awake()
	{
		this.sprite = this.New<SkeletonAnimation>("anim", base.gameObject.transform, new Vector3(0f, 0f, -710f));
		this.sprite.skeletonDataAsset = SpineData.Instance.dataProjectile;
		this.sprite.Initialize();
		this.life = 1.5f;
		base.gameObject.layer = 10;
	}

	public void Update()
	{
		if (GameManager.Instance.Status != GameManager.RUNNING)
		{
			return;
		}
		float deltaTime = Time.deltaTime;
		Vector3 localPosition = base.transform.localPosition;
		localPosition.x += this.vel.x * deltaTime;
		localPosition.y += this.vel.y * deltaTime;
		this.angle += 500f * deltaTime;
		base.transform.localRotation = Quaternion.Euler(0f, 0f, this.angle);
		base.transform.localPosition = localPosition;
		this.life -= deltaTime;
		if (this.life <= 0f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		Vector3 localPosition2 = GameManager.Instance.Player1.transform.localPosition;
		// Uses the same 30-unit hit box as Projectile.
		if (Common.Absi(localPosition.x - localPosition2.x) < 30 && Common.Absi(localPosition.y - localPosition2.y) < 30)
		{
			GameManager.Instance.Player1.laMort();
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
	}
}
