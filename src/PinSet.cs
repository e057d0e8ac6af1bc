/*
 * Scores one bowling frame: a trigger volume around a set of pins. Entering marks this set as the
 * next one; leaving starts `WaitForPinResults`, moves the respawn point, and on the last set
 * starts the game-over sequence. While the set is active each `pinDown` call records the pin and
 * awards points; the results coroutine then waits for a strike or a timeout, closes the set,
 * applies strike bonus or multiplier reset, the frame bonus and strike or turkey effects.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class PinSet : MonoBehaviour
{
	public int setId;
	public Transform spawnPoint;
	public Transform spawnCameraPt;
	public GameObject strikePrefab;
	public GameObject turkeyPrefab;
	/// <summary>
	/// Seconds after the ball leaves during which falling pins still count toward this frame.
	/// </summary>
	private float NEXT_FRAME_TIME;
	private float nextFrameTimer;
	private PlayerData playerData;
	private bool entered;
	private bool exited;
	/// <summary>
	/// Gates `pinDown`: cleared once results are settled so pins falling later add no points.
	/// </summary>
	private bool setActive;
	
	public PinSet()
	{
		setId = 0;
		NEXT_FRAME_TIME = 3.5f;
		nextFrameTimer = 0;
		entered = false;
		exited = false;
		setActive = true;
	}
	
	/// <summary>
	/// Points per pin, and the extra points for a strike.
	/// </summary>
	public static int PIN_POINTS = 10;
	public static int PIN_COUNT = 10;
	public static int STRIKE_BONUS = 500;
	
	public virtual void Start()
	{
		playerData = (PlayerData)UnityEngine.Object.FindObjectOfType(typeof(PlayerData));
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if (!entered && other.gameObject.tag == "Player")
		{
			PlayerData.nextPinSet = setId;
			entered = true;
			setActive = true;
		}
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		if (!exited && other.gameObject.tag == "Player")
		{
			StartCoroutine_Auto(WaitForPinResults());
			// Leaving the final set also starts game over, in parallel with this set's own result
			// wait.
			if (setId == PlayerData.PIN_SET_COUNT - 1)
			{
				GameMenu.gameMenu.StartCoroutine_Auto(GameMenu.gameMenu.GameOver());
			}
			if (spawnPoint)
			{
				PlayerData.spawnPoint = spawnPoint;
				PlayerData.spawnCameraPt = spawnCameraPt;
			}
			exited = true;
		}
	}
	
	public virtual void pinDown(int pinId)
	{
		if (setActive)
		{
			playerData.setPinDown(setId, pinId);
			PlayerData.AddPoints(PIN_POINTS);
		}
	}
	
	public virtual IEnumerator WaitForPinResults()
	{
		var strike = false;
		// The do-while always waits at least one 0.25 s poll; a strike seen at the second poll
		// ends the wait at 0.5 s, otherwise it ends near 3.5 s.
		var nextFrameTime = Time.time + NEXT_FRAME_TIME;
		do
		{
			yield return new WaitForSeconds(0.25f);
			strike = playerData.isStrike(setId);
		}
		while(!(Time.time >= nextFrameTime || strike));
		setActive = false;
		PlayerData.nextPinSet = setId + 1;
		if (strike)
		{
			playerData.incScoreMultiplier();
			PlayerData.AddPoints(STRIKE_BONUS);
			// On the tenth set, a strike here plus strikes on sets 0 to 8 earns the perfect-game
			// achievement.
			if (setId == 9)
			{
				var allStrikes = true;
				var i = 0;
				for (; i < 9; i++)
				{
					if (!playerData.isStrike(i))
					{
						allStrikes = false;
						break;
					}
				}
				if (allStrikes)
				{
					GameManager.GetInstance().AddAchievement(GameManager.GetInstance().GetLevel(), (int)eAchievements.ACHIEVEMENT_PERFECT_GAME);
				}
			}
		}
		else
		{
			playerData.resetScoreMultiplier();
		}
		// Frame bonus is applied after the multiplier is raised or reset, so it sees this frame's
		// result.
		playerData.setFrameBonus(setId);
		if (strike)
		{
			if (playerData.IsTurkey())
			{
				if (turkeyPrefab)
				{
					Instantiate(turkeyPrefab);
				}
			}
			else
			{
				if (strikePrefab)
				{
					Instantiate(strikePrefab);
				}
			}
		}
		yield break;
	}
	
	public virtual void Main()
	{
	}
}
