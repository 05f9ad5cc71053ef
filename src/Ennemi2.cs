/*
 * Drives a ground enemy that chases the player while alive, flees once water drops knock it out,
 * and then recovers by itself. setEnnemi places it and resets its state. Each frame Update pauses
 * or hides it, regenerates life, runs the story or arena behaviour chosen by the arena flag, then
 * mirrors the sprite and collider from flip. OnGoutteHit drains life and pushes the body, and the
 * collision callbacks add hops or wall turns. Touching the player kills the player while the enemy
 * is alive, and destroys the enemy while it is knocked out.
 */
using UnityEngine;

public class Ennemi2 : BaseEntity
{
	public SkeletonAnimation 	mAnim;
	BoxCollider 				mCollider;
	public FootCollider			footCollider;
	
	/// <summary>
	/// Ranges from 0 to 5. Dropping below 0 sets isInLife to false, and regenerating back to 5 sets
	/// it to true again.
	/// </summary>
	float						life			= 0;
	public bool					isInLife		= false;
	
	bool 						detect			= false;
	
	/// <summary>
	/// Per-instance factor in [0.9, 1.1] that varies the detection range and chase speed.
	/// </summary>
	float						rndDist			= 0f;

	float						flip			= -1;
	/// <summary>
	/// Remembers the flip value the collider offset was last set for. It starts at 0, so the first
	/// running Update always sets the offset.
	/// </summary>
	float						lflip			= 0;
    
    bool                        arena           = false;

    public void setEnnemi(Vector3 p) {
		// p is read before reparenting under panelGame and applied afterwards, so the enemy keeps
		// the same local coordinates in its new parent.
		transform.parent = GameManager.Instance.panelGame.transform;
		transform.localScale = Vector3.one;
		transform.localPosition = p;

		life			= 5;
		isInLife		= true;
        arena           = false;
		
		flip = -1;
		lflip = 0;
		
		// Example: Random.value 0.5 gives rndDist 1.0, which means a 500-unit detection range and
		// a chase speed of 0.5.
		rndDist = 0.9f + UnityEngine.Random.value * 0.2f;
		
		// Attach to our material
		mAnim.skeletonDataAsset = SpineData.Instance.dataEnnemi1;
        mAnim.Initialize();
		
		// Bind animation to an event
        mAnim.state.SetAnimation("walk", true);
        
        // get collider
        mCollider = GetComponent<BoxCollider>();
	}
	
	public void Start() {
		setEnnemi(transform.localPosition);
	}
	
	public void Update() {
		// While the game is not running, only horizontal motion is stopped; gravity still acts on
		// y.
		if (GameManager.Instance.Status != GameManager.RUNNING) {
			GetComponent<Rigidbody>().velocity = new Vector3(0,GetComponent<Rigidbody>().velocity.y,GetComponent<Rigidbody>().velocity.z);
			return;
		}
		
		Transform c = GameManager.mainCamera.transform;
		
		// Outside the camera zone the sprite is hidden and everything below is skipped, including
		// life regeneration.
		if (Mathf.Abs(transform.position.x - c.position.x) > GameManager.tailleZoneX ||
			Mathf.Abs(transform.position.y - c.position.y) > GameManager.tailleZoneY) {
			mAnim.GetComponent<Renderer>().enabled = false;
			return;
		} else {
			mAnim.GetComponent<Renderer>().enabled = true;
		}
		
		// A grounded body loses its horizontal speed each frame, and the behaviours below set a
		// new one when they want motion.
		if (footCollider.isTouch) {
			GetComponent<Rigidbody>().velocity = new Vector3(0,GetComponent<Rigidbody>().velocity.y,GetComponent<Rigidbody>().velocity.z);
		}

		// Life ticker
		
		if (life < 5) {
			// Regenerates one life unit per second, so a knocked-out enemy at 0 walks again after
			// about five on-screen seconds. Partial damage to a living enemy heals the same way.
			life += Time.deltaTime;
			if (life >= 5) {
				life = 5;
				isInLife = true;
				mAnim.GetComponent<SkeletonAnimation>().state.SetAnimation("walk", true);
			}
		}
        
        if (arena) {
            behaviour_arena();
        } else {
            behaviour_story();
        }

        // Animation and collider flipping

        mAnim.transform.localScale = new Vector3(1 * flip,1,1);
        
        // The collider is only touched when flip has changed; flip 1 puts its centre at x -9,
        // otherwise at 9.
        if (lflip != flip) {
            Vector3 _center = mCollider.center;
            if (flip > 0) {
                mCollider.center = new Vector3(-9, _center.y, _center.z);
            } else {
                mCollider.center = new Vector3(9, _center.y, _center.z);
            }
            
            lflip = flip;
        }
	}
	
