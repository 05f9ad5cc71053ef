/*
 * Drives a patrolling enemy that leaves fire behind it while lit and can be squashed by the player
 * once water has put it out. setEnnemi records the patrol start and resets life. Update stops,
 * hides or moves the enemy, spawns Fire objects on free 50-unit spots, checks contact with the
 * player, runs the squash timer and relights the enemy after seven seconds. OnGoutteHit drains
 * life and shows the arrow sprite when the enemy goes out, and Die pays the crawler bonus.
 */
using UnityEngine;

public class Ennemi3 : BaseEntity
{
	float timeSpawnFeu = 0;
    public UISprite 				spriteFleche;
	float							flip = 0;
	public GameObject 				mAnim;
	float 							life;
	
	/// <summary>
	/// Stays at zero until the player squashes the enemy. It then counts up, and Die runs once it
	/// reaches 1.
	/// </summary>
	float							timeMort;
	
	bool							dead;
	
	float							startX;
	public float 					moveX;
	
	SkeletonAnimation				spine;
	
	/// <summary>
	/// Seconds spent extinguished; at 7 the enemy relights.
	/// </summary>
	float							timeRallume;
	/// <summary>
	/// Swings between 1 and -1 and drives the blinking warning before relighting.
	/// </summary>
	float							timeBlinkRallume;
	
	
	public void setEnnemi(Vector3 pos, float mX) {
		// The patrol is anchored at the current local position.
		startX = transform.localPosition.x;
		
		moveX = mX;
		
		flip = 1;
		life = 1;
		
		// Attach to our material
		spine = mAnim.GetComponent<SkeletonAnimation>();
		spine.skeletonDataAsset = SpineData.Instance.dataEnnemi3;
		spine.Initialize();
		
		spine.state.SetAnimation("walk", true);
		
		spriteFleche.gameObject.SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	public void Update () {
		
		if (GameManager.Instance.Status != GameManager.RUNNING) {
			GetComponent<Rigidbody>().velocity = new Vector3(0,GetComponent<Rigidbody>().velocity.y,GetComponent<Rigidbody>().velocity.z);
			return;
		}
		
		// A patrol width of zero falls back to 2 blocks.
		if (moveX == 0) {
			moveX = 2;
		}
		
		GetComponent<Rigidbody>().velocity = new Vector3(0,GetComponent<Rigidbody>().velocity.y,GetComponent<Rigidbody>().velocity.z);
		
		Vector3 c = GameManager.mainCamera.transform.position;
		
		if (Mathf.Abs(transform.position.x - c.x) > GameManager.tailleZoneX ||
			Mathf.Abs(transform.position.y - c.y) > GameManager.tailleZoneY) {
			mAnim.GetComponent<Renderer>().enabled = false;
			return;
		} else {
			mAnim.GetComponent<Renderer>().enabled = true;
		}
		

		// time to spawn fire
		timeSpawnFeu -= Time.deltaTime;
		// The timer restarts only when a fire is placed. If the spot is taken, the check repeats
		// next frame.
		if (timeSpawnFeu <= 0 && life > 0 && !dead) {
						
			bool used = false;
			
			// The fire spot is the enemy's position snapped by RoundTo with step 50. Any BaseType
			// 1 entity within 50 units of that spot counts as occupying it.
			float posFireX = Common.RoundTo(transform.localPosition.x - 2, 50);
			float posFireY = Common.RoundTo(transform.localPosition.y + 2, 50);
			
			ListOf<BaseEntity> ennemies = GameManager.ennemies;
			for (int i = 0; i < ennemies.Count; i++) {
				BaseEntity ennemi = ennemies[i];
				if (ennemi != null && ennemi.BaseType == 1) {
					Vector3 p = ennemi.transform.localPosition;
					
					if (Common.Absi(p.x - posFireX) < 50 && Common.Absi(p.y - posFireY) < 50) {
						used = true;
						break;
					}
				}
			}
			
			// spawn position selon enemy
			if (!used) {
				timeSpawnFeu = 0.1f;
				GameObject fire = Fire.create().gameObject;
				fire.transform.localPosition = new Vector3(posFireX, posFireY, 0);
				Ennemi1 _eFire = fire.GetComponent<Ennemi1>();
				_eFire.giveNothing = true;
				GameManager.AddEnnemie(_eFire);
				
				Sounds.snd_mob3_detect.Play();
			}
		}
		
		

		
		// X motion
		if (moveX > 0) {
			// With moveX > 0 the enemy patrols between startX and startX + moveX * tailleBlocs.
			// With moveX < 0 the same span lies to the left.
			if (transform.localPosition.x > startX + moveX * GameManager.Instance.tailleBlocs) {
				flip = -1;
			}
			
			if (transform.localPosition.x < startX) {
				flip = 1;
			}
		} else if (moveX < 0) {
			if (transform.localPosition.x < startX + moveX * GameManager.Instance.tailleBlocs) {
				flip = 1;
			}
			
			if (transform.localPosition.x > startX) {
				flip = -1;
			}
		}
		
        
        // Once squashing has started, the enemy stands still.
        if (timeMort == 0)
            // Real motion
            GetComponent<Rigidbody>().velocity = new Vector3(GameManager.Instance.ratioEnnemiSpeed * 0.5f * flip, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
        else
            GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
		
		// Real flipping
		mAnim.transform.localScale = new Vector3(1 * -flip,1,1);
		
		// player position
		Pompier _pompier = GameManager.Instance.Player1;
		Vector3 _pompierPosPlayer = _pompier.transform.localPosition;
		
		// Killing check
		if (Mathf.Abs(transform.localPosition.x - _pompierPosPlayer.x) < 50) {
			if (Mathf.Abs(transform.localPosition.y - _pompierPosPlayer.y) < 50 && life>0) {
				_pompier.laMort();
			}
		}
		
		// Ecraser la bouse
		if (Mathf.Abs(transform.localPosition.x - _pompierPosPlayer.x) < 50) {
			// If the enemy is extinguished and the player falls faster than 0.2 inside a 50 by 30
			// box, the squash starts once: timeMort begins and the player bounces up with speed 2.
			if (Mathf.Abs(transform.localPosition.y - _pompierPosPlayer.y) < 30 && life<=0) {
				if (_pompier.GetComponent<Rigidbody>().velocity.y<-0.2f && timeMort==0) {
					spine.state.SetAnimation("ecraser", false);
					Sounds.snd_mob3_kill.Play();
					spriteFleche.gameObject.SetActiveRecursively(false);
					
					if (timeMort == 0) {
						timeMort = 0.01f;
					}
					
					_pompier.GetComponent<Rigidbody>().velocity = new Vector3(_pompier.GetComponent<Rigidbody>().velocity.x, 2, 0);
				}
			}
		}
		
		if (timeMort>0) {
			timeMort+= Time.deltaTime;
		}
		
		// This is reached about 0.99 seconds after the squash.
		if (!dead && timeMort>=1) {
			Die();
		}
		
		// At 15 units per second the value falls from 1 past -1 and resets, so its sign alternates
		// roughly every 1/15 second.
		timeBlinkRallume -= 15*Time.deltaTime;
		
		while (timeBlinkRallume < -1) {
			timeBlinkRallume = 1;
		}
		
		
		
		// Between 6 and 7 seconds the animation alternates between lit and extinguished as a
		// warning. Past 7 the enemy relights with full life.
		if (!dead && life<=0 && timeMort==0) {
			timeRallume += Time.deltaTime;
			
			if (timeRallume > 7) {
				spine.state.SetAnimation("walk", true);
				spriteFleche.gameObject.SetActiveRecursively(false);
				
				life = 1;
				
				timeRallume = 0;
			}
			
			if (timeRallume>6 && timeRallume<7) {
				if (timeBlinkRallume > 0) {
					if (!spine.state.Animation.Name.Equals("walk")) {
						spine.state.SetAnimation("walk", true);
					}
				} else {
					if (!spine.state.Animation.Name.Equals("walk-eteint")) {
						spine.state.SetAnimation("walk-eteint", true);
					}
				}
			}
		}
	}
	
	public override void Die()
    {
        GameManager.GiveBonus(transform.position, Config.bonuses.crawler);

        GameManager.Instance.slimeExtinguish++;

		Destroy(gameObject);
		
		// dead guards the rest of this frame's Update, because Destroy only takes effect after the
		// current frame.
		dead = true;
    }

    public override void OnGoutteHit(Goutte goutte)
    {
        if (life > 0) {
			// Each drop takes 0.1, so about ten hits put the enemy out. After that the arrow
			// sprite shows, and further drops only push it.
			life -= 0.1f;
			if (life <= 0) {
				life = 0;
				spine.state.SetAnimation("walk-eteint", true);
				spriteFleche.gameObject.SetActiveRecursively(true);
			}
		}
		
		if (goutte.vel.x > 0) {
			GetComponent<Rigidbody>().velocity = new Vector3(1.5f, GetComponent<Rigidbody>().velocity.y, 0);
		} else {
			GetComponent<Rigidbody>().velocity = new Vector3(-1.5f, GetComponent<Rigidbody>().velocity.y, 0);
		}
		
		goutte.ruisselle();
    }
}
