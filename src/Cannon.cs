using UnityEngine;
using System.Collections;

[System.Serializable]
public class Cannon : MonoBehaviour
{
	
	
	
	
	public float power;
	
	
	public Vector3 directionVect;
	
	
	public float maxBaseRotateAngle;
	
	
	public float maxBarrelRotateAngle;
	
	
	public float smooth;
	
	
	public float tiltAngle;
	
	
	public float extendSideAmount;
	
	
	public float extendStartYOffset;
	
	
	public Transform barrelTransform;
	public Transform targetTransform;
	public Transform baseTransform;
	
	public Transform cameraPosition;
	public Transform cameraRotate;
	
	public TrajectoryRenderer trajectoryLine;
	
	
	private bool startRotateBarrel;
	
	
	private bool ballLoaded;
	
	
	private Rigidbody ball;
	
	
	private BallFollowCamera cameraScript;
	
	
	private Vector3 baseStartEuler;
	
	
	public Texture2D guiLeftArrow;
	public Texture2D guiRightArrow;
	public Texture2D guiTopImage;
	public float guiAlpha;
	public float guiFadeDir;
	public float guiFadeSpeed;
	
	
	public RaccoonCannon raccoon;
	public bool goToRaccoonPos;
	
	public GameObject enterAudio;
	public GameObject fireAudio;
	public GameObject raccoonEnterAudio;
	public GameObject raccoonFlyAudio;
	
	public Cannon()
	{
		power = 15;
		directionVect = new Vector3(0 , 0 , 1);
		maxBaseRotateAngle = 30;
		maxBarrelRotateAngle = 45;
		smooth = 2f;
		tiltAngle = 30f;
		extendSideAmount = 1;
		extendStartYOffset = 20;
		startRotateBarrel = false;
		ballLoaded = false;
		guiAlpha = 0;
		guiFadeDir = 1;
		guiFadeSpeed = 0.5f;
		goToRaccoonPos = true;
	}
	
	public void Start()
	{
		cameraScript = (BallFollowCamera)Camera.main.GetComponent( typeof(BallFollowCamera) );
		baseStartEuler = baseTransform.rotation.eulerAngles;
		
		//pick up the raccoon attached to this cannon, if any
		raccoon = (RaccoonCannon)gameObject.GetComponent( "RaccoonCannon" );
	}
	
	//Ball has reached the end of the track
	public void OnTriggerEnter( Collider other )
	{
		if ( other.gameObject.tag == "Player" )
		{
			//prepare ball
			ball = other.gameObject.rigidbody;
			// Kinematic so the ball stays parked in the barrel until it is fired.
			ball.isKinematic = true;
			ball.position = barrelTransform.transform.position;
			
			//have BowlingBall script handle audio/input
			BowlingBall ballScript = BowlingBall.instance;
			ballScript.inputActive = false;
			ballScript.StopAudio( true );
			ballScript.StopAllSounds( );
			
			//orient barrel to face cameraScript->lookAtObject
			startRotateBarrel = true;
			
			// While aiming, the camera sits on the cannon mount and looks at the trajectory
			// marker.
			cameraScript.positionOnObject = cameraPosition.transform;
			cameraScript.lookAtObject = trajectoryLine.targetMarker;
			
			//orient camera sideways
			float y = baseTransform.eulerAngles.y + ( baseTransform.eulerAngles.y-baseStartEuler.y ) + extendStartYOffset;
			Vector3 tempV = cameraRotate.eulerAngles;
			tempV.y = y;
			cameraRotate.eulerAngles = tempV;
			
			StartCoroutine( RaccoonEnterAudio( ) );
		}
	}
	
	public IEnumerator EnterAudio( )
	{
		//combine sounds and inactive initial audio source for crowd sound effects
		if ( GameManager.GetInstance().GetSoundEffects() )
		{
			GameObject audioObject = (GameObject)Instantiate( enterAudio, transform.position, Quaternion.identity );
			yield return new WaitForSeconds( 3 );
			Destroy( audioObject );
		}
	}
	
