/*
 * Drives one playable firefighter each frame. While the game runs, it reads keyboard keys for
 * player 0 or 1 and touch input, turning them into velocity, jumps, jetpack thrust and water
 * shots. It then spends or refills a water reserve, picks a skeleton animation, aims the blaster
 * bone, and eases the camera and on-screen buttons. setPompier must run before Update because it
 * caches the collider and skeleton and reads the upgrade level that indexes the water tables.
 * laMort starts a one-second timer after which Update calls restart, unless returnToBorne clears
 * the death first.
 */
using System;
using UnityEngine;

public class Pompier : MonoBehaviour
{
	public Pompier()
	{
	}

	/// <summary>
	/// Aim vector: x is the facing sign, set to -1 or 1 by MoveLeft and MoveRight. y is the
	/// vertical aim, which keys keep within 0 to 1 and which drifts back to 0.2 every running
	/// frame.
	/// </summary>
	public Vector2 shotDir;
	/// <summary>
	/// Lockout in seconds, set when the reserve runs dry. It is indexed by mJetPackLevel like the
	/// three tables below, so that level must be 0 to 3.
	/// </summary>
	private static readonly float[] WATER_REUSE = new float[]
	{
		0.2f,
		0.21f,
		0.25f,
		0.35f
	};
	/// <summary>
	/// Reserve gained per second while not shooting, by level. At level 0 an empty reserve takes
	/// about 1 / 0.0111 = 90 seconds to fill; at level 3 it takes about 30 seconds.
	/// </summary>
	private static readonly float[] WATER_REFILL = new float[]
	{
		0.011111111f,
		0.016666668f,
		0.022222223f,
		0.033333335f
	};
	/// <summary>
	/// Reserve drained per second while shooting. It is added to the jet rate when both run in the
	/// same frame.
	/// </summary>
	private static readonly float[] WATER_POWER_GUN = new float[]
	{
		0.15396824f,
		0.12777771f,
		0.10555556f,
		0.1f
	};
	/// <summary>
	/// Reserve drained per second while the jetpack fires.
	/// </summary>
	private static readonly float[] WATER_POWER_JET = new float[]
	{
		0.15396824f,
		0.12777771f,
		0.10555556f,
		0.1f
	};
	public const float SP_GOUTTE = 33.333332f;
	public const float FORCE_FORWARD = 2f;
	public const float FORCE_JETPACK = 0.1f;
	public const float DEFAULT_ANGLE = 0.2f;
	public static float lastGoutte;
	/// <summary>
	/// Static, so every Pompier instance shares this one cadence timer.
	/// </summary>
	public static float nextShoot = 0f;
	/// <summary>
	/// Minimum gap in seconds between volleys; each volley spawns two drops.
	/// </summary>
	public static float timeShoot = 0.03f;
	public static float rndShoot = 0.1f;
	/// <summary>
	/// Muzzle offset, multiplied by shotDir so it follows facing and aim.
	/// </summary>
	public static float ofsShootX = 35f;
	public static float ofsShootY = 1f;
	/// <summary>
	/// Its isTouch flag stands for ground contact and gates braking, run speed, jumping and jetpack
	/// arming.
	/// </summary>
	public FootCollider footCollider;
	public GameObject mAnim2;
	/// <summary>
	/// Added to x as units per second in every running frame when non-zero.
	/// </summary>
	public float upDownMoveX;
	/// <summary>
	/// Player 0 uses the arrow keys with W and X, drives the camera and wears the saved skin.
	/// Player 1 uses Q, D, Z, S, A and E and gets skin 1, 1.
	/// </summary>
	public int playerIndex;
	public BoxCollider mainCollider;
	private SkeletonAnimation mAnim;
	private float timeGoutteJet;
	/// <summary>
	/// Armed when jump is held while airborne at or past the apex, and cleared by a grounded jump.
	/// </summary>
	private bool activeJetPack;
	/// <summary>
	/// Water from 0 to 1, shared by the gun and the jetpack.
	/// </summary>
	private float reserveWater;
	private bool useTheWater;
	private bool useTheJet;
	/// <summary>
	/// Checkpoint position that returnToBorne restores.
	/// </summary>
	private Vector3 lastBorne;
	/// <summary>
	/// Seconds of post-respawn invulnerability; laMort does nothing while this is non-zero.
	/// </summary>
	private float timeBlink;
	/// <summary>
	/// Phase running from 1 down to -1 that toggles visibility while blinking.
	/// </summary>
	private float timeEffetBlink;
	private bool dead;
	private float timeBlinkWater;
	/// <summary>
	/// Smoothed position for the skeleton object, which trails the physics body.
	/// </summary>
	private Vector3 posTampon;
	/// <summary>
	/// Becomes true once the body is more than 50 units from lastPosTp on either axis; tpHere
	/// consumes it.
	/// </summary>
	private bool canTp;
	private Vector3 lastPosTp;
	private float padMoveX;
	/// <summary>
	/// Smoothed facing, used to lead the camera ahead of player 0.
	/// </summary>
	private float regardCam;
	/// <summary>
	/// Countdown after death; Update restarts the game once it drops below zero while dead.
	/// </summary>
	private float timeDead;
	/// <summary>
	/// While positive, both Pistolet and EffetJetpack refuse to use water.
	/// </summary>
	private float timeCanReuseJetpack;

