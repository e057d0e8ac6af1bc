/*
 * Plays a timed hover effect: it spawns the hoverPlane prefab, points its TerrainShadow at the
 * bowling ball and plays audio if sound effects are enabled. After hoverTime seconds, both the
 * plane and this object are destroyed.
 */
using System.Collections;

[System.Serializable]
public class BallHoverParticle : UnityEngine.MonoBehaviour
{
	public float hoverTime = 5;
	public UnityEngine.GameObject hoverPlane;
	[UnityEngine.HideInInspector]
	public TerrainShadow matchHover;
	
	public void Start ()
	{
		StartCoroutine (StartHover());
		
		//Instantiating a plane prefab underneath for decals
		UnityEngine.GameObject tempPlane = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (hoverPlane);
		matchHover = (TerrainShadow)tempPlane.GetComponent("TerrainShadow");
		matchHover.@object = BowlingBall.instance.gameObject.transform;
		
		if(audio && GameManager.GetInstance().GetSoundEffects())
			audio.Play();
	}
	
	public IEnumerator StartHover ()
	{
		yield return new UnityEngine.WaitForSeconds (hoverTime);
		// The plane is spawned without a parent, so it has to be destroyed on its own.
		UnityEngine.Object.Destroy (matchHover.gameObject);
		UnityEngine.Object.Destroy (gameObject);
	}
}