	public IEnumerator RaccoonEnterAudio( )
	{
		//combine sounds and inactive initial audio source for crowd sound effects
		if ( raccoonEnterAudio  &&  GameManager.GetInstance().GetSoundEffects() )
		{
			GameObject audioObject = (GameObject)Instantiate( raccoonEnterAudio, transform.position, Quaternion.identity );
			yield return new WaitForSeconds( 3 );
			Destroy( audioObject );
		}
	}
	
	public IEnumerator RaccoonFlyAudio( )
	{
		//combine sounds and inactive initial audio source for crowd sound effects
		if ( raccoonFlyAudio  &&  GameManager.GetInstance().GetSoundEffects() )
		{
			GameObject audioObject = (GameObject)Instantiate( raccoonFlyAudio, transform.position, Quaternion.identity );
			yield return new WaitForSeconds( 3 );
			Destroy( audioObject );
		}
	}
	
	public IEnumerator CannonFireAudio( )
	{
		//combine sounds and inactive initial audio source for crowd sound effects
		if ( GameManager.GetInstance().GetSoundEffects() )
		{
			GameObject audioObject = (GameObject)Instantiate( fireAudio, transform.position, Quaternion.identity );
			audioObject.audio.Play( );
			yield return new WaitForSeconds( 3 );
			Destroy( audioObject );
		}
	}
	
	//keep following the raccoon until he is inside the cannon
	public IEnumerator RaccoonWait( )
	{
		while ( !raccoon.inCannon ) yield return null;
		// Once cleared, Update takes the generic branch and turns toward targetTransform.
		goToRaccoonPos = false;
	}
	
