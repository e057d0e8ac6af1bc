/*
 * Shows a frame-rate readout in the attached GUIText, averaging each frame's time-scaled rate and
 * refreshing the text every updateInterval seconds.
 */
using UnityEngine;

[RequireComponent( typeof(GUIText) )]
[System.Serializable]
public class FramesPerSec : MonoBehaviour
{
	
	
	
	public float updateInterval;
	
	
	
	private float accum;
	
	
	
	
	private int frames;
	
	
	
	private float timeleft;
	
	public FramesPerSec()
	{
		updateInterval = 0.5f;
		accum = 0.0f;
		frames = 0;
	}
	
	public void Start( )
	{
		if ( !guiText )
		{
			print( "FramesPerSecond needs a GUIText component!" );
			enabled = false;
			return;
		}
		
		guiText.material.color = Color.black;
		timeleft = updateInterval;
	}
	
	public void Update( )
	{
		timeleft -= Time.deltaTime;
		// Each frame adds its own rate, so at 60 fps with timeScale 1 about 30 frames add 60 each,
		// and the text shows 60.00.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		
		if ( timeleft <= 0.0 )
		{
			//update
			guiText.text = "" + (accum / frames).ToString( "f2" );
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
	
	public void Main()
	{
	}
}
