/*
 * Makes the camera trail a target at a set horizontal distance, turning around it and looking down
 * at it, with an optional motion blur burst. Each LateUpdate with a target set calls Apply, which
 * works out a center point and a desired camera height. Unless lockPosition is set,
 * ApplyPositionDamping then smooths the camera toward that spot and pulls it in front of anything
 * on lineOfSightMask. SetUpRotation runs last and aims from the new position. The damping velocity
 * is kept between frames, and the line-of-sight check resets it. ActivateMotionBlur needs Start to
 * have found the MotionBlur component first.
 */
using System.Collections;

/// <summary>
/// This class smoothly makes a camera follow a target, rotating around it. 
/// 
/// IMPORTANT: You can set a height on this script if you dont need to move your camera and are confident that your target isnt going to change its Y position.
/// </summary>
/// 
[System.Serializable]
[UnityEngine.AddComponentMenu("Third Person Camera/Spring Follow Camera")]
public class BallFollowCamera : UnityEngine.MonoBehaviour
{
        // Make this a singleton
        public static BallFollowCamera instance;
	public UnityEngine.Transform target;
	public float distance = 4;
	public float height = 1;
	public float smoothLag = 0.2f;
	public float maxSpeed = 10;
	public UnityEngine.LayerMask lineOfSightMask = 0;
	public UnityEngine.Vector3 headOffset = UnityEngine.Vector3.zero;
	public UnityEngine.Vector3 centerOffset = UnityEngine.Vector3.zero;

	public UnityEngine.Transform positionOnObject;
	public UnityEngine.Transform lookAtObject;
        public bool lockPosition = false;

	private UnityEngine.Vector3 velocity = UnityEngine.Vector3.zero;
	private float targetHeight = 100000;

        private MotionBlur motionBlur;

        public void Awake()
        {
            // Only the first instance to wake becomes the shared instance; later ones leave it as
            // it is.
            if(!instance)
                instance = this;
        }

        public void Start()
        {
            // Start runs after every Awake, and the blur begins switched off until
            // ActivateMotionBlur is run as a coroutine.
            motionBlur = (MotionBlur)GetComponent("MotionBlur");
            motionBlur.blurAmount = 0.0f;
        }

        public IEnumerator ActivateMotionBlur(float t, float startAmount)
        {
            //Turn on motionblur for t time.
            motionBlur.blurAmount = startAmount;
            yield return new UnityEngine.WaitForSeconds(t);
            // Holds startAmount for t seconds, then fades it linearly over about one second; with
            // startAmount 0.8 and i at 0.5, blur is 0.4.
            for(float i = 0; i <= 1f; i += UnityEngine.Time.deltaTime)
            {
                motionBlur.blurAmount = startAmount * UnityEngine.Mathf.Lerp(1.0f,0.0f,i);
                yield return null;
            }
            // The loop can stop just short of i reaching 1, so the blur is zeroed explicitly.
            motionBlur.blurAmount = 0.0f;
            yield break;
        }

	public void Apply(UnityEngine.Transform dummyTarget, UnityEngine.Vector3 dummyCenter)
	{
		UnityEngine.Vector3 targetCenter = target.position + centerOffset;
		UnityEngine.Vector3 targetHead = target.position + headOffset;
		
		// The desired camera height is the target center plus height, unless positionOnObject
		// gives its own Y.
		targetHeight = targetCenter.y + height;

                if (positionOnObject != null)
                    targetHeight = positionOnObject.position.y;

		if (!lockPosition)
			ApplyPositionDamping (new UnityEngine.Vector3(targetCenter.x, targetHeight, targetCenter.z));
		SetUpRotation(targetCenter, targetHead);
	}

        public void LateUpdate()
        {
            if(target)
                Apply(null, UnityEngine.Vector3.zero);
        }

	public UnityEngine.Vector3 AdjustLineOfSight(UnityEngine.Vector3 newPosition, UnityEngine.Vector3 target)
	{
		UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
		// Casts from the target toward the camera. If a masked collider is in the way, the camera
		// goes to the hit point and its damping velocity is dropped, so it does not keep sliding.
		if (UnityEngine.Physics.Linecast(target, newPosition, out hit, lineOfSightMask.value))
		{
			velocity = UnityEngine.Vector3.zero;
			return hit.point;
		}
		else
		{
			return newPosition;
		}

	}

	public void ApplyPositionDamping (UnityEngine.Vector3 targetCenter)
	{
		UnityEngine.Vector3 position =  this.transform.position;
		UnityEngine.Vector3 offset = position - targetCenter;
		offset.y = 0;
		// Keeps the camera's current horizontal bearing at distance. With the camera at (3,·,4),
		// the center at the origin and distance 4, the goal is (2.4,·,3.2). Straight above the
		// center, the offset normalizes to zero.
		UnityEngine.Vector3 newPosition = offset.normalized * distance + targetCenter;
		if (positionOnObject != null)
			newPosition = positionOnObject.position;

		UnityEngine.Vector3 temp = new UnityEngine.Vector3 ();
		temp.x = UnityEngine.Mathf.SmoothDamp (position.x, newPosition.x, ref velocity.x, smoothLag, maxSpeed);
		temp.z = UnityEngine.Mathf.SmoothDamp (position.z, newPosition.z, ref velocity.z, smoothLag, maxSpeed);
		// Height damps toward the Y passed in from Apply, not newPosition, so positionOnObject
		// steers X and Z here while its Y arrives through targetHeight.
		temp.y = UnityEngine.Mathf.SmoothDamp (position.y, targetCenter.y, ref velocity.y, smoothLag, maxSpeed);
		
		temp = AdjustLineOfSight(temp, targetCenter);
		
		transform.position = temp;
	}

	public void SetUpRotation(UnityEngine.Vector3 centerPos, UnityEngine.Vector3 headPos)
	{
		UnityEngine.Vector3 currentPos = transform.position;
		UnityEngine.Vector3 offsetPos = centerPos - currentPos;
		// With distance 4 and height 1, this tilts the view about 14 degrees downward.
		UnityEngine.Vector3 followDistance = UnityEngine.Vector3.forward * distance + UnityEngine.Vector3.down * height;
		UnityEngine.Quaternion rotation = UnityEngine.Quaternion.LookRotation(new UnityEngine.Vector3(offsetPos.x, 0, offsetPos.z));
		if (lookAtObject)
		{
			//special case where this object has a lookAt object
			offsetPos = lookAtObject.position - currentPos;
			// Each frame turns a deltaTime fraction of the way toward the look-at object, easing
			// in rather than snapping.
			transform.rotation = UnityEngine.Quaternion.Slerp(transform.rotation, UnityEngine.Quaternion.LookRotation(offsetPos), UnityEngine.Time.deltaTime);
		}
		else
		{
			// The yaw toward the center is combined with the fixed downward pitch from
			// followDistance.
			transform.rotation = rotation * UnityEngine.Quaternion.LookRotation(followDistance);
			
		}
	}

	public UnityEngine.Vector3 GetCenterOffset()
	{
		return centerOffset;
	}

	public void SetTarget(UnityEngine.Transform t)
	{
		target = t;
	}
}