	public void Update()
	{
		//rotating into load position
		if ( startRotateBarrel )
		{
			//spin based on ball if it's a raccoon, need to know when he'll hit
			if ( raccoon  &&  goToRaccoonPos )
			{
				// Lerp factor is deltaTime*smooth*2. With smooth 2 at 60 fps it covers about 0.067
				// of the remaining angle each frame.
				barrelTransform.transform.rotation = Quaternion.Lerp( barrelTransform.transform.rotation, raccoon.matchBarrel.rotation, Time.deltaTime * smooth*2 );
				float angle = Quaternion.Angle( barrelTransform.transform.rotation, raccoon.matchBarrel.rotation );
				// Within 1 degree counts as aligned, since a lerp never exactly arrives.
				if ( angle <= 1 )
				{
					StartCoroutine( RaccoonWait( ) );
				}
			}
			//generic lerp
			else
			{
				barrelTransform.transform.rotation = Quaternion.Lerp( barrelTransform.transform.rotation, targetTransform.rotation, Time.deltaTime * smooth*2 );
				float angle = Quaternion.Angle(barrelTransform.transform.rotation, targetTransform.rotation);
				if ( angle <= 1 )
				{
					//stop lerping, open to player
					startRotateBarrel = false;
					// ballLoaded hands control to the player and shows the key hints in OnGUI.
					ballLoaded = true;
					if ( trajectoryLine ) trajectoryLine.activateTrajectory( true );
				}
			}
		}
		//player controlling the cannon
		else if ( ballLoaded )
		{
			//raw angles
			float vert = barrelTransform.transform.rotation.eulerAngles.x - (Input.GetAxis( "Vertical" )*tiltAngle);
			
			//clamp lots of junk around the circle
			vert = ClampAngle( SimplifyAngle180(vert), targetTransform.rotation.eulerAngles.x-maxBarrelRotateAngle, targetTransform.rotation.eulerAngles.x+maxBarrelRotateAngle );
			
			// Rotations from before this frame's slerp, used below to detect when movement has
			// settled.
			Quaternion oldBarrelRotation = barrelTransform.transform.rotation;
			Quaternion oldBaseRotation = baseTransform.transform.rotation;
			
			//barrel movement (vertical)
			float horz = barrelTransform.transform.rotation.eulerAngles.y;
			// Keep the barrel's current yaw and zero roll. Only the pitch changes here.
			Quaternion tempquaternion = Quaternion.Euler( vert, horz, 0 );
			barrelTransform.transform.rotation = Quaternion.Slerp( barrelTransform.transform.rotation, tempquaternion, Time.deltaTime*smooth );
			
			//base movement (horizontal)
			horz = baseTransform.transform.rotation.eulerAngles.y + Input.GetAxis( "Horizontal" )*tiltAngle;
			// Base yaw stays within maxBaseRotateAngle of its start, for example 60 to 120 for a
			// start of 90 and a limit of 30.
			horz = ClampAngle( horz, baseStartEuler.y-maxBaseRotateAngle, baseStartEuler.y+maxBaseRotateAngle );
			
			//using 0 for vertical angle here
			tempquaternion = Quaternion.Euler( 0, horz, 0 );
			baseTransform.transform.rotation = Quaternion.Slerp( baseTransform.transform.rotation, tempquaternion, Time.deltaTime*smooth );
			
			//catch the state where the movement has just ended
			//don't use ==, always rotating a little bit with near-zero averaging
			//ensures you won't get perfect match for update cycles
			float dif = 0.06f;
			// Counts as stopped when every Euler axis moved less than 0.06 degrees this frame.
			bool barrelStopped = false;
			if ( Mathf.Abs(oldBarrelRotation.eulerAngles.x-barrelTransform.eulerAngles.x) < dif  &&
				 Mathf.Abs(oldBarrelRotation.eulerAngles.y-barrelTransform.eulerAngles.y) < dif  &&
				 Mathf.Abs(oldBarrelRotation.eulerAngles.z-barrelTransform.eulerAngles.z) < dif )
			{
				barrelStopped = true;
			}
			
			bool baseStopped = false;
			if ( Mathf.Abs(oldBaseRotation.eulerAngles.x-baseTransform.eulerAngles.x) < dif  &&
				 Mathf.Abs(oldBaseRotation.eulerAngles.y-baseTransform.eulerAngles.y) < dif  &&
				 Mathf.Abs(oldBaseRotation.eulerAngles.z-baseTransform.eulerAngles.z) < dif )
			{
				baseStopped = true;
			}
			
			//audio cues (squishing metal!)
			if ( GameManager.GetInstance().GetSoundEffects() )
			{
				// The squeak loops while either axis has any input.
				if ( Input.GetAxis("Vertical") != 0  ||  Input.GetAxis("Horizontal") != 0 )
				{
					//start looping squishing sounds
					if ( !audio.isPlaying ) audio.Play( );
				}
				else if ( audio.isPlaying )
				{
					//stop looping squishing sounds
					audio.Stop( );
				}
				
				if ( barrelStopped )
				{
					//momentary pressure halt
					
					//barrel is always "faster" on stop (faster turning??), need to finish both to stop
					if ( baseStopped  &&  audio.isPlaying ) audio.Stop( );
				}
			}
			
			//move camera
			float y = baseTransform.eulerAngles.y + ( baseTransform.eulerAngles.y-baseStartEuler.y )*extendSideAmount + extendStartYOffset;
			// Same camera formula as on entry, but the base offset is scaled by extendSideAmount.
			Vector3 tempV = cameraRotate.eulerAngles;
			tempV.y = y;
			cameraRotate.eulerAngles = tempV;
			
			//fire!
			if ( Input.GetKeyDown("space") )
			{
				//release ball, and the cannon takes no more aim or fire input
				ballLoaded = false;
				ball.isKinematic = false;
				
				//throw ball!
				ball.rigidbody.AddForce( barrelTransform.transform.TransformDirection(directionVect) * power, ForceMode.VelocityChange );
				
				//back to camera (pull target out of cannon used in trajectory)
				cameraScript.positionOnObject = null;
				// Clearing both targets returns the camera to its default ball-follow mode.
				cameraScript.lookAtObject = null;
				
				//enable ball script
				BowlingBall script = (BowlingBall)ball.gameObject.GetComponent( typeof(BowlingBall) );
				// Ball input comes back only after a 0.7 second delay following launch.
				script.StartCoroutine( script.activateInput(0.7f) );
				script.StopAudio( false ); //resume aux audio (missing audiosource)
				
				//start trail drawing
				if ( script ) script.activateTrail( );
				
				//de-activate trajectory
				if ( trajectoryLine ) trajectoryLine.activateTrajectory( false );
				
				//stop moving squeeze noise
				audio.Stop( );
				
				//dying cannon sound
				StartCoroutine( CannonFireAudio() );
				
				//raccoon launch sound
				StartCoroutine( RaccoonFlyAudio() );
				
				//let the ball go flurrying
				StartCoroutine( CannonFired() );
			}
		}
	}
	
