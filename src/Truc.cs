/*
 * Drives a pet that walks and hops by setting its Rigidbody velocity each frame. setTruc must run
 * first, since it attaches the object under the game panel and fetches the skeleton that Update
 * reads without a check. Each Update reveals the pet once it is grounded, fires random hops, then
 * steers it toward a nearby dead enemy of BaseType 1, or, when none holds it, hands control to
 * collisionPompier to follow, teleport to or wait for Player1. The resulting velocity then picks
 * the idle or moving loop and the facing, while the collision callbacks add bigger hops when the
 * pet is blocked sideways.
 */
using System;
using UnityEngine;

public class Truc : MonoBehaviour
{
	/// <summary>
	/// Seconds left before the next random hop; it keeps counting below zero while the pet stands
	/// still, so a hop fires on the first grounded frame it moves.
	/// </summary>
	private float timeMicroJump;
	private bool follow;

	private Vector3 posTampon;

    public FootCollider footCollider;
	
    public GameObject mAnim;

	/// <summary>
	/// Resets local scale to one after reparenting, registers this object as GameManager's mTruc
	/// and starts the idle loop; Pets.Setup receives skin minus one.
	/// </summary>
	public void setTruc (int skin, bool follow){
		transform.parent = GameManager.Instance.panelGame.transform;
		transform.localScale = new Vector3(1,1,1);
		GameManager.Instance.mTruc = gameObject;
	    spine = mAnim.GetComponent<SkeletonAnimation>();
        Pets.Setup(spine, skin - 1);
        spine.state.SetAnimation("idle", true);
		this.follow = follow;
	}

    private SkeletonAnimation spine;

    /// <summary>
    /// Zero means waiting to be shown and one means shown; collisionPompier sets -5 on a teleport,
    /// and Update counts it back up by one per frame.
    /// </summary>
    private int verifTp = 0;

	// Update is called once per frame
	public void Update () {
        // After a teleport sets -5, the counter reaches zero on the fifth Update, so the renderer
        // comes back no sooner than the sixth one, and only once the foot collider touches.
        if (verifTp == 0)
        {
            if (footCollider.isTouch)
            {
                verifTp = 1;
                mAnim.GetComponent<Renderer>().enabled = true;
            }
        }

        if (verifTp < 0)
        {
            verifTp++;
        }

		timeMicroJump -= Time.deltaTime;
		// A hop only fires while grounded and already moving sideways; the next wait is drawn
		// between 0 and 3 seconds.
		if (timeMicroJump<0 && footCollider.isTouch){
			if (GetComponent<Rigidbody>().velocity.x != 0){
				GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, 1.2f, GetComponent<Rigidbody>().velocity.z);
				timeMicroJump = UnityEngine.Random.value * 3.0f;
			}
		}

		// Moves posTampon 65% of the remaining gap toward the current x and y each frame, keeping
		// its own z.
		posTampon = new Vector3(posTampon.x +(transform.position.x-posTampon.x)*0.65f,posTampon.y +(transform.position.y-posTampon.y)*0.65f, posTampon.z);

		// enBas turns true once any dead enemy is in range; after that it blocks further hop
		// checks and the call to collisionPompier.
		bool enBas = false;

