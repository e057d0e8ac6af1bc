/*
 * Keeps the state of one run through a level in static fields: score and time bonus, which pins
 * are down, per-frame bonus multipliers, the held pickup, coin and event counters, and achievement
 * changes. Start clears the run through ResetLevelData, sizes the pin and bonus arrays, and picks
 * the level's time target and coin share. Update counts the shown score up towards the real one.
 * ReSpawn only sets a flag; LateUpdate acts on it by resetting the ball through SetRespawn and
 * swapping every cannon for a fresh copy. Score and time bonus are stored encoded and must go
 * through their get and set methods.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class PlayerData : MonoBehaviour
{
    //	number of pin sets
    public	static int PIN_SET_COUNT = 10;
    /// <summary>
    /// The score as drawn on screen; Update raises it towards GetScore a little each frame, so it
    /// can lag behind the real score.
    /// </summary>
    public	static int displayScore = 0;
    
    /// <summary>
    /// Holds the score after BitUtils.SwapInt, not the plain value; read and write it only through
    /// GetScore and SetScore.
    /// </summary>
    public	static int secureScore = 0;

    public	static int nextPinSet = 0;

    /// <summary>
    /// Bonus multiplier of the current frame, raised by incScoreMultiplier and copied into
    /// frameBonus by setFrameBonus.
    /// </summary>
    public	static int frameBonusMultiplier = 0;

    public	static int TURKEY_BONUS_AMOUNT = 100;

    /// <summary>
    /// The first PlayerData to wake; Awake leaves it unchanged once set, and LevelComplete plays
    /// this object's audio.
    /// </summary>
    public	static PlayerData playerData;

    /// <summary>
    /// The single pickup held, as an ePickupItems value; collecting a new pickup overwrites it.
    /// </summary>
    public	static int playerActionItem = 0;
    /// <summary>
    /// Parameters of the held pickup, sized to 5 in Start; only the scale pickup (two values) and
    /// hover (one value) write into it.
    /// </summary>
    public	static float[] playerActionItemData;


    /// <summary>
    /// Set by ReSpawn and cleared by LateUpdate once the respawn work is done, so one request
    /// triggers the work once.
    /// </summary>
    public	static bool respawnBall = false;

    /// <summary>
    /// Pins per set; together with PIN_SET_COUNT it sizes pinData (10 × 10 = 100).
    /// </summary>
    public	static int pinCount = 10;

    public	static PickupImage currentPickupImage;

    public GameObject cannonPrefab;
    public GameObject[] cannonRespawn;
    /// <summary>
    /// One snapshot per entry in cannonRespawn, taken in Start; LateUpdate uses it to set up each
    /// replacement cannon.
    /// </summary>
    private RespawnCannon [] cannonData;

    public	static int[] frameBonus;

    public	static bool[] pinData;

    /// <summary>
    /// Count-up speed of displayScore, in points per second.
    /// </summary>
    public	static int scoreIncAmountSec = 200;

    /// <summary>
    /// Time bonus in seconds, scaled by 10000 to an int and passed through BitUtils.SwapInt, then
    /// kept in a float field; use GetTimeBonus and SetTimeBonus.
    /// </summary>
    public	static float secureTimeBonus = 0f;
    /// <summary>
    /// Seconds of time bonus per point: 100 points give 0.5 seconds.
    /// </summary>
    public	static float pointToTimeConvertion = 0.005f;

    public	static int runNumber = 0;

    /// <summary>
    /// While true and no respawn is pending, LateUpdate holds the ball on spawnPoint every frame;
    /// SetRespawn sets it.
    /// </summary>
    public	static bool lockOnSpawnPoint = false;

    public	static Transform spawnPoint;

    public	static Transform spawnCameraPt;

    public	static int totalLevelCoinCount = 0;
    
    public	static int collectedCoinCount = 0;

    /// <summary>
    /// Share of the level's coins needed for the coin achievement; Start sets 0.9 for levels 1 to
    /// 10.
    /// </summary>
    public	static float percentCoinCollection = 1f;

    /// <summary>
    /// Timed-mode target in seconds, set per level in Start; for a level outside 1 to 10 it keeps
    /// whatever value it already holds.
    /// </summary>
    public	static float timeToBeat = 105;

    public	static int sheepHitCount = 0;

    public	static int coinGroupCollectedCount = 0;

    public	static int specialGroupCollectedCount = 0;

    public	static int raccoonEnterCount = 0;

    public	static int usePickupCount = 0;

    public	static bool[] explosionUsedOnPins = new bool[PIN_SET_COUNT];

    /// <summary>
    /// Achievement state of the current level, captured by ResetLevelData; LevelComplete compares
    /// against it to find what changed.
    /// </summary>
    public	static bool[] startAchievements = new bool [GameManager.ACHIEVEMENTS_PER_LEVEL];

    public	static bool[] newAchievements = new bool [GameManager.ACHIEVEMENTS_PER_LEVEL];

    public	static int newAchievementCount = 0;

    public	static int imageDrawLayer = 0;

    public	static int turkeyCounter = 0;

    public void Awake()
    {
        if (!playerData)
        {
            playerData = this;
        }
    }

    public void Start()
    {
        // Clears the run's counters and snapshots the level's achievements before the per-level
        // arrays are allocated.
        ResetLevelData();
        int pinTotal = PIN_SET_COUNT * pinCount;
        pinData = new bool[pinTotal];
        for (int i = 0; i < pinTotal; i++)
        {
            pinData[i] = false;
        }
        frameBonus = new int [PIN_SET_COUNT] ;
        for (int i = 0; i < PIN_SET_COUNT; i++)
        {
            frameBonus[i] = 0;
        }
        playerActionItemData = new float[5] ;
        cannonData = new RespawnCannon[cannonRespawn.Length] ;
        for (int i = 0; i < cannonRespawn.Length; i++)
        {
            cannonData[i] = new RespawnCannon();
            // The Cannon is looked up on the spawned object or its children, and its snapshot is
            // stored for LateUpdate to apply to a new copy.
            cannonData[i].SetData(cannonRespawn[i], (Cannon)cannonRespawn[i].GetComponentInChildren(typeof(Cannon)));
        }
        int level = GameManager.GetInstance().GetLevel();
        // Picks the timed-mode target in seconds for each level; the targets match the times in
        // MenuStrings, e.g. level 3 gives 130 = 2:10.
        if ((level == 1))
        {
            timeToBeat = 110;
            percentCoinCollection = 0.9f;
        }
        else
        {
            if ((level == 2))
            {
                timeToBeat = 115;
                percentCoinCollection = 0.9f;
            }
            else
            {
                if ((level == 3))
                {
                    timeToBeat = 130;
                    percentCoinCollection = 0.9f;
                }
                else
                {
                    if ((level == 4))
                    {
                        timeToBeat = 100;
                        percentCoinCollection = 0.9f;
                    }
                    else
                    {
                        if ((level == 5))
                        {
                            timeToBeat = 110;
                            percentCoinCollection = 0.9f;
                        }
                        else
                        {
                            if ((level == 6))
                            {
                                timeToBeat = 100;
                                percentCoinCollection = 0.9f;
                            }
                            else
                            {
                                if ((level == 7))
                                {
                                    timeToBeat = 85;
                                    percentCoinCollection = 0.9f;
                                }
                                else
                                {
                                    if ((level == 8))
                                    {
                                        timeToBeat = 85;
                                        percentCoinCollection = 0.9f;
                                    }
                                    else
                                    {
                                        if ((level == 9))
                                        {
                                            timeToBeat = 125;
                                            percentCoinCollection = 0.9f;
                                        }
                                        else
                                        {
                                            if ((level == 10))
                                            {
                                                timeToBeat = 110;
                                                percentCoinCollection = 0.9f;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public void Update()
    {
        if ((displayScore < GetScore()))
        {
            // The increment is rounded up to a whole number, so it never stays at 0 at a high frame
            // rate. At 60 fps each frame adds 4 (from 3.33), and the final clamp stops displayScore
            // from passing the real score.
            displayScore = Mathf.CeilToInt(displayScore + (scoreIncAmountSec * Time.deltaTime));
            if ((displayScore > GetScore()))
            {
                displayScore = GetScore();
            }
        }
    }

    public void LateUpdate()
    {
        if (respawnBall)
        {
            // Without a spawn point the ball is not moved, but the cannons are still replaced and
            // the flag is still cleared.
            if (spawnPoint)
            {
                StartCoroutine_Auto(SetRespawn());
            }
            // A new prefab instance receives the stored data and takes the old object's slot in
            // cannonRespawn, and then the old object is destroyed.
            for (int i = 0; i < cannonRespawn.Length; i++)
            {
                GameObject oldCannon = cannonRespawn[i];
                GameObject newCannon = (GameObject)Instantiate(cannonPrefab);
                Cannon cannon = (Cannon)newCannon.GetComponentInChildren(typeof(Cannon));
                cannonData[i].SpawnData(newCannon, cannon);
                cannonRespawn[i] = newCannon;
                Destroy(oldCannon);
            }
            respawnBall = false;
        }
        else
        {
            // Keeps the ball on the spawn point, lifted to the terrain height there plus its
            // collider radius so the sphere rests on the ground; terrain at 12.0 and a radius of
            // 0.5 put its centre at 12.5.
            if (lockOnSpawnPoint)
            {
                BowlingBall.instance.rigidbody.transform.position = spawnPoint.position;
                SphereCollider ballCollider = (SphereCollider)BowlingBall.instance.rigidbody.collider;
                float height = LevelTerrain.SampleHeight(spawnPoint.position) + ballCollider.radius;
                Vector3 position = BowlingBall.instance.rigidbody.transform.position;
                position.y = height;
                BowlingBall.instance.rigidbody.transform.position = position;
            }
        }
    }

    /// <summary>
    /// In the first frame it zeroes the ball's motion, moves the ball and camera to their spawn
    /// points, counts the run and disables input. After one frame it locks the follow camera, stops
    /// sounds, resets pickup use, fades in and hands over to GameMenu.ReSpawn.
    /// </summary>
    private IEnumerator SetRespawn()
    {
        lockOnSpawnPoint = true;
        BowlingBall ball = BowlingBall.instance;
        ball.rigidbody.isKinematic = false;
        ball.rigidbody.velocity = new Vector3(0, 0, 0);
        ball.rigidbody.angularVelocity = new Vector3(0, 0, 0);
        ball.rigidbody.transform.position = spawnPoint.position;
        Camera.main.transform.position = spawnCameraPt.position;
        ++runNumber;
        ball.FreezeBall(false, new Vector3(0, 0, 0));
        ball.inputActive = false;
        // Yielding suspends the coroutine until the next frame; the steps below run then.
        yield return 1;
        BallFollowCamera.instance.lockPosition = true;
        ball.StopAllSounds();
        usePickupCount = 0;
        Camera.main.SendMessage("fadeIn");
        GameMenu.gameMenu.StartCoroutine_Auto(GameMenu.gameMenu.ReSpawn());
    }

    public static void AddCoin()
    {
        collectedCoinCount = (collectedCoinCount + 1);
        // Awards the coin achievement once collected / total plus 0.005 reaches
        // percentCoinCollection: with 100 coins and 0.9, 89 coins give 0.895 (not yet) and 90 give
        // 0.905. With totalLevelCoinCount at 0 the float division gives infinity, so the first
        // coin qualifies.
        if (!(((collectedCoinCount / (totalLevelCoinCount * 1f)) + 0.005f) < percentCoinCollection))
        {
            GameManager.GetInstance().AddAchievement(GameManager.GetInstance().GetLevel(), (int)eAchievements.ACHIEVEMENT_ALL_COINS);
        }
    }

    /// <summary>
    /// itemData must hold two values for ITEM_SCALE and one for ITEM_HOVER; other types store only
    /// the type. playerActionItemData must already exist from Start.
    /// </summary>
    public static void AddPickupItem(int itemType, params float[] itemData)
    {
        playerActionItem = itemType;
        if ((itemType == (int)ePickupItems.ITEM_SCALE))
        {
            playerActionItemData[0] = itemData[0];
            playerActionItemData[1] = itemData[1];
        }
        else
        {
            if ((itemType == (int)ePickupItems.ITEM_HOVER))
            {
                playerActionItemData[0] = itemData[0];
            }
        }
    }

    public static void RemovePickupItem()
    {
        playerActionItem = (int)ePickupItems.ITEM_EMPTY;
        if (currentPickupImage)
        {
            currentPickupImage.StartCoroutine_Auto(currentPickupImage.ScaleOut());
        }
    }

    /// <summary>
    /// True only if every pin set has at least one pin down; the first set with none ends the check
    /// with false.
    /// </summary>
    public static bool TimeModeQualify()
    {
        bool qualify = true;
        for (int setId = 0; setId < PIN_SET_COUNT; setId++)
        {
            bool anyPinDown = false;
            for (int pinId = 0; pinId < pinCount; pinId++)
            {
                if (isPinDown(setId, pinId))
                {
                    anyPinDown = true;
                    break;
                }
            }
            if (!anyPinDown)
            {
                qualify = false;
                break;
            }
        }
        return qualify;
    }

    public void setPinDown(int setId, int pinId)
    {
        // The index is setId * PIN_SET_COUNT + pinId, so set 3 pin 4 gives 34; this lines up with
        // sets of pinCount pins because both are 10.
        pinData[((setId * PIN_SET_COUNT) + pinId)] = true;
    }

    public static bool isPinDown(int setId, int pinId)
    {
        return pinData[((setId * PIN_SET_COUNT) + pinId)];
    }

    public bool isStrike(int setId)
    {
        for (int pinId = 0; pinId < pinCount; pinId++)
        {
            if (!isPinDown(setId, pinId))
            {
                return false;
            }
        }
        return true;
    }

    public void incScoreMultiplier()
    {
        ++frameBonusMultiplier;
    }

    public void resetScoreMultiplier()
    {
        frameBonusMultiplier = 0;
    }

    public void setFrameBonus(int frame)
    {
        // turkeyCounter rises on each frame with a positive multiplier and drops to 0 on any frame
        // without one; counts of 3, 6, 9 add TURKEY_BONUS_AMOUNT.
        frameBonus[frame] = frameBonusMultiplier;
        if ((frameBonusMultiplier > 0))
        {
            ++turkeyCounter;
        }
        else
        {
            turkeyCounter = 0;
        }
        if (IsTurkey())
        {
            AddPoints(TURKEY_BONUS_AMOUNT);
            if ((GameManager.GetInstance().GetLevel() == 5))
            {
                GameManager.GetInstance().AddAchievement(GameManager.GetInstance().GetLevel(), (int)eAchievements.ACHIEVEMENT_OTHER_1);
            }
        }
    }

    public bool IsTurkey()
    {
        if (((turkeyCounter > 0) && ((turkeyCounter % 3) == 0)))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void AddPoints(int points)
    {
        // Every point also adds time bonus: 40 points raise the bonus by 0.2 seconds.
        SetScore((GetScore() + points));
        SetTimeBonus((GetTimeBonus() + (points * pointToTimeConvertion)));
    }

    public static void LevelComplete()
    {
        newAchievementCount = 0;
        for (int i = 0; i < GameManager.ACHIEVEMENTS_PER_LEVEL; i++)
        {
            // An achievement counts as new when its state differs from the snapshot that
            // ResetLevelData took.
            if (!(startAchievements[i] == GameManager.GetInstance().GetAchievement(GameManager.GetInstance().GetLevel(), i)))
            {
                newAchievements[i] = true;
                ++newAchievementCount;
            }
            else
            {
                newAchievements[i] = false;
            }
        }
        if (((newAchievementCount > 0) && GameManager.GetInstance().GetSoundEffects()))
        {
            // The sound plays on the PlayerData registered in Awake, and only when sound effects
            // are on.
            playerData.audio.Play();
        }
    }

    public static void ResetLevelData()
    {
        imageDrawLayer = 0;
        displayScore = 0;
        SetScore(0);
        nextPinSet = 0;
        SetTimeBonus(0);
        playerActionItem = (int)ePickupItems.ITEM_EMPTY;
        runNumber = 0;
        collectedCoinCount = 0;
        totalLevelCoinCount = 0;
        sheepHitCount = 0;
        raccoonEnterCount = 0;
        coinGroupCollectedCount = 0;
        specialGroupCollectedCount = 0;
        usePickupCount = 0;
        turkeyCounter = 0;
        PickupBadInvertControls.collectCount = 0;
        for (int i = 0; i < GameManager.ACHIEVEMENTS_PER_LEVEL; i++)
        {
            // The snapshot has to be taken at level start so that LevelComplete can tell new
            // achievements from earlier ones.
            startAchievements[i] = GameManager.GetInstance().GetAchievement(GameManager.GetInstance().GetLevel(), i);
            newAchievements[i] = false;
        }
        newAchievementCount = 0;
        for (int i = 0; i < PIN_SET_COUNT; i++)
        {
            explosionUsedOnPins[i] = false;
        }
    }

    public static void SetImageEffect(PickupImage pickupImage)
    {
        // The previous image scales out before the new one replaces it, so only one pickup image
        // is current at a time.
        if (currentPickupImage)
        {
            currentPickupImage.StartCoroutine_Auto(currentPickupImage.ScaleOut());
        }
        currentPickupImage = pickupImage;
    }

    public static void ReSpawn()
    {
        respawnBall = true;
    }

    public static void SetExplosionUsed(int pinSet)
    {
        explosionUsedOnPins[pinSet] = true;
    }

    public static int GetScore()
    {
        return BitUtils.SwapInt(secureScore);
    }

    public static void SetScore(int val)
    {
        secureScore = BitUtils.SwapInt(val);
    }

    public static float GetTimeBonus()
    {
        // Reverses the scaling in SetTimeBonus by dividing by 10000; 0.5 seconds is stored as 5000
        // before the swap, and fractions below 0.0001 seconds are lost to the int cast.
        return (BitUtils.SwapInt((int)secureTimeBonus) / 10000f);
    }

    public static void SetTimeBonus(float val)
    {
        secureTimeBonus = BitUtils.SwapInt((int)(val * 10000));
    }

    public static bool IsPaused()
    {
        // The game counts as paused exactly when Time.timeScale is 0.
        if ((Time.timeScale == 0f))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
