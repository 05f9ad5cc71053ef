/*
 * Enemy that keeps a shooting distance from the player. setEnnemi, called from Start, puts it
 * under the game panel and loads its Spine skeleton. While the game runs, Update hides it outside
 * the camera zone and calls collisionPompier to steer and shoot. Update also counts down the shot
 * timer and returns a finished shoot animation to walk. Water drops take life until Die plays a
 * sound, gives a bonus, bumps a counter and destroys the object.
 */
using UnityEngine;

public class Ennemi5 : BaseEntity
{	
	// attributs	
	public FootCollider footCollider;	
		
	public GameObject mAnim;
	
	private SkeletonAnimation spine;
	
	private float timeMort=0;
	private float life=0;
	private float timeShoot = 0;	
	private float rndDist = 0;
	private float flip = 0;
	
	void Start ()
	{		
		setEnnemi(transform.localPosition);
	}
	
	public void setEnnemi(Vector3 pos)
	{		
		transform.parent = GameManager.Instance.panelGame.transform;						
		transform.localPosition = pos;
		transform.localScale = Vector3.one;
		flip = 1.0f;		
		life = 1.0f;				
		spine = mAnim.GetComponent<SkeletonAnimation> ();
		spine.skeletonDataAsset = SpineData.Instance.dataEnnemi5;
		spine.Initialize ();			
		spine.state.SetAnimation ("walk", true);
		// rndDist lies between 0.9 and 1.1 and scales every distance band; at 1.0 the enemy
		// retreats below 300, approaches between 310 and 400 and shoots between 100 and 310.
		rndDist = 0.9f + Random.value*0.2f;
	}		
	
