using UnityEngine;

[System.Serializable]
public class GameAudio : MonoBehaviour
{
	
	public GameAudio()
	{
	}
	
	//attach this to a tiny audio source on the camera
	public void Start( )
	{
		// Silent at start. Playback begins only through FadeUp.
		audio.Stop( );
	}
	
	//fade in audio
	public void FadeUp( )
	{
		//no play back if muted or playing
		if ( GameManager.GetInstance().GetSoundEffects() )
		{
			if ( !audio.isPlaying ) audio.Play( );
		}
	}
	
	//fade out audio
	public void FadeOut( )
	{
		// Pause rather than Stop, so FadeUp resumes from the same point.
		if ( audio.isPlaying ) audio.Pause( );
	}
	
	public void Main()
	{
	}
}
