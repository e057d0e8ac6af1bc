/*
 * Places a sheep on the terrain, plays an idle loop and knocks it flying when the Player enters
 * its trigger. For RUN_WHEN_CLOSE sheep, proximityTrigger starts the spline controller and the run
 * animation, LateUpdate copies splineParent's pose onto the sheep at terrain height, and Update
 * returns it to idle once the controller goes inactive. The hit coroutine applies an impulse,
 * removes the spline and trigger, counts the hit, then after five seconds freezes the body, spawns
 * a star and removes this component.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Sheep : MonoBehaviour {
    /// <summary>
    /// Clip names shared by Play, CrossFade and IsPlaying below.
    /// </summary>
    public static string ANIMATION_HEAD = "ambient_head";
    public static string ANIMATION_LOOK = "ambient_look";
    public static string ANIMATION_RUN = "running";

    GameObject ragdollSheep = null;
    SkinnedMeshRenderer skinnedMesh = null;

    public Transform sheepRoot = null;
    public float upForceAmount = 25;
    public float ballForceMultiplier = 5;
	public Transform	 splineParent = null;
	public SheepProximityTrigger proximityTriggerObject = null;

	public eSheepType 	sheepType = eSheepType.STANDING;

	public Transform 	 sheepStarPosition = null;
	public GameObject    starPrefab = null;

	SplineController	 splineController = null;
	bool 				 matchToSpline = false;

    public void Start() {

		// Adjust the height.
        float height = LevelTerrain.SampleHeight(this.transform.position);
        Vector3 pos = this.transform.position;
        pos.y = height;
        this.transform.position = pos;

		if (splineParent)
			splineController = splineParent.GetComponent("SplineController") as SplineController;

        if (ragdollSheep) {
            ragdollSheep.rigidbody.isKinematic = true;
            ragdollSheep.renderer.enabled = false;
        }

        this.animation.Stop();
        this.animation.wrapMode = WrapMode.Loop;

        float waitTime = UnityEngine.Random.Range(0f, 3f);

		// Both listed types start the head idle loop; any other type leaves the animation stopped.
		switch (sheepType)
		{
		case eSheepType.STANDING:
			this.animation.Play(ANIMATION_HEAD);
			break;
		case eSheepType.RUN_WHEN_CLOSE:
			this.animation.Play(ANIMATION_HEAD);
			break;
		}
    }

    public IEnumerator OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Player") {
            // Clearing this first stops LateUpdate from pulling the sheep back onto the spline
            // while physics moves it.
            matchToSpline = false;
            this.animation.Stop();
            yield return 1;

            Vector3 targetVel = other.gameObject.rigidbody.velocity;
            // Example: player velocity (2,0,4), multiplier 5 and upForceAmount 25 give an impulse
            // of (10,25,20).
            targetVel *= ballForceMultiplier;

            Vector3 upVel = new Vector3(0, 1, 0);
            upVel *= upForceAmount;

            sheepRoot.rigidbody.AddForce(targetVel + upVel, ForceMode.Impulse);

            if (GameManager.GetInstance().GetSoundEffects())
                audio.Play();

            if (ragdollSheep) {
                skinnedMesh.enabled = false;
                ragdollSheep.renderer.enabled = true;
                ragdollSheep.rigidbody.isKinematic = false;
                ragdollSheep.rigidbody.AddForce(targetVel + upVel, ForceMode.Impulse);
            }

			// Clean it all up.
			if (splineController)
				splineController.CleanUpNow();
			if (splineParent)
				Destroy(splineParent.gameObject);
			// This destroys the trigger component only, not its GameObject.
			Destroy(proximityTriggerObject);

			PlayerData.sheepHitCount += 1;

			// If on level 2, award an achievement after five sheep.
			int curLevel = GameManager.GetInstance().GetLevel();
			if (curLevel == 2)
			{
				// The count lives in PlayerData and is shared by every sheep, so the achievement
				// fires when the fifth hit lands.
				if (PlayerData.sheepHitCount == 5)
					GameManager.GetInstance().AddAchievement(curLevel, (int)eAchievements.ACHIEVEMENT_OTHER_2);
			}

			// Wait 5 seconds.
			yield return new WaitForSeconds(5);

			Ragdoll.SetChildrenKinematicRecursive(this.gameObject, true);
			if (sheepStarPosition)
			{
				GameObject starObject = (GameObject)Instantiate (starPrefab, sheepStarPosition.position, sheepStarPosition.rotation);
				starObject.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
			}

            // Only this component is removed; the GameObject and its frozen body stay in the
            // scene.
            Destroy(this);
        }
    }

	public void Update()
	{
		switch (sheepType)
		{
		case eSheepType.RUN_WHEN_CLOSE:
			// The controller going inactive marks the end of the run, so the sheep blends back to
			// idle.
			if (matchToSpline == true) {
				if (splineController.mIsActive == false)
				{
					matchToSpline = false;
					this.animation.CrossFade(ANIMATION_HEAD, 0.2f);
				}
			}
			break;
		}
	}

	public void LateUpdate()
	{
		if (matchToSpline == true && splineParent)
		{
			// Done in LateUpdate so the pose already moved this frame is copied, then the height
			// is re-sampled from the terrain.
			this.transform.position = splineParent.transform.position;
			this.transform.rotation = splineParent.transform.rotation;
			
			// Adjust the height.
			float height = LevelTerrain.SampleHeight(this.transform.position);
			Vector3 pos = this.transform.position;
			pos.y = height;
			this.transform.position = pos;
		}
	}

	public void proximityTrigger()
	{
		switch (sheepType)
		{
		case eSheepType.STANDING:
			return;
		case eSheepType.RUN_WHEN_CLOSE:
			{
				// Skipping while the run clip plays keeps repeated triggers from restarting the
				// spline.
				if (this.animation.IsPlaying(ANIMATION_RUN) == false)
				{
					splineController.FollowSpline();
					matchToSpline = true;
					this.animation.CrossFade(ANIMATION_RUN, 0.2f);
				}
			}
			break;
		}
	}
}
