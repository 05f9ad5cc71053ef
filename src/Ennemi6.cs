/*
 * Enemy that moves between floor and ceiling on a thread, driven by a state machine over the
 * ACTION_* values. setEnnemi starts it falling, and OnActivate forces an upward raycast to begin a
 * climb. On the ground it follows the player or crawls around its spawn x. After climbing, a
 * downward-facing contact in col leaves it idle on the ceiling, from where it follows the player
 * and drops when CanFall sees them below. spriteString is scaled between stringTop and
 * stringBottom to draw the thread, and canRay throttles every raycast.
 */
using UnityEngine;

public class Ennemi6 : BaseEntity
{	
	// attributs	
	public GameObject mAnim;
	public FootCollider footCollider;	
	public UISprite spriteString;
	
	// constants
	const int ACTION_CLIMBING = 0;
	const int ACTION_FALLING = 1;
	const int ACTION_IDLE_DOWN = 2;
	const int ACTION_IDLE_UP = 3;
	const int ACTION_FOLLOWING_DOWN = 4;
	const int ACTION_FOLLOWING_UP = 5;
	const float SPEED_CRAWLING = 0.5f;
	const float SPEED_CLIMBING = 0.5f;
	/// <summary>
	/// Each canRay counter allows a real raycast on every sixth call.
	/// </summary>
	const int RAY_THRESHOLD = 6;

	// variables
	private int[] rayTick;	
	private int action;	
	private float speed_crawling;
	private float speed_climbing;	
	private float crawlingTime;
	/// <summary>
	/// Seconds the enemy keeps following after the player leaves range; rolled between 0.5 and 3 at
	/// setup and on every Fall.
	/// </summary>
	private float followMinTime;
	private float stringTop;
	private float stringBottom;
	private float life;
	private float flip;
	private SkeletonAnimation skeleton;
	private float startX;
	private float maxDistX;
	private RaycastHit hit;
	private Ray ray;
	
	public void setEnnemi(Vector3 pos)
	{
		// ray and hit are shared by Climb, CanFall and HasAnchor, and each one sets origin and
		// direction before casting.
		ray = new Ray(Vector3.zero, Vector3.zero);			
		hit = new RaycastHit();	
		rayTick = new int[3];
		
		// Resets the thread's y scale to 1, the value Fall also uses when the enemy drops.
		spriteString.transform.localScale = new Vector3(spriteString.transform.localScale.x,1,1);
				
		transform.parent = GameManager.Instance.panelGame.transform;						
		transform.localScale = Vector3.one;
		transform.localPosition = pos;		
	
		// Idle crawling turns back once it gets more than maxDistX from this spawn x.
		startX = pos.x;
		maxDistX = 100;
				
		flip = 1.0f;		
		life = 1f;
		followMinTime = Random.Range (0.5f, 3f);		
		// The enemy starts with gravity on in the falling state; the first ground contact in
		// Update picks following or idle.
		action = ACTION_FALLING;
		GetComponent<Rigidbody>().useGravity = true;
		skeleton = mAnim.GetComponent<SkeletonAnimation>();
		skeleton.skeletonDataAsset = SpineData.Instance.dataEnnemi6;
		skeleton.Initialize();
		skeleton.state.SetAnimation("fall", true);
	}
	
	// lorsque l'ennemi entre dans la zone du joueur
	public override void OnActivate () {		
		// force bypasses the canRay throttle so the upward ray is cast at once; if it hits
		// nothing, the current action stays.
		Climb (true);
	}	
	
