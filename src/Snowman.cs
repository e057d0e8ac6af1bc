using UnityEngine;

public class Snowman : ObjectBase {
	public int points;
	
	public Snowman() {
		points = 50;
	}


	// Use this for initialization
	public override void  Start (){
		SetChildrenKinematicRecursive(gameObject, true); //make the bricks kinematic
	}
	
	
	//when the ball hits the snowman
	void  OnTriggerEnter ( Collider other ){
		// The player can break it only once, but another snowman always breaks it, even after
		// entered is set.
		if((!entered && other.gameObject.tag == "Player") ||
		   (other.gameObject.tag == "Snowman")){
			SetChildrenKinematicRecursive(gameObject, false); // make the snowman's bricks physical
			// Needs a rigidbody on the other object; half its velocity is passed to every brick.
			SmallExplosion(other.gameObject.rigidbody.velocity); //create a small explosion (breaks up the snowman)
			//when hit, the ball gets points
			PlayerData.AddPoints(points);
			//if an audio source is on, play sound
			if(audio && GameManager.GetInstance().GetSoundEffects())audio.Play();
			entered = true;
			// Removes only this script, so the bricks stay in the scene and no further hit can
			// score.
			Destroy(this);
		}
	}
	
	//cycle through all of the children and set them to be kinematic or non kinematic
	public void  SetChildrenKinematicRecursive ( GameObject nextGameObject ,   bool kinematic ){
		// Acts on this object's children, not on the passed argument.
		var bricks = gameObject.GetComponentsInChildren(typeof(Rigidbody));
		foreach (Rigidbody brick in bricks){
			brick.rigidbody.isKinematic = kinematic;
		}
	}

	//for every child, push it in a random direction to break up the snowman
	public void  SmallExplosion ( Vector3 otherVelocity  ){ //pass the speed of the other object to explode more
		var bricks = gameObject.GetComponentsInChildren(typeof(Rigidbody));
		foreach (Rigidbody brick in bricks){
			// Adds an upward push of 0.5 to 1.0 so the bricks lift instead of only sliding.
			var randomForce = Vector3.up * Random.Range(0.5f, 1.0f);
			brick.rigidbody.AddForce(otherVelocity*0.5f + randomForce, ForceMode.VelocityChange);
		}
	}

}
