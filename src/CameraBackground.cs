/*
 * Cross-fades between a main GUITexture background and per-level backgrounds. Start hides every
 * level texture at zero alpha and makes the main texture opaque. FadeToLevel and FadeToMain enable
 * the target and run Fade, which moves the two alphas in opposite directions and then records the
 * target as current.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class CameraBackground : MonoBehaviour 
{
	public GUITexture mainTexture;
	public GUITexture[] levelTextures;

	private GUITexture currentTexture;

	public void Start()
	{
		for (int i = 0; i < levelTextures.Length; i++)
		{
			Color color = levelTextures[i].color;
			color.a = 0;
			levelTextures[i].color = color;
			levelTextures[i].enabled = false;
		}
		Color mainColor = mainTexture.color;
		mainColor.a = 1;
		mainTexture.color = mainColor;
		currentTexture = mainTexture;
	}
	
	public void FadeToLevel(int level)
	{
		// level indexes levelTextures directly, so it must lie between 0 and Length - 1.
		if (currentTexture != levelTextures[level])
		{
			levelTextures[level].enabled = true;
			StartCoroutine(Fade(currentTexture, levelTextures[level]));
		}
	}
	
	public void FadeToMain()
	{
		if (currentTexture != mainTexture)
		{
			mainTexture.enabled = true;
			StartCoroutine(Fade(currentTexture, mainTexture));
		}
	}
	
	private IEnumerator Fade(GUITexture from, GUITexture to)
	{
		float speed = 2;
		float fadeAmount = 0;
		
		while (fadeAmount < 1f)
		{
			float fromAlpha = Mathf.Lerp(1, 0, fadeAmount);
			Color fromColor = from.color;
			fromColor.a = fromAlpha;
			from.color = fromColor;
			float toAlpha = Mathf.Lerp(0, 1, fadeAmount);
			Color toColor = to.color;
			toColor.a = toAlpha;
			to.color = toColor;
			// With speed 2, the fade lasts about half a second. At 60 fps each frame adds roughly
			// 0.033.
			fadeAmount += Time.deltaTime * speed;
			yield return new WaitForEndOfFrame();
		}
		currentTexture = to;
		from.enabled = false;
		yield return new WaitForSeconds(1f);
	}

	public void Main()
	{
	
	}
}
