using UnityEngine;
using System.Collections;

[System.Serializable]
public class BowlingPin : MonoBehaviour
{
	
	
	
	
	public int pinId;
	
	
	
	
	public float CHECK_TIME_SEC;
	
	
	
	
	private int setId;
	
	
	
	
	private bool isInSet;
	
	
	
	
	private bool isDown;
	
	
	
	
	public PinSet pinSetScript;
	
	public BowlingPin()
	{
		pinId = 0;
		CHECK_TIME_SEC = 3;
		setId = 0;
		isInSet = false;
		isDown = false;
	}
	
	public void Start()
	{ 
		//sit "sleeping" on top of terrain
		Vector3 position = transform.position;
		// Snap the pin to the terrain height at its own x,z so it rests on the ground.
		position.y = LevelTerrain.SampleHeight(transform.position);
		transform.position = position;
		
		// Put the body to sleep so it stays still until something hits it.
		rigidbody.Sleep( );
		
		
		//check if it is part of a pin set 
		if ( transform.parent )
		{
			pinSetScript = (PinSet)transform.parent.GetComponent( typeof(PinSet) );
			if ( pinSetScript )
			{
				setId = pinSetScript.setId;
				
				//set the universal variable
				isInSet = true;
			}
		}
	}
	
	public void OnCollisionEnter( Collision other )
	{
		// Only pins under a PinSet react, and a downed pin never starts another check.
		if ( !isDown  &&  isInSet )
		{
			//play sound
			if ( GameManager.GetInstance().GetSoundEffects() )
			{
				audio.Play();
			}
			
			//check if down after given seconds
			StartCoroutine( checkDown( ) );
		}
	}
	
	public IEnumerator checkDown( )
	{
		float timer = 0;
		float eulerY = 0;
		// Polls for up to CHECK_TIME_SEC seconds, or until the pin is down. Every qualifying
		// collision starts its own poll.
		while ( timer <= CHECK_TIME_SEC  &&  !isDown )
		{
			yield return null;
			
			//check your rotation
			//angle relative to parent
			eulerY = SimplifyAngle180( transform.localEulerAngles.y );
			// Local yaw is wrapped first, so 300 becomes -60. Anything past 45 degrees either way
			// counts as down.
			if ( !isDown  &&  Mathf.Abs( eulerY ) > 45 )
			{
				//notify pinset script (if attached to parent) of the down pin
				if ( pinSetScript ) pinSetScript.pinDown( pinId );
				
				isDown = true;
			}
			
			//update timer
			timer += Time.deltaTime;
		}
	}
	
	//convert angle to -360-360 range
	//these generate rounding errors after large amounts of rolls!
	private float SimplifyAngle( float angle )
	{
		if ( angle < 360*-1 ) angle += 360;
		if ( angle > 360 ) angle -= 360;
		return angle;
	}
	
	//convert angle to -180-180 range
	//called a lot
	private float SimplifyAngle180( float angle )
	{
		// Each step wraps by one turn only, so input must lie within one extra turn of the range.
		angle = SimplifyAngle( angle );
		if ( angle < 180*-1 ) angle += 360;
		if ( angle > 180 ) angle -= 360;
		return angle;
	}
	
	public void Main()
	{
	}
}
