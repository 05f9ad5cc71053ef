/*
 * Drives an enemy that rushes the player and explodes a second after getting close, or dies after
 * enough water drops. Update pauses, hides or blinks it and calls collisionPompier.
 * collisionPompier kills the player on contact, chases, lights the fuse and fires the explosion,
 * and the object is destroyed in the same frame it explodes. OnGoutteHit drains life and calls
 * Die, which plays a sound and pays the bomber bonus; exploding does not go through Die.
 */
using UnityEngine;

public class Ennemi4 : BaseEntity {
	public FootCollider		footCollider;
	public GameObject		mAnim;
	
	bool 					exploded = false;
	
	float					flip = 0;
	
	float					timeBlink = 0;
	/// <summary>
	/// Stays at 0 while the fuse is unlit. Any positive value means lit, and it grows by frame time
	/// until reaching 1 triggers the explosion.
	/// </summary>
	float					timeExplode = 0;
	
	bool					detect = false;
	
	float					life = 0;
	
	SkeletonAnimation spine;
	
	public void setEnnemi(Vector3 pos) {
		// Attach to our material
		transform.parent = GameManager.Instance.panelGame.transform;
		transform.localPosition = pos;
		transform.localScale = Vector3.one;
		
		flip = 1;
		
		spine = mAnim.GetComponent<SkeletonAnimation>();
		spine.skeletonDataAsset = SpineData.Instance.dataEnnemi2;
		spine.Initialize();
		
		spine.state.SetAnimation("walk", true);
		
		life = 1;
	}
	
	// Use this for initialization
	void Start () {
		setEnnemi(transform.localPosition);
	}
	
	// Update is called once per frame
	void Update () {
		if (GameManager.Instance.Status != GameManager.RUNNING) {
			GetComponent<Rigidbody>().velocity = new Vector3(0,GetComponent<Rigidbody>().velocity.y,GetComponent<Rigidbody>().velocity.z);
			return;
		}
		Transform c = GameManager.mainCamera.transform;
		
		if (Mathf.Abs(transform.position.x - c.position.x) > GameManager.tailleZoneX ||
			Mathf.Abs(transform.position.y - c.position.y) > GameManager.tailleZoneY) {
			mAnim.GetComponent<Renderer>().enabled = false;
			return;
		} else {
			mAnim.GetComponent<Renderer>().enabled = true;
		}
		
		// Rises at 15 per second and wraps from above 1 to -1. Its sign toggles the sprite while
		// the fuse burns.
		timeBlink += 15*Time.deltaTime;
		
		if (timeBlink > 1) {
			timeBlink = -1;
		}
		
		mAnim.transform.localScale = new Vector3(1 * flip,1,1);
		
		collisionPompier();
		
		if (timeExplode > 0) {
			if (timeBlink >=0 ) {
				mAnim.GetComponent<Renderer>().enabled = true;
			} else {
				mAnim.GetComponent<Renderer>().enabled = false;
			}
			
			// The fuse keeps burning even if the player moves away, but it pauses while the enemy
			// is off camera because Update returns early.
			timeExplode+= Time.deltaTime;
		}
		
		if (exploded) {
			Destroy(gameObject);
		}
	}
	