	void Update ()
	{	
		if(GameManager.Instance.Status != GameManager.RUNNING){
			// Clears the whole velocity each frame, so a paused enemy does not drift or fall.
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			return;
		}
		
		// This visibility check does not return, so the state machine keeps running off-screen;
		// the thread sprite is hidden along with the body.
		Transform cam	= GameManager.mainCamera.transform;		
		if(Mathf.Abs(transform.position.x - cam.position.x) > GameManager.tailleZoneX ||
		   Mathf.Abs(transform.position.y - cam.position.y) > GameManager.tailleZoneY )	{
			mAnim.GetComponent<Renderer> ().enabled = false;
			spriteString.enabled = false;			
		} else {
			mAnim.GetComponent<Renderer> ().enabled = true;
			spriteString.enabled = true;			
		}			
		
		Pompier pompier = GameManager.Instance.Player1;		
		if(Common.Absi(transform.localPosition.x - pompier.transform.localPosition.x)<45){
			if(Common.Absi(transform.localPosition.y - pompier.transform.localPosition.y)<45){				
				pompier.laMort();
				return;
			}
		}		
		
		float deltaX = pompier.transform.localPosition.x - transform.localPosition.x;
		float deltaY = pompier.transform.localPosition.y - transform.localPosition.y;	
		float relX = Mathf.Abs(deltaX);
		float relY = Mathf.Abs(deltaY);
		
		// Landing changes state only from falling: it follows if the player is within 200
		// horizontally or follow time remains, otherwise it goes idle.
		if(footCollider.isTouch){ // le chenille est au sol
			if(action == ACTION_FALLING){
				if(relX < 200 || followMinTime > 0){
					Follow_Down();
				}else{
					Idle_Down ();
				}
			}
		}else if(GetComponent<Rigidbody>().useGravity){ // le chenille est en chûte
			action = ACTION_FALLING;
		}
		
		if(action == ACTION_CLIMBING){
						
			// While climbing, CheckAndFall may drop the enemy onto the player; otherwise it rises
			// at SPEED_CLIMBING and the thread bottom follows its y.
			if(!CheckAndFall(deltaX, deltaY, relX, relY, pompier)){			
				GetComponent<Rigidbody>().velocity = new Vector3(0,SPEED_CLIMBING,0);	
				
				stringBottom = transform.localPosition.y;			
				// The y scale equals stringTop minus stringBottom; with top 300 and bottom 180 the
				// thread is 120 long.
				spriteString.transform.localScale = new Vector3(spriteString.transform.localScale.x,-(stringBottom - stringTop),1);
			}			
									
		}else if(action == ACTION_FOLLOWING_DOWN){
			
			// While followMinTime is positive the chase goes on even out of range; after it has
			// run out the player escaping the range sends it idle.
			if(relX > 200 || relY > 100){
				if(followMinTime<=0){					
					Idle_Down();				
				}else{
					followMinTime -= Time.deltaTime;
					// Within 25 units horizontally the facing is kept, so the enemy does not flip
					// back and forth when the player is directly above or below.
					if(relX > 25)flip = Mathf.Sign(deltaX);
					GetComponent<Rigidbody>().velocity = new Vector3(SPEED_CRAWLING*flip,GetComponent<Rigidbody>().velocity.y,0);
				}
			}else{
				followMinTime -= Time.deltaTime;
				if(relX > 25)flip = Mathf.Sign(deltaX);
				GetComponent<Rigidbody>().velocity = new Vector3(SPEED_CRAWLING*flip,GetComponent<Rigidbody>().velocity.y,0);
			}			
		
		}else if(action == ACTION_FOLLOWING_UP){
			
			if(!CheckAndFall(deltaX, deltaY, relX, relY, pompier)){
				// On the ceiling the follow range is wider than on the ground: 250 horizontally
				// and 350 vertically.
				if(relX > 250 || relY > 350){
					if(followMinTime <= 0){
						Idle_Up();
					}else{
						// HasAnchor reports true on throttled calls, so a lost ceiling is detected
						// within about six frames and then the enemy falls.
						if(!HasAnchor()){
							Fall();
						}else{
							followMinTime -= Time.deltaTime;
							if(relX > 25)flip = Mathf.Sign(deltaX);
							GetComponent<Rigidbody>().velocity = new Vector3(SPEED_CRAWLING*flip,GetComponent<Rigidbody>().velocity.y,0);
						}
					}
				}else{
					if(!HasAnchor()){
						Fall();
					}else{
						followMinTime -= Time.deltaTime;
						if(relX > 25)flip = Mathf.Sign(deltaX);
						GetComponent<Rigidbody>().velocity = new Vector3(SPEED_CRAWLING*flip,GetComponent<Rigidbody>().velocity.y,0);
					}
				}
			}	
			
		}else if(action == ACTION_IDLE_DOWN){
			// The chase range is 200 horizontally and 100 vertically. After crawlingTime runs out,
			// only Climb is tried, and the previous velocity stays as long as no ceiling is found.
			if(relX < 200 && relY < 100){ // le joueur est a portée d'ennemi
				Follow_Down();			
			}else{			
				if(crawlingTime <= 0){ // on grimpe si y'a un support			
					Climb(false);
				}else{ // sinon on rampe dans une direction			
					crawlingTime -= Time.deltaTime;										
					// With startX 500 the crawl turns left past 600 and right below 400.
					if(transform.localPosition.x - startX > maxDistX){	
						flip = -1.0f;						
					} else if(transform.localPosition.x - startX <-maxDistX) {
						flip = 1.0f;					
					}
					GetComponent<Rigidbody>().velocity = new Vector3(SPEED_CRAWLING*flip,GetComponent<Rigidbody>().velocity.y,0);
				}	
			}
			
		}else if(action == ACTION_IDLE_UP){			
			// deltaY at or below zero means the player is level with or below the enemy.
			if(deltaY <= 0 && relX < 250 && relY < 350){ // le joueur est a portée d'ennemi
				Follow_Up();
			}else{				
				CheckAndFall(deltaX, deltaY, relX, relY, pompier);							
			}			
		}
	}	
	