	/// <summary>
	/// Upgrade step that indexes the four-entry water tables. It stays 0 when VarsManager has no
	/// instance.
	/// </summary>
	private int mJetPackLevel;

	/// <summary>
	/// Parents the body to the game panel at pos and fills the reserve. Loads the fireman skeleton
	/// at 0.6 scale in Idle and seeds the teleport and checkpoint anchors at the start position.
	/// </summary>
	public void setPompier(Vector3 pos)
	{
		this.mainCollider = base.GetComponent<BoxCollider>();
		base.transform.parent = GameManager.Instance.panelGame.transform;
		base.transform.localScale = Vector3.one;
		base.transform.localPosition = pos;
		this.shotDir.x = 1f;
		this.shotDir.y = 0.2f;
		this.reserveWater = 1f;
		this.mAnim = this.mAnim2.GetComponent<SkeletonAnimation>();
		this.mAnim.skeletonDataAsset = SpineData.Instance.dataFireman;
		this.mAnim.skeletonDataAsset.scale = 0.6f;
		this.mAnim.Initialize();
		this.mAnim.state.SetAnimation("Idle", true);
		this.mAnim.GetComponent<Renderer>().enabled = true;
		this.lastPosTp = base.transform.localPosition;
		this.lastBorne = base.transform.localPosition;

		//Jetpack level fetching
		if (VarsManager.Instance != null) {
			this.mJetPackLevel = VarsManager.Instance.getObjetShopStep("upgrade_jetpack");
		}

		int	skin_head	= VarsManager.Instance.getSkinHead();
		int	skin_jacket	= VarsManager.Instance.getSkinJacket();
		if (playerIndex == 0)
			VarsManager.Instance.commonPompierSkinUpdater (this.mAnim2.GetComponent<SkeletonAnimation>(), skin_head, skin_jacket);
		else
			VarsManager.Instance.commonPompierSkinUpdater (this.mAnim2.GetComponent<SkeletonAnimation>(), 1, 1);
	}