		Vector3 posPlayer1 = transform.localPosition;
		ListOf<BaseEntity> ennemies = GameManager.activeEnnemies;
		for (int i = 0; i < ennemies.Count; i++)
        {
            BaseEntity entity = ennemies[i];
            if (entity != null)
            {
				if (entity.BaseType==1){
					Ennemi1 ennemi1 = entity.gameObject.GetComponent<Ennemi1>();
                    if (ennemi1.life <= 0.0f)
                    {
						Vector3 posEnnemi = entity.gameObject.transform.localPosition;
                    
						// The range box is in local units: within 300 sideways and within 50
						// vertically.
						if (Mathf.Abs(posPlayer1.x - posEnnemi.x) < 300 && Mathf.Abs(posPlayer1.y - posEnnemi.y) < 50){
							// Hops over the body only when within 40 and with vertical speed
							// between -0.1 and 0.1, that is, resting rather than rising or
							// falling.
							if (!enBas && (Mathf.Abs(posPlayer1.x - posEnnemi.x) < 40)){
								if (GetComponent<Rigidbody>().velocity.y < 0.1f){
									if (GetComponent<Rigidbody>().velocity.y > -0.1f){
										GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, 1.2f, GetComponent<Rigidbody>().velocity.z);
									}
								}
							}
							// Walks at 0.8 toward the body until within 20, then stops. Each enemy
							// in range overwrites the horizontal speed, so the last one in the
							// list decides the direction.
							if (Mathf.Abs (posPlayer1.x - posEnnemi.x) > 20){
								if (posPlayer1.x < posEnnemi.x){
									GetComponent<Rigidbody>().velocity = new Vector3(0.8f, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
								}
								else{
									GetComponent<Rigidbody>().velocity = new Vector3(-0.8f, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
								}
							}
							else{
								GetComponent<Rigidbody>().velocity = new Vector3(0.0f, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
							}
							enBas = true;
						}
                    }
				}
            }
        }
		if (!enBas){
			collisionPompier();
		}

		// Names are compared before setting, so the looping animation is only set when the state
		// changes and is not restarted every frame.
		if (GetComponent<Rigidbody>().velocity.x == 0f && GetComponent<Rigidbody>().velocity.y < 0.1f)
        {
            if (!(spine.state.Animation.Name.Equals("idle")))
            {
                spine.state.SetAnimation("idle", true);
            }
        }
        else
        {
            if (!(spine.state.Animation.Name.Equals("animation")))
            {
                spine.state.SetAnimation("animation", true);
            }
        }

		// Exactly zero horizontal speed leaves the facing as it was.
		if (GetComponent<Rigidbody>().velocity.x < 0.0f){
			mAnim.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
		}
		else if (GetComponent<Rigidbody>().velocity.x > 0.0f){
			mAnim.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
	}

    /// <summary>
    /// Runs when no dead enemy holds the pet. Horizontal speed is zeroed first while it does not
    /// follow, so it stays put; a following pet keeps its speed unless a branch below sets it.
    /// </summary>
    private void collisionPompier()
    {
		if (!follow) GetComponent<Rigidbody>().velocity = new Vector3(0.0f, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);

		if (follow){
			// Beyond 500 sideways or 400 vertically from Player1, and if Player1.canTpTruc allows
			// it, the pet is placed 0.2 world units right of the player, hidden with the -5
			// counter and stopped, and steering is skipped this frame.
			if (Mathf.Abs(transform.localPosition.x - GameManager.Instance.Player1.transform.localPosition.x) > 500 || Mathf.Abs(transform.localPosition.y - GameManager.Instance.Player1.transform.localPosition.y) > 400){
				if (GameManager.Instance.Player1.canTpTruc()){
                    transform.position = new Vector3(GameManager.Instance.Player1.transform.position.x + (0.2f), GameManager.Instance.Player1.transform.position.y, GameManager.Instance.Player1.transform.position.z);
					verifTp = -5;
                    mAnim.GetComponent<Renderer>().enabled = false;
					GetComponent<Rigidbody>().velocity = Vector3.zero;
					return;
				}
			}
			// Walks beyond 70 and stops under 55; between them the current speed is kept, so a pet
			// walking in at a gap of 60 keeps moving until it gets under 55 instead of flickering
			// between walk and stop.
			if (Mathf.Abs (transform.localPosition.x - GameManager.Instance.Player1.transform.localPosition.x) > 70){
				if (GameManager.Instance.Player1.transform.position.x < transform.position.x){
					GetComponent<Rigidbody>().velocity = new Vector3(-0.8f, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
				}
				if (GameManager.Instance.Player1.transform.position.x > transform.position.x){
					GetComponent<Rigidbody>().velocity = new Vector3(0.8f, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
				}
			}
			else if (Mathf.Abs (transform.localPosition.x - GameManager.Instance.Player1.transform.localPosition.x) < 55){
				GetComponent<Rigidbody>().velocity = new Vector3(0.0f, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
			}
		}
		else{
			// A waiting pet starts following once Player1 comes within 50 on both axes; its
			// vertical speed is cleared, and only setTruc sets follow back.
			if (Mathf.Abs (transform.localPosition.x - GameManager.Instance.Player1.transform.localPosition.x) < 50){
				if (Mathf.Abs (transform.localPosition.y - GameManager.Instance.Player1.transform.localPosition.y) < 50){
					GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, 0.0f, GetComponent<Rigidbody>().velocity.z);
					follow = true;
				}
			}
		}
    }

	public void OnCollisionEnter(Collision collision) {
		col(collision);
	}
	
	public void OnCollisionStay(Collision collision) {
		col(collision);
	}
	
	/// <summary>
	/// Reacts only when some contact point lies at or above the pet's pivot height; with a sideways
	/// impact while grounded, it jumps with a vertical speed between 1.5 and 3.5.
	/// </summary>
	void col(Collision collision) {
        bool verif = false;
        for (int ii = 0; ii < collision.contacts.Length; ii++)
        {
            if (collision.contacts[ii].point.y >= transform.position.y)
            {
                verif = true;
            }
        }
        if (verif)
        {
            if (collision.impactForceSum.x != 0 && footCollider.isTouch)
            {
                GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, UnityEngine.Random.value * 2 + 1.5f, GetComponent<Rigidbody>().velocity.z);
            }
        }
	}
}