	public void collisionPompier() {
		float _speed = GameManager.Instance.ratioEnnemiSpeed * 0.7f;
		
		Pompier _pompier = GameManager.instance.Player1;
		
		// Contact within 45 units kills the player and skips the rest, including any explosion due
		// that frame.
		if (Common.Absi(transform.localPosition.x - _pompier.transform.localPosition.x) < 45) {
			if (Common.Absi(transform.localPosition.y - _pompier.transform.localPosition.y) < 45) {
				_pompier.laMort();
				return;
			}
		}
		
		if (timeExplode >= 1) {
			// Fires seven projectiles. The third argument runs 10, 32, 54 up to 142, and the
			// fourth is random between 375 and 625.
			for (int i = 0; i < 7; i ++) {
				GameManager.newProjectile(transform.localPosition.x, transform.localPosition.y, 10 + i * 22, 375 + UnityEngine.Random.value * 250);
			}
			exploded = true;
			
			Sounds.snd_mob4_kill.Play();
		}
		
		
		
		// Active zone: within 700 horizontally but more than 10 away, and within 600 vertically.
		// Outside it the enemy stops and detect is cleared.
		if (Mathf.Abs(transform.localPosition.x - _pompier.transform.localPosition.x) < 700 ) {
			if (Mathf.Abs(transform.localPosition.x - _pompier.transform.localPosition.x) > 10 ) {
				if (Mathf.Abs(transform.localPosition.y - _pompier.transform.localPosition.y) < 600 && !exploded) {
					
					if (!detect) {
						if (!UnityEngine.Sounds.snd_mob4_detect.isPlaying) {
							UnityEngine.Sounds.snd_mob4_detect.Play();
						}
						
						detect = true;
					}
					
					// Within a 250 by 100 box the fuse is lit once. The value 0.001 only marks it
					// as started.
					if (Mathf.Abs(transform.localPosition.x - _pompier.transform.localPosition.x) < 250 ) {
						if (Mathf.Abs(transform.localPosition.y - _pompier.transform.localPosition.y) < 100 ) {
							if (timeExplode==0) {
								timeExplode = 0.001f;
							}
						}
					}
					
					// Chases at ratioEnnemiSpeed * 0.7 using world positions, with flip 1 while
					// moving left.
					if (_pompier.transform.position.x < transform.position.x) {
						GetComponent<Rigidbody>().velocity = new Vector3(-_speed, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
						flip = 1;
					}
					
					if (_pompier.transform.position.x > transform.position.x) {
						GetComponent<Rigidbody>().velocity = new Vector3(_speed, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
						flip = -1;
					}
					
					return;
				}
			}
		}
		
		GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
		
		detect = false;
	}
   
	public override	void Die()
    {
        Sounds.snd_mob5_kill.Play();

        GameManager.GiveBonus(transform.position, Config.bonuses.bomber);

        GameManager.Instance.bomberExtinguish++;

		Destroy(gameObject);
    }

    public override void OnGoutteHit(Goutte goutte)
    {
        // Each drop takes 0.05 from a life of 1, so the enemy dies after about twenty hits. Drops
        // only push it and trickle while life is above 0.
        if (life > 0) {
			life -= 0.05f;
			if (life < 0) {
				life = 0;
				// Destroy is deferred, so the push and ruisselle below still run on the killing
				// hit.
				Die();
			}
			
			if (goutte.vel.x > 0) {
				GetComponent<Rigidbody>().velocity = new Vector3(1.5f, GetComponent<Rigidbody>().velocity.y, 0);
			} else {
				GetComponent<Rigidbody>().velocity = new Vector3(-1.5f, GetComponent<Rigidbody>().velocity.y, 0);
			}
			
			goutte.ruisselle();
		}
    }
	
	void OnCollisionEnter(Collision collision) {
		col(collision);
	}
	
	void OnCollisionStay(Collision collision) {
		col(collision);
	}
	
	void col(Collision collision) {
		// Make sure the enemy is not on the ground
        bool _onGround = false;
        for (int i = 0; i < collision.contacts.Length; i ++) {
            // _onGround becomes true when any contact point is at or above the pivot height,
            // meaning a side or top hit.
            if (collision.contacts[i].point.y >= transform.position.y) {
                _onGround = true;
            }
        }

        // If something is occuring, we do a little jump
        if (_onGround) {
            // Unlike the hop in Ennemi2, this jump with vertical speed 3 keeps the current
            // horizontal speed.
            if (collision.impactForceSum.x != 0) {
				if (footCollider.isTouch) {
               		GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, 3F, GetComponent<Rigidbody>().velocity.z);
				}
            }
        }
	}
}
