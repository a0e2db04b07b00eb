// One short test for each thing the game does, through the example's scenes on the engine stand-in.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

/// <summary>
/// Play.Load resets the host, the static game state and a fresh temporary save folder before each
/// test, so no test depends on another. Parallel runs are turned off for the assembly because that
/// state is shared.
/// </summary>
public class GameTests
{
	/// <summary>
	/// These are scene indices for Host.LoadScene. Garden is also reached by name, through the
	/// next-scene buttons.
	/// </summary>
	const int Menu = 0, Room = 2, Garden = 3;

	[Fact]
	public void DraggedItemSnapsToTheNearestFreePointOfAnArea()
	{
		Load(Room);
		// Drag presses on the teddy, moves once to 5.5, 3.1 and releases, then runs 0.6 s so the
		// snap can finish. The teddy lands on point 1, which Near shows sits at 5.2, 3.
		Drag(-7, -3.5f, 5.5f, 3.1f);
		Assert.Equal("Shelf point 1", Parent("Teddy"));
		Near(5.2f, 3, G("Teddy").transform);
		Assert.Equal(2, C<SpriteRenderer>("Teddy").sortingOrder);
		Assert.True(Said("Sound Manager plays Place"));

		// Touch is switched back on before the second drag. With point 1 now holding the teddy,
		// the ball goes to point 2.
		C<ItemMover>("Item Mover").isTouchEnabled = true;
		Drag(-5, -3.5f, 6.5f, 3.1f);
		Assert.Equal("Shelf point 2", Parent("Ball"));
	}

	[Fact]
	public void SliderItemFallsToTheNearestGround()
	{
		Load(Room);
		// Released at y 1.5 over empty space, the ball drops straight down to the floor line at
		// -3.5 and ends with no parent.
		Drag(-5, -3.5f, -5, 1.5f);
		Near(-5, -3.5f, G("Ball").transform);
		Assert.Null(Parent("Ball"));
	}

	[Fact]
	public void ClothDroppedOnTheCharacterDressesIt()
	{
		Load(Room);
		// A 1 s settle lets the dress finish its drop. The outfit index becomes 1, and the dress
		// is shown folded at index 0, back on the floor at -3.5.
		Drag(0, -3.5f, -2, -2.7f, 1);
		Assert.Equal(1, C<CharacterManager>("Girl").currentDressNumber);
		Assert.True(G("Outfit 1").activeSelf);
		Assert.False(G("Outfit 0").activeSelf);
		Assert.Equal(0, C<ClothAttacherObjects>("Dress").currentIndexHolding);
		Assert.Equal("Folded 0", C<SpriteRenderer>("Dress").sprite.name);
		Assert.Equal(-3.5f, G("Dress").transform.position.y, 2);
	}