	private void Update()
	{
		bool shoot = false;
		// Cleared every frame, so the jet animation and jet drain apply only in frames where Jump
		// reached EffetJetpack.
		this.useTheJet = false;
		if (GameManager.Instance.Status != GameManager.RUNNING)
		{
			// Outside the running state only horizontal motion is zeroed; gravity still acts on y.
			base.GetComponent<Rigidbody>().velocity = new Vector3(0f, base.GetComponent<Rigidbody>().velocity.y, base.GetComponent<Rigidbody>().velocity.z);
		}
		else
		{
			// Aim relaxes toward 0.2 at 1 per second, and the clamp on overshoot stops it from
			// oscillating. For example, aim 1.0 released settles in 0.8 s.
			if (this.shotDir.y < 0.2f)
			{
				this.shotDir.y = this.shotDir.y + Time.deltaTime;
				if (this.shotDir.y > 0.2f)
				{
					this.shotDir.y = 0.2f;
				}
			}
			if (this.shotDir.y > 0.2f)
			{
				this.shotDir.y = this.shotDir.y - Time.deltaTime;
				if (this.shotDir.y < 0.2f)
				{
					this.shotDir.y = 0.2f;
				}
			}
			// Re-arms teleporting only after the body has moved well away from its last teleport
			// landing.
			if (Mathf.Abs(base.transform.localPosition.x - this.lastPosTp.x) > 50f || Mathf.Abs(base.transform.localPosition.y - this.lastPosTp.y) > 50f)
			{
				this.canTp = true;
			}
			if (this.upDownMoveX != 0f)
			{
				base.transform.localPosition = new Vector3(base.transform.localPosition.x + this.upDownMoveX * Time.deltaTime, base.transform.localPosition.y, base.transform.localPosition.z);
			}
			// On the ground, x velocity is cleared before input, so the body stops unless a move
			// call below sets it again this frame.
			if (this.footCollider.isTouch)
			{
				base.GetComponent<Rigidbody>().velocity = new Vector3(0f, base.GetComponent<Rigidbody>().velocity.y, base.GetComponent<Rigidbody>().velocity.z);
			}
			this.useTheWater = false;
			if (!this.dead)
			{
				// Button alphas drop to idle each frame and are raised to 1 by whichever input is
				// held.
				GameManager.Instance.uiLeft.alpha = 0.7f;
				GameManager.Instance.uiRight.alpha = 0.7f;
				GameManager.Instance.uiShoot.alpha = 0.7f;
				GameManager.Instance.uiJump.alpha = 0.7f;
				GameManager.Instance.uiPad.alpha = 1f;
				GameManager.Instance.uiPadBackground.alpha = 0.2f;
				if (this.playerIndex == 0)
				{
					if (Input.GetKey(KeyCode.LeftArrow))
					{
						GameManager.Instance.uiLeft.alpha = 1f;
						this.MoveLeft(1f);
					}
					if (Input.GetKey(KeyCode.RightArrow))
					{
						GameManager.Instance.uiRight.alpha = 1f;
						this.MoveRight(1f);
					}
					if (Input.GetKey(KeyCode.UpArrow))
					{
						// After the 1 per second drift back toward 0.2, the aim climbs a net 2 per
						// second, so going from 0.2 to 1 takes about 0.4 s.
						this.shotDir.y = this.shotDir.y + 3f * Time.deltaTime;
						if (this.shotDir.y > 1f)
						{
							this.shotDir.y = 1f;
						}
					}
					if (Input.GetKey(KeyCode.DownArrow))
					{
						this.shotDir.y = this.shotDir.y - 3f * Time.deltaTime;
						if (this.shotDir.y < 0f)
						{
							this.shotDir.y = 0f;
						}
					}
					if (Input.GetKey(KeyCode.W))
					{
						GameManager.Instance.uiJump.alpha = 1f;
						this.Jump();
					}
					if (Input.GetKey(KeyCode.X))
					{
						GameManager.Instance.uiShoot.alpha = 1f;
						shoot = true;
					}
				}
				else if (this.playerIndex == 1)
				{
					if (Input.GetKey(KeyCode.Q))
					{
						GameManager.Instance.uiLeft.alpha = 1f;
						this.MoveLeft(1f);
					}
					if (Input.GetKey(KeyCode.D))
					{
						GameManager.Instance.uiRight.alpha = 1f;
						this.MoveRight(1f);
					}
					if (Input.GetKey(KeyCode.Z))
					{
						this.shotDir.y = this.shotDir.y + 3f * Time.deltaTime;
						if (this.shotDir.y > 1f)
						{
							this.shotDir.y = 1f;
						}
					}
					if (Input.GetKey(KeyCode.S))
					{
						this.shotDir.y = this.shotDir.y - 3f * Time.deltaTime;
						if (this.shotDir.y < 0f)
						{
							this.shotDir.y = 0f;
						}
					}
					if (Input.GetKey(KeyCode.A))
					{
						GameManager.Instance.uiJump.alpha = 1f;
						this.Jump();
					}
					if (Input.GetKey(KeyCode.E))
					{
						GameManager.Instance.uiShoot.alpha = 1f;
						shoot = true;
					}
				}
				// Touches are matched to regions as fractions of screen size. With arrows on, the
				// lower half's left 16% moves left and 16–32% moves right. Without arrows, the
				// left half below 90% height is a virtual pad. From 60% width, touches press jump
				// and shoot.
				int touchCount = Input.touchCount;
				float shootBtnX = -1f;
				float shootBtnY = -1f;
				float jumpBtnX = -1f;
				bool padTouched = false;
				for (int i = 0; i < touchCount; i++)
				{
					Vector2 touchPos = Vector2.zero;
					Touch touch = Input.GetTouch(i);
					// Ended or cancelled touches are skipped entirely.
					bool active = touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended;
					if (active)
					{
						touchPos = touch.position;
					}
					if (active)
					{
						if (touchPos.y / (float)Screen.height < 0.5f && VarsManager.Instance.useArrows)
						{
							if (touchPos.x / (float)Screen.width < 0.16f)
							{
								GameManager.Instance.uiLeft.alpha = 1f;
								this.MoveLeft(1f);
							}
							if (touchPos.x / (float)Screen.width > 0.16 && touchPos.x / (float)Screen.width < 0.32)
							{
								GameManager.Instance.uiRight.alpha = 1f;
								this.MoveRight(1f);
							}
						}
						if (touchPos.y / (float)Screen.height < 0.9f && touchPos.x / (float)Screen.width < 0.5f && !VarsManager.Instance.useArrows)
						{
							padTouched = true;
							// A pad touch records its origin on its first frame. The origin lasts
							// until a frame with no pad touch resets it to -1.
							if (GameManager.Instance.padInitX == -1f)
							{
								GameManager.Instance.padInitX = touchPos.x / (float)Screen.width;
							}
							if (GameManager.Instance.padInitY == -1f)
							{
								GameManager.Instance.padInitY = touchPos.y / (float)Screen.height;
							}
							GameManager.Instance.padX = touchPos.x / (float)Screen.width;
							// padY is pinned to the origin, so only horizontal displacement
							// counts, and the angle is 0 or pi.
							GameManager.Instance.padY = GameManager.Instance.padInitY;
							float padDist = Mathf.Sqrt(Mathf.Pow(GameManager.Instance.padX - GameManager.Instance.padInitX, 2f) + Mathf.Pow(GameManager.Instance.padY - GameManager.Instance.padInitY, 2f));
							float padAngle = Mathf.Atan2(GameManager.Instance.padY - GameManager.Instance.padInitY, GameManager.Instance.padX - GameManager.Instance.padInitX);
							// Displacement is capped at 0.04 of screen width, so padRatio spans -1
							// to 1. For example, a finger 0.02 left of the origin gives ratio 0.5,
							// calling MoveLeft(0.5) for a ground speed of 0.5.
							if (padDist > 0.04f)
							{
								GameManager.Instance.padX = GameManager.Instance.padInitX + Mathf.Cos(padAngle) * 0.04f;
								GameManager.Instance.padY = GameManager.Instance.padInitY;
							}
							float padRatio = (GameManager.Instance.padInitX - GameManager.Instance.padX) / 0.04f;
							if (padRatio > 0f)
							{
								this.MoveLeft(padRatio);
							}
							if (padRatio < 0f)
							{
								this.MoveRight(-padRatio);
							}
						}
						if (touchPos.y / (float)Screen.height < 0.9f)
						{
							float tolerance = 0.01f;
							// The jump zone depends on whether the jump button sits at its rest
							// offset (within 0.01). At rest, only touches beyond 84% width jump;
							// once moved, anything from 60% does. A jump touch recorded while the
							// shoot button is at rest makes the jump button follow the finger.
							if ((Mathf.Abs(GameManager.Instance.uiJump.GetComponent<UIAnchor>().relativeOffset.x - GameManager.Instance.relPosBtnJumpX) < tolerance && touchPos.x / (float)Screen.width > 0.84) || (Mathf.Abs(GameManager.Instance.uiJump.GetComponent<UIAnchor>().relativeOffset.x - GameManager.Instance.relPosBtnJumpX) > tolerance && touchPos.x / (float)Screen.width > 0.6 && touchPos.x / (float)Screen.width < 1f))
							{
								GameManager.Instance.uiJump.alpha = 1f;
								this.Jump();
								if (Mathf.Abs(GameManager.Instance.uiShoot.GetComponent<UIAnchor>().relativeOffset.x - GameManager.Instance.relPosBtnShootX) < tolerance)
								{
									jumpBtnX = touchPos.x / (float)Screen.width;
								}
							}
							// Shoot covers 60–84% width when its button is at rest, or from 60% to
							// the edge once it has moved. In the moved case it fires only if no
							// earlier touch in this loop recorded a jump.
							if ((Mathf.Abs(GameManager.Instance.uiShoot.GetComponent<UIAnchor>().relativeOffset.x - GameManager.Instance.relPosBtnShootX) < tolerance && touchPos.x / (float)Screen.width > 0.6 && touchPos.x / (float)Screen.width < 0.84) || ((Mathf.Abs(GameManager.Instance.uiShoot.GetComponent<UIAnchor>().relativeOffset.x - GameManager.Instance.relPosBtnShootX) > tolerance || Mathf.Abs(GameManager.Instance.uiShoot.GetComponent<UIAnchor>().relativeOffset.y - GameManager.Instance.relPosBtnShootY) > tolerance) && touchPos.x / (float)Screen.width > 0.6 && touchPos.x / (float)Screen.width < 1f && jumpBtnX == -1f))
							{
								GameManager.Instance.uiShoot.alpha = 1f;
								if (Mathf.Abs(GameManager.Instance.uiJump.GetComponent<UIAnchor>().relativeOffset.x - GameManager.Instance.relPosBtnJumpX) < tolerance)
								{
									shootBtnX = touchPos.x / (float)Screen.width;
								}
								else
								{
									shootBtnX = GameManager.Instance.relPosBtnShootX;
								}
								shootBtnY = touchPos.y / (float)Screen.height;
								// Touch height drives the vertical aim, so sliding the shoot
								// finger up or down tilts the stream.
								float value = Common.clipf(shootBtnY * 2f, 0f, 1f);
								this.shotDir.y = Common.lerpLinear(0.1f, 1f, value);
								shoot = true;
							}
						}
					}
				}
				// Clamps the recorded targets to 0–1 while keeping -1 as the marker for no target.
				if (jumpBtnX > 1f)
				{
					jumpBtnX = 1f;
				}
				if (jumpBtnX < 0f && jumpBtnX != -1f)
				{
					jumpBtnX = 0f;
				}
				if (shootBtnX > 1f)
				{
					shootBtnX = 1f;
				}
				if (shootBtnX < 0f && shootBtnX != -1f)
				{
					shootBtnX = 0f;
				}
				if (shootBtnY > 1f)
				{
					shootBtnY = 1f;
				}
				if (shootBtnY < 0f && shootBtnY != -1f)
				{
					shootBtnY = 0f;
				}
				// Buttons move 40% of the remaining distance per frame toward the finger, or back
				// to their rest offsets when untouched. For example, offset 0.9 with target 0.7
				// becomes 0.82.
				if (shootBtnX != -1f || shootBtnY != -1f)
				{
					GameManager.Instance.uiShoot.GetComponent<UIAnchor>().relativeOffset.x = GameManager.Instance.uiShoot.GetComponent<UIAnchor>().relativeOffset.x + (shootBtnX - GameManager.Instance.uiShoot.GetComponent<UIAnchor>().relativeOffset.x) * 0.4f;
					GameManager.Instance.uiShoot.GetComponent<UIAnchor>().relativeOffset.y = GameManager.Instance.uiShoot.GetComponent<UIAnchor>().relativeOffset.y + (shootBtnY - GameManager.Instance.uiShoot.GetComponent<UIAnchor>().relativeOffset.y) * 0.4f;
				}
				else
				{
					GameManager.Instance.uiShoot.GetComponent<UIAnchor>().relativeOffset.x = GameManager.Instance.uiShoot.GetComponent<UIAnchor>().relativeOffset.x + (GameManager.Instance.relPosBtnShootX - GameManager.Instance.uiShoot.GetComponent<UIAnchor>().relativeOffset.x) * 0.4f;
					GameManager.Instance.uiShoot.GetComponent<UIAnchor>().relativeOffset.y = GameManager.Instance.uiShoot.GetComponent<UIAnchor>().relativeOffset.y + (GameManager.Instance.relPosBtnShootY - GameManager.Instance.uiShoot.GetComponent<UIAnchor>().relativeOffset.y) * 0.4f;
				}
				if (jumpBtnX != -1f)
				{
					GameManager.Instance.uiJump.GetComponent<UIAnchor>().relativeOffset.x = GameManager.Instance.uiJump.GetComponent<UIAnchor>().relativeOffset.x + (jumpBtnX - GameManager.Instance.uiJump.GetComponent<UIAnchor>().relativeOffset.x) * 0.4f;
				}
				else
				{
					GameManager.Instance.uiJump.GetComponent<UIAnchor>().relativeOffset.x = GameManager.Instance.uiJump.GetComponent<UIAnchor>().relativeOffset.x + (GameManager.Instance.relPosBtnJumpX - GameManager.Instance.uiJump.GetComponent<UIAnchor>().relativeOffset.x) * 0.4f;
				}
				if (!padTouched)
				{
					GameManager.Instance.padInitX = -1f;
					GameManager.Instance.padInitY = -1f;
				}
				// The jetpack animation wins. Otherwise Run plays when grounded and moving, Jump
				// when rising in the air, Land when falling, and Idle in all other cases.
				// SetAnimation is called only on a change so a looping clip is not restarted each
				// frame.
				if (this.useTheJet)
				{
					if (!this.mAnim2.GetComponent<SkeletonAnimation>().state.Animation.Name.Equals("Jetpack"))
					{
						this.mAnim2.GetComponent<SkeletonAnimation>().state.SetAnimation("Jetpack", true);
					}
				}
				else
				{
					Sounds.snd_fireman_jetpack_use.Stop();
					if (base.GetComponent<Rigidbody>().velocity.x != 0f && this.footCollider.isTouch)
					{
						if (!this.mAnim2.GetComponent<SkeletonAnimation>().state.Animation.Name.Equals("Run"))
						{
							this.mAnim2.GetComponent<SkeletonAnimation>().state.SetAnimation("Run", true);
						}
					}
					else if (base.GetComponent<Rigidbody>().velocity.y > 0f && !this.footCollider.isTouch)
					{
						if (!this.mAnim2.GetComponent<SkeletonAnimation>().state.Animation.Name.Equals("Jump"))
						{
							this.mAnim2.GetComponent<SkeletonAnimation>().state.SetAnimation("Jump", true);
						}
					}
					else if (base.GetComponent<Rigidbody>().velocity.y < 0f && !this.footCollider.isTouch)
					{
						if (!this.mAnim2.GetComponent<SkeletonAnimation>().state.Animation.Name.Equals("Land"))
						{
							this.mAnim2.GetComponent<SkeletonAnimation>().state.SetAnimation("Land", true);
						}
					}
					else if (!this.mAnim2.GetComponent<SkeletonAnimation>().state.Animation.Name.Equals("Idle"))
					{
						this.mAnim2.GetComponent<SkeletonAnimation>().state.SetAnimation("Idle", true);
					}
				}
				// The Blaster bone rotation follows the aim at 18 times shotDir.y, so 0 to 18. The
				// world transform is refreshed at once so the pose matches this frame.
				this.mAnim2.GetComponent<SkeletonAnimation>().skeleton.FindBone("Blaster").Data.Rotation = 0f + 18f * this.shotDir.y;
				this.mAnim2.GetComponent<SkeletonAnimation>().skeleton.UpdateWorldTransform();
				if (shoot)
				{
					this.Pistolet();
				}
			}
			// Refill runs only in frames without shoot input, including frames where the gun is
			// locked out or the jetpack is draining.
			if (this.reserveWater < 1f && !shoot)
			{
				this.reserveWater += Pompier.WATER_REFILL[this.mJetPackLevel] * Time.deltaTime;
				if (this.reserveWater > 1f)
				{
					this.reserveWater = 1f;
				}
			}
			// Drain per second is the sum of the jet and gun rates when both are active. For
			// example, at level 0 with both, about 0.308 per second. litre grows by 2 per second
			// of water use.
			if (this.useTheWater)
			{
				float waterUsed = 0f;
				if (this.useTheJet)
				{
					waterUsed += Pompier.WATER_POWER_JET[this.mJetPackLevel];
				}
				if (shoot)
				{
					waterUsed += Pompier.WATER_POWER_GUN[this.mJetPackLevel];
				}
				this.reserveWater -= waterUsed * Time.deltaTime;
				GameManager.Instance.litre += 1f / 0.5f * Time.deltaTime;
				if (!this.useTheJet && !Sounds.snd_fireman_shoot_loop.isPlaying)
				{
					Sounds.snd_fireman_shoot_loop.Play();
				}
			}
			else
			{
				Sounds.snd_fireman_shoot_loop.Stop();
			}
			if (this.timeCanReuseJetpack > 0f)
			{
				this.timeCanReuseJetpack -= Time.deltaTime;
			}
			// Empty clamps to 0 and resets the lockout every frame it stays empty. Holding shoot
			// blocks refill, so the lockout stays in force until shoot is released.
			if (this.reserveWater <= 0f)
			{
				this.reserveWater = 0f;
				this.timeCanReuseJetpack = Pompier.WATER_REUSE[this.mJetPackLevel];
			}
			// regardCam moves 5% per frame toward facing. Player 0's camera moves 10% per frame
			// toward the body, with x shifted by 0.45 times that lead.
			this.regardCam += (this.shotDir.x - this.regardCam) * 0.05f;
			if (this.playerIndex == 0)
			{
				Transform transform = GameManager.mainCamera.transform;
				transform.position = new Vector3(transform.position.x + (base.transform.position.x + 0.45f * this.regardCam - transform.position.x) * 0.1f, transform.position.y + (base.transform.position.y - transform.position.y) * 0.1f, transform.position.z);
			}
			// The skeleton moves 65% per frame toward the body. The fixed 0.07 drop makes it
			// settle about 0.073 below the body at rest, at z -2.5. The x scale then flips it to
			// face shotDir.x.
			this.posTampon = new Vector3(this.posTampon.x + (base.transform.position.x - this.posTampon.x) * 0.65f, this.posTampon.y + (base.transform.position.y + 0.035f - this.posTampon.y) * 0.65f - 0.07f, -2.5f);
			this.mAnim2.transform.position = this.posTampon;
			this.mAnim2.transform.localScale = new Vector3(this.shotDir.x, 1f, 1f);
			if (this.timeBlink > 0f)
			{
				this.timeBlink -= Time.deltaTime;
				if (this.timeBlink < 0f)
				{
					this.timeBlink = 0f;
				}
			}
			// Falls at 10 per second from 1 to below -1, then resets to 1. During a blink the body
			// is hidden for 0.1 s and shown for 0.1 s; it is always hidden when dead.
			this.timeEffetBlink -= 10f * Time.deltaTime;
			while (this.timeEffetBlink < -1f)
			{
				this.timeEffetBlink = 1f;
			}
			if ((this.timeBlink > 0f && this.timeEffetBlink >= 0f) || this.dead)
			{
				this.mAnim2.GetComponent<Renderer>().enabled = false;
			}
			else
			{
				this.mAnim2.GetComponent<Renderer>().enabled = true;
			}
			// Cycles from -1 to 1 at 7 per second, a period of about 0.29 s. Below 35% reserve,
			// the bar is blanked on the non-negative half so it flashes.
			this.timeBlinkWater -= 7f * Time.deltaTime;
			while (this.timeBlinkWater < -1f)
			{
				this.timeBlinkWater += 2f;
			}
			if (this.reserveWater < 0.35f && this.timeBlinkWater >= 0f)
			{
				GameManager.Instance.waterBarre.fillAmount = 0f;
			}
			else
			{
				// Maps reserve 0–1 to fill 0.12–0.88; for example, half reserve shows 0.5.
				GameManager.Instance.waterBarre.fillAmount = this.reserveWater * 0.76f + 0.12f;
			}

			if (this.timeDead >= 0f)
			{
				this.timeDead -= Time.deltaTime;
			}
			if (this.dead && this.timeDead < 0f)
			{
				GameManager.Instance.restart();
			}
		}
	}