	void Update ()
	{	
		if(GameManager.Instance.Status != GameManager.RUNNING){
			// Only the horizontal velocity is cleared, so y and z keep their values while the game
			// is not running.
			GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
			return;
		}
		
		//OBLIGATOIRE POUR TOUS LES ENNEMI 
		Transform cam	= GameManager.mainCamera.transform;		
		// Outside the camera zone the renderer is hidden and Update returns early, so no steering,
		// shooting or timer countdown happens off-screen.
		if(Mathf.Abs(transform.position.x - cam.position.x) > GameManager.tailleZoneX ||
		   Mathf.Abs(transform.position.y - cam.position.y) > GameManager.tailleZoneY )	{
			mAnim.GetComponent<Renderer> ().enabled = false;			
			return ;
		} else {
			mAnim.GetComponent<Renderer> ().enabled = true;			
		}		
		//FIN		
		
		mAnim.transform.localScale = new Vector3(1 * flip,1,1);
		
		collisionPompier ();				
				
		if(timeMort>0){
			timeMort+=Time.deltaTime;			
		}		
		if(timeMort>=1){
			Destroy(gameObject);	
		}
		
		if(timeShoot>0){
			timeShoot-=Time.deltaTime;			
		}
		// A one-shot "shoot" animation that has played its full duration gets the looping walk
		// queued after it.
		if(spine.state.Animation.Name.Equals("shoot") && spine.state.Time >= spine.state.Animation.Duration){
			spine.state.AddAnimation("walk",true);
		}
	}
		
	
	public void collisionPompier()
	{	
		Pompier pompier = GameManager.instance.Player1;
		// Movement speed is 0.6 times the global enemy speed ratio; each branch below picks its
		// sign.
		float vitesseCourt = GameManager.Instance.ratioEnnemiSpeed * 0.6f;		
		
		float distX=(transform.localPosition.x - pompier.transform.localPosition.x);
		float distY=(transform.localPosition.y - pompier.transform.localPosition.y);
		float dist = Mathf.Sqrt(distX*distX+distY*distY);
		
		// When Common.Absi of both offsets is below 45 the player is killed and no steering or
		// shooting runs this frame.
		if(Common.Absi(distX)<45 && Common.Absi(distY)<45){
			pompier.laMort();
			return;
		}
		
		// Inside the near band the enemy moves away from the player: a player on the left gives a
		// positive x velocity.
		if (dist < 300*rndDist) {
			if (GameManager.Instance.Player1.transform.position.x < transform.position.x) {
				GetComponent<Rigidbody>().velocity = new Vector3 (vitesseCourt, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
				flip = -1.0f;
			} else if (GameManager.Instance.Player1.transform.position.x > transform.position.x) {
				GetComponent<Rigidbody>().velocity = new Vector3 (-vitesseCourt, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
				flip = 1.0f;
			}
		} else if (dist > 310*rndDist && dist < 400*rndDist) {		
			if (GameManager.Instance.Player1.transform.position.x < transform.position.x) {
				GetComponent<Rigidbody>().velocity = new Vector3 (-vitesseCourt, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
				flip = 1.0f;
			} else if (GameManager.Instance.Player1.transform.position.x > transform.position.x) {
				GetComponent<Rigidbody>().velocity = new Vector3 (vitesseCourt, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
				flip = -1.0f;
			}
		} else {
			GetComponent<Rigidbody>().velocity = new Vector3 (0, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
		}
			
		// In the shooting band the enemy turns to face the player, overriding the flip chosen
		// while moving.
		if(dist < 310*rndDist && dist > 100*rndDist){
			if (GameManager.Instance.Player1.transform.position.x < transform.position.x) {			
				flip = 1.0f;
			} else if (GameManager.Instance.Player1.transform.position.x > transform.position.x) {			
				flip = -1.0f;
			}
		
			if(timeShoot<=0){
				// Update lowers timeShoot by deltaTime, so a reset to 1 allows about one shot per
				// second.
				timeShoot = 1;			
				spine.state.AddAnimation("shoot", false);
				Sounds.snd_mob5_shoot.Play();
				if(transform.position.x < GameManager.Instance.Player1.transform.position.x){					
					GameManager.newProjectile(transform.localPosition.x , transform.localPosition.y, 45f, 470.0f);
				}else{
					GameManager.newProjectile(transform.localPosition.x , transform.localPosition.y, 135f, 470.0f);
				}
			}
		}
	}
	
	// quand l'ennemi meurt
	public override void Die()
	{		
		Sounds.snd_mob5_kill.Play();
		
		GameManager.GiveBonus (transform.position, Config.bonuses.thrower, false) ;							
		GameManager.Instance.throwerExtinguish ++;
		
		// destroy
		Destroy (gameObject);
	}
	
	// quand se fait toucher par une goutte d'eau
	public override void OnGoutteHit(Goutte goutte)
	{
		// Die runs only once life falls below zero, so at least ten hits of 0.1 are needed from
		// the starting 1.0.
		if(life>0){
			life-=0.1f;			
			if(life<0){	life=0;	Die();	}
			
			// Knocks the enemy 1.5 in the drop's horizontal direction and zeroes z velocity;
			// Destroy is deferred by Unity, so this still runs on the dying frame.
			if(goutte.GetComponent<Goutte>().vel.x>0){
				GetComponent<Rigidbody>().velocity = new Vector3(1.5f,GetComponent<Rigidbody>().velocity.y,0);
			}else{
				GetComponent<Rigidbody>().velocity = new Vector3(-1.5f,GetComponent<Rigidbody>().velocity.y,0);
			}		
			goutte.ruisselle();
		}
	}
	
	/// <summary>
	/// Enter and stay both go through col, so the hop check repeats on every frame of contact.
	/// </summary>
	void OnCollisionEnter(Collision collision){
		col(collision);
	}
	
	void OnCollisionStay(Collision collision){
		col(collision);
	}
	
	/// <summary>
	/// A contact at or above the enemy's pivot with a nonzero x impact force while the feet are
	/// grounded sets y velocity to 3, making it hop.
	/// </summary>
	void col(Collision collision){
		bool isTouchBot = false;
		for(int i=0;i<collision.contacts.Length;i++){			
			if(collision.contacts[i].point.y >= transform.position.y){
				isTouchBot = true;
			}
		}
		
		if(isTouchBot){
			if(collision.impactForceSum.x!=0 && footCollider.isTouch){			
				GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x,3,GetComponent<Rigidbody>().velocity.z);
			}
		}
	}

	
		
}
