/*
 * Scrolls the river mesh's UVs over time. When the Player enters, it shows a splash, plays sound,
 * locks the camera and stops the ball's audio. It then fades out and respawns the player, ignoring
 * repeat entries for 3 seconds.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class River : MonoBehaviour 
{ 
    public GameObject splashPrefab;
	
	private Mesh mesh;
	private Vector2[] origUV ;
	
	public float uSpeed = 0;
	public float vSpeed = 0.5f;
	
	private float triggerDelay = 3;
    private bool triggerOn = true;

	public void Start () 
	{  
	   mesh = ((MeshFilter) GetComponent(typeof(MeshFilter))).mesh;
	   // Each frame's offsets are computed from these original UVs rather than added up, so they
	   // never drift.
	   origUV = mesh.uv;
	}
	
	public void Update () 
	{  
	   var uv = new Vector2[origUV.Length];
	   
	   for(var i = 0; i < uv.Length; i++)
	   {
	     // Mathf.Repeat keeps each offset in [0,1). With vSpeed 0.5 at time 3, 1.5 wraps to 0.5.
	     uv[i] = new Vector2(origUV[i].x - Mathf.Repeat(Time.time * uSpeed,1), origUV[i].y - Mathf.Repeat(Time.time * vSpeed,1));
	   }
	   mesh.uv = uv;
	}
	
	public IEnumerator OnTriggerEnter(Collider other)
	{
        if(triggerOn)
	    {
     	  if(other.gameObject.tag == "Player")
 	      {
		    // The lockout starts first, so re-entries during the next 3 seconds are ignored.
		    StartCoroutine(triggerOff());
			
		    Instantiate(splashPrefab, other.gameObject.transform.position, Quaternion.identity);
			
			if (GameManager.GetInstance().GetSoundEffects())
				audio.Play();
			
			BallFollowCamera.instance.lockPosition = true;
			BowlingBall.instance.StopAudio(true);
            // The fade begins 0.5 seconds after the splash, and the respawn follows 1 second
            // later.
            yield return new WaitForSeconds(0.5f);
			
		    Camera.main.SendMessage("fadeOut");
		    yield return new WaitForSeconds(1.0f);

		    PlayerData.ReSpawn();
 	      }
	    }
	}
	
	public IEnumerator triggerOff()
	{
       triggerOn = false;
       
       yield return new WaitForSeconds(triggerDelay);
       
       triggerOn = true;
	}
	
	public void Main() {}
}