	//set the angles of the base transforms w/o angles excceding limits
	//x,y,max ranges are absolutes from 0 degrees (don't abstract yet)
	public float ClampAngle( float angle, float min, float max )
	{
		//chop off extra amounts (get into the -360-360 range, goes haywire)
		angle = SimplifyAngle( angle );
		// min and max are wrapped separately from angle before the clamp.
		min = SimplifyAngle( min );
		max = SimplifyAngle( max );
		
		return Mathf.Clamp( angle, min, max );
	}
	
	//convert angle to -360-360 range
	//these generate rounding errors after large amounts of rolls!
	private float SimplifyAngle( float angle )
	{
		// One step only. Values beyond 720 degrees in either direction stay out of range.
		if ( angle < 360*-1 ) angle += 360;
		if ( angle > 360 ) angle -= 360;
		return angle;
	}
	
	//convert angle to -180-180 range
	//called a lot
	private float SimplifyAngle180( float angle )
	{
		angle = SimplifyAngle( angle );
		if ( angle < 180*-1 ) angle += 360;
		if ( angle > 180 ) angle -= 360;
		return angle;
	}
	
	//let the ball go flying
	private IEnumerator CannonFired( )
	{
		//simplified raccoon bail outs
		if ( raccoon )
		{
			//fire raccoon in animation on standby
			raccoon.CannonFired( );
		}
		//start fading GUI prompts
		else
		{
			// Reverses the hint fade. CannonFired waits for alpha to reach 0 before removing this
			// component.
			guiFadeDir = -1;
		}
		
		//wait until views are obviously way out of cannon range
		while ( !raccoon  &&  guiAlpha > 0.0f ) yield return null;
		
		//after screen is cut off, destroy the local gui elements
		Destroy( this );
	}
	
	public void OnGUI()
	{
		//pop up arrows key hints on screen when ready, and fade them out after the shot
		
		if ( ballLoaded  ||  guiFadeDir < 0 )
		{
			//fade in
			guiAlpha += guiFadeDir*Time.deltaTime*guiFadeSpeed;
			// Keeps alpha in 0..1, so a later change of direction starts from the bound.
			guiAlpha = Mathf.Clamp01( guiAlpha );
			Color temp = GUI.color;      //top may be cut off by first person mode
			temp.a = guiAlpha;
			GUI.color = temp;
			
			int pad = 5;
			// Arrows are centered vertically at the left and right edges, and the top image is
			// centered horizontally, each with 5 pixels of padding.
			GUI.DrawTexture( new Rect(pad, Screen.height/2-guiLeftArrow.height/2, guiLeftArrow.width, guiLeftArrow.height), guiLeftArrow );
			GUI.DrawTexture( new Rect(Screen.width-guiRightArrow.width-pad, Screen.height/2-guiRightArrow.height/2, guiRightArrow.width, guiRightArrow.height), guiRightArrow );
			GUI.DrawTexture( new Rect( Screen.width/2-guiTopImage.width/2, pad, guiTopImage.width, guiTopImage.height), guiTopImage );
		}
	}
	
	public void Main()
	{
	}
}