	/// <summary>
	/// Runs when the player touches a knocked-out enemy. It gives the runner bonus and counts the
	/// kill before destroying the object.
	/// </summary>
	public override void Die()
    {
        GameManager.GiveBonus(transform.position, Config.bonuses.runner);

        GameManager.Instance.flameboyExtinguish++;

		Destroy(gameObject);
    }
	
    void behaviour_arena()
    {
		// player position
		Pompier _pompier = GameManager.Instance.Player1;
		Vector3 _pompierPos = _pompier.transform.localPosition;
		
		Vector3 _pompierPosPlayer = _pompier.transform.position;
		
		// X motion speed
		float _movingSpeed = GameManager.Instance.ratioEnnemiSpeed * 0.3f;
		
		// Uses the same 45-unit contact box as behaviour_story: if the enemy is alive the player
		// dies, and if it is knocked out the enemy dies.
		if (Common.Absi(transform.localPosition.x - _pompierPos.x) < 45)
        {
			if (Common.Absi(transform.localPosition.y - _pompierPos.y) < 45)
            {
				if (isInLife)
                {
					_pompier.laMort();
				}
                else
                {
					Die();
					return;
				}
				return;
			}
		}

		// Little bounce when going nowhere
		if (isInLife) {
			// Walks along flip at ratioEnnemiSpeed * 0.3. col_arena reverses flip at walls, and
			// flip -1 gives a positive x velocity.
			GetComponent<Rigidbody>().velocity = new Vector3(-_movingSpeed * flip, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);

		}
		
		// Monster in mode détecté		
		if (!isInLife) {
			// A knocked-out enemy hops with vertical speed 2 when the player is below it and it
			// stands on the ground.
			if (_pompierPosPlayer.y< transform.position.y + 0.4f && footCollider.isTouch) {
				GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, 2, GetComponent<Rigidbody>().velocity.z);
			}
		}
    }
	
	void behaviour_story() {
		// player position
		Pompier _pompier = GameManager.Instance.Player1;
		Vector3 _pompierPos = _pompier.transform.localPosition;
		
		Vector3 _pompierPosPlayer = _pompier.transform.position;
		
		// some flipping
		float __IA = -1;
		
		// X motion speed
		float _movingSpeed = GameManager.Instance.ratioEnnemiSpeed * 0.3f;
		
		if (isInLife) {
			__IA = 1;
			_movingSpeed = 0.5f * rndDist;
		}
		
		if (Common.Absi(transform.localPosition.x - _pompierPos.x) < 45)
        {
			if (Common.Absi(transform.localPosition.y - _pompierPos.y) < 45)
            {
				if (isInLife)
                {
					_pompier.laMort();
				}
                else
                {
					Die();
					return;
				}
				return;
			}
		}
		
		// Reacts only when the player is within 500 * rndDist horizontally but more than 5 away.
		// Otherwise detect is cleared so the detection sound can play again.
		if (Mathf.Abs(transform.localPosition.x - _pompierPos.x)< 500*rndDist) {
			if (Mathf.Abs(transform.localPosition.x - _pompierPos.x) > 5) {
				
				
				// On the first frame of detection the sound plays once, and a grounded enemy makes
				// a small hop with its x velocity zeroed.
				if (!detect && isInLife) {
					if (!UnityEngine.Sounds.snd_mob2_detect.isPlaying) {
						UnityEngine.Sounds.snd_mob2_detect.Play();
					}
					
					detect = true;
					if (footCollider.isTouch) {
						GetComponent<Rigidbody>().velocity = new Vector3(0,1, GetComponent<Rigidbody>().velocity.z);
					}
				}
				
				if (_pompierPos.x < transform.localPosition.x) {
					// Velocity is only overwritten while it is above -1, so a stronger leftward
					// push such as the -1.5 knock-back is kept that frame. The mirror check below
					// uses 1.
					if (GetComponent<Rigidbody>().velocity.x > -1 ) {
						GetComponent<Rigidbody>().velocity = new Vector3(-_movingSpeed * __IA, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
						
						if (isInLife) {
							flip = 1;
						} else {
							flip = -1;
						}
					}
				}
				
				if (_pompierPos.x > transform.localPosition.x) {
					if (GetComponent<Rigidbody>().velocity.x < 1) {
						GetComponent<Rigidbody>().velocity = new Vector3(_movingSpeed * __IA, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
						
						if (isInLife) {
							flip = -1;
						} else {
							flip = 1;
						}
					}
				}
				
				if (isInLife) {
					// An alive enemy jumps with 2.88 when the player is more than 0.4 world units
					// higher. A knocked-out one hops with 2.4 when the player is lower.
					if (_pompierPosPlayer.y> transform.position.y + 0.4f && footCollider.isTouch) {
						GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, 2.88f, GetComponent<Rigidbody>().velocity.z);
					}
				}
				
				// Monster in mode détecté		
				if (!isInLife) {
					if (_pompierPosPlayer.y< transform.position.y + 0.4f && footCollider.isTouch) {
						GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, 2.4f, GetComponent<Rigidbody>().velocity.z);
					}
				}
				
				return;
			}
		}
		
		detect = false;
	}
	
    public override void OnGoutteHit(Goutte goutte)
    {
        // Each drop takes 0.4. Starting from 5, twelve hits leave about 0.2 and the thirteenth
        // goes below 0, which knocks the enemy out with the hurt animation. At 0 there is no
        // further drain until regeneration raises life.
        if (life > 0) {
			life -= 0.4f;
			if (life < 0) {
				life = 0;
				isInLife = false;
				
				if (!UnityEngine.Sounds.snd_mob2_kill.isPlaying) {
						UnityEngine.Sounds.snd_mob2_kill.Play();
				}
				
				mAnim.GetComponent<SkeletonAnimation>().state.SetAnimation("hurt", true);
			}
		}
		
		// Whatever the life value, the body is pushed at 1.5 in the drop's horizontal direction
		// and its z velocity is cleared.
		if (goutte.GetComponent<Goutte>().vel.x > 0) {
			GetComponent<Rigidbody>().velocity = new Vector3(1.5f, GetComponent<Rigidbody>().velocity.y, 0);
		} else {
			GetComponent<Rigidbody>().velocity = new Vector3(-1.5f, GetComponent<Rigidbody>().velocity.y, 0);
		}
		
		goutte.ruisselle();
    }

	public float getLife() {
		return life;
	}
	
    public void OnCollisionEnter(Collision c)
    {
        if (arena)
            col_arena(c);
        else col_story(c);
    }
	
	public void OnCollisionStay(Collision c)
    {
        if (arena)
            col_arena(c);
        else col_story(c);
    }

    void col_story(Collision c)
    {
        if (GameManager.Instance.Status != GameManager.RUNNING) return;

        // Make sure the enemy is not on the ground
        bool _onGround = false;
        // _onGround becomes true when any contact point is at or above the body's pivot height,
        // meaning a side or top hit.
        for (int i = 0; i < c.contacts.Length; i ++) {
            if (c.contacts[i].point.y >= transform.position.y) {
                _onGround = true;
                break;
            }
        }

        // If something is occuring, we do a little jump
        if (_onGround) {
            // When there is a horizontal impact force and the feet are on the ground, the enemy
            // stops horizontally and jumps with vertical speed 2.5.
            if (c.impactForceSum.x != 0)  {
                if (footCollider.isTouch) {
                    GetComponent<Rigidbody>().velocity = new Vector3(0, 2.5F, GetComponent<Rigidbody>().velocity.z);
                }
            }
        }
    }

    void col_arena(Collision c)
    {
        if (GameManager.Instance.Status != GameManager.RUNNING) return;

        bool _hitLeft = false, _hitRight = false;

        // A contact normal near +1 in x sets flip to -1 (move right), and one near -1 sets flip to
        // 1 (move left), but only while the foot collider touches. If both occur, flip ends at -1.
        for (int i = 0; i < c.contacts.Length; i++) {
            if (Common.ApproximatelyEquals(c.contacts[i].normal.x, 1) && footCollider.isTouch) {
                _hitRight = true; ;
            }
            if (Common.ApproximatelyEquals(c.contacts[i].normal.x, -1) && footCollider.isTouch) {
                _hitLeft = true; ;
            }
        }

        if (_hitLeft)
            flip = 1;
        if (_hitRight)
            flip = -1;
    }
}
