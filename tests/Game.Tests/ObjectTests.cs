/*
 * Checks each kind of level object the same way: start a level, put the ball into the object's
 * trigger, step frames or seconds, then assert on the ball, the object and PlayerData. Held
 * pickups are used with the space key after entry. Timed effects are checked both while they last
 * and after they end, including overlapping copies made with Object.Instantiate. Assert.False on a
 * Unity object passes once that object has been destroyed, and removal is checked this way
 * throughout.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Level objects: pickups, coins, bad pickups, boosts, cannons, raccoon, tree tunnel, sheep, snowman, ragdoll, water and achievements.</summary>
public class ObjectTests : GameTest
{
	private static GameObject Ball { get { return Find("Ball"); } }

	/// <summary>
	/// Enters the pickup, lets one frame pass so it is held, then presses space to use it.
	/// </summary>
	private static void Use(string pickup)
	{
		Enter(pickup);
		Frames(1);
		Key("space");
	}

	// ---- pickups held and used with SPACE ----

	[Fact]
	public void BombPushesThePinsInItsRadiusAndMarksTheirSet()
	{
		StartLevel();
		Enter("Bomb");
		// Puts the ball one unit above PinSet2 and three units short of it in z, so the blast
		// pushes the set's front pin forward in z. PinSet3 lies outside the radius and stays
		// still.
		Ball.transform.position = Find("PinSet2").transform.position - new Vector3(0, -1, 3);
		Key("space");
		Assert.True(Find("PinSet2/Pin0").rigidbody.velocity.z > 0);
		Assert.True(Find("PinSet2/Pin9").rigidbody.velocity.magnitude > 0);
		Assert.Equal(Vector3.zero, Find("PinSet3/Pin0").rigidbody.velocity);
		// The flag is indexed by pin set number, and using the bomb empties the held item to 0.
		Assert.True(PlayerData.explosionUsedOnPins[2]);
		Assert.False(PlayerData.explosionUsedOnPins[3]);
		Assert.Equal(0, PlayerData.playerActionItem);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void GrowAndShrinkScaleTheBallToTheirSizeAndBackAfterTheirTime()
	{
		StartLevel();
		Use("Grow");
		float biggest = 0;
		// Growth is animated, so the largest scale over 90 frames is sampled; it must pass 1.8 and
		// settle back to 1 a second later.
		for (int i = 0; i < 90; i++) { Frames(1); biggest = Mathf.Max(biggest, Ball.transform.localScale.x); }
		Assert.True(biggest > 1.8f);
		Seconds(1);
		Assert.Equal(1, Ball.transform.localScale.x, 2);
		// Shrink holds 0.5 at two seconds and is back at 1 five seconds after that.
		Use("Shrink");
		Seconds(2);
		Assert.Equal(0.5f, Ball.transform.localScale.x, 2);
		Seconds(5);
		Assert.Equal(1, Ball.transform.localScale.x, 2);
		Assert.Empty(Host.Errors);
	}

	// The hover plane is a TerrainShadow that follows the ball at the terrain height.
	[Fact]
	public void HoverParticleAndPlaneFollowTheBallAndGoAfterTheHoverTime()
	{
		StartLevel();
		Use("Hover");
		Frames(2);
		GameObject particle = Find("Ball/HoverParticle(Clone)");
		GameObject plane = Find("HoverPlane(Clone)");
		Assert.NotNull(particle);
		Assert.NotNull(plane);
		// The ball is moved 3 above the ground at x 4, z 60. The particle follows it exactly, and
		// the plane takes its x and z at ground height.
		Ball.transform.position = new Vector3(4, Scenes.Ground(60) + 3, 60);
		Frames(1);
		Assert.Equal(Ball.transform.position, particle.transform.position);
		Assert.Equal(4, plane.transform.position.x, 3);
		Assert.Equal(60, plane.transform.position.z, 3);
		Assert.Equal(Scenes.Ground(60), plane.transform.position.y, 2);
		// After five seconds both clones are destroyed.
		Seconds(5);
		Assert.False(particle);
		Assert.False(plane);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SpeedUpAndJumpPushTheBallAndTurnOnItsTrail()
	{
		StartLevel();
		Rigidbody body = Ball.rigidbody;
		Vector3 forward = Camera.main.transform.forward;
		// The push is measured along the camera's forward direction, captured before use.
		Use("SpeedUp");
		Assert.True(Vector3.Dot(body.velocity, forward) > 30);
		Assert.True(Ball.GetComponent<TrailRenderer>().enabled);
		// The trail is off again by 1.2 s. Velocity is zeroed so the jump's upward push is seen on
		// its own.
		Seconds(1.2f);
		Assert.False(Ball.GetComponent<TrailRenderer>().enabled);
		body.velocity = Vector3.zero;
		Use("Jump");
		Assert.True(body.velocity.y > 0);
		Assert.True(Ball.GetComponent<TrailRenderer>().enabled);
		// It flies, then comes down onto the slope.
		Seconds(0.2f);
		// distanceFromGround is measured to the ball's centre, so once it rests on the slope it
		// equals the collider radius.
		Assert.True(Ball.GetComponent<BowlingBall>().distanceFromGround > 0.5f);
		Seconds(2.5f);
		Assert.Equal(Ball.GetComponent<SphereCollider>().radius, Ball.GetComponent<BowlingBall>().distanceFromGround, 2);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void HeldPickupPictureShowsItsNameAndScalesOutWhenReplacedOrUsed()
	{
		StartLevel();
		Enter("Bomb");
		// 20 frames let the picture appear with its name and the space hint. A new pickup or the
		// space press removes the old picture within 25 frames.
		Frames(20);
		Assert.True(Shown("\"Bomb\""));
		Assert.True(Shown(GameStrings.STR_PRESS_SPACE_TO_USE));
		GameObject bombImage = Find("BombImage(Clone)");
		Enter("Grow");
		Frames(25);
		Assert.False(bombImage);
		Assert.False(Shown("\"Bomb\""));
		Assert.True(Shown("\"Grow\""));
		Key("space");
		Frames(25);
		Assert.False(Find("GrowImage(Clone)"));
		Assert.False(Shown(GameStrings.STR_PRESS_SPACE_TO_USE));
	}

	[Fact]
	public void ATakenPickupStaysHiddenAndScoresOnce()
	{
		StartLevel();
		PickupCoin coin = Get<PickupCoin>("LoneCoin");
		Enter("LoneCoin");
		// The second entry is ignored. The score stays at one coin's 10, the coin stops distancing
		// and hides its renderer, and it is destroyed within three seconds.
		Enter("LoneCoin");
		Frames(5);
		Assert.Equal(10, PlayerData.GetScore());
		Assert.False(coin.enableDistancing);
		Assert.False(Find("LoneCoin").renderer.enabled);
		Seconds(3);
		Assert.False(Find("LoneCoin"));
		Assert.Empty(Host.Errors);
	}

	// ---- coins and coin strings ----

	[Fact]
	public void CoinStringLaysOneGroupOnTheCurveAndPaysItsBonusAndAchievements()
	{
		StartLevel();
		// The coin string spawns five Coin clones sharing one PickupGroup.
		GameObject[] coins = Host.FindAll("Coin(Clone)").ToArray();
		Assert.Equal(5, coins.Length);
		PickupGroup group = coins[0].GetComponent<PickupCoin>().pickupGroup;
		Assert.Equal(5, group.itemTotal);
		Assert.All(coins, c => Assert.Same(group, c.GetComponent<PickupCoin>().pickupGroup));
		// The first coin sits 0.5 above the ground at z 20. Each next coin is further along z, up
		// to 35, and sits 0.5 above the ground at its own z.
		Assert.Equal(new Vector3(0, Scenes.Ground(20) + 0.5f, 20), coins[0].transform.position);
		for (int i = 1; i < 5; i++)
		{
			Vector3 p = coins[i].transform.position;
			Assert.InRange(p.z, coins[i - 1].transform.position.z + 0.1f, 35);
			Assert.Equal(Scenes.Ground(p.z) + 0.5f, p.y, 2);
		}
		// Six counts the five string coins plus LoneCoin.
		Assert.Equal(6, PlayerData.totalLevelCoinCount);
		foreach (GameObject coin in coins) Host.Trigger(coin, Ball);
		Frames(1);
		// Five coins at 10 each make 50, so the expected 150 includes a 100 group bonus. The
		// finished group destroys itself and awards level 1's achievement 3. Achievement 1 comes
		// only with the sixth coin, LoneCoin.
		Assert.Equal(150, PlayerData.GetScore());
		Assert.Equal(1, PlayerData.coinGroupCollectedCount);
		Assert.False(group);
		Assert.True(GameManager.GetInstance().GetAchievement(1, 3));
		Assert.False(GameManager.GetInstance().GetAchievement(1, 1));
		Enter("LoneCoin");
		Assert.True(GameManager.GetInstance().GetAchievement(1, 1));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AGroupFinishedInALaterRunPaysNoBonus()
	{
		StartLevel();
		GameObject[] coins = Host.FindAll("Coin(Clone)").ToArray();
		Host.Trigger(coins[0], Ball);
		// Raising runNumber between the first coin and the rest splits the group over two runs.
		// Only the 5 × 10 = 50 coin points are paid, with no bonus.
		PlayerData.runNumber++;
		foreach (GameObject coin in coins.Skip(1)) Host.Trigger(coin, Ball);
		Frames(1);
		Assert.Equal(50, PlayerData.GetScore());
		Assert.Equal(0, PlayerData.coinGroupCollectedCount);
		Assert.False(GameManager.GetInstance().GetAchievement(1, 3));
	}

	// ---- bad pickups ----

	[Fact]
	public void SlowdownCapsTheSpinAtAQuarterUntilItsTimeEnds()
	{
		StartLevel();
		Rigidbody body = Ball.rigidbody;
		float cap = body.maxAngularVelocity;
		Enter("Slowdown");
		Frames(5);
		// Slowdown cuts the ball's maxAngularVelocity to a quarter and hides the pickup. After
		// five seconds the full cap is back and the pickup is destroyed.
		Assert.Equal(cap / 4, body.maxAngularVelocity);
		Assert.False(Find("Slowdown").renderer.enabled);
		Seconds(5);
		Assert.Equal(cap, body.maxAngularVelocity);
		Assert.False(Find("Slowdown"));
		// Two that overlap put the ball's own cap back when both are over.
		StartLevel();
		// The copy is made before the original is taken and entered two seconds later, so the two
		// slow periods overlap; eight seconds in, the full cap must be back.
		GameObject second = (GameObject)Object.Instantiate(Find("Slowdown"));
		Enter("Slowdown");
		Seconds(2);
		Host.Trigger(second, Ball);
		Seconds(6);
		Assert.Equal(cap, Ball.rigidbody.maxAngularVelocity);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void WavyRocksTheBallOneWayThenTheOther()
	{
		StartLevel();
		Enter("Wavy");
		Frames(1);
		// The side axis runs from the camera to the ball. Spin about it must exceed 3 one way,
		// then by 0.27 s exceed 3 the other way.
		Vector3 side = (Ball.transform.position - Camera.main.transform.position).normalized;
		float first = Vector3.Dot(Ball.rigidbody.angularVelocity, side);
		Seconds(0.27f);
		float second = Vector3.Dot(Ball.rigidbody.angularVelocity, side);
		Assert.True(first > 3 && second < -3, first + " then " + second);
		Seconds(5);
		Assert.False(Find("Wavy"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void InvertRestoresSteeringOnlyAfterTheLastOverlappingInversion()
	{
		StartLevel();
		GameObject second = (GameObject)Object.Instantiate(Find("Invert"));
		BowlingBall ball = Ball.GetComponent<BowlingBall>();
		Enter("Invert");
		// controlDirection is −1 while inverted. A second inversion entered at three seconds keeps
		// it −1 at 5.5 s, and it is 1 again only at 8.5 s.
		Assert.Equal(-1, ball.controlDirection);
		Seconds(3);
		Host.Trigger(second, Ball);
		Seconds(2.5f);
		Assert.Equal(-1, ball.controlDirection);
		Seconds(3);
		Assert.Equal(1, ball.controlDirection);
		// An inversion cut short by loading the level again leaves no count for the next one.
		StartLevel();
		Enter("Invert");
		// A fresh inversion taken after reloading the level must end within 5.5 s like a single
		// one.
		StartLevel();
		Enter("Invert");
		Seconds(5.5f);
		Assert.Equal(1, Ball.GetComponent<BowlingBall>().controlDirection);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BoostArrowPushesTheBallAlongItsDirectionWithTheTrail()
	{
		StartLevel();
		// At 90 degrees of yaw the arrow's local x axis points along world −z. The expected change
		// of −15 in z and none in x is therefore a push of 15 along that axis.
		Find("BoostArrow").transform.rotation = Quaternion.Euler(0, 90, 0);
		Vector3 before = Ball.rigidbody.velocity;
		Enter("BoostArrow");
		Vector3 velocity = Ball.rigidbody.velocity - before;
		Assert.Equal(-15, velocity.z, 3);
		Assert.Equal(0, velocity.x, 3);
		Assert.True(Ball.GetComponent<TrailRenderer>().enabled);
		Assert.Empty(Host.Errors);
	}

	// ---- cannons ----

	[Fact]
	public void CannonHoldsTheBallTurnsToItsTargetLetsThePlayerAimWithinItsLimitsShowsTheTargetMarkerAndFires()
	{
		StartLevel();
		Cannon cannon = Get<Cannon>("Cannon");
		Transform barrel = Find("Cannon/Base/Barrel").transform, target = Find("Cannon/Target").transform;
		// Entering makes the ball kinematic with input off. Three seconds later the top view is
		// drawn and the trajectory line has 20 points.
		Enter("Cannon");
		Assert.True(Ball.rigidbody.isKinematic);
		Assert.False(Ball.GetComponent<BowlingBall>().inputActive);
		Seconds(3);
		Assert.True(Shown("cannonTop"));
		Assert.Equal(20, Find("Cannon/Base/Barrel/Trajectory").GetComponent<LineRenderer>().positions.Length);
		// With no input the barrel stays on its target.
		Assert.InRange(Quaternion.Angle(barrel.rotation, target.rotation), 0, 1.5f);
		// Aiming down and left goes to the limits and no further.
		Host.SetAxis("Vertical", -1);
		Host.SetAxis("Horizontal", -1);
		Seconds(5);
		Host.SetAxis("Vertical", 0);
		Host.SetAxis("Horizontal", 0);
		// After five seconds of full down and left, the barrel's x angle ends between 2 below and
		// 0.5 above the target's plus maxBarrelRotateAngle. The base's yaw ends just above 45
		// minus maxBaseRotateAngle.
		Assert.InRange(barrel.eulerAngles.x, target.eulerAngles.x + cannon.maxBarrelRotateAngle - 2, target.eulerAngles.x + cannon.maxBarrelRotateAngle + 0.5f);
		Assert.InRange(Find("Cannon/Base").transform.eulerAngles.y, 45 - cannon.maxBaseRotateAngle - 0.5f, 45 - cannon.maxBaseRotateAngle + 2);
		// Low and left the line doesn't reach the ground within its segments; low and right it does, and the
		// target marker shows there.
		Renderer marker = Find("Cannon/TargetMarker").renderer;
		Assert.False(marker.enabled);
		Host.SetAxis("Horizontal", 1);
		Seconds(5);
		Host.SetAxis("Horizontal", 0);
		Frames(2);
		Assert.True(marker.enabled);
		// The marker lies no more than 1 below the ground at its z and more than 7 units from the
		// barrel.
		Vector3 landing = marker.transform.position;
		Assert.InRange(landing.y - Scenes.Ground(landing.z), -1, 0.01f);
		Assert.True((landing - barrel.position).magnitude > 7);
		Key("space");
		// Firing frees the ball along barrel.up at cannon.power; the speed is compared rounded to
		// whole units.
		Assert.False(Ball.rigidbody.isKinematic);
		Assert.True(Vector3.Dot(Ball.rigidbody.velocity.normalized, barrel.up) > 0.999f);
		Assert.Equal(cannon.power, Ball.rigidbody.velocity.magnitude, 0);
		// Another press while the key hints fade out does not fire again.
		Key("space");
		Assert.Equal(cannon.power, Ball.rigidbody.velocity.magnitude, 0);
		// Input is still off and the trajectory is destroyed at 0.6 s; by 0.8 s the player steers
		// again.
		Seconds(0.6f);
		Assert.False(Ball.GetComponent<BowlingBall>().inputActive);
		Assert.False(Find("Cannon/Base/Barrel/Trajectory"));
		Seconds(0.2f);
		Assert.True(Ball.GetComponent<BowlingBall>().inputActive);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void RaccoonJumpsInTheCannonAndRidesTheBallUntilItLands()
	{
		StartLevel();
		RaccoonFly raccoon = Get<RaccoonCannon>("RaccoonCannon").raccoon;
		Transform barrel = Find("RaccoonCannon/Base/Barrel").transform;
		Enter("RaccoonCannon");
		// 50 frames in, the raccoon plays its sit-and-jump clip with the barrel within 3 degrees
		// of RaccoonAim. Four seconds later it is in the cannon and hidden.
		Frames(50);
		Assert.True(raccoon.animation.IsPlaying(RaccoonFly.ANIMATION_CANNON_SIT_JUMP));
		Assert.InRange(Quaternion.Angle(barrel.rotation, Find("RaccoonCannon/RaccoonAim").transform.rotation), 0, 3);
		Seconds(4);
		Assert.True(Get<RaccoonCannon>("RaccoonCannon").inCannon, "the raccoon never got into the cannon");
		Assert.False(raccoon.raccoonRender.enabled);
		Assert.True(Shown("cannonTop"));
		Key("space");
		Frames(2);
		// Firing hands the raccoon to the ball, visible again and at the ball's position.
		Assert.Same(raccoon, BowlingBall.instance.raccoon);
		Assert.True(raccoon.raccoonRender.enabled);
		Assert.Equal(Ball.transform.position, raccoon.transform.position);
		// Once the exit clip has played out, steering plays the raccoon's turn clips.
		Seconds(1.1f);
		Host.SetAxis("Horizontal", 1);
		Frames(2);
		Host.SetAxis("Horizontal", 0);
		Assert.True(raccoon.animation.IsPlaying(RaccoonFly.ANIMATION_TURN_INDICATE_RIGHT));
		// Touching the terrain clears the ball's raccoon, and the raccoon is destroyed within 2.5
		// s.
		Host.Collide(Ball, Find("Terrain"));
		Assert.Null(BowlingBall.instance.raccoon);
		Seconds(2.5f);
		Assert.False(raccoon);
		Assert.Empty(Host.Errors);
	}

	// ---- raccoon tree and tree tunnel ----

	[Fact]
	public void RaccoonTreeLiftsOnlyAShrunkenBallAndGivesLevel3sAchievementOnTheSecondEntry()
	{
		StartLevel(3);
		GameObject secondTree = (GameObject)Object.Instantiate(Find("RaccoonTree"));
		BallFollowCamera follow = Get<BallFollowCamera>("Main Camera");
		// A full-size ball enters without counting or moving the camera. Scaled to 0.5, it counts
		// once and the follow camera takes TreeCamera.
		Enter("RaccoonTree");
		Seconds(0.2f);
		Assert.Equal(0, PlayerData.raccoonEnterCount);
		Assert.Null(follow.positionOnObject);
		Ball.transform.localScale = Vector3.one * 0.5f;
		Enter("RaccoonTree");
		Seconds(0.2f);
		Assert.Equal(1, PlayerData.raccoonEnterCount);
		Assert.Same(Find("RaccoonTree/TreeCamera").transform, follow.positionOnObject);
		Assert.False(GameManager.GetInstance().GetAchievement(3, 3));
		// The raccoon lifts the ball, held on the seat, then throws it up.
		Seconds(0.5f);
		// 0.7 s after entry the ball sits exactly on the seat, by 1.0 s it is above it, and by 1.7
		// s the camera is released.
		Vector3 seat = Find("RaccoonTree/Seat").transform.position;
		Assert.Equal(seat, Ball.transform.position);
		Seconds(0.3f);
		Assert.True(Ball.transform.position.y > seat.y);
		Seconds(0.7f);
		Assert.Null(follow.positionOnObject);
		// The scale is set to 0.5 again before the second tree, and that second entry gives level
		// 3's achievement 3.
		Ball.transform.localScale = Vector3.one * 0.5f;
		Host.Trigger(secondTree, Ball);
		Seconds(0.2f);
		Assert.True(GameManager.GetInstance().GetAchievement(3, 3));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TreeTunnelCarriesTheStillBallWhileTheTrunkSlidesThenGivesItBack()
	{
		StartLevel();
		BowlingBall ball = Ball.GetComponent<BowlingBall>();
		Animation trunk = Find("TreeTunnel/TreeTrunk").animation;
		Enter("TreeTunnel");
		Frames(1);
		// In the first frame the trunk plays slide and carries the kinematic ball at its own
		// position, with input off. By 2.1 s the animation has stopped and the ball has its
		// physics, input and shadow back.
		Assert.True(trunk.IsPlaying("slide"));
		Assert.True(Ball.rigidbody.isKinematic);
		Assert.False(ball.inputActive);
		Assert.Equal(trunk.transform.position, Ball.transform.position);
		Seconds(2.1f);
		Assert.False(trunk.isPlaying);
		Assert.False(Ball.rigidbody.isKinematic);
		Assert.True(ball.inputActive);
		Assert.True(ball.shadowProjector.enabled);
		Assert.Empty(Host.Errors);
	}

	// ---- sheep ----

	[Fact]
	public void AHitSheepIsKnockedCountedAndGetsItsStarAfterFiveSeconds()
	{
		StartLevel();
		Enter("Sheep");
		Frames(2);
		// The hit throws the body upward faster than 20, counts it and destroys SheepPath. The
		// star appears only after five seconds, at StarPoint with scale 0.25, and the body is then
		// kinematic.
		Assert.True(Find("Sheep/Body").rigidbody.velocity.y > 20);
		Assert.Equal(1, PlayerData.sheepHitCount);
		Assert.False(Find("SheepPath"));
		Assert.Null(Find("Star(Clone)"));
		Seconds(5);
		GameObject star = Find("Star(Clone)");
		Assert.Equal(Find("Sheep/StarPoint").transform.position, star.transform.position);
		Assert.Equal(0.25f, star.transform.localScale.x);
		Assert.True(Find("Sheep/Body").rigidbody.isKinematic);
		// A standing sheep placed with no spline is hit the same way.
		GameObject loose = (GameObject)Object.Instantiate(Find("RunningSheep"));
		// Type and spline are set right after Instantiate, before the frame in which the clone's
		// Start runs. The clone therefore begins as a standing sheep playing its head clip.
		loose.GetComponent<Sheep>().sheepType = eSheepType.STANDING;
		loose.GetComponent<Sheep>().splineParent = null;
		Frames(1);
		Assert.True(loose.animation.IsPlaying(Sheep.ANIMATION_HEAD));
		Host.Trigger(loose, Ball);
		Frames(2);
		Assert.Equal(2, PlayerData.sheepHitCount);
		Assert.Empty(Host.Errors);
	}

	// The running sheep follows its spline to the end, then idles.
	[Fact]
	public void RunningSheepFollowsItsSplineWhenTheBallComesNearThenIdles()
	{
		StartLevel();
		GameObject sheep = Find("RunningSheep");
		SplineController spline = Get<SplineController>("RunningSheepPath");
		// The near trigger starts the spline. At 1.5 s the sheep runs with its x on the
		// controller's transform and past −16. Two seconds later it stops at x −30, z 240 and
		// plays the head clip.
		Enter("RunningSheepNear");
		Seconds(1.5f);
		Assert.True(spline.mIsActive);
		Assert.True(sheep.animation.IsPlaying(Sheep.ANIMATION_RUN));
		Assert.Equal(spline.transform.position.x, sheep.transform.position.x, 3);
		Assert.True(sheep.transform.position.x < -16);
		Seconds(2);
		Assert.False(spline.mIsActive);
		Assert.True(sheep.animation.IsPlaying(Sheep.ANIMATION_HEAD));
		Assert.Equal(-30, sheep.transform.position.x, 2);
		Assert.Equal(240, sheep.transform.position.z, 2);
		Assert.Empty(Host.Errors);
	}

	// ---- snowman and ragdoll ----

	[Fact]
	public void SnowmanBreaksUpAndScoresFiftyOnce()
	{
		StartLevel();
		Rigidbody brick = Find("Snowman/Brick1").rigidbody;
		Assert.True(brick.isKinematic);
		float ballRise = Ball.rigidbody.velocity.y;
		// Two entries score 50 once. The brick stops being kinematic and moves upward at least 0.5
		// plus half the ball's earlier vertical speed.
		Enter("Snowman");
		Enter("Snowman");
		Assert.False(brick.isKinematic);
		Assert.True(brick.velocity.y >= 0.5f + ballRise * 0.5f);
		Assert.Equal(50, PlayerData.GetScore());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void RagdollScoresFiftyAndFallsLoose()
	{
		StartLevel();
		Assert.True(Find("Ragdoll/Head").rigidbody.isKinematic);
		// Entries a frame apart still score 50 only once, and both head and body go loose.
		Enter("Ragdoll");
		Frames(1);
		Enter("Ragdoll");
		Assert.Equal(50, PlayerData.GetScore());
		Assert.False(Find("Ragdoll/Head").rigidbody.isKinematic);
		Assert.False(Find("Ragdoll/Body").rigidbody.isKinematic);
		Assert.Empty(Host.Errors);
	}

	// ---- water, lava and river ----

	[Fact]
	public void WaterSplashesFadesAndRespawnsAtTheLastPinSetWithTheCannonRebuilt()
	{
		StartLevel();
		GameObject oldCannon = Find("Cannon");
		// The cannon is moved one unit right, so its rebuilt copy can be told apart by standing at
		// x 0.
		oldCannon.transform.position += Vector3.right;
		Enter("PinSet0");
		Host.Trigger(Find("PinSet0"), Ball, false);
		// Passing PinSet0 makes its SpawnPoint PlayerData's spawn point.
		Assert.Same(Find("PinSet0/SpawnPoint").transform, PlayerData.spawnPoint);
		// Water spawns a splash and hides the ball. At 1.2 s the camera's private alpha, read by
		// reflection, is past 0.5.
		Enter("Water");
		Assert.NotNull(Find("Splash(Clone)"));
		Assert.False(Ball.renderer.enabled);
		Seconds(1.2f);
		FieldInfo alpha = typeof(FadeInOut).GetField("alpha", BindingFlags.Instance | BindingFlags.NonPublic);
		Assert.True((float)alpha.GetValue(Get<FadeInOut>("Main Camera")) > 0.5f);
		Seconds(0.4f);
		// At 1.6 s the ball is back at the spawn's z, resting on the ground, and runNumber is 1.
		// The old cannon is destroyed and replaced by a new one at x 0, one unit above the ground
		// at z 300.
		Vector3 spawn = Find("PinSet0/SpawnPoint").transform.position;
		Assert.Equal(spawn.z, Ball.transform.position.z, 2);
		Assert.Equal(Scenes.Ground(spawn.z) + Ball.GetComponent<SphereCollider>().radius, Ball.transform.position.y, 2);
		Assert.Equal(1, PlayerData.runNumber);
		GameObject newCannon = Get<PlayerData>("PlayerData").cannonRespawn[0];
		Assert.NotSame(oldCannon, newCannon);
		Assert.False(oldCannon);
		Assert.Equal(Scenes.Ground(300) + 1, newCannon.transform.position.y, 2);
		Assert.Equal(0, newCannon.transform.position.x, 3);
		Seconds(0.6f);
		// 0.6 s later the game menu is in state 5 with time stopped. Space returns it to state 1
		// with normal time and steering.
		Assert.Equal(5, GameMenu.gameMenu.state);
		Assert.Equal(0, Time.timeScale);
		Key("space");
		Frames(2);
		Assert.Equal(1, GameMenu.gameMenu.state);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Ball.GetComponent<BowlingBall>().inputActive);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void RiverRespawnsOnceForAnEntryWithinItsDelay()
	{
		StartLevel();
		Enter("River");
		// A second entry half a second after the first falls within the river's delay, so only one
		// respawn happens.
		Seconds(0.5f);
		Enter("River");
		Seconds(2);
		Assert.Equal(1, PlayerData.runNumber);
		Assert.Equal(5, GameMenu.gameMenu.state);
		Assert.Empty(Host.Errors);
	}

	// ---- achievement triggers ----

	[Fact]
	public void AchievementTriggersAwardOnceAndWhenEveryItemIsTouched()
	{
		StartLevel();
		GameManager manager = GameManager.GetInstance();
		// The trigger awards level 1's achievement 4. After DeleteAll clears it, entering again
		// does not award it back.
		Enter("AchievementTrigger");
		Frames(1);
		Assert.True(manager.GetAchievement(1, 4));
		PlayerPrefs.DeleteAll();
		Enter("AchievementTrigger");
		Assert.False(manager.GetAchievement(1, 4));
		// Achievement 3 needs every collectible: entering Collectible0 twice is not enough, and
		// Collectible1 completes it.
		Enter("Collectible0");
		Frames(1);
		Enter("Collectible0");
		Assert.False(manager.GetAchievement(1, 3));
		Enter("Collectible1");
		Assert.True(manager.GetAchievement(1, 3));
		Assert.Empty(Host.Errors);
	}
}
