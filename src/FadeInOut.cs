using UnityEngine;

[System.Serializable]
public class FadeInOut : MonoBehaviour
{
	//fit this to screen
	public Texture2D fadeOutTexture;
	
	public int fadeSpeed;
	public int drawDepth;
	
	private float alpha;
	private int fadeDir; //positive for fade out
	
	public FadeInOut()
	{
		fadeSpeed = 1;
		drawDepth = -1000;
		alpha = 1.0f;
		// Start resets alpha to 0, and the -1 direction keeps the overlay clear until fadeOut is
		// called.
		fadeDir = -1;
	}
	
	public void OnGUI()
	{
		//fade in/out
		alpha += fadeDir * fadeSpeed * Time.deltaTime;
		// Clamped so a long fade never overshoots, and reversing it responds at once.
		alpha = Mathf.Clamp01( alpha );
		
		//draw overlay (over everything)
		Color temp = GUI.color;
		temp.a = alpha;
		GUI.color = temp;
		// A low depth value draws this overlay above GUI drawn at higher depths.
		GUI.depth = drawDepth;
		GUI.DrawTexture( new Rect(0,0,Screen.width,Screen.height), fadeOutTexture );
	}
	
	public void fadeIn( )
	{
		fadeDir = -1;
	}
	
	public void fadeOut( )
	{
		fadeDir = 1;
	}
	
	//start off without overlay
	public void Start( )
	{
		alpha = 0;
	}
	
	public void Main()
	{
	}
}
