/*
 * Drives a raccoon character's animations from its sit in the cannon, through the launch and
 * flight, to the landing, and tightens the follow camera while it flies. CannonEntered plays the
 * sit-jump. CannonFired starts CannonFiredAnims, which plays the exit clip and then the fly clip
 * before it allows steering. CannonFired also marks the raccoon as airborne, registers it with the
 * ball and saves the camera settings before dividing them. While it flies, LateUpdate pins the
 * raccoon to matchTo, AnimateDirection picks the steering clips and OnGUI draws the arrows.
 * HitGround relies on CannonFired having stored cam and the saved values, restores them, and waits
 * for the arrows to fade before it destroys the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class RaccoonFly : MonoBehaviour 
{ 
	public Renderer raccoonRender;
	
	/// <summary>
	/// Set from outside this class. While it is non-null, LateUpdate snaps both this object and
	/// matchPosition to it; HitGround clears it.
	/// </summary>
	[HideInInspector]
	public Transform matchTo;
	public Transform matchPosition;
	
	//  gui
	public Texture2D guiLeftArrow;
	public Texture2D guiRightArrow;
	/// <summary>
	/// guiAlpha starts at 1, and a fade direction of +1 keeps it clamped there. Once the direction
	/// is -1, each OnGUI call lowers it by deltaTime * 0.5.
	/// </summary>
	private float guiAlpha = 1;
	private float guiFadeDir = 1;
	private float guiFadeSpeed = 0.5f;
	
	[HideInInspector]
	public bool inAir = false;
	
	/// <summary>
	/// cam is assigned only in CannonFired, and the three saved values are what HitGround writes
	/// back.
	/// </summary>
	private BallFollowCamera cam;
	private float camDistance;
	private float camHeight;
	private float camSmoothLag;
	
	/// <summary>
	/// Holds -1, 0 or 1 for the last steering sign, so the indicate clip starts only when the
	/// direction changes.
	/// </summary>
	private int lastDir = 0;
	
	public static string ANIMATION_AMBIENT = "ambient";
	public static string ANIMATION_TURN_INDICATE_LEFT = "steer_left";
	public static string ANIMATION_TURN_INDICATE_RIGHT = "steer_right";
	public static string ANIMATION_TURN_LEFT_LOOP = "steer_left_loop";
	public static string ANIMATION_TURN_RIGHT_LOOP = "steer_right_loop";
	public static string ANIMATION_WAVE = "cannonsit_wave";
	public static string ANIMATION_CANNON_SIT_JUMP = "cannonsit_jump02";
	public static string ANIMATION_CANNON_FLY = "fly02";
	public static string ANIMATION_CANNON_EXIT = "getonball";
	public static string ANIMATION_CANNON_JUMPOFF = "getoffball";

	public void Start () 
	{ 
		animation[ANIMATION_AMBIENT].wrapMode = WrapMode.Loop;
		animation[ANIMATION_WAVE].wrapMode = WrapMode.PingPong;
		// The sit-jump and exit clips play Once, so IsPlaying turns false when they end;
		// IsRaccoonInCannon and CannonFiredAnims poll for that.
		animation[ANIMATION_CANNON_SIT_JUMP].wrapMode = WrapMode.Once;
		animation[ANIMATION_TURN_LEFT_LOOP].wrapMode = WrapMode.PingPong;
		animation[ANIMATION_TURN_RIGHT_LOOP].wrapMode = WrapMode.PingPong;
		animation[ANIMATION_TURN_INDICATE_LEFT].wrapMode = WrapMode.Loop;
		animation[ANIMATION_TURN_INDICATE_RIGHT].wrapMode = WrapMode.Loop;
		animation[ANIMATION_CANNON_FLY].wrapMode = WrapMode.PingPong;
		animation[ANIMATION_CANNON_JUMPOFF].wrapMode = WrapMode.Loop;
		animation[ANIMATION_CANNON_EXIT].wrapMode = WrapMode.Once; 
		
		animation.Play(ANIMATION_WAVE);
	}
	
	public void CannonFired()
	{
		StartCoroutine(CannonFiredAnims());
		inAir = true;
		BowlingBall.instance.raccoon = this;
		
		cam = BallFollowCamera.instance;
		// With the divisor of 4, a distance of 8 becomes 2, a height of 4 becomes 1, and the lag
		// shrinks the same way.
		float modifier = 4;
		camDistance = cam.distance;
		cam.distance = cam.distance / modifier;
		camHeight = cam.height;
		cam.height = cam.height / modifier;
		camSmoothLag = cam.smoothLag;
		cam.smoothLag = cam.smoothLag / modifier;
	}
	
	public void CannonEntered()
	{
		animation.CrossFade(ANIMATION_CANNON_SIT_JUMP);
	}
	
	public bool IsRaccoonInCannon()
	{
		// True once the sit-jump has played out, so it reads false while the sit-jump still
		// plays.
		return !animation.IsPlaying(ANIMATION_CANNON_SIT_JUMP);
	}
	
	public IEnumerator CannonFiredAnims()
	{
        yield return null;
		
		// Stop clears any clip still playing or cross-fading, so the exit clip starts on its own.
		animation.Stop();
		animation.Play(ANIMATION_CANNON_EXIT);
		
		// ANIMATION_CANNON_EXIT plays once, so this wait ends when that clip has played out or is
		// replaced elsewhere.
		while(animation.IsPlaying(ANIMATION_CANNON_EXIT))
			yield return null;
		
		animation.Play(ANIMATION_CANNON_FLY);
		// Steering input is ignored until the exit clip has finished and flight has begun.
		canTurn = true;
	}
	
	private bool canTurn = false;
	
	public void LateUpdate()
	{
		// Unity's bool conversion makes this false for a null Transform and for a destroyed one.
		if(matchTo)
		{
			transform.position = matchTo.position;
			matchPosition.position = matchTo.position;
			// The raccoon is turned to the camera's rotation so it always faces the viewer.
			transform.rotation = Camera.main.transform.rotation;
		}
		else if(hitGround)
		{
			// After landing there is no target to follow, so the raccoon stays where it is and
			// keeps facing the camera.
			transform.rotation = Camera.main.transform.rotation;
		}
	}
	
	private bool hitGround = false;
	
	public IEnumerator HitGround()
	{
		// Clearing matchTo stops LateUpdate from snapping the position, and the raccoon is
		// unregistered from the ball.
		matchTo = null;
		BowlingBall.instance.raccoon = null;
		
		hitGround = true;

		animation.CrossFade(ANIMATION_CANNON_JUMPOFF, 0.02f);

		cam.distance = camDistance;
		cam.height = camHeight;
		cam.smoothLag = camSmoothLag;
		// OnGUI lowers the alpha only while inAir is true. From 1 the fade takes about two seconds
		// of deltaTime, after which the loop below exits.
		guiFadeDir = -1;
		
		while(guiAlpha > 0)
		{		
			yield return null;
		}
		
		Destroy(gameObject);	
	}
		
	/// <summary>
	/// A negative dir steers left and a positive dir steers right. The first call after a change of
	/// sign plays the indicate clip. Later calls with the same sign swap to the loop clip only once
	/// nothing is playing.
	/// </summary>
	public void AnimateDirection(float dir)
	{     
        if(canTurn)
		{
			if(dir < 0)
			{
				if(lastDir != -1)
				{
					lastDir = -1;
					animation.Stop();
					animation.Play(ANIMATION_TURN_INDICATE_LEFT);
				}
				else if(!animation.isPlaying)
				{
					animation.Stop();
					animation.Play(ANIMATION_TURN_LEFT_LOOP);				
				}			
			}
			else if(dir > 0)
			{
				if(lastDir != 1)
				{
					lastDir = 1;
					animation.Stop();
					animation.Play(ANIMATION_TURN_INDICATE_RIGHT);
				}
				if(!animation.isPlaying)
				{
					animation.Stop();
					animation.Play(ANIMATION_TURN_RIGHT_LOOP);				
				}
			}
			else
			{
				// A dir of 0 blends back to the fly clip and resets lastDir, so the next turn
				// plays its indicate clip again.
				animation.CrossFade(ANIMATION_CANNON_FLY);
				lastDir = 0;
			}
		}
	}
	
	public void OnGUI()
	{
		if(inAir)
		{
			guiAlpha += guiFadeDir * Time.deltaTime * guiFadeSpeed;
			guiAlpha = Mathf.Clamp01(guiAlpha);
		  
			// GUI.color's alpha tints the DrawTexture calls below, which makes the arrows fade.
			var color = GUI.color;
			color.a = guiAlpha;
			GUI.color = color;
			
			// Each arrow sits 5 pixels from its screen edge and is centred vertically. On a screen
			// 600 high, a 64-high arrow gets y = 300 - 32 = 268.
			int guiOffset = 5;
			GUI.DrawTexture(new Rect(guiOffset, Screen.height / 2 - guiLeftArrow.height / 2, guiLeftArrow.width, guiLeftArrow.height), guiLeftArrow);    
			GUI.DrawTexture(new Rect(Screen.width - guiRightArrow.width - guiOffset, Screen.height / 2 - guiRightArrow.height / 2, guiRightArrow.width, guiRightArrow.height), guiRightArrow);
		}
	}
	
	public void Main() {}
}
