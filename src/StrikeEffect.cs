using UnityEngine;
using System.Collections;

//for strikes, spares and other things that need special effects
public class StrikeEffect : MonoBehaviour {
	public Texture strikeImage; //an image to display
	private float waitTime = 1.5f; //the amount of the to wait before the effect goes away
	private Vector3 effectPosition; //position to place effect
	private float scaleSpeed = 3.0f; //how fast the effcet animates
	private float effectScale = 0.0f; //value between 0 and 1 for the size of the image
	private int drawLayer = 0; // make sure its drawn in front of everything
	
	public void  Start (){
		// Each new effect takes the next lower depth, so later effects draw over earlier ones.
		drawLayer = PlayerData.imageDrawLayer;
		//make sure that the image is shown on the top layer
		PlayerData.imageDrawLayer--;
		// Centred across the screen, two thirds of the way down; on a 1024 by 768 screen that is
		// (512, 512).
		effectPosition = new Vector3(Screen.width/2, Screen.height/3*2, 0);
		
		StartCoroutine(ShowEffect());
		//play sound
		if(audio && GameManager.GetInstance().GetSoundEffects()){audio.Play();}
	}
	
	//just draw the texture
	public void  OnGUI (){
		if(strikeImage){
			GUI.depth = drawLayer;
			var drawWidth = strikeImage.width * effectScale;
			var drawHeight = strikeImage.height * effectScale;
			// The rectangle grows around the centre as effectScale goes from 0 to 1.
			GUI.DrawTexture(new Rect(effectPosition.x - drawWidth/2, effectPosition.y - drawHeight/2, drawWidth, drawHeight), strikeImage, ScaleMode.ScaleToFit);
		}
	}
	
	//show, wait, hide
	public IEnumerator ShowEffect (){ 
		var timer = 0.0f;
		while(timer < 1.0f){
			effectScale = Mathf.Lerp(0.0f, 1.0f, timer);
			yield return null;
			// At a scale speed of 3 each phase takes about a third of a second.
			timer += Time.deltaTime * scaleSpeed;
		}
		
		// Wait a certain amount of time before hiding
		yield return new WaitForSeconds(waitTime);
		timer = 0.0f;
		while(timer < 1.0f){
			effectScale = Mathf.Lerp(1.0f, 0.0f, timer);
			yield return null;
			timer += Time.deltaTime * scaleSpeed;
		}
		// Destroys the whole object after it shrinks, so the image and sound go with it.
		Destroy(gameObject);
	}
}
