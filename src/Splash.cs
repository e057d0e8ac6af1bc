/*
 * Runs a timed splash sequence. Start hides the second and third textures by setting their alpha
 * to zero, then launches the StartSplash coroutine. The coroutine shows each image for
 * displaySecs, then cross-fades to the next one over about a second. After the last image it waits
 * until level 1 can be streamed, then loads it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Splash : MonoBehaviour {

	public GUITexture shockwaveTexture;
	public GUITexture telrinexTexture;
	public GUITexture gameTexture;
	
	/// <summary>
	/// Seconds each image stays fully shown; all three waits use this value.
	/// </summary>
	private float displaySecs = 2;
	
	public void Start() {
		Color resortStartColor = telrinexTexture.color;
		resortStartColor.a = 0;
		telrinexTexture.color = resortStartColor;
		Color gameStartColor = gameTexture.color;
		gameStartColor.a = 0;
		gameTexture.color = gameStartColor;
		
		StartCoroutine(StartSplash());
	}
	
	public IEnumerator StartSplash() {
		
		yield return new WaitForSeconds(displaySecs);
		
		float speed = 1;
		// With speed 1, t grows by each frame's delta time, so at 60 fps a fade lasts about 60
		// frames, roughly one second.
		for(float t = 0; t < 1; t += Time.deltaTime * speed) {
			
			Color shockwaveColor = shockwaveTexture.color;
			shockwaveColor.a = Mathf.Lerp(1, 0, t);
			shockwaveTexture.color = shockwaveColor;
			Color resortFadeInColor = telrinexTexture.color;
			resortFadeInColor.a = Mathf.Lerp(0, 1, t);
			telrinexTexture.color = resortFadeInColor;
			
			yield return null;
		}

		// The loop ends before t reaches 1, so its last alpha is just under 1; this sets it to
		// exactly 1.
		Color resortShownColor = telrinexTexture.color;
		resortShownColor.a = 1;
		telrinexTexture.color = resortShownColor;
		shockwaveTexture.enabled = false;
		
		yield return new WaitForSeconds(displaySecs);
		
		for(float t = 0; t < 1; t += Time.deltaTime * speed) {
			
			Color resortFadeOutColor = telrinexTexture.color;
			resortFadeOutColor.a = Mathf.Lerp(1, 0, t);
			telrinexTexture.color = resortFadeOutColor;
			Color gameFadeInColor = gameTexture.color;
			gameFadeInColor.a = Mathf.Lerp(0, 1, t);
			gameTexture.color = gameFadeInColor;
			
			yield return null;
		}

		Color gameShownColor = gameTexture.color;
		gameShownColor.a = 1;
		gameTexture.color = gameShownColor;
		telrinexTexture.enabled = false;
		
		yield return new WaitForSeconds(displaySecs);
		
		while(!Application.CanStreamedLevelBeLoaded(1)) {
			yield return null;
		}

		Application.LoadLevel(1);
	}

	public void Main() {
	}
}
