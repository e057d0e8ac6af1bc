/*
 * Animates a rotating set of level platforms: the root turns by a fixed angle per level index,
 * single platforms slide between their placed height and two reference heights, and the whole root
 * can be raised or lowered. Start records each platform's placed position, then parks every
 * platform at the drop height. DropSequence and ResetLevels start staggered per-platform
 * coroutines in a wrapping order around a chosen index, clear dropFinished, and set it again once
 * the last started platform reaches its exact final height. RotateToLevel and SetLevel share
 * startRot, currentRot and targetRot.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Carousel : MonoBehaviour
{
	/// <summary>
	/// Degrees of yaw per level index; level 3 gives 108 degrees past the reference rotation.
	/// </summary>
	public static int ROTATE_AMOUNT = 36;

	private bool isRot;

	private Quaternion targetRot;

	private Quaternion currentRot;

	private Quaternion startRot;

	/// <summary>
	/// Slerp progress per second, so 2 finishes a rotation in about half a second.
	/// </summary>
	private float speed;

	public GameObject[] levelObjects;

	/// <summary>
	/// Filled in Start before the platforms are moved down, so it holds the placed heights that
	/// RaiseLevel, ReturnLevel and ResetLevels use.
	/// </summary>
	private Vector3[] startPositions;

	public Transform dropPosition;

	public Transform raisePosition;

	/// <summary>
	/// False while DropSequence or ResetLevels is still waiting for its last platform to land.
	/// </summary>
	[HideInInspector]
	public bool dropFinished;

	private Vector3 rootStartPos;

	public Carousel()
	{
		isRot = false;
		speed = 2f;
	}

	public virtual void Start()
	{
		rootStartPos = transform.position;
		dropFinished = true;
		isRot = false;
		startRot = (currentRot = (targetRot = transform.rotation));
		startPositions = new Vector3[levelObjects.Length];
		for (int i = 0; i < levelObjects.Length; i = checked(i + 1))
		{
			startPositions[i] = levelObjects[i].transform.position;
			float y = dropPosition.position.y;
			Vector3 position = levelObjects[i].transform.position;
			position.y = y;
			levelObjects[i].transform.position = position;
		}
	}

	public virtual IEnumerator DropSequence(int level)
	{
		dropFinished = false;
		int i = level;
		int counter = 0;
		// Visits level, level - 1 and so on, wrapping to the end; with 10 platforms and level 3 it
		// drops 2, 1, 0, 9, 8, 7, 6, 5, 4, skipping level itself, 0.06 s apart.
		while (counter < levelObjects.Length)
		{
			if (i != level)
			{
				StartCoroutine(DropLevel(i));
			}
			i = checked(i - 1);
			if (i < 0)
			{
				i = checked(levelObjects.Length - 1);
			}
			yield return new WaitForSeconds(0.06f);
			counter = checked(counter + 1);
		}
		// After the loop i is back at level, so i + 1 (wrapping) is the last platform dropped; its
		// exact snap in DropLevel ends this wait.
		while (levelObjects[RuntimeServices.NormalizeArrayIndex(levelObjects, checked(i + 1) % levelObjects.Length)].transform.position.y != dropPosition.position.y)
		{
			yield return null;
		}
		dropFinished = true;
	}

	private IEnumerator DropLevel(int level)
	{
		float dropSpeed = 0.6f;
		float i = 0f;
		while (i <= 1f)
		{
			float newY = Mathf.Lerp(startPositions[RuntimeServices.NormalizeArrayIndex(startPositions, level)].y, dropPosition.position.y, i);
			Vector3 position = levelObjects[RuntimeServices.NormalizeArrayIndex(levelObjects, level)].transform.position;
			position.y = newY;
			levelObjects[RuntimeServices.NormalizeArrayIndex(levelObjects, level)].transform.position = position;
			// The progress step grows by 2% every frame, so the fall speeds up.
			dropSpeed *= 1.02f;
			yield return null;
			i += Time.deltaTime * dropSpeed;
		}
		// Snap to the exact height, since the loop ends on an interpolated value and DropSequence
		// compares with exact equality.
		float destinationY = dropPosition.position.y;
		Vector3 finalPosition = levelObjects[RuntimeServices.NormalizeArrayIndex(levelObjects, level)].transform.position;
		finalPosition.y = destinationY;
		levelObjects[RuntimeServices.NormalizeArrayIndex(levelObjects, level)].transform.position = finalPosition;
	}

	public virtual IEnumerator RaiseLevel(int level)
	{
		// Constant rate, so the rise takes about half a second; it does not touch dropFinished.
		float dropSpeed = 2f;
		float i = 0f;
		while (i <= 1f)
		{
			float newY = Mathf.Lerp(startPositions[RuntimeServices.NormalizeArrayIndex(startPositions, level)].y, raisePosition.position.y, i);
			Vector3 position = levelObjects[RuntimeServices.NormalizeArrayIndex(levelObjects, level)].transform.position;
			position.y = newY;
			levelObjects[RuntimeServices.NormalizeArrayIndex(levelObjects, level)].transform.position = position;
			yield return null;
			i += Time.deltaTime * dropSpeed;
		}
		float destinationY = raisePosition.position.y;
		Vector3 finalPosition = levelObjects[RuntimeServices.NormalizeArrayIndex(levelObjects, level)].transform.position;
		finalPosition.y = destinationY;
		levelObjects[RuntimeServices.NormalizeArrayIndex(levelObjects, level)].transform.position = finalPosition;
	}

	private IEnumerator ReturnLevel(int level)
	{
		float dropSpeed = 0.9f;
		float i = 0f;
		while (i <= 1f)
		{
			float newY = Mathf.Lerp(dropPosition.position.y, startPositions[RuntimeServices.NormalizeArrayIndex(startPositions, level)].y, i);
			Vector3 position = levelObjects[RuntimeServices.NormalizeArrayIndex(levelObjects, level)].transform.position;
			position.y = newY;
			levelObjects[RuntimeServices.NormalizeArrayIndex(levelObjects, level)].transform.position = position;
			yield return null;
			i += Time.deltaTime * dropSpeed;
		}
		// This exact start height is what ResetLevels compares against.
		float destinationY = startPositions[RuntimeServices.NormalizeArrayIndex(startPositions, level)].y;
		Vector3 finalPosition = levelObjects[RuntimeServices.NormalizeArrayIndex(levelObjects, level)].transform.position;
		finalPosition.y = destinationY;
		levelObjects[RuntimeServices.NormalizeArrayIndex(levelObjects, level)].transform.position = finalPosition;
	}

	public virtual IEnumerator ResetLevels(int level)
	{
		dropFinished = false;
		// The rotation jumps back to the start at once, with no animated slerp.
		currentRot = (targetRot = (transform.rotation = startRot));
		int i = level;
		int counter = 0;
		while (counter < levelObjects.Length)
		{
			StartCoroutine(ReturnLevel(i));
			i = checked(i + 1);
			if (i >= levelObjects.Length)
			{
				i = 0;
			}
			yield return new WaitForSeconds(0.06f);
			counter = checked(counter + 1);
		}
		// After the loop i is back at level, so i - 1 is the last platform started; for level 0,
		// NormalizeArrayIndex turns -1 into the last index.
		while (levelObjects[RuntimeServices.NormalizeArrayIndex(levelObjects, checked(i - 1))].transform.position.y != startPositions[RuntimeServices.NormalizeArrayIndex(startPositions, checked(i - 1))].y)
		{
			yield return null;
		}
		dropFinished = true;
	}

	public virtual void SetLevel(int level)
	{
		// Counts from currentRot, unlike RotateToLevel, which counts from startRot; all three
		// rotations are set here, so no animation follows.
		float y = SimplifyAngle(currentRot.eulerAngles.y + checked(level * ROTATE_AMOUNT));
		Quaternion rotation = transform.rotation;
		Vector3 eulerAngles = rotation.eulerAngles;
		eulerAngles.y = y;
		rotation.eulerAngles = eulerAngles;
		transform.rotation = rotation;
		Vector3 targetEulerAngles = targetRot.eulerAngles;
		targetEulerAngles.y = y;
		targetRot.eulerAngles = targetEulerAngles;
		Vector3 currentEulerAngles = currentRot.eulerAngles;
		currentEulerAngles.y = y;
		currentRot.eulerAngles = currentEulerAngles;
	}

	public virtual bool RotateToLevel(int level)
	{
		// Returns false and ignores the request while a rotation is already animating.
		if (!isRot)
		{
			isRot = true;
			float y = SimplifyAngle(startRot.eulerAngles.y + checked(level * ROTATE_AMOUNT));
			Vector3 eulerAngles = targetRot.eulerAngles;
			eulerAngles.y = y;
			targetRot.eulerAngles = eulerAngles;
			StartCoroutine(rotateLevel());
			return true;
		}
		return false;
	}

	/// <summary>
	/// Slerps from currentRot toward targetRot, then commits targetRot as the new currentRot and
	/// clears isRot so RotateToLevel accepts the next request.
	/// </summary>
	private IEnumerator rotateLevel()
	{
		float i = 0f;
		while (i < 1f)
		{
			transform.rotation = Quaternion.Slerp(currentRot, targetRot, i);
			i += Time.deltaTime * speed;
			yield return null;
		}
		transform.rotation = (currentRot = targetRot);
		isRot = false;
	}

	/// <summary>
	/// Adds or subtracts one full turn only when the angle is past 360 either way; 350 + 72 = 422
	/// becomes 62.
	/// </summary>
	private float SimplifyAngle(float angle)
	{
		if (angle < -360f)
		{
			angle += 360f;
		}
		if (angle > 360f)
		{
			angle -= 360f;
		}
		return angle;
	}

	/// <summary>
	/// Moves the whole carousel root from its recorded start height up to the raise height; it ends
	/// on the last interpolated value, with no snap.
	/// </summary>
	public virtual IEnumerator RaiseAll()
	{
		float dropSpeed = 2f;
		float i = 0f;
		while (i <= 1f)
		{
			float newY = Mathf.Lerp(rootStartPos.y, raisePosition.position.y, i);
			Vector3 position = transform.position;
			position.y = newY;
			transform.position = position;
			yield return null;
			i += Time.deltaTime * dropSpeed;
		}
	}

	public virtual IEnumerator LowerAll()
	{
		float dropSpeed = 2f;
		float i = 0f;
		while (i <= 1f)
		{
			float newY = Mathf.Lerp(raisePosition.position.y, rootStartPos.y, i);
			Vector3 position = transform.position;
			position.y = newY;
			transform.position = position;
			yield return null;
			i += Time.deltaTime * dropSpeed;
		}
		// Restores the full recorded start position, x and z included.
		transform.position = rootStartPos;
	}

	public virtual void Main()
	{
	}
}