	/// <summary>
	/// Faces left and sets x velocity to -ratio on the ground or -0.9 times ratio in the air. z
	/// velocity is zeroed to keep the body in its plane.
	/// </summary>
	private void MoveLeft(float ratio)
	{
		this.shotDir.x = -1f;
		if (this.footCollider.isTouch)
		{
			base.GetComponent<Rigidbody>().velocity = new Vector3(-1f * ratio, base.GetComponent<Rigidbody>().velocity.y, 0f);
		}
		else
		{
			base.GetComponent<Rigidbody>().velocity = new Vector3(-0.9f * ratio, base.GetComponent<Rigidbody>().velocity.y, 0f);
		}
	}

	/// <summary>
	/// Mirror of MoveLeft for facing right.
	/// </summary>
	private void MoveRight(float ratio)
	{
		this.shotDir.x = 1f;
		if (this.footCollider.isTouch)
		{
			base.GetComponent<Rigidbody>().velocity = new Vector3(1f * ratio, base.GetComponent<Rigidbody>().velocity.y, 0f);
		}
		else
		{
			base.GetComponent<Rigidbody>().velocity = new Vector3(0.9f * ratio, base.GetComponent<Rigidbody>().velocity.y, 0f);
		}
	}

	/// <summary>
	/// Runs every frame jump is held. On the ground it sets y velocity to 3, plays the sound only
	/// if not already rising above 0.2, and disarms the jetpack. In the air, the first held frame
	/// at or past the apex arms the jetpack. After that, each held frame that EffetJetpack accepts
	/// holds y velocity at 0.96; when it refuses, y velocity is kept as it was.
	/// </summary>
	private void Jump()
	{
		float x = base.GetComponent<Rigidbody>().velocity.y;
		if (!this.footCollider.isTouch)
		{
			if (this.activeJetPack)
			{
				if (this.EffetJetpack())
				{
					x = 0.96f;
				}
			}
			else if (base.GetComponent<Rigidbody>().velocity.y <= 0f)
			{
				this.activeJetPack = true;
			}
		}
		else
		{
			if (x < 0.2f)
			{
				Sounds.snd_fireman_jump.Play();
			}
			x = 3f;
			this.activeJetPack = false;
		}
		base.GetComponent<Rigidbody>().velocity = new Vector3(base.GetComponent<Rigidbody>().velocity.x, x, 0f);
	}