	[Fact]
	public void SavedRoomIsRestoredOnItsNextStart()
	{
		Load(Room);
		// Parenting, active flags, the generator index and the camera position are all changed
		// before saving, so each has something to restore.
		Drag(-7, -3.5f, -6.8f, 0.2f);
		Tap(8, 3.5f);
		Wait(1);
		G("Main Camera").transform.position = new Vector3(2, 0, -10);
		StateSaverAndLoader.instance.SaveTheState();
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Room.dat")));

		// Host.LoadScene reloads without Play.Load, so the save folder and Room.dat survive, and
		// the 2.5 s wait lets the restore run.
		Host.LoadScene(Room);
		Wait(2.5f);
		Assert.Equal("Basket", Parent("Teddy"));
		Assert.True(G("Fruit (1)").activeSelf);
		Assert.False(G("Fruit (2)").activeSelf);
		Assert.True(C<Interactable>("Fruit (1)").isAllowToDrag);
		Assert.Equal(-3.5f, G("Fruit (1)").transform.position.y, 2);
		Assert.Equal(1, C<ObjectGenerator>("Fruit basket").currentIndexToActive);
		Assert.Equal(2, Camera.main.transform.position.x);
		// Host.Errors collects exceptions raised during steps, so an empty list means the restore
		// threw nothing.
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void EachTapHandsOutTheNextObjectAndLoops()
	{
		Load(Room);
		// Each tap hands out the next fruit, active and unparented. The 1 s wait gives it time to
		// leave before the next tap.
		for (int n = 1; n <= 3; n++) {
			Tap(8, 3.5f);
			Assert.True(G("Fruit (" + n + ")").activeSelf);
			Assert.Null(Parent("Fruit (" + n + ")"));
			Wait(1);
		}
		// The fourth tap wraps round: Fruit (1) comes back near the basket, between y 0 and 2, and
		// the index reads 1 again.
		Tap(8, 3.5f);
		Assert.InRange(G("Fruit (1)").transform.position.y, 0, 2);
		Assert.Equal(1, C<ObjectGenerator>("Fruit basket").currentIndexToActive);
	}

	[Fact]
	public void LockerOpensThenUnlocksAndLocksAtOnceOnClosing()
	{
		Load(Room);
		Interactable cup = C<Interactable>("Cup");
		Assert.False(cup.isAllowToDrag);
		// The tap starts the locker turning, but the cup stays locked until the turn ends.
		Tap(-8, 3);
		Assert.False(cup.isAllowToDrag);
		// After 1.1 s the door stands at 100 degrees on y, and both the cup and the inner shelf
		// collider are enabled.
		Wait(1.1f);
		Assert.Equal(100, G("Locker").transform.localRotation.eulerAngles.y, 1);
		Assert.True(cup.isAllowToDrag);
		Assert.True(C<Collider2D>("Locker shelf").enabled);
		// Closing does not wait for the turn: the cup and the shelf collider are disabled in the
		// same step.
		Tap(-8, 3);
		Assert.False(cup.isAllowToDrag);
		Assert.False(C<Collider2D>("Locker shelf").enabled);
	}

	[Fact]
	public void OpenDoorShowsTheButtonThatSavesShowsAnAdAndLoadsTheNextScene()
	{
		Load(Room);
		// The next button stays hidden until the door is tapped open.
		Assert.False(G("Next button").activeSelf);
		Tap(7, 0);
		Assert.True(G("Door open").activeSelf);
		Assert.True(G("Next button").activeSelf);
		// Load set AdsCount to 0, so this press shows the interstitial. The scene is still Room at
		// 1.9 s and has become Garden by 2.1 s.
		Host.Click(G("Next button"));
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Room.dat")));
		Assert.Equal("Splash close", C<Animator>("Splash").state);
		Assert.True(Said("interstitial ad shown"));
		Wait(1.9f);
		Assert.Equal("Room", SceneManager.GetActiveScene().name);
		Wait(0.2f);
		Assert.Equal("Garden", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void OvenDoorTogglesWithSounds()
	{
		Load(Room);
		Tap(-4, 3);
		Assert.True(G("Oven open").activeSelf);
		Assert.True(Said("plays Oven open"));
		Tap(-4, 3);
		Assert.True(G("Oven closed").activeSelf);
		Assert.False(G("Oven open").activeSelf);
	}

	[Fact]
	public void JuicerPoursTheFruitsColourIntoTheGlass()
	{
		Load(Room);
		// The glass is placed under the juicer, and a handed-out fruit is dropped on the fruit
		// point before the juicer is tapped.
		Drag(2, -3.5f, 0.5f, 0.4f);
		Tap(8, 3.5f);
		Wait(1);
		Drag(8, -3.5f, 1.5f, 0.4f);
		Assert.Equal("Fruit point", Parent("Fruit (1)"));
		Tap(1, -0.3f);
		GlassData glass = C<GlassData>("Glass");
		Assert.True(C<ParticleSystem>("Juice").isPlaying);
		// Fruit (1) gives red juice. After 2 s the liquid height has reached about 0.71.
		Assert.Equal(new Color(1, 0, 0), glass.myLiquidRenderer.color);
		Wait(2);
		Assert.InRange(glass.myLiquidRenderer.size.y, 0.7f, 0.72f);
	}

	[Fact]
	public void TrampolineMovesForACharacterAndIdlesWhenEmpty()
	{
		Load(Room);
		// While the character is on the jump point the trampoline bounces with its sound. Taking
		// the character off returns it to IDLE and silences it.
		Drag(-2, -3, -4.5f, 0.3f);
		Assert.Equal("Jump point", Parent("Girl"));
		Assert.Equal("Trampoline bounce", C<Animator>("Trampoline").state);
		Assert.True(C<AudioSource>("Trampoline").isPlaying);
		Drag(-4.5f, 0.5f, -2, -3.3f);
		Assert.Equal("IDLE", C<Animator>("Trampoline").state);
		Assert.False(C<AudioSource>("Trampoline").isPlaying);

		// Parenting the cup under the left hand slot puts an item in the character's hand. In that
		// case the character stays idle on the trampoline and the trampoline does not start.
		G("Cup").transform.parent = G("Left hand slot").transform;
		Drag(-2, -3.3f, -4.5f, 0.3f);
		Assert.Equal("Girl idle", C<Animator>("Girl").state);
		Assert.Equal("IDLE", C<Animator>("Trampoline").state);
	}

	[Fact]
	public void CharacterSlidesAndIsHandedBack()
	{
		Load(Room);
		// The short 0.3 s settle lets the drag lock be checked before the ride starts. The ride
		// plays by 0.5 s, and 2.1 s later the character is back, unparented and draggable.
		Drag(-2, -3, -2, 0.4f, 0.3f);
		Assert.False(C<CharacterManager>("Girl").isAllowToDrag);
		Wait(0.5f);
		Assert.Equal("Girl slide", C<Animator>("Girl").state);
		Assert.Equal("Slide ride", C<Animator>("Slide").state);
		Wait(2.1f);
		Assert.Null(Parent("Girl"));
		Assert.True(C<CharacterManager>("Girl").isAllowToDrag);
		Assert.Equal("IDLE", C<Animator>("Slide").state);
	}

	[Fact]
	public void SwitchesTurnObjectsAndParticlesOnAndOff()
	{
		Load(Room);
		// Each switch toggles on every tap. The lamp toggles an object, while the sprinkler
		// toggles both particles and its own sound.
		Tap(-2, 3);
		Assert.True(G("Lamp light").activeSelf);
		Tap(-2, 3);
		Assert.False(G("Lamp light").activeSelf);
		Tap(-1, 3);
		Assert.True(C<ParticleSystem>("Water").isPlaying);
		Assert.True(C<AudioSource>("Sprinkler switch").isPlaying);
		Tap(-1, 3);
		Assert.False(C<ParticleSystem>("Water").isPlaying);
		Assert.False(C<AudioSource>("Sprinkler switch").isPlaying);
	}

	[Fact]
	public void StateChangerShowsTheNextSpriteAndWraps()
	{
		Load(Room);
		// Four taps record the sprite shown after each one. The fourth shows Picture 1 again, so
		// the cycle is three long.
		string[] shown = Enumerable.Range(0, 4).Select(_ => { Tap(0.5f, 3); return C<SpriteRenderer>("Picture").sprite.name; }).ToArray();
		Assert.Equal(new[] { "Picture 1", "Picture 2", "Picture 3", "Picture 1" }, shown);
	}

	[Fact]
	public void SliderHandleFollowsWithinLimitsAndDrivesTheSea()
	{
		Load(Room);
		// Moving the handle from 2 to 3 scales the sea to 0.75 on x.
		Drag(2, 2.5f, 3, 2.5f, 0.2f);
		Assert.Equal(0.75f, G("Sea").transform.localScale.x, 3);
		// Dragging past the end clamps the handle at x 4, and the camera stays at 0, so the drag
		// is not also taken as a pan.
		Drag(3, 2.5f, 9, 2.5f, 0.2f);
		Assert.Equal(4, G("Slider handle").transform.position.x, 3);
		Assert.Equal(0, Camera.main.transform.position.x);

		// The colour flags choose what the handle drives. Yellow sets the sea's x to 1 and green
		// sets its y to 1.5, each after a single step.
		ControllerObject handle = C<ControllerObject>("Slider handle");
		handle.redController = false;
		handle.yellowController = true;
		Host.Step();
		Assert.Equal(1, G("Sea").transform.position.x, 3);
		handle.yellowController = false;
		handle.greenController = true;
		Host.Step();
		Assert.Equal(1.5f, G("Sea").transform.position.y, 3);
	}

	[Fact]
	public void ThreadFollowsItsPoints()
	{
		Load(Room);
		Drag(-5, -3.5f, 5.5f, 3.1f);
		// The line's second point follows the ball, while its first point stays fixed at -5, -1.5.
		Assert.Equal(G("Ball").transform.position, C<LineRenderer>("Thread").positions[1]);
		Assert.Equal(new Vector3(-5, -1.5f, 0), C<LineRenderer>("Thread").positions[0]);
	}

	[Fact]
	public void NextSceneButtonSavesShowsAnAdAndLoadsAfterTwoSeconds()
	{
		Load(Room);
		// This is the same save, splash and ad path as the door's next button, with the Garden
		// scene in place by 2.1 s.
		Host.Click(G("Garden button"));
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Room.dat")));
		Assert.Equal("Splash close", C<Animator>("Splash").state);
		Assert.True(Said("interstitial ad shown"));
		Wait(2.1f);
		Assert.Equal("Garden", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void PlayButtonFadesToBlackThenGoesThroughTheLoadingScene()
	{
		Load(Menu);
		Host.Click(G("Play button"));
		// The stars start at once. By 0.85 s the Loading scene has been loaded, and one more step
		// moves on to Room.
		Assert.True(C<ParticleSystem>("Stars").isPlaying);
		Wait(0.85f);
		Assert.True(Said("scene Loading loaded"));
		Host.Step();
		Assert.Equal("Room", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void BackKeySavesAndLoadsTheNamedScene()
	{
		Load(Garden);
		// Escape in Garden first writes Garden.dat and then opens Room.
		Key();
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Garden.dat")));
		Assert.Equal("Room", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ExitDialogOpensOnEscapeAndItsButtonsCloseOrQuit()
	{
		Load(Menu);
		// While the exit dialog is open, the play button is hidden. No closes the dialog and
		// brings the button back; Yes asks the application to quit.
		Key();
		Assert.True(G("Exit dialog").activeSelf);
		Assert.False(G("Play button").activeSelf);
		Host.Click(G("No"));
		Assert.False(G("Exit dialog").activeSelf);
		Assert.True(G("Play button").activeSelf);
		Key();
		Host.Click(G("Yes"));
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void ScreenFadesInAtStartAndToBlackOnSceneLoaded()
	{
		Load(Menu);
		// Half a second in, the fade-in alpha is between 0.5 and 0.7, and by 1.5 s it has reached
		// 0.
		Wait(0.5f);
		Assert.InRange(GUI.color.a, 0.5f, 0.7f);
		Wait(1);
		Assert.Equal(0, GUI.color.a);
		// sceneLoaded fades to full black within 1.3 s.
		ScreenFader.instance.sceneLoaded(1);
		Wait(1.3f);
		Assert.Equal(1, GUI.color.a);
	}

	[Fact]
	public void SplashOpensAtStartAndClosesOnRequest()
	{
		Load(Room);
		Assert.Equal("Splash open", C<Animator>("Splash").state);
		SplashController.instance.CloseSplash();
		Assert.Equal("Splash close", C<Animator>("Splash").state);
	}

	[Fact]
	public void OneMusicObjectIsKeptAcrossLoadsAndTheBannerShown()
	{
		Load(Menu);
		GameObject first = G("Music");
		Assert.True(Said("banner ad shown"));
		Host.LoadScene(Room);
		// An alive object tests true as a bool. The first Music object therefore outlives the Room
		// load.
		Assert.True(first);
		Host.LoadScene(Menu);
		// One step after Menu loads again, the first Music object is gone, and the Music now
		// registered under that name is the one held in MainScene.BgMusic.
		Host.Step();
		Assert.False(first);
		Assert.Same(G("Music"), MainScene.BgMusic);
	}

	[Fact]
	public void AdsAreSetUpOnceAndPlayWhatIsAvailable()
	{
		Load(Menu);
		// Menu loads twice but init prints only once; Load cleared FirstTimeFlag through
		// reflection so that this count starts fresh.
		Host.LoadScene(Menu);
		Host.Step();
		Assert.Single(Host.Output, line => line.StartsWith("vungle init"));
		// Playing the video uses up its loaded placement, so the second call finds nothing
		// available and plays nothing.
		TsAdsManager.showvungleAds();
		TsAdsManager.showvungleAds();
		Assert.Single(Host.Output, line => line.StartsWith("vungle ad played"));
		TsAdsManager.ShowUnityAd();
		Assert.True(Said("unity ad shown (default)"));
		TsAdsManager.HideBannerAd();
		Assert.True(Said("banner ad hidden"));
		TsAdsManager.RateUs();
		// RateUs builds the store address from Application.identifier.
		Assert.Equal("market://details?id=" + Application.identifier, Application.openedURL);
	}

	[Fact]
	public void CrossPromotionComesFromTheServerAndShowsThenCloses()
	{
		// The local server address is set before Load, and online: true makes the menu's
		// reachability check pass.
		Scenes.promoServerAddress = PromoServer.Start();
		Load(Menu, online: true);
		// The three conditions are joined with the non-short-circuit |, which binds tighter than
		// &&. Polling stops when flag, link and a 64-wide texture have all arrived, or after 500
		// tries of 10 ms each, about 5 s.
		for (int i = 0; i < 500 && GameManager.Instance.boolyesno == null | GameManager.Instance.link == null | GameManager.Instance.texture?.width != 64; i++) {
			Host.Step();
			System.Threading.Thread.Sleep(10);
		}
		Assert.Equal("true", GameManager.Instance.boolyesno);
		Assert.Equal(32, GameManager.Instance.texture.height);

		Host.LoadScene(Room);
		// Showing the promo pauses time at 0 and slides the image to x 0. The cross sets the time
		// scale back to 1 and moves the image away.
		Object.FindObjectOfType<ShowImage>().showimage();
		Wait(1);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, G("Promo image").transform.localPosition.x, 2);
		Host.Click(G("Promo cross"));
		Assert.Equal(1, Time.timeScale);
		Wait(1);
		Assert.Equal(-11112.95f, G("Promo image").transform.localPosition.x, 1);
		Host.Click(G("Promo install"));
		Assert.Equal(GameManager.Instance.link, Application.openedURL);
	}

	[Fact]
	public void AnalyticsSendsTheIdsTheCodeBuilds()
	{
		Load(Menu);
		// Design events join their arguments with colons. Level calls put the number after a fixed
		// GamePlay:Level part.
		Analytics.LogEvent("Ads", "Shown", 1);
		Analytics.LogScreen("Menu");
		Analytics.LogLevelStart(3);
		Analytics.LogLevelComplete(3);
		Analytics.LogLevelFail(4);
		Assert.True(Said("analytics design event Ads:Shown:1"));
		Assert.True(Said("analytics design event screenName:Menu"));
		Assert.True(Said("analytics progression event Start:GamePlay:Level 3"));
		Assert.True(Said("analytics progression event Complete:GamePlay:Level 3"));
		Assert.True(Said("analytics progression event Fail:GamePlay:Level 4"));
	}

	[Fact]
	public void DraggingTheEmptySceneMovesTheCameraUnlessStopped()
	{
		Load(Room);
		// Dragging empty floor 2 units left moves the camera 2 units right. With
		// CameraController.stop set, the same drag leaves it where it is.
		Drag(0, -1.5f, -2, -1.5f, 0.2f);
		Assert.Equal(2, Camera.main.transform.position.x, 2);
		CameraController.stop = true;
		Drag(0, -1.5f, -2, -1.5f, 0);
		Assert.Equal(2, Camera.main.transform.position.x, 2);
		SoundManager.instance.PlayEffect(SoundManager.instance.buttonClick);
		Assert.True(Said("Sound Manager plays Click"));
	}
}
