/*
 * Builds every scene of the game in code. Register gives Host one builder per scene name, and each
 * builder creates the GameObjects, adds the game's components and fills their fields, so the
 * scripts find the same references a scene file would give them. Small helpers make objects, blank
 * textures, named GUI styles, sound sources and trigger components. The level builder puts these
 * together into a slope that runs along +z, and it places each item on the ground line that Ground
 * gives. Some objects are found by name, so renaming them can break lookups: the cannon's parts
 * are found by name, and GUI buttons with no text are told apart by style name.
 */
using System;
using UnityEngine;

/// <summary>
/// The host's part of the scenes: builds Splash, MainMenu and the level layout in code, wired the
/// way the scripts expect, as a Unity scene would be. Art is a blank placeholder: textures are
/// sized, not drawn, and clips have lengths only.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The order and count of these names set how many level pictures and carousel platforms the
	/// menu gets, and menu.levels receives this same array. MainMenu reads the platform at index 9,
	/// so the array needs at least ten names.
	/// </summary>
	public static readonly string[] Levels = { "Level1", "Level2", "Level3", "Level4", "Level5", "Level6", "Level7", "Level8", "Level9", "Level10" };

	/// <summary>Registers the scenes in build order: Splash (0), MainMenu (1), then one level layout under each level name.</summary>
	public static void Register()
	{
		Host.AddScene("Splash", Splash);
		Host.AddScene("MainMenu", MainMenu);
		// Every level name gets the same Level builder, so all ten levels share one layout.
		foreach (string level in Levels) Host.AddScene(level, Level);
	}

	// ---- helpers ----

	private static GameObject Make(string name, Vector3 position, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		// This is a world position, so a child placed with OnGround sits at that point on the
		// slope, not at an offset from its parent.
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// Without a position, a child starts where its parent is, and a root object starts at the
	/// origin.
	/// </summary>
	private static GameObject Make(string name, GameObject parent = null) { return Make(name, parent != null ? parent.transform.position : Vector3.zero, parent); }

	/// <summary>
	/// Only the size and name are set, and no pixels are written. The name is what the GUI
	/// transcript records when the texture is drawn.
	/// </summary>
	private static Texture2D Tex(string name, int width = 64, int height = 64) { return new Texture2D(width, height) { name = name }; }

	private static GUIStyle Style(string name, int width = 120, int height = 40)
	{
		// The style and its background texture share one name. A GUI button with empty text is
		// matched by this name, so each button style here needs a name of its own.
		GUIStyle style = new GUIStyle { name = name };
		style.normal.background = Tex(name, width, height);
		return style;
	}

	private static AudioSource Sound(GameObject go, string clip, float length, bool loop = false, bool playOnAwake = false)
	{
		// Each call adds a new AudioSource, so an object given Sound twice would carry two
		// sources.
		AudioSource source = go.AddComponent<AudioSource>();
		// The clip has only a name and a length, with no sample data.
		source.clip = new AudioClip(clip, length);
		source.loop = loop;
		source.playOnAwake = playOnAwake;
		return source;
	}

	/// <summary>A prefab that only makes a sound where it is made.</summary>
	private static GameObject SoundPrefab(string name, float length)
	{
		// Sound prefabs are the only sources in this file built with playOnAwake true. Every other
		// Sound call leaves it false.
		GameObject go = Host.Prefab(new GameObject(name));
		Sound(go, name, length, false, true);
		return go;
	}

	private static T Trigger<T>(GameObject go) where T : Component
	{
		// The trigger BoxCollider is added before T, so it is already on the object when the
		// component is added.
		go.AddComponent<BoxCollider>().isTrigger = true;
		return go.AddComponent<T>();
	}

	private static Mesh Quad()
	{
		Mesh mesh = new Mesh();
		// These are the four corners of a 2 by 2 square lying flat in the XZ plane around the
		// object's origin. Each UV matches its corner, from (0,0) at (-1,0,-1) to (1,1) at
		// (1,0,1).
		mesh.vertices = new[] { new Vector3(-1, 0, -1), new Vector3(1, 0, -1), new Vector3(-1, 0, 1), new Vector3(1, 0, 1) };
		mesh.uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
		return mesh;
	}

	private static GameObject MainCamera(Vector3 position)
	{
		// Every scene's camera is built here, so each one carries the MainCamera tag, a Camera and
		// the scene's single AudioListener. The tag is what Camera.main looks up.
		GameObject cam = Make("Main Camera", position);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		return cam;
	}

	// ---- Splash ----

	private static void Splash()
	{
		MainCamera(Vector3.zero);
		// The three logos are children of this object, and they all start at the origin because
		// the parent sits there.
		GameObject logos = Make("Splash");
		Splash splash = logos.AddComponent<Splash>();
		splash.shockwaveTexture = Logo("StudioLogo", logos);
		splash.telrinexTexture = Logo("PublisherLogo", logos);
		splash.gameTexture = Logo("TitleLogo", logos);
		// The click sound lives on from here through every scene.
		GameObject click = Make("ButtonPressSound");
		Sound(click, "click", 0.2f);
		click.AddComponent<ButtonPressSound>();
	}

	private static GUITexture Logo(string name, GameObject parent)
	{
		GUITexture logo = Make(name, parent).AddComponent<GUITexture>();
		// Each logo is a blank 1024 by 768 texture, tinted half grey at full alpha.
		logo.texture = Tex(name, 1024, 768);
		logo.color = new Color(0.5f, 0.5f, 0.5f, 1);
		return logo;
	}

	// ---- MainMenu ----

	private static void MainMenu()
	{
		MainCamera(new Vector3(0, 4, -16));
		// The menu picture and the level pictures are all children of Background and are built
		// with Logo, so they share its size and tint.
		GameObject pictures = Make("Background");
		CameraBackground background = pictures.AddComponent<CameraBackground>();
		background.mainTexture = Logo("MenuPicture", pictures);
		background.levelTextures = new GUITexture[Levels.Length];
		// Picture names count from 1 while the array counts from 0, so levelTextures[0] is
		// LevelPicture1.
		for (int i = 0; i < Levels.Length; i++) background.levelTextures[i] = Logo("LevelPicture" + (i + 1), pictures);

		GameObject music = Make("MenuMusic");
		// This looping music source goes to MainMenu below. Its playOnAwake is false, so it is not
		// started on creation.
		Sound(music, "menuMusic", 120, true);

		// Ten platforms on a ring, 36 degrees apart the way the carousel turns, so the chosen one comes to (0, 0, -10).
		GameObject ring = Make("Carousel");
		Carousel carousel = ring.AddComponent<Carousel>();
		carousel.levelObjects = new GameObject[Levels.Length];
		for (int i = 0; i < Levels.Length; i++)
		{
			// Platform i lies at radius 10 around the ring's origin, at ROTATE_AMOUNT times i
			// degrees. For i = 0, sin 0 = 0 and cos 0 = 1, which gives (0, 0, -10); each later
			// platform follows round from there.
			float angle = Carousel.ROTATE_AMOUNT * i * Mathf.Deg2Rad;
			GameObject platform = Make("Platform" + (i + 1), new Vector3(10 * Mathf.Sin(angle), 0, -10 * Mathf.Cos(angle)), ring);
			platform.AddComponent<MeshRenderer>();
			carousel.levelObjects[i] = platform;
		}
		// The drop and raise points are not children of the ring. They sit 10 below and 3 above
		// its centre.
		carousel.dropPosition = Make("DropPosition", new Vector3(0, -10, 0)).transform;
		carousel.raisePosition = Make("RaisePosition", new Vector3(0, 3, 0)).transform;

		// Both score tables use one component type. Only the timed table sets convertToTime, and
		// each table has its own best-score style name.
		HighScoreTable regular = Make("RegularScores").AddComponent<HighScoreTable>();
		regular.yourHighScoreStyle = Style("yourBest");
		HighScoreTable timed = Make("TimedScores").AddComponent<HighScoreTable>();
		timed.yourHighScoreStyle = Style("yourBestTime");
		timed.convertToTime = true;
		AchievementsTable achievements = Make("Achievements").AddComponent<AchievementsTable>();
		achievements.toggleStyle = Style("achievement", 24, 24);

		MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
		menu.backGroundCam = background;
		menu.guiSkin = new GUISkin();
		menu.menuMusic = music;
		menu.playRegButtonStyle = Style("playRegular");
		menu.playTimedButtonStyle = Style("playTimed");
		menu.mainButtonSytle = Style("mainMenu");
		menu.regularGameTitle = Tex("regularTitle", 160, 40);
		menu.timedGameTitle = Tex("timedTitle", 160, 40);
		menu.achievementTitle = Tex("achievementsTitle", 160, 40);
		menu.loadingTextStyle = Style("loadingText");
		menu.whiteTextStyle = Style("whiteText");
		menu.whiteTextLeftJustStyle = Style("whiteTextLeft");
		menu.regHighScoreTable = regular;
		menu.timedHighScoreTable = timed;
		menu.achievementTable = achievements;
		menu.levels = Levels;
		menu.mainStartButtonStyle = Style("start", 200, 50);
		menu.mainLeftButtonStyle = Style("left", 40, 40);
		menu.mainRightButtonStyle = Style("right", 40, 40);
		menu.mainDotButtonStyle = Style("dot", 16, 16);
		menu.mainDotNotActiveStyle = Style("dotOff", 16, 16);
		menu.mainOptionsButtonStyle = Style("options", 160, 40);
		menu.mainHelpButtonStyle = Style("help", 160, 40);
		menu.mainAboutButtonStyle = Style("about", 160, 40);
		menu.level10Locked = Tex("level10Locked", 128, 128);
		menu.level10Unlocked = Tex("level10Unlocked", 128, 128);
		// Index 9 is the tenth platform, so the level 10 thumbnail is the same object the carousel
		// shows for the last level. With fewer than ten names in Levels, this line throws.
		menu.level10Thumb = carousel.levelObjects[9];
		menu.boxTexture = Tex("box", 32, 32);
		menu.loadingBgImage = Tex("loadingBackground", 160, 20);
		menu.loadingBarImage = Tex("loadingBar", 160, 20);
		menu.aboutTitle = Tex("aboutTitle", 160, 40);
		menu.helpTitle = Tex("helpTitle", 160, 40);
		menu.optionsTitle = Tex("optionsTitle", 160, 40);
		menu.aboutToMenuButtonStyle = Style("back");
		menu.carousel = carousel;
	}

	// ---- the level layout ----

	/// <summary>The slope: the ground falls half a unit for every unit down the mountain (+z).</summary>
	public static float Ground(float z) { return 500 - 0.5f * z; }

	/// <summary>
	/// OnGround lifts a point onto the slope. For example, OnGround(0, 10, 0.4f) gives (0, 495.4,
	/// 10), because Ground(10) = 495. The ends are Ground(0) = 500 and Ground(1000) = 0.
	/// </summary>
	private static Vector3 OnGround(float x, float z, float above = 0) { return new Vector3(x, Ground(z) + above, z); }

	private static void Level()
	{
		// The terrain sits at x = -100 and is 200 wide, so it spans x from -100 to 100, centred on
		// the x = 0 lane where the ball, pins and pickups run.
		GameObject terrainObject = Make("Terrain", new Vector3(-100, 0, 0));
		terrainObject.tag = "Terrain";
		// Layer 10 is where the cannon's trajectory shows its target marker.
		terrainObject.layer = 10;
		Terrain terrain = terrainObject.AddComponent<Terrain>();
		terrain.size = new Vector3(200, 500, 1000);
		// The grid has two rows of two heights. The first pair holds the top value 500 and the
		// second the bottom value 0, which are the slope's ends over the 1000 units of length and
		// fit inside the 500 height of the size.
		terrain.heights = new float[,] { { Ground(0), Ground(0) }, { Ground(1000), Ground(1000) } };

		// The ball, with what it carries and what it makes.
		// Its radius keeps it within BowlingBall's 0.5 "in the air" height while it rests on the ground.
		GameObject ball = Make("Ball", OnGround(0, 10, 0.4f));
		ball.tag = "Player";
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<SphereCollider>().radius = 0.4f;
		ball.AddComponent<MeshRenderer>();
		ball.AddComponent<TrailRenderer>().enabled = false;
		ball.AddComponent<BallShader>();
		BowlingBall bowlingBall = ball.AddComponent<BowlingBall>();
		// The shadow and particle objects are made as children at the ball's position, so they
		// start on the ball.
		bowlingBall.shadowProjector = Make("Shadow", ball).AddComponent<Projector>();
		GameObject groundParticles = Make("GroundParticles", ball);
		groundParticles.AddComponent<ParticleEmitter>();
		bowlingBall.groundParticles = groundParticles.transform;
		bowlingBall.pickupParticleEmitter = Make("PickupParticles", ball).AddComponent<ParticleEmitter>();
		bowlingBall.wobblyParticleEmitter = Make("WobblyParticles", ball).AddComponent<ParticleEmitter>();
		bowlingBall.drunkParticleEmitter = Make("DrunkParticles", ball).AddComponent<ParticleEmitter>();
		bowlingBall.explosionPrefab = SoundPrefab("Explosion", 2);
		bowlingBall.jumpAudio = SoundPrefab("JumpSound", 1);
		bowlingBall.speedUpAudio = SoundPrefab("SpeedUpSound", 1);
		// The hover plane is a prefab held by the hover particle prefab, and it is never placed in
		// the scene itself.
		GameObject hoverPlane = Host.Prefab(new GameObject("HoverPlane"));
		hoverPlane.AddComponent<MeshFilter>().sharedMesh = Quad();
		hoverPlane.AddComponent<MeshRenderer>();
		hoverPlane.AddComponent<TerrainShadow>();
		GameObject hoverParticle = Host.Prefab(new GameObject("HoverParticle"));
		Sound(hoverParticle, "hover", 1);
		hoverParticle.AddComponent<BallHoverParticle>().hoverPlane = hoverPlane;
		bowlingBall.hoverParticlePrefab = hoverParticle;

		// The main camera follows the ball and holds the roll sounds.
		GameObject cam = MainCamera(OnGround(0, 0, 3));
		// The camera starts 10 units uphill of the ball and 3 above the slope there, at (0, 503,
		// 0).
		BallFollowCamera follow = cam.AddComponent<BallFollowCamera>();
		follow.target = ball.transform;
		cam.AddComponent<MotionBlur>();
		cam.AddComponent<FadeInOut>().fadeOutTexture = Tex("fade", 16, 16);
		// All five roll and hit sources are children of the camera, so they sit where the listener
		// is. Only the hit sound does not loop.
		bowlingBall.audioRoll1 = RollSound("RollSlow", cam, true);
		bowlingBall.audioRoll2 = RollSound("RollMedium", cam, true);
		bowlingBall.audioRoll3 = RollSound("RollFast", cam, true);
		bowlingBall.audioAir = RollSound("RollAir", cam, true);
		bowlingBall.audioHit = RollSound("Hit", cam, false);

		// Per-run state and the cannon it rebuilds on each respawn.
		GameObject cannonPrefab = Host.Prefab(BuildCannon("Cannon"));
		// The scene's copy is made from the prefab at z = 300, 1 above the slope and turned 45
		// degrees about y. PlayerData then keeps both the prefab and this copy.
		GameObject cannon = (GameObject)UnityEngine.Object.Instantiate(cannonPrefab, OnGround(0, 300, 1), Quaternion.Euler(0, 45, 0));
		// The copy's name is set back to Cannon, the same name the prefab has.
		cannon.name = "Cannon";
		GameObject playerDataObject = Make("PlayerData");
		Sound(playerDataObject, "achievement", 1);
		PlayerData playerData = playerDataObject.AddComponent<PlayerData>();
		playerData.cannonPrefab = cannonPrefab;
		// cannonRespawn holds only the one cannon placed here.
		playerData.cannonRespawn = new[] { cannon };

		GameMenu gameMenu = Make("GameMenu").AddComponent<GameMenu>();
		gameMenu.guiSkin = new GUISkin();
		// Here the game music is a prefab handed to GameMenu, while the menu scene's music is an
		// object placed in that scene.
		GameObject gameMusic = Host.Prefab(new GameObject("GameMusic"));
		Sound(gameMusic, "gameMusic", 120, true);
		gameMenu.gameMusicPrefab = gameMusic;
		gameMenu.guiWhiteTextStyle = Style("whiteText");
		gameMenu.resumeButtonStyle = Style("resume");
		gameMenu.restartButtonStyle = Style("restart");
		gameMenu.quitButtonStyle = Style("quit");
		gameMenu.menuButtonStyle = Style("menu");
		gameMenu.submitButtonStyle = Style("submit");
		gameMenu.inGameMenuButtonStyle = Style("pause", 60, 30);
		gameMenu.boxTexture = Tex("box", 32, 32);
		gameMenu.pauseTitle = Tex("pauseTitle", 160, 40);
		gameMenu.playTitle = Tex("playTitle", 160, 40);
		gameMenu.menuTitle = Tex("menuTitle", 160, 40);
		gameMenu.congratsTitle = Tex("congratsTitle", 160, 40);
		gameMenu.sorryTitle = Tex("sorryTitle", 160, 40);
		gameMenu.achieveTitle = Tex("achieveTitle", 160, 40);
		gameMenu.trophy = Tex("trophy", 64, 64);
		gameMenu.winAudio = SoundPrefab("WinSound", 2);
		gameMenu.loseAudio = SoundPrefab("LoseSound", 2);

		GameObject score = Make("Score");
		score.AddComponent<GUIText>();
		score.AddComponent<ScoreUpdate>();
		GameObject fps = Make("FramesPerSec");
		fps.AddComponent<GUIText>();
		fps.AddComponent<FramesPerSec>();
		GameObject start = Make("StartSpawn", OnGround(0, 10));
		// The start camera sits 10 units uphill of the start point and 3 above the slope, the same
		// spot where the main camera is made.
		start.AddComponent<StartSpawn>().cameraSpawn = Make("StartCamera", OnGround(0, 0, 3)).transform;

		// Ten pin sets of ten pins down the slope.
		GameObject strike = StrikePrefab("StrikeEffect");
		GameObject turkey = StrikePrefab("TurkeyEffect");
		for (int set = 0; set < PlayerData.PIN_SET_COUNT; set++)
		{
			// Sets start at z = 60 and are 45 apart: set 0 at 60, set 1 at 105, set 2 at 150. Each
			// set's spawn point is 12 uphill of the set, and its spawn camera is 16 uphill and 3
			// above the slope.
			float z = 60 + 45 * set;
			GameObject setObject = Make("PinSet" + set, OnGround(0, z));
			PinSet pinSet = Trigger<PinSet>(setObject);
			pinSet.setId = set;
			pinSet.spawnPoint = Make("SpawnPoint", OnGround(0, z - 12), setObject).transform;
			pinSet.spawnCameraPt = Make("SpawnCamera", OnGround(0, z - 16, 3), setObject).transform;
			pinSet.strikePrefab = strike;
			pinSet.turkeyPrefab = turkey;
			// pin counts across all rows of one set, so its ids run from 0 to 9, and each set
			// starts again at 0.
			int pin = 0;
			for (int row = 0; row < 4; row++)
				for (int i = 0; i <= row; i++, pin++)
				{
					// Row r holds r + 1 pins, 0.6 apart and centred on x = 0, with each row 0.5
					// further downhill. Row 0 is one pin at x 0; row 3 has four pins at -0.9,
					// -0.3, 0.3 and 0.9, 1.5 behind the head pin. Every pin is made 1 above the
					// slope.
					GameObject pinObject = Make("Pin" + pin, OnGround((i - row / 2f) * 0.6f, z + row * 0.5f, 1), setObject);
					pinObject.tag = "Pin";
					pinObject.AddComponent<Rigidbody>();
					pinObject.AddComponent<BoxCollider>();
					pinObject.AddComponent<MeshRenderer>();
					Sound(pinObject, "pinHit", 0.5f);
					pinObject.AddComponent<BowlingPin>().pinId = pin;
				}
		}

		// Coins: a lone one and a string of five laid along a spline, in one group.
		GameObject coin = Host.Prefab(new GameObject("Coin"));
		// The coin prefab gets a trigger sphere directly instead of going through Trigger, so it
		// has no box collider.
		coin.AddComponent<SphereCollider>().isTrigger = true;
		coin.AddComponent<MeshRenderer>();
		Sound(coin, "coin", 0.5f);
		PickupCoin coinScript = coin.AddComponent<PickupCoin>();
		coinScript.particlePrefab = SoundPrefab("CoinSparkle", 0.5f);
		// The lone coin is a copy of the prefab, 2 to the side of the lane at z = 40 and 0.5 above
		// the slope.
		GameObject loneCoin = (GameObject)UnityEngine.Object.Instantiate(coin, OnGround(2, 40, 0.5f), Quaternion.identity);
		loneCoin.name = "LoneCoin";
		GameObject group = Host.Prefab(new GameObject("CoinGroup"));
		PickupGroup groupScript = group.AddComponent<PickupGroup>();
		groupScript.bonusPointAmount = 100;
		groupScript.bonusEffect = SoundPrefab("GroupBonus", 1);
		GameObject coinString = Make("CoinString", OnGround(0, 20));
		SplineDIstribute distribute = coinString.AddComponent<SplineDIstribute>();
		distribute.prefab = coinScript;
		distribute.groupPrefab = groupScript;
		distribute.collectAllBonus = 100;
		SplineController coinSpline = coinString.AddComponent<SplineController>();
		coinSpline.Duration = 5;
		// The four spline nodes wave 3 to each side of the lane over z = 20 to 35. The first node
		// is at the CoinString object's own position.
		coinSpline.root = Nodes("CoinStringNodes", new[] { OnGround(0, 20), OnGround(3, 25), OnGround(0, 30), OnGround(-3, 35) }).transform;

		// Pickups, each with its held-pickup picture, and the bad ones.
		Pickup<PickupBomb>("Bomb", 140, eEffectStringType.TYPE_BOMB);
		// Pickups line the lane at x = 0 every 5 units from z = 140 to 185, each 0.5 above the
		// slope. A null picture means no held-pickup image is built, as for the bad pickups and
		// the boost arrow.
		Pickup<PickupGrow>("Grow", 145, eEffectStringType.TYPE_GROW);
		// Shrink is a second PickupGrow. Only scaleToSize 0.5, scaledUpTime 5 and its picture type
		// set it apart from Grow.
		PickupGrow shrink = Pickup<PickupGrow>("Shrink", 150, eEffectStringType.TYPE_SHRINK);
		shrink.scaleToSize = 0.5f;
		shrink.scaledUpTime = 5;
		Pickup<PickupHover>("Hover", 155, eEffectStringType.TYPE_HOVER);
		Pickup<PickupSpeedup>("SpeedUp", 160, eEffectStringType.TYPE_SPEEDUP);
		Pickup<PickupJump>("Jump", 165, eEffectStringType.TYPE_JUMP);
		Pickup<PickupSlowdown>("Slowdown", 170, null).effectPrefab = SoundPrefab("SlowdownEffect", 1);
		Pickup<PickupBadWavy>("Wavy", 175, null).effectPrefab = SoundPrefab("WavyEffect", 1);
		Pickup<PickupBadInvertControls>("Invert", 180, null).effectPrefab = SoundPrefab("InvertEffect", 1);
		Pickup<TriggerBallForceBoost>("BoostArrow", 185, null);

		// The raccoon cannon carries the raccoon that rides the ball after the shot.
		GameObject raccoonCannon = BuildCannon("RaccoonCannon");
		raccoonCannon.transform.position = OnGround(10, 330, 1);
		raccoonCannon.transform.rotation = Quaternion.Euler(0, 45, 0);
		RaccoonCannon raccoonCannonScript = raccoonCannon.AddComponent<RaccoonCannon>();
		// BuildCannon names the turning part Base and its child Barrel, so this lookup depends on
		// those exact names.
		raccoonCannonScript.canonBarrel = raccoonCannon.transform.Find("Base").Find("Barrel");
		raccoonCannonScript.matchBarrel = Make("RaccoonAim", raccoonCannon).transform;
		// The aim point is a child made at the cannon's position, set to a 30 degree pitch with
		// the cannon's 45 degree yaw.
		raccoonCannonScript.matchBarrel.rotation = Quaternion.Euler(30, 45, 0);
		GameObject raccoon = Make("Raccoon", OnGround(11, 330, 1));
		raccoon.AddComponent<MeshRenderer>();
		Animation raccoonAnimation = raccoon.AddComponent<Animation>();
		// Each animation name RaccoonFly uses gets a one-second clip under that same name, so the
		// Animation holds every clip the script names.
		foreach (string clip in new[] { RaccoonFly.ANIMATION_AMBIENT, RaccoonFly.ANIMATION_TURN_INDICATE_LEFT, RaccoonFly.ANIMATION_TURN_INDICATE_RIGHT, RaccoonFly.ANIMATION_TURN_LEFT_LOOP, RaccoonFly.ANIMATION_TURN_RIGHT_LOOP, RaccoonFly.ANIMATION_WAVE, RaccoonFly.ANIMATION_CANNON_SIT_JUMP, RaccoonFly.ANIMATION_CANNON_FLY, RaccoonFly.ANIMATION_CANNON_EXIT, RaccoonFly.ANIMATION_CANNON_JUMPOFF })
			raccoonAnimation.AddClip(new AnimationClip(clip, 1), clip);
		RaccoonFly raccoonFly = raccoon.AddComponent<RaccoonFly>();
		// raccoon.renderer refers to the MeshRenderer added above, so that component has to be
		// added first.
		raccoonFly.raccoonRender = raccoon.renderer;
		raccoonFly.matchPosition = Make("RaccoonSeat", raccoon).transform;
		raccoonFly.guiLeftArrow = Tex("raccoonLeft", 64, 64);
		raccoonFly.guiRightArrow = Tex("raccoonRight", 64, 64);
		raccoonCannonScript.raccoon = raccoonFly;
		// At x = 10, the enter trigger lies 10 uphill of the raccoon cannon and the push trigger
		// lies 10 downhill of it.
		Trigger<RaccoonEnterTrigger>(Make("RaccoonEnter", OnGround(10, 320))).raccoon = raccoonFly;
		Trigger<RaccoonPush>(Make("RaccoonPush", OnGround(10, 340)));

		// The raccoon tree lifts a shrunken ball; the tree tunnel carries the ball through a trunk.
		GameObject tree = Make("RaccoonTree", OnGround(-10, 200));
		Sound(tree, "raccoonTree", 1);
		RaccoonTrigger raccoonTrigger = Trigger<RaccoonTrigger>(tree);
		// Around the tree at x = -10, z = 200, the seat is 2 above the slope, the raccoon starts 1
		// above and ends 6 above, and the camera is 10 uphill and 5 up.
		raccoonTrigger.matchToPosition = Make("Seat", OnGround(-10, 200, 2), tree).transform;
		raccoonTrigger.raccoon = Make("TreeRaccoon", OnGround(-10, 200, 1), tree).transform;
		raccoonTrigger.raccoonStart = Make("RaccoonStart", OnGround(-10, 200, 1), tree).transform;
		raccoonTrigger.raccoonEnd = Make("RaccoonEnd", OnGround(-10, 200, 6), tree).transform;
		raccoonTrigger.cameraPos = Make("TreeCamera", OnGround(-10, 190, 5), tree).transform;
		GameObject tunnel = Make("TreeTunnel", OnGround(10, 210));
		Sound(tunnel, "tunnel", 2, true);
		TreeTunnelEnter tunnelScript = Trigger<TreeTunnelEnter>(tunnel);
		GameObject trunk = Make("TreeTrunk", OnGround(10, 212), tunnel);
		// The trunk, 2 downhill of the tunnel entrance, carries a two-second clip named slide. The
		// tunnel camera is 5 uphill and 6 above the slope.
		trunk.AddComponent<Animation>().AddClip(new AnimationClip("slide", 2), "slide");
		tunnelScript.animatedObject = trunk.transform;
		tunnelScript.cameraPosition = Make("TunnelCamera", OnGround(10, 205, 6), tunnel).transform;

		// A standing sheep and one that runs along its spline when the ball comes near.
		GameObject star = Host.Prefab(new GameObject("Star"));
		// Both sheep share this one star prefab.
		star.AddComponent<MeshRenderer>();
		BuildSheep("Sheep", 230, eSheepType.STANDING, star);
		BuildSheep("RunningSheep", 240, eSheepType.RUN_WHEN_CLOSE, star);

		// A snowman and a ragdoll that break up when hit.
		GameObject snowman = Make("Snowman", OnGround(-5, 250));
		snowman.tag = "Snowman";
		Sound(snowman, "snowman", 1);
		Trigger<Snowman>(snowman);
		for (int i = 0; i < 3; i++)
		{
			// The three bricks stack 1 apart, at 0.5, 1.5 and 2.5 above the slope, all as children
			// of the snowman.
			GameObject brick = Make("Brick" + i, OnGround(-5, 250, 0.5f + i), snowman);
			brick.AddComponent<Rigidbody>();
			brick.AddComponent<MeshRenderer>();
		}
		GameObject ragdoll = Make("Ragdoll", OnGround(5, 255));
		Trigger<Ragdoll>(ragdoll);
		foreach (string part in new[] { "Head", "Body" })
			Make(part, OnGround(5, 255, 1), ragdoll).AddComponent<Rigidbody>();

		// A river and a lake: a splash, a fade and a respawn at the last pin set's spawn point.
		GameObject splash = SoundPrefab("Splash", 1);
		// The river and the water share one splash prefab.
		GameObject river = Make("River", OnGround(0, 270));
		river.AddComponent<MeshFilter>().sharedMesh = Quad();
		river.AddComponent<MeshRenderer>();
		Sound(river, "river", 1);
		Trigger<River>(river).splashPrefab = splash;
		GameObject water = Make("Water", OnGround(0, 280));
		Sound(water, "water", 1);
		Trigger<WaterLavaDeath>(water).splashPrefab = splash;

		// Achievement triggers, billboard, shadows and terrain placers.
		Trigger<PickupAchievement>(Make("AchievementTrigger", OnGround(0, 290))).achievementID = eAchievements.ACHIEVEMENT_OTHER_2;
		Trigger<PinOverEdgeAchievement>(Make("PinEdge", OnGround(20, 300)));
		for (int i = 0; i < 2; i++)
			Trigger<CollectionAchievement>(Make("Collectible" + i, OnGround(-2 + 4 * i, 295)));
		// The cloud is at y = 600 over z = 500, where the slope is at Ground(500) = 250.
		Make("Cloud", new Vector3(0, 600, 500)).AddComponent<Billboard>();
		// The rock is made at y = 0, while the slope at z = 120 is at 440. Its shadow is placed on
		// the slope at the same x and z.
		GameObject rock = Make("Rock", new Vector3(30, 0, 120));
		rock.AddComponent<PlaceOnTerrain>();
		GameObject rockShadow = Make("RockShadow", OnGround(30, 120));
		rockShadow.AddComponent<MeshFilter>().sharedMesh = Quad();
		rockShadow.AddComponent<TerrainShadowOnStart>();
		GameObject treeShadow = Make("TreeShadow", OnGround(-10, 200));
		treeShadow.AddComponent<MeshFilter>().sharedMesh = Quad();
		// This shadow is tied to the tree through @object, while the rock's shadow uses a
		// different component and is given no object.
		treeShadow.AddComponent<TerrainShadow>().@object = tree.transform;
		// BallMarker is made at the origin and given the ball as its object.
		Make("BallMarker").AddComponent<PositionMatch>().@object = ball.transform;
		GameObject bell = Make("Bell", OnGround(3, 100));
		Sound(bell, "bell", 1);
		bell.AddComponent<SoundFXTrigger>();
	}

	private static GameAudio RollSound(string name, GameObject parent, bool loop)
	{
		// Each roll sound is a child made at the parent's position, with a clip named after the
		// object and a length of 1. The caller gets back the GameAudio component, not the source.
		GameObject go = Make(name, parent);
		Sound(go, name, 1, loop);
		return go.AddComponent<GameAudio>();
	}

	private static GameObject Nodes(string name, Vector3[] points)
	{
		// The root is at the origin. The nodes are its children at the given world points, named
		// Node0 upward in array order.
		GameObject root = Make(name);
		for (int i = 0; i < points.Length; i++) Make("Node" + i, points[i], root);
		return root;
	}

	private static GameObject StrikePrefab(string name)
	{
		GameObject effect = SoundPrefab(name, 1);
		effect.AddComponent<StrikeEffect>().strikeImage = Tex(name, 256, 128);
		return effect;
	}

	private static T Pickup<T>(string name, float z, eEffectStringType? picture) where T : ObjectBase
	{
		// The name is used several times: it names the object and its sound clip, the sparkle
		// prefab (name plus Sparkle), and the image prefab and texture (name plus Image). The
		// image is built only when picture has a value, and that value becomes the PickupImage's
		// effectStringType.
		GameObject go = Make(name, OnGround(0, z, 0.5f));
		go.AddComponent<MeshRenderer>();
		Sound(go, name, 0.5f);
		T pickup = Trigger<T>(go);
		pickup.particlePrefab = SoundPrefab(name + "Sparkle", 0.5f);
		if (picture.HasValue)
		{
			GameObject image = Host.Prefab(new GameObject(name + "Image"));
			PickupImage imageScript = image.AddComponent<PickupImage>();
			imageScript.image = Tex(name + "Image", 96, 96);
			imageScript.effectStringType = picture.Value;
			imageScript.textStyle = Style("pickupText");
			pickup.pickupImage = imageScript;
		}
		return pickup;
	}

	private static GameObject BuildCannon(string name)
	{
		// The root is made at the origin with no rotation and no parent. The world positions and
		// angles given to its parts below are therefore also their local ones, and they still hold
		// wherever a copy is placed.
		GameObject root = new GameObject(name);
		root.AddComponent<BoxCollider>().isTrigger = true;
		Sound(root, "squeak", 0.5f, true);
		Cannon cannon = root.AddComponent<Cannon>();
		GameObject turn = Make("Base", root);
		GameObject barrel = Make("Barrel", turn);
		// The barrel's axis is its up axis: the cannon fires along it, and the trajectory line looks along it.
		cannon.directionVect = Vector3.up;
		GameObject line = Make("Trajectory", barrel);
		// Turning forward (0,0,1) by -90 degrees about x gives up (0,1,0), the barrel's firing
		// axis.
		line.transform.localRotation = Quaternion.Euler(-90, 0, 0);
		TrajectoryRenderer trajectory = line.AddComponent<TrajectoryRenderer>();
		trajectory.sightLine = line.AddComponent<LineRenderer>();
		trajectory.cannonScript = cannon;
		GameObject marker = Make("TargetMarker", root);
		marker.AddComponent<MeshRenderer>();
		trajectory.targetMarker = marker.transform;
		GameObject target = Make("Target", root);
		target.transform.rotation = Quaternion.Euler(40, 0, 0);
		GameObject cameraRotate = Make("CameraRotate", root);
		cannon.barrelTransform = barrel.transform;
		cannon.baseTransform = turn.transform;
		cannon.targetTransform = target.transform;
		cannon.cameraRotate = cameraRotate.transform;
		// The camera point is (-6, 3, -6) from CameraRotate, which sits on the root at the origin.
		cannon.cameraPosition = Make("CameraPosition", new Vector3(-6, 3, -6), cameraRotate).transform;
		cannon.trajectoryLine = trajectory;
		cannon.guiLeftArrow = Tex("cannonLeft", 64, 64);
		cannon.guiRightArrow = Tex("cannonRight", 64, 64);
		cannon.guiTopImage = Tex("cannonTop", 256, 64);
		cannon.enterAudio = SoundPrefab("CannonEnter", 1);
		cannon.fireAudio = SoundPrefab("CannonFire", 1);
		return root;
	}

	private static void BuildSheep(string name, float z, eSheepType type, GameObject star)
	{
		// The sheep stands at x = -15. Its spline starts there, goes out to x = -20 and -25 five
		// units downhill, and comes back to the sheep's z at x = -30.
		GameObject sheepObject = Make(name, OnGround(-15, z));
		Sound(sheepObject, "baa", 1);
		Animation animation = sheepObject.AddComponent<Animation>();
		foreach (string clip in new[] { Sheep.ANIMATION_HEAD, Sheep.ANIMATION_LOOK, Sheep.ANIMATION_RUN })
			animation.AddClip(new AnimationClip(clip, 1), clip);
		Sheep sheep = Trigger<Sheep>(sheepObject);
		sheep.sheepType = type;
		GameObject body = Make("Body", sheepObject);
		body.AddComponent<Rigidbody>();
		sheep.sheepRoot = body.transform;
		sheep.sheepStarPosition = Make("StarPoint", OnGround(-15, z, 2), sheepObject).transform;
		sheep.starPrefab = star;
		GameObject path = Make(name + "Path", OnGround(-15, z));
		SplineController spline = path.AddComponent<SplineController>();
		spline.Duration = 3;
		spline.root = Nodes(name + "Nodes", new[] { OnGround(-15, z), OnGround(-20, z + 5), OnGround(-25, z + 5), OnGround(-30, z) }).transform;
		sheep.splineParent = path.transform;
		// The proximity trigger is 5 closer to the lane and 5 uphill of the sheep.
		GameObject near = Make(name + "Near", OnGround(-10, z - 5));
		// The sheep and its proximity trigger point at each other: the trigger is stored on the
		// sheep and is given the sheep back.
		sheep.proximityTriggerObject = Trigger<SheepProximityTrigger>(near);
		sheep.proximityTriggerObject.sheep = sheep;
	}
}