	/// <summary>
	/// Unless the empty-reserve lockout is running, flags water and jet use for Update's drain and
	/// returns true. Every 0.03 s it spawns two drops 20 and 26 units behind the body, drifting
	/// backward. While locked out it returns false and plays the end sound.
	/// </summary>
	private bool EffetJetpack()
	{
		if (this.timeCanReuseJetpack <= 0f)
		{
			if (!Sounds.snd_fireman_jetpack_use.isPlaying)
			{
				Sounds.snd_fireman_jetpack_use.Play();
			}
			this.useTheWater = true;
			this.useTheJet = true;
			this.timeGoutteJet -= Time.deltaTime;
			if (this.timeGoutteJet <= 0f)
			{
				this.timeGoutteJet = 0.03f;
				float spread = UnityEngine.Random.value * 0.1f;
				GameManager.newGoutte(base.transform.localPosition.x - 20f * this.shotDir.x, base.transform.localPosition.y, -spread - this.shotDir.x * 0.1f, 0f, 0.7f);
				spread = UnityEngine.Random.value * 0.1f;
				GameManager.newGoutte(base.transform.localPosition.x - 26f * this.shotDir.x, base.transform.localPosition.y, -spread - this.shotDir.x * 0.1f, 0f, 0.7f);
			}
			return true;
		}
		if (!Sounds.snd_fireman_jetpack_end.isPlaying)
		{
			Sounds.snd_fireman_jetpack_end.Play();
		}
		return false;
	}

