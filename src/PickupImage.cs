using UnityEngine;
using System.Collections;

/// <summary>
/// Picture of the held pickup in the bottom left corner, with its name and how to use it. It
/// scales in when made; PlayerData starts ScaleOut when the item is used or replaced.
/// </summary>
public class PickupImage : MonoBehaviour {
	public Texture2D image; //picture of the pickup
	public eEffectStringType effectStringType; //picks the name shown
	public GUIStyle textStyle; //style of the name and the hint
	private float scaleSpeed = 3.0f; //how fast it scales in and out
	private float effectScale = 0.0f; //value between 0 and 1 for the size of the picture
	private bool scalingOut = false;
	private int pad = 10; //gap to the screen edge and to the text

	public void Start() {
		StartCoroutine(ScaleIn());
	}

	public void OnGUI() {
		if (image) {
			// The picture grows around its centre as effectScale goes from 0 to 1.
			float centerX = pad + image.width / 2;
			float centerY = Screen.height - pad - image.height / 2;
			float drawWidth = image.width * effectScale;
			float drawHeight = image.height * effectScale;
			GUI.DrawTexture(new Rect(centerX - drawWidth / 2, centerY - drawHeight / 2, drawWidth, drawHeight), image);
			if (effectScale > 0) {
				float textX = pad * 2 + image.width;
				GUI.Label(new Rect(textX, centerY - 25, 300, 25), GetName(), textStyle);
				GUI.Label(new Rect(textX, centerY, 300, 25), GameStrings.STR_PRESS_SPACE_TO_USE, textStyle);
			}
		}
	}

	private string GetName() {
		switch (effectStringType) {
			case eEffectStringType.TYPE_BOMB: return GameStrings.STR_BOMB;
			case eEffectStringType.TYPE_GROW: return GameStrings.STR_GROW;
			case eEffectStringType.TYPE_SHRINK: return GameStrings.STR_SHRINK;
			case eEffectStringType.TYPE_HOVER: return GameStrings.STR_HOVER;
			case eEffectStringType.TYPE_SPEEDUP: return GameStrings.STR_SPEEDUP;
			default: return GameStrings.STR_JUMP;
		}
	}

	private IEnumerator ScaleIn() {
		while (effectScale < 1 && !scalingOut) {
			effectScale = Mathf.Clamp01(effectScale + Time.deltaTime * scaleSpeed);
			yield return null;
		}
	}

	/// <summary>
	/// Shrinks the picture, then destroys its game object. A second call does nothing.
	/// </summary>
	public IEnumerator ScaleOut() {
		if (scalingOut) {
			yield break;
		}
		scalingOut = true;
		while (effectScale > 0) {
			effectScale = Mathf.Clamp01(effectScale - Time.deltaTime * scaleSpeed);
			yield return null;
		}
		Destroy(gameObject);
	}
}