	// vérifie si on tombe 
	private bool CheckAndFall(float dx, float dy, float rx, float ry, Pompier fireman){		
		// A drop needs the player below, within 100 horizontally and 350 vertically, and in sight.
		// The enemy then heads toward the player with vertical velocity zeroed.
		if(dy <= 0 && rx < 100 && ry < 350 && CanFall(fireman)){			
			Fall ();
			flip = Mathf.Sign(dx);
			GetComponent<Rigidbody>().velocity = new Vector3(SPEED_CRAWLING*flip,0,0);			
			return true;
		}
		return false;
	}	
	
	private bool canRay(int index){
		// The counter cycles through 1 to 5 and then 0, returning true on every sixth call.
		rayTick[index] = (rayTick[index]+1)%RAY_THRESHOLD;		
		return rayTick[index]==0;
	}
	
	// attente en haut
	private void Idle_Up ()
	{		
		skeleton.state.SetAnimation("walk",true);	
		action = ACTION_IDLE_UP;		
		GetComponent<Rigidbody>().useGravity = false;		
		GetComponent<Rigidbody>().velocity = Vector3.zero;		
		// With followMinTime at zero, a later follow ends as soon as the player leaves range.
		followMinTime = 0;
	}
	
	// attente en bas
	private void Idle_Down(){
		skeleton.state.SetAnimation("walk",true);	
		action = ACTION_IDLE_DOWN;			
		GetComponent<Rigidbody>().useGravity = true;
		
		// Picks a random crawl direction and crawls for 3 seconds before climbing is tried.
		flip = Random.value >= 0.5f ? 1.0f : -1.0f;
		crawlingTime = 3;
		followMinTime = 0;
	}
	
	// suivre en bas
	private void Follow_Down(){
		skeleton.state.SetAnimation("walk",true);	
		action = ACTION_FOLLOWING_DOWN;
		GetComponent<Rigidbody>().useGravity = true;
	}
	
	// suivre en haut
	private void Follow_Up(){
		skeleton.state.SetAnimation("walk",true);
		action = ACTION_FOLLOWING_UP;		
		GetComponent<Rigidbody>().useGravity = false;
	}
	