	/// <summary>
	/// Hides the skeleton and spawns the pouf effect at the body's position.
	/// </summary>
	public void finish()
	{
		this.mAnim2.GetComponent<Renderer>().enabled = false;
		UnityEngine.Object.Instantiate(GameManager.Instance.prefabPoufAnim, new Vector3(base.transform.position.x, base.transform.position.y, -2f), Quaternion.identity);
	}

	/// <summary>
	/// Ignored while blinking or already dead. Otherwise plays the effect and hit sound, adding the
	/// death sound when life is 1. It then freezes the body by disabling gravity and zeroing x and
	/// y velocity, and starts the one-second timer that ends in a restart.
	/// </summary>
	public void laMort()
	{
		if (this.timeBlink == 0f && !this.dead)
		{
			UnityEngine.Object.Instantiate(GameManager.Instance.prefabPoufAnim, new Vector3(base.transform.position.x, base.transform.position.y, -2f), Quaternion.identity);
			Sounds.snd_fireman_loss_life.Play();
			if (GameManager.Instance.life == 1)
			{
				Sounds.snd_fireman_dead.Play();
			}
			this.dead = true;
			this.timeDead = 1f;
			base.GetComponent<Rigidbody>().useGravity = false;
			base.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, base.GetComponent<Rigidbody>().velocity.z);
		}
	}

	/// <summary>
	/// Per-frame top-up at 7 per second, which fills an empty reserve in about 0.14 s.
	/// </summary>
	public void refill()
	{
		this.refill(7f * Time.deltaTime);
	}

	/// <summary>
	/// Adds v only while below full, then clamps the result to 1.
	/// </summary>
	public void refill(float v)
	{
		if (this.reserveWater < 1f)
		{
			this.reserveWater += v;
		}
		if (this.reserveWater > 1f)
		{
			this.reserveWater = 1f;
		}
	}

	/// <summary>
	/// Stores a new checkpoint and returns true only when it differs on x or y. The Vector2
	/// assignment leaves z at 0.
	/// </summary>
	public bool setLastBorne(Vector2 v)
	{
		if (v.x != this.lastBorne.x || v.y != this.lastBorne.y)
		{
			this.lastBorne = v;
			return true;
		}
		return false;
	}

	public float getTimeBlink()
	{
		return this.timeBlink;
	}

	public void setTimeBlink(float t)
	{
		this.timeBlink = t;
	}

	/// <summary>
	/// Respawns at the checkpoint with 1.3 s of blinking invulnerability, restores gravity and
	/// refills the water.
	/// </summary>
	public void returnToBorne()
	{
		base.transform.localPosition = this.lastBorne;
		this.timeBlink = 1.3f;
		this.dead = false;
		base.GetComponent<Rigidbody>().useGravity = true;
		this.reserveWater = 1f;
	}

	/// <summary>
	/// Reports ground contact only; the teleport gate itself is canTp.
	/// </summary>
	public bool canTpTruc()
	{
		return this.footCollider.isTouch;
	}

	public void stopWalk()
	{
		this.mAnim2.GetComponent<SkeletonAnimation>().state.SetAnimation("Idle", true);
	}

	/// <summary>
	/// Acts only when canTp is set, so repeated calls right after landing do nothing until the body
	/// moves more than 50 units away. Converts the level coordinates through LevelLoader, stops
	/// motion, and records the landing as the new anchor.
	/// </summary>
	public void tpHere(int x, int y)
	{
		if (this.canTp)
		{
			base.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			base.transform.localPosition = new Vector3(LevelLoader.scaleX(x), LevelLoader.scaleY(y), base.transform.localPosition.z);
			this.lastPosTp = base.transform.localPosition;
			Sounds.snd_ig_teleport.Play();
			UnityEngine.Object.Instantiate(GameManager.Instance.prefabMagicPoufAnim, new Vector3(base.transform.position.x, base.transform.position.y, -4f), Quaternion.identity);
			this.canTp = false;
		}
	}

	/// <summary>
	/// Spawns one drop at the muzzle. Its velocity is twice the aim plus the body's x velocity,
	/// plus one random 0–0.1 value added to both axes. The new drop's Update then runs loop extra
	/// times; Pistolet passes 1 and then 0.
	/// </summary>
	private void addGoutte(int loop)
	{
		float rnd = UnityEngine.Random.value * Pompier.rndShoot;
		Goutte goutte = GameManager.newGoutte(base.transform.localPosition.x + this.shotDir.x * Pompier.ofsShootX, base.transform.localPosition.y + this.shotDir.y * Pompier.ofsShootY, rnd + this.shotDir.x * 2f + base.GetComponent<Rigidbody>().velocity.x, rnd + this.shotDir.y * 2f, 1f);
		for (int i = 0; i < loop; i++)
		{
			goutte.Update();
		}
	}

	/// <summary>
	/// While the lockout runs, plays the end sound instead of shooting. Otherwise marks water use
	/// and fires a two-drop volley at most once per timeShoot seconds on the shared static timer.
	/// </summary>
	private void Pistolet()
	{
		if (this.timeCanReuseJetpack <= 0f)
		{
			this.useTheWater = true;
			float time = Time.time;
			if (Pompier.nextShoot < time)
			{
				this.addGoutte(1);
				this.addGoutte(0);
				Pompier.nextShoot = time + Pompier.timeShoot;
			}
		}
		else if (!Sounds.snd_fireman_shoot_end.isPlaying)
		{
			Sounds.snd_fireman_shoot_end.Play();
		}
	}

	public bool IsFullWater()
	{
		return this.reserveWater >= 1f;
	}
}
