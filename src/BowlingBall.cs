/*
 * Drives a player-controlled ball through its rigidbody. FixedUpdate turns camera-relative input
 * into torque, adds sideways force when a raccoon rider is attached, and records the ball's height
 * above the terrain. Update spends the held pickup item when space is pressed and counts down the
 * trail. LateUpdate picks the rolling sound from that height and from speed, and pins the ball in
 * place while it is frozen. Pickup effects run as coroutines, and scaleToNormal sets the shared
 * stopScaling flag so that running scaleUp and scaleDown loops exit.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BowlingBall : MonoBehaviour {
	/// <summary>
	/// Set only by the first ball to wake, so later instances never replace it.
	/// </summary>
	public static BowlingBall instance;
	/// <summary>
	/// Start copies this into maxAngularVelocity, so it caps spin in radians per second rather than
	/// linear speed.
	/// </summary>
	public int maxSpeed = 10;
	public float trailTimeSec = 1f;
	public Projector shadowProjector;
	public Transform groundParticles;
	public bool inputActive = true;
	
	//Pickups
	public ParticleEmitter pickupParticleEmitter;
	public ParticleEmitter wobblyParticleEmitter;
	public ParticleEmitter drunkParticleEmitter;
	public GameObject explosionPrefab;
	public GameObject hoverParticlePrefab;
	
	//Explosion Data
	private float explosionPower = 390.0f;
	/// <summary>
	/// Used both as the OverlapSphere search radius and as the AddExplosionForce falloff radius.
	/// </summary>
	private float explosionRadius = 10.0f;
	
	//Control
	public int controlDirection = 1;
	public float torqueForce = 1;
	
	//Local
	private float trailTimer = 0;
	private TrailRenderer trailRenderer;
	/// <summary>
	/// Counts overlapping emitPickupParticle runs so that only the last one to finish turns the
	/// emitter off.
	/// </summary>
	private int emitterCount = 0;
	
	//Scale Time
	private float scaleSpeedSecs = 1;
	/// <summary>
	/// While true, the scaleUp and scaleDown loops exit at their next check.
	/// </summary>
	private bool stopScaling = false;
	/// <summary>
	/// Captured in Start, so Start must run before scaleBall or scaleToNormal read it.
	/// </summary>
	private float shadowStartSize;
	
	//GroundType
	[HideInInspector]
	public float distanceFromGround;
	
	//Audio
	public GameAudio audioRoll1;
	public GameAudio audioRoll2;
	public GameAudio audioRoll3;
	public GameAudio audioAir;
	public GameAudio audioHit;
	public bool rollSoundOn = true;
	private GameAudio currentRollAudio;
	
	//Pool
	public bool freezeBall = false;
	public Vector3 freezePos;
	
	public RaccoonFly raccoon;
	
	public GameObject jumpAudio;
	public GameObject speedUpAudio;
	
	public void Awake() {
		if(!instance)
			instance = this;
	}
	
	// Use this for initialization
	public void Start () {
		// Without this cap, the torque added every physics step would keep raising the spin
		// without limit.
		rigidbody.maxAngularVelocity = maxSpeed;
		trailRenderer = (TrailRenderer)this.gameObject.GetComponent(typeof(TrailRenderer));
		shadowStartSize = shadowProjector.orthographicSize;
	}
	
	public void FixedUpdate () {
		if(inputActive && !freezeBall){ 
			
			Vector3 direction = (transform.position - Camera.main.transform.position).normalized;
			// Torque about the camera-to-ball axis rolls the ball sideways; setting
			// controlDirection to -1 inverts steering.
			Vector3 inputTurnForward = direction * Input.GetAxis("Horizontal") * (torqueForce * -1 * controlDirection);
			
			// The camera position minus the point one unit to its right gives its left axis, and
			// multiplying by -torqueForce flips that to the right axis. Torque about the right
			// axis keeps rolling the ball forward even with no input.
			Vector3 torqueUp = (Camera.main.transform.position - Camera.main.transform.TransformPoint(Vector3.right)).normalized * (torqueForce * -1);
			
			
			// VelocityChange ignores mass and is added every step, so spin grows until it hits
			// maxAngularVelocity.
			rigidbody.AddTorque(torqueUp+inputTurnForward, ForceMode.VelocityChange);
		}
		
		//Raccoon Movement
		if(raccoon)
		{
			// This resolves to the camera's right axis, so horizontal input pushes the ball
			// straight sideways, even while input is inactive.
			Vector3 raccoonDirection = (Camera.main.transform.position - Camera.main.transform.TransformPoint(Vector3.left)).normalized * Input.GetAxis("Horizontal") * 20;
			
			rigidbody.AddForce(raccoonDirection, ForceMode.Acceleration);
			
			raccoon.AnimateDirection(Input.GetAxis("Horizontal"));
		}
		
		// Computed every physics step; LateUpdate treats anything above 0.5 as airborne.
		distanceFromGround = transform.position.y - LevelTerrain.SampleHeight(transform.position);
	}
	
	public void Update(){
		
		//Input
		if(Time.timeScale > 0 && Input.GetKeyDown("space") && inputActive)
		{
			// If no case matches, nothing is used, but RemovePickupItem below still runs.
			switch(PlayerData.playerActionItem)
			{
				case (int)ePickupItems.ITEM_BOMB: //Explosion
					explosionForce(rigidbody.position);
					PlayerData.usePickupCount++;
					break;
				case (int)ePickupItems.ITEM_SCALE: //Scale
					// Data[0] is the scale factor and data[1] is how many seconds it holds.
					StartCoroutine(scaleBall(PlayerData.playerActionItemData[0], PlayerData.playerActionItemData[1]));
					PlayerData.usePickupCount++;									
					break;
				case (int)ePickupItems.ITEM_HOVER: //Hover
					ballHover(PlayerData.playerActionItemData[0]);
					PlayerData.usePickupCount++;									
					break;
				case (int)ePickupItems.ITEM_SPEEDUP: //Speed Boost
					StartCoroutine(speedBoost());
					PlayerData.usePickupCount++;									
					break;
				case (int)ePickupItems.ITEM_JUMP: //Jump
					StartCoroutine(ballJump());
					PlayerData.usePickupCount++;									
					break;
			}
			
			PlayerData.RemovePickupItem();
		}
		
		if(trailTimer > 0)
		{
			trailTimer -= Time.deltaTime;
			
			if(trailTimer <= 0)
				trailRenderer.enabled = false;
		}
	}

	public void LateUpdate(){
		if(Time.timeScale > 0 && rollSoundOn){
			//Update Roll Audio
			float velocitySq = rigidbody.velocity.sqrMagnitude;
			
			// The thresholds compare squared speed: 90 is about 9.5 units/s and 50 is about 7.1.
			// For example, a speed of 8 gives 64, which selects audioRoll2.
			if(distanceFromGround > 0.5f)
				SetRollAudio(audioAir);
			else if(velocitySq > 90)
				SetRollAudio(audioRoll3);
			else if(velocitySq > 50)
				SetRollAudio(audioRoll2);
			else
				SetRollAudio(audioRoll1);
		}
		
		// Runs after physics each frame, so the ball is drawn at freezePos even though the
		// rigidbody still moves.
		if(freezeBall)
			transform.position = freezePos;
	}
	
	public void OnCollisionEnter (Collision collision) {
	  if(!freezeBall)
	  {
		  if(collision.gameObject.tag == "Terrain"){
			// A squared value of 130 corresponds to an impact speed of about 11.4 units/s.
			if(collision.relativeVelocity.sqrMagnitude > 130)
			{
				//Spawn particles on ground
				groundParticles.position = collision.contacts[0].point;
				groundParticles.particleEmitter.Emit();
				
				//Make Sound
				if(GameManager.GetInstance().GetSoundEffects())
					audioHit.audio.Play();								
			}
			
			
			//Tell the Character that fell on the ground
			if(raccoon)
				raccoon.StartCoroutine(raccoon.HitGround());
		  }
	  }
	}
	
	public void explosionForce(Vector3 explosionPos){
	
		// Colliders are gathered before the prefab spawns. The ball's own collider is inside the
		// sphere, so the ball is pushed too.
		Collider[] colliders = Physics.OverlapSphere (explosionPos, explosionRadius); 
		
		//Instantiate Explosion
		GameObject tempExplosion = (GameObject)Instantiate(explosionPrefab, transform.position, Quaternion.identity);		
		
		//Play sound
		if(tempExplosion.audio && GameManager.GetInstance().GetSoundEffects())
			tempExplosion.audio.Play();
		
		//Apply Forces	
		foreach (Collider hit in colliders){ 
			// Skips colliders destroyed since the query ran.
			if (!hit) 
				continue; 
			if (hit.rigidbody){ 
				// The upward modifier of 3 lifts hit bodies as well as pushing them outward.
				hit.rigidbody.AddExplosionForce (explosionPower, explosionPos, explosionRadius, 3.0f); 
			
				//Knock pin down if needed
				BowlingPin tempPin = (BowlingPin)hit.gameObject.GetComponent("BowlingPin");
				
				// Only pins record the explosion, keyed by their pin set's id.
				if(tempPin)
					PlayerData.SetExplosionUsed(tempPin.pinSetScript.setId);
			}
		}
	}
	
	/// <summary>
	/// For example, with scaleSize 0.5 and shadowStartSize 4, the shadow target is 2: the ball
	/// shrinks, and after scaleTime seconds it grows back to 1. The wait starts at once, not after
	/// the shrink finishes.
	/// </summary>
	public IEnumerator scaleBall(float scaleSize, float scaleTime) {		
	
		//Scale Speed
		float shadowTargetSize = shadowStartSize * scaleSize;
		
		// A scaleSize of exactly 1 starts scaleUp, whose loop ends immediately.
		if(scaleSize < 1)
			StartCoroutine(scaleDown(scaleSize, shadowTargetSize));
		else
			StartCoroutine(scaleUp(scaleSize, shadowTargetSize));
			
		//Wait
		yield return new WaitForSeconds(scaleTime);
		
		//Restore to previous Size				
		if(scaleSize < 1)
			StartCoroutine(scaleUp(1, shadowStartSize));
		else
			StartCoroutine(scaleDown(1, shadowStartSize));
	}
	 
    public IEnumerator scaleToNormal(){ 
    	stopScaling = true;
    	
    	float scaleSpeedMod = 1f;
    	    	
        // Because i starts at 0, the first frame changes nothing. Each later step lerps from the
        // current value, easing toward 1 over about a second before the values snap.
        for(float i = 0.0f; i < 1.0f;) { 
            transform.localScale = Vector3.Lerp(transform.localScale,new Vector3(1,1,1),i);
            shadowProjector.orthographicSize = Mathf.Lerp(shadowProjector.orthographicSize, shadowStartSize, i);
            
            yield return null; 
            i += Time.deltaTime * scaleSpeedMod; 
        } 
           
        transform.localScale = new Vector3(1,1,1);
        shadowProjector.orthographicSize = shadowStartSize;
        
        // Clearing the flag lets later scale coroutines run, including a restore that a scaleBall
        // still waiting will start afterward.
        stopScaling = false;
    } 
    
    public IEnumerator scaleDown(float targetScale, float shadowTargetSize) { 

    	float t = 0;

        // Only x is compared. Lerp clamps t, so once t reaches 1 (after scaleSpeedSecs) the scale
        // equals the target and the loop ends.
        while(transform.localScale.x > targetScale && !stopScaling) { 

            transform.localScale = Vector3.Lerp(transform.localScale,new Vector3(targetScale , targetScale, targetScale),t);
            shadowProjector.orthographicSize = Mathf.Lerp(shadowProjector.orthographicSize, shadowTargetSize, t);
            
        	t += Time.deltaTime/scaleSpeedSecs;
            
            yield return null; 
        } 
    } 
    
    public IEnumerator scaleUp(float targetScale, float shadowTargetSize) { 

    	float t = 0;

        // This mirrors scaleDown, growing toward the target instead.
        while(transform.localScale.x < targetScale && !stopScaling) { 
            transform.localScale = Vector3.Lerp(transform.localScale,new Vector3(targetScale , targetScale, targetScale),t);
            shadowProjector.orthographicSize = Mathf.Lerp(shadowProjector.orthographicSize, shadowTargetSize, t);
            
        	t += Time.deltaTime/scaleSpeedSecs;
            
            yield return null; 
        } 
    }
     
    public IEnumerator activateInput(float delay) {      
		//Wait
		yield return new WaitForSeconds(delay);
		
		//Activate
		inputActive = true;
	}
	
	/// <summary>
	/// Calling this again restarts the countdown. It also starts the camera's motion blur for the
	/// same duration.
	/// </summary>
	public void activateTrail(){
		trailRenderer.enabled = true;
		trailTimer = trailTimeSec;
		
		BallFollowCamera.instance.StartCoroutine(BallFollowCamera.instance.ActivateMotionBlur(trailTimeSec, 0.5f));
	}
	
	public IEnumerator emitPickupParticle(){
		pickupParticleEmitter.emit = true;
		emitterCount++;
		
		yield return new WaitForSeconds(1);
		
		emitterCount--;
		
		// For example, two pickups 0.5 s apart raise the count to 2; the first to end leaves 1,
		// and the second turns the emitter off.
		if(emitterCount <= 0)
		{
			pickupParticleEmitter.emit = false;
			emitterCount = 0;
		}
	}
	
	/// <summary>
	/// There is no counter here, so with overlapping calls the earliest to finish turns the emitter
	/// off.
	/// </summary>
	public IEnumerator emitWobblyParticle(float emitTime){
		wobblyParticleEmitter.emit = true;
		yield return new WaitForSeconds(emitTime);
		
		wobblyParticleEmitter.emit = false;
	}
	
	public IEnumerator emitDrunkParticle(float emitTime){
		drunkParticleEmitter.emit = true;
		yield return new WaitForSeconds(emitTime);
		
		drunkParticleEmitter.emit = false;
	}
	
	public void PauseAudio(bool pause){
		
		// Passing false does nothing. While timeScale is above zero and rollSoundOn is true, the
		// next LateUpdate finds the clip not playing and fades it up again.
		if(pause && currentRollAudio)
		{
			currentRollAudio.audio.Pause();
		}
	}
	
	public void StopAudio (bool stop){
		
		if(stop)
		{
			if(currentRollAudio)
				currentRollAudio.audio.Pause();
			rollSoundOn = false;
		}
		else
		{	//Resume roll sound
			rollSoundOn = true;				
		}
	}
	
	/// <summary>
	/// rollSoundOn is left unchanged, so LateUpdate may start a roll clip again.
	/// </summary>
	public void StopAllSounds(){
		audioRoll1.audio.Stop();
		audioRoll2.audio.Stop();
		audioRoll3.audio.Stop();
		audioAir.audio.Stop();
		audioHit.audio.Stop();
	}
	
	private void SetRollAudio(GameAudio nextAudio){
		
		// The same clip is faded up again if it has stopped playing.
		if(currentRollAudio != nextAudio || !nextAudio.audio.isPlaying){				
			GameAudio oldAudio = currentRollAudio;
			
			currentRollAudio = nextAudio;
			
			if(oldAudio)
				oldAudio.FadeOut();
				
			currentRollAudio.FadeUp();
		}
	}
	
	//Hide Ball removing collisions 
	public void FreezeBall(bool freeze, Vector3 pos){
		freezeBall = freeze;
		freezePos = pos;
		
		// Only visibility and position are changed here.
		renderer.enabled = freezeBall != true;
	}
	
	private void ballHover(float hoverTime)
	{
		//Instantiate Hover partcile
		GameObject tempObj = (GameObject)Instantiate(hoverParticlePrefab);
		// Parenting keeps the effect on the ball, and its script receives the hover duration.
		tempObj.transform.parent = transform;
		
		tempObj.transform.localPosition = new Vector3(0,0,0);
		
		BallHoverParticle hoverScript = (BallHoverParticle)tempObj.GetComponent("BallHoverParticle");
		hoverScript.hoverTime = hoverTime;
	}
	
	private IEnumerator speedBoost(){
		Vector3 forward = Camera.main.transform.TransformDirection(Vector3.forward);
		// Adds 35 units/s along the camera's forward axis, including its vertical part, regardless
		// of mass.
		rigidbody.AddForce(forward * 35, ForceMode.VelocityChange);
		this.activateTrail();
		
		//Sound
		if(GameManager.GetInstance().GetSoundEffects())
		{
			GameObject tempObj = (GameObject)Instantiate(speedUpAudio, transform.position, Quaternion.identity);
			
			// The sound object is destroyed after 3 s; with sound effects off the coroutine ends
			// at once.
			yield return new WaitForSeconds(3.0f);
			
			Destroy(tempObj);
		}
	}
	
	private IEnumerator ballJump(){
		Vector3 forward = Camera.main.transform.TransformDirection(Vector3.forward);
		// For example, a camera looking down with y at -0.3 gives +0.45, and multiplying by 10
		// yields an upward push of 4.5 units/s plus the horizontal push.
		forward.y = forward.y * -1 * 1.5f;
		rigidbody.AddForce(forward * 10, ForceMode.VelocityChange);
		this.activateTrail();
		
		//Sound
		if(GameManager.GetInstance().GetSoundEffects())
		{
			GameObject tempObj = (GameObject)Instantiate(jumpAudio, transform.position, Quaternion.identity);
			
			yield return new WaitForSeconds(3.0f);
			
			Destroy(tempObj);
		}
	}
}