	// escalade
	private bool Climb(bool force){
		if(canRay(0) || force){		
			ray.origin = transform.position;
			ray.direction = Vector3.up;		
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, 512)){
				stringBottom = transform.localPosition.y;	
				// The thread top is set 20 below the local y of the hit object's transform, not
				// below the hit point.
				stringTop = hit.transform.localPosition.y - 20f;
				spriteString.transform.localScale = new Vector3(spriteString.transform.localScale.x,-(stringBottom - stringTop),1);
				GetComponent<Rigidbody>().velocity = Vector3.zero;
				GetComponent<Rigidbody>().useGravity = false;
				action = ACTION_CLIMBING;
				followMinTime = 0;
				skeleton.state.SetAnimation("walk",true);
				return true;			
			}
		}
		return false;
	}	
		
	// verification si le pompier est visible depuis le tisserand
	private bool CanFall(Pompier fireman){		
		bool canFall = false;
		if(canRay(1)){
			ray.origin = transform.position;		
			ray.direction = (fireman.transform.position - ray.origin).normalized;		
			// The foot object is moved to Unity's built-in Ignore Raycast layer for the cast and
			// then restored, keeping it out of the sight ray. The ray must hit the player first;
			// any other object in its path blocks the drop.
			int layerTmp = footCollider.gameObject.layer;
			footCollider.gameObject.layer = 2;	
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, 1536) && hit.transform.gameObject == fireman.gameObject){			
				canFall = true;			
			}
			footCollider.gameObject.layer = layerTmp;	
		}
		return canFall;
	}
	
	// verifie si il y'a un surface au dessus du tisserand
	private bool HasAnchor(){
		if(canRay(2)){
			ray.origin = transform.position;
			ray.direction = Vector3.up;		
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, 512)){
				// The enemy counts as anchored only when a surface lies within 0.1 units above its
				// pivot.
				return hit.distance < 0.1f;
			}
			return false;
		}
		// Throttled calls assume the enemy is still anchored.
		return true;
	}
	
	// chûte
	private void Fall(){
		Sounds.snd_mob6_detect.Play();
		// Collapses the thread back to a y scale of 1 as the enemy drops.
		spriteString.transform.localScale = new Vector3(spriteString.transform.localScale.x,1,1);
		followMinTime = Random.Range (0.5f, 3f);
		action = ACTION_FALLING;
		GetComponent<Rigidbody>().useGravity = true;
		skeleton.state.SetAnimation("fall", true);
	}		
	
	// quand l'ennemi meurt
	public override void Die()
	{
		Sounds.snd_mob6_kill.Play();
		GameManager.GiveBonus (transform.position, Config.bonuses.spider, false) ;				
		GameManager.Instance.spiderExtinguish ++;
		// destroy
		Destroy (gameObject);
	}
	
	// quand se fait toucher par une goutte d'eau
	public override void OnGoutteHit(Goutte goutte)
	{
		if(life > 0){
			life -= 0.1f;			
			if(life < 0){
				Die ();
			}
			// Knockback is skipped while climbing or on the ceiling, where gravity is off.
			if(action!=ACTION_CLIMBING && action!=ACTION_FOLLOWING_UP && action!=ACTION_IDLE_UP){
				if(goutte.GetComponent<Goutte>().vel.x > 0){
					GetComponent<Rigidbody>().velocity = new Vector3(1.5f,GetComponent<Rigidbody>().velocity.y,0);
				}else{
					GetComponent<Rigidbody>().velocity = new Vector3(-1.5f,GetComponent<Rigidbody>().velocity.y,0);
				}
			}
			goutte.ruisselle();
		}
	}
	
	void OnCollisionEnter(Collision collision){
		col(collision);
	}
	
	void OnCollisionStay(Collision collision){
		col(collision);
	}
	
	/// <summary>
	/// Contacts are sorted by their normals. A normal pointing down marks a ceiling and sets the
	/// candidate thread top 20 below that contact. A normal along plus or minus x turns idle
	/// crawling toward the normal's direction. While following on the ground, a wall contact tries
	/// a throttled Climb.
	/// </summary>
	void col(Collision c){
		bool isTouchDown = false;
		bool isTouchLeft = false;
		bool isTouchRight = false;		
		float stringTopTmp = 0f;
		for(int i=0;i<c.contacts.Length;i++){			
			if(Common.ApproximatelyEquals(c.contacts[i].normal.y, -1)){
				stringTopTmp = c.contacts[i].point.y - 20;
				isTouchDown = true;
			}						
			if(Common.ApproximatelyEquals(c.contacts[i].normal.x, 1)){
				isTouchRight = true;
			}
			if(Common.ApproximatelyEquals(c.contacts[i].normal.x, -1)){
				isTouchLeft = true;
			}
		}
		
		if(isTouchLeft){
			if(action == ACTION_IDLE_DOWN)
			 	flip = -1;			
			if(action == ACTION_FOLLOWING_DOWN)
				Climb(false);	
		}
		
		if(isTouchRight){
			if(action == ACTION_IDLE_DOWN)
			 	flip = 1;
			if(action == ACTION_FOLLOWING_DOWN)
				Climb (false);
		}
		
		// Touching a ceiling while climbing ends the climb: the thread top comes from the contact
		// and the enemy idles on the ceiling.
		if(isTouchDown && action == ACTION_CLIMBING){
			stringTop = stringTopTmp;
			Idle_Up ();
		}
	}
}
