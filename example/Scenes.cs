// The host example's scenes, built in code from the game's components as the engine would load them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Each scene is a method that Host runs when that scene loads; Register must run before the first
/// scene is loaded, and every object a method makes is also recorded by name for the click command.
/// </summary>
public static class Scenes
{
	/// <summary>Every object made, by name; the latest of a name wins.</summary>
	public static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
	/// <summary>
	/// Set by Program from the promo server before any scene loads; read only when Menu is built.
	/// </summary>
	public static string promoServerAddress;

	public static void Register()
	{
		// Other components refer to scenes by these names, for example "Garden" on the door and
		// "Room" on the back button, so a rename here needs the same change there.
		Host.AddScene("Menu", Menu);
		// The loading scene holds only a camera and a LoadingScene, whose Start loads the scene
		// number stored by LoadingScene.LoadScene.
		Host.AddScene("Loading", () => { Camera(); Make("Loader").AddComponent<LoadingScene>(); });
		Host.AddScene("Room", Room);
		Host.AddScene("Garden", Garden);
	}

	/// <summary>An object at a world point; with a size, a blank sprite of that size and, if solid, a box collider.</summary>
	public static GameObject Make(string name, float x = 0, float y = 0, float width = 0, float height = 0, GameObject parent = null, int order = 1, string tag = null, bool solid = true)
	{
		// A width of zero makes a bare point or holder with no sprite and no collider, as used for
		// hands, spawn points and parents.
		GameObject g = new GameObject(name);
		g.transform.parent = parent?.transform;
		// The position is set after the parent, so x and y stay world coordinates even for a
		// child; setting a parent on a GameObject whose transform position already changed would
		// be different.
		g.transform.position = new Vector3(x, y, 0);
		if (width > 0) {
			SpriteRenderer r = g.AddComponent<SpriteRenderer>();
			r.sprite = Blank(name, width, height);
			r.sortingOrder = order;
			if (solid) g.AddComponent<BoxCollider2D>();
		}
		if (tag != null) g.tag = tag;
		// Names repeat across scenes ("Main Camera", "Saver", "Character bar"), so the click
		// command reaches the copy built last.
		made[name] = g;
		return g;
	}

	/// <summary>A blank placeholder sprite, width by height world units.</summary>
	public static Sprite Blank(string name, float width, float height) =>
		Sprite.Create(new Texture2D((int)(width * 100), (int)(height * 100)) { name = name }, new Rect(0, 0, width * 100, height * 100), new Vector2(0.5f, 0.5f));

	/// <summary>
	/// Sounds and clips carry only a name; every call makes a new object, so two clips with the
	/// same name are still distinct objects.
	/// </summary>
	public static AudioClip Sound(string name) => new AudioClip { name = name };
	public static AnimationClip Clip(string name) => new AnimationClip { name = name };

	public static Animator Animate(GameObject g, params string[] clips)
	{
		Animator animator = g.AddComponent<Animator>();
		// The controller lists one fresh clip per name given, separate from any clip of that name
		// assigned elsewhere.
		animator.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = clips.Select(Clip).ToArray() };
		return animator;
	}

	/// <summary>
	/// A button has no size, hence no sprite or collider; it is reached through the click command
	/// rather than by tapping a point.
	/// </summary>
	public static Button UIButton(string name, GameObject parent = null) => Make(name, parent: parent).AddComponent<Button>();

	public static GameObject Camera(bool pans = false)
	{
		GameObject g = Make("Main Camera", tag: "MainCamera");
		// At z -10 the camera sits in front of every object, which are all placed at z 0.
		g.transform.position = new Vector3(0, 0, -10);
		g.AddComponent<Camera>();
		// Only the Room passes true; its camera pans along x between -5 and 5.
		if (pans) {
			CameraController controller = g.AddComponent<CameraController>();
			controller.minX = -5;
			controller.maxX = 5;
		}
		return g;
	}

	/// <summary>
	/// SoundManager requires an AudioSource, and AddComponent adds that source first.
	/// </summary>
	static void Sounds() => Make("Sound Manager").AddComponent<SoundManager>().buttonClick = Sound("Click");

	/// <summary>
	/// The splash animator and the splash controller each get their own clip objects named "Splash
	/// open" and "Splash close".
	/// </summary>
	static void Splash()
	{
		GameObject g = Make("Splash");
		Animate(g, "Splash open", "Splash close");
		SplashController splash = g.AddComponent<SplashController>();
		splash.openingAnimation = Clip("Splash open");
		splash.closingAnimation = Clip("Splash close");
	}

	static void CharacterBar(GameObject bar) => bar.AddComponent<CharacterBarController>().panel = Make("Character panel", parent: bar);

	static PlacingObjectData Area(GameObject g, SpriteRenderer reference = null)
	{
		PlacingObjectData area = g.AddComponent<PlacingObjectData>();
		area.isAutoGet = true;
		// With no reference given, the area measures against its own sprite, which is null when
		// the object was made without a size.
		area.objectForReference_SP = reference ?? g.GetComponent<SpriteRenderer>();
		// Empty arrays rather than null for points and placed sounds.
		area.arrayOfPoints = new Transform[0];
		area.arrayOfObjectPlacedSounds = new AudioClip[0];
		return area;
	}

	static T Item<T>(GameObject g, params GameObject[] areas) where T : Interactable
	{
		T item = g.AddComponent<T>();
		// Each area is looked up by its Collider2D, so an area made without a size or with solid
		// false contributes null; with no areas the array is empty.
		item.arrayOfAreasToCollideWith = areas.Select(a => a.GetComponent<Collider2D>()).ToArray();
		item.arrayOfObjectPlacedSounds = new[] { Sound("Place") };
		item.tappingSound = Sound("Pick");
		return item;
	}

	static void Menu()
	{
		Camera();
		Sounds();
		GameObject music = Make("Music");
		AudioSource theme = music.AddComponent<AudioSource>();
		theme.clip = Sound("Theme");
		theme.loop = true;
		theme.Play();
		// MainScene gets the music object, whose looping theme is already playing.
		Make("Main").AddComponent<MainScene>().bgMusicInstance = music;

		TsAdsManager ads = Make("Ads").AddComponent<TsAdsManager>();
		ads.PSUnityID = "1000001";
		ads.PSVungleAd = "vungle-app-1";
		ads.PSPlacementID = "VUNGLE-1";
		// The package name is taken from the application's identifier.
		ads.GooglePackage = Application.identifier;
		Make("Promo loader").AddComponent<LoadImage>().ServerAddress = promoServerAddress;
		// A 1 by 1 texture is enough for the fader to draw with.
		Make("Fader").AddComponent<ScreenFader>().FadingTexture = new Texture2D(1, 1);
		Splash();

		ExitPopUp exit = Make("Exit popup").AddComponent<ExitPopUp>();
		exit.ExitPopBg = Make("Exit dialog");
		exit.blackTexture = Make("Exit shade");
		exit.pp_Page = Make("Privacy page");
		// The privacy page starts hidden.
		exit.pp_Page.SetActive(false);
		// The popup plays its click through its own AudioSource, added to the popup object itself.
		exit.buttonAudioSource = exit.gameObject.AddComponent<AudioSource>();
		exit.buttonClickSound = Sound("Click");
		UIButton("Yes", exit.ExitPopBg).onClick.AddListener(exit.YesButton);
		UIButton("No", exit.ExitPopBg).onClick.AddListener(exit.NoButton);

		GoToNextSceneScript play = UIButton("Play button").gameObject.AddComponent<GoToNextSceneScript>();
		play.sceneNumber = 2;
		play.hit = Make("Stars", parent: play.gameObject).AddComponent<ParticleSystem>();
		// The play button is the one object the exit popup hides.
		exit.arrayOfButtonsToHide = new[] { play.gameObject };
	}

	static void Room()
	{
		Camera(true);
		Make("EventSystem").AddComponent<EventSystem>();
		Sounds();
		Splash();
		// Items are found on the layer named InteractableObject.
		Make("Item Mover").AddComponent<ItemMover>().interactableLayer = LayerMask.GetMask("InteractableObject");
		CharacterBar(Make("Character bar"));

		ShowImage promo = Make("Promo").AddComponent<ShowImage>();
		promo.imageToDisplay = Make("Promo image", parent: promo.gameObject);
		promo.imageToDisplay.AddComponent<Image>();
		promo.imageToDisplay.transform.localPosition = new Vector3(-11112.95f, -1.66f, 1);
		promo.blackTexture = Make("Promo shade", parent: promo.gameObject).AddComponent<Image>();
		// The shade starts as fully transparent black.
		promo.blackTexture.color = new Color(0, 0, 0, 0);
		UIButton("Promo cross", promo.imageToDisplay).onClick.AddListener(promo.crossbutton);
		UIButton("Promo install", promo.imageToDisplay).onClick.AddListener(promo.adLinkbutton);

		// The ground is 40 units wide at order 0, below every other sprite, and floor items stand
		// at its height of -3.5.
		Make("Ground", 0, -3.5f, 40, 1, order: 0, tag: "Ground");

		// Upper row: locker, oven, switches, picture, sea slider, shelf and the fruit basket.
		LockerObject locker = Make("Locker", -8, 3, 1, 2, order: 3).AddComponent<LockerObject>();
		locker.rotationAngleY = 100;
		locker.openingSound = Sound("Locker open");
		locker.closingSound = Sound("Locker close");
		GameObject lockerShelf = Make("Locker shelf", -6.5f, 3, 2, 1);
		Area(lockerShelf);
		locker.arrayOfAreaUnderConsidration = new[] { lockerShelf.GetComponent<Collider2D>() };
		// The cup is a child of the locker's point, which is a child of the locker shelf, and
		// draws at order 2 above the shelf.
		GameObject cup = Make("Cup", -6.5f, 3, 0.5f, 0.5f, Make("Locker point", -6.5f, 3, parent: lockerShelf), 2);

		OvenPart oven = Make("Oven", -4, 3).AddComponent<OvenPart>();
		// Neither door sprite gets a collider, and the oven holder has no size, so the oven object
		// has no collider of its own.
		oven.closeDoor = Make("Oven closed", -4, 3, 1.5f, 1.5f, oven.gameObject, solid: false);
		oven.openDoor = Make("Oven open", -4, 3, 1.5f, 1.5f, oven.gameObject, solid: false);
		oven.openingSound = Sound("Oven open");
		oven.closingSound = Sound("Oven close");

		SwitcherObject lamp = Make("Lamp switch", -2, 3, 0.5f, 0.5f).AddComponent<SwitcherObject>();
		lamp.arrayOfToTurnOn = new[] { Make("Lamp light", -2, 4) };
		// The lamp light starts hidden.
		lamp.arrayOfToTurnOn[0].SetActive(false);
		lamp.tappingSound = Sound("Switch");
		SwitcherObject sprinkler = Make("Sprinkler switch", -1, 3, 0.5f, 0.5f).AddComponent<SwitcherObject>();
		sprinkler.isParticleSystemBased = true;
		sprinkler.arrayOfParticleSystems = new[] { Make("Water", -1, 4).AddComponent<ParticleSystem>() };
		sprinkler.tappingSound = Sound("Sprinkler");

		StateChangerObject picture = Make("Picture", 0.5f, 3, 1, 1).AddComponent<StateChangerObject>();
		picture.isSpriteBased = true;
		// The picture cycles through three blank sprites of the same size as its own.
		picture.arrayOfSpritesToChangeWith = new[] { Blank("Picture 1", 1, 1), Blank("Picture 2", 1, 1), Blank("Picture 3", 1, 1) };
		picture.tappingSound = Sound("Tap");

		ControllerObject handle = Make("Slider handle", 2, 2.5f, 0.3f, 0.3f, order: 2).AddComponent<ControllerObject>();
		handle.lowerLimit = 2;
		handle.higherLimit = 4;
		handle.redController = true;
		// The sea is a bare point whose transform the handle is given.
		handle.SeaBg = Make("Sea", 3, 3.5f).transform;

		GameObject shelf = Make("Shelf", 6, 3, 3, 1);
		Area(shelf);
		Make("Shelf point 1", 5.2f, 3, parent: shelf);
		// The shelf spans x 4.5 to 7.5, so its two points sit 0.8 either side of its centre at 6.
		Make("Shelf point 2", 6.8f, 3, parent: shelf);

		// Middle row: basket, trampoline, slide, juicer, thread and the door.
		GameObject basket = Make("Basket", -7, 0, 2, 1);
		Area(basket);

		TrampolineController trampoline = Make("Trampoline", -4.5f, 0, 2, 0.5f).AddComponent<TrampolineController>();
		Area(trampoline.gameObject);
		// The character stands half a unit above the trampoline.
		trampoline.characterStandingPoint = Make("Jump point", -4.5f, 0.5f, parent: trampoline.gameObject).transform;
		trampoline.machineAnimator = Animate(trampoline.gameObject, "Trampoline bounce");
		// The animator's clip and this array's clip are separate objects sharing the name
		// "Trampoline bounce".
		trampoline.arrayOfMachineAnimations = new[] { Clip("Trampoline bounce") };
		trampoline.MachineMovementSounds = new[] { Sound("Boing") };

		GameObject slideObject = Make("Slide", -2, 0, 1.5f, 1.5f);
		Animate(slideObject, "Slide ride");
		Area(slideObject);
		SlideController slide = slideObject.AddComponent<SlideController>();
		slide.pointToStand = Make("Slide top", -2, 0.5f, parent: slideObject).transform;
		slide.characterAnimationToPlay = Clip("Girl slide");
		slide.AnimationToPlay = Clip("Slide ride");

		JuicerObject juicer = Make("Juicer", 1, 0, 2, 1).AddComponent<JuicerObject>();
		GameObject juicerArea = juicer.gameObject;
		Area(juicerArea);
		// Two observed points, glass first and fruit second, each 0.4 above the juicer's base
		// height.
		juicer.pointUnderObservation = new[] { Make("Glass point", 0.5f, 0.4f, parent: juicerArea).transform, Make("Fruit point", 1.5f, 0.4f, parent: juicerArea).transform };
		juicer.juicePS = Make("Juice", 1, 1).AddComponent<ParticleSystem>();
		// Nine colours for the juice.
		juicer.arrayOfColors = new[] { new Color(1, 0, 0), new Color(1, 0.6f, 0), new Color(0.5f, 0, 0.5f), new Color(1, 1, 0), new Color(0, 1, 0), new Color(1, 0.5f, 0.5f), new Color(0.6f, 0.3f, 0), new Color(0, 0, 1), new Color(1, 1, 1) };

		GameObject door = Make("Door", 7, 0);
		DoorScripts doorScript = door.AddComponent<DoorScripts>();
		doorScript.closeDoor = Make("Door closed", 7, 0, 1.5f, 2.5f, door, solid: false);
		doorScript.openDoor = Make("Door open", 7, 0, 1.5f, 2.5f, door, solid: false);
		// The next button is a child of the door; a separate Garden button below goes to the same
		// scene directly.
		doorScript.nextButton = UIButton("Next button", door);
		doorScript.nextSceneName = "Garden";
		doorScript.openingSound = Sound("Door open");
		doorScript.closingSound = Sound("Door close");
		UIButton("Garden button").gameObject.AddComponent<GoToNextSceneDirect>().nextSceneName = "Garden";

		// Floor: the items, the character and its cloth, the glass and the fruits.
		Interactable teddy = Item<Interactable>(Make("Teddy", -7, -3.5f, 1, 1), shelf, basket, lockerShelf);
		// The ball uses the sliding item kind and is kept as an Interactable for the thread and
		// the saver.
		Interactable ball = Item<SliderInteractable>(Make("Ball", -5, -3.5f, 1, 1), shelf, basket);
		// The cup, made inside the locker earlier, becomes an item here with the same three areas
		// as the teddy.
		Item<Interactable>(cup, shelf, basket, lockerShelf);

		GameObject girlObject = Make("Girl", -2, -3.5f, 1, 2, tag: "Character");
		Animate(girlObject, "Girl idle", "Girl hold", "Girl slide");
		// The girl can be placed on the trampoline or the slide.
		CharacterManager girl = Item<CharacterManager>(girlObject, trampoline.gameObject, slideObject);
		girl.arrayOfHands = new[] { Make("Left hand", -2.4f, -3.2f, parent: girlObject).transform, Make("Right hand", -1.6f, -3.2f, parent: girlObject).transform };
		// Each hand gets one child, its slot at the hand's own position, so the slot is child 0 of
		// that hand.
		foreach (Transform hand in girl.arrayOfHands) Make(hand.name + " slot", hand.position.x, hand.position.y, parent: hand.gameObject);
		// Three outfits, numbered 0 to 2, drawn at order 2 over the girl; only outfit 0 stays
		// shown, matching the default currentDressNumber of 0.
		girl.arrayOfDresses = new[] { 0, 1, 2 }.Select(n => Make("Outfit " + n, -2, -3.5f, 1, 1.5f, girlObject, 2, solid: false)).ToArray();
		girl.arrayOfDresses[1].SetActive(false);
		girl.arrayOfDresses[2].SetActive(false);

		// With no areas given, the dress item has an empty collider array.
		ClothAttacherObjects dress = Item<ClothAttacherObjects>(Make("Dress", 0, -3.5f, 1, 1));
		dress.targetObjectTag = "Character";
		dress.currentIndexHolding = 1;
		dress.arrayOfFoldedTextures = new[] { Blank("Folded 0", 1, 1), Blank("Folded 1", 1, 1), Blank("Folded 2", 1, 1) };

		GlassData glass = Make("Glass", 2, -3.5f, 0.6f, 0.8f).AddComponent<GlassData>();
		Item<Interactable>(glass.gameObject, juicerArea);
		glass.myLiquidRenderer = Make("Juice in glass", 2, -3.5f, 0.5f, 0.7f, glass.gameObject, 2, solid: false).GetComponent<SpriteRenderer>();
		// The liquid sprite is made 0.7 high, then cut to height 0 so the glass starts empty;
		// liquidWidth below gives the full height back.
		glass.myLiquidRenderer.size = new Vector2(0.5f, 0);
		glass.liquidWidth = 0.7f;

		ObjectGenerator basketOfFruit = Make("Fruit basket", 8, 3.5f, 1, 1).AddComponent<ObjectGenerator>();
		basketOfFruit.instantiationPoint = Make("Fruit spawn", 8, 2, parent: basketOfFruit.gameObject).transform;
		basketOfFruit.isObjectToHideAutoAtStart = true;
		basketOfFruit.tappingSound = Sound("Rustle");
		// Three fruits, "Fruit (1)" to "Fruit (3)", children of the basket and each placeable on
		// the juicer.
		basketOfFruit.arrayOfObjectsHolding = new[] { 1, 2, 3 }.Select(n => Item<Interactable>(Make("Fruit (" + n + ")", 8, 3.5f, 0.5f, 0.5f, basketOfFruit.gameObject, 2), juicerArea).gameObject).ToArray();

		ThreadRenderer thread = Make("Thread").AddComponent<ThreadRenderer>();
		// The thread's LineRenderer is added by hand, next to the ThreadRenderer.
		thread.gameObject.AddComponent<LineRenderer>();
		// The thread runs from a fixed pin to the ball, so it follows the ball as it moves.
		thread.arrayOfThreadPoints = new[] { Make("Thread pin", -5, -1.5f).transform, ball.transform };

		StateSaverAndLoader saver = Make("Saver").AddComponent<StateSaverAndLoader>();
		// Nine saved items: the teddy, ball, cup, girl, dress and glass, then the three fruits.
		saver.arrayOfObjectStateToSave = new[] { teddy, ball, cup.GetComponent<Interactable>(), girl, dress, glass.GetComponent<Interactable>() }
			.Concat(basketOfFruit.arrayOfObjectsHolding.Select(f => f.GetComponent<Interactable>())).ToArray();
		// Item transforms plus everything under each area, hidden objects included; Distinct drops
		// repeats, such as the cup under the locker shelf and the fruits under the basket.
		saver.arrayOfAllObjects = saver.arrayOfObjectStateToSave.Select(i => i.transform)
			.Concat(new[] { shelf, basket, lockerShelf, trampoline.gameObject, slideObject, juicerArea, basketOfFruit.gameObject }.SelectMany(a => a.GetComponentsInChildren<Transform>(true)))
			.Distinct().ToList();
		// The fruit basket is the only generator.
		saver.arrayOfGeneratorsObjects = new[] { basketOfFruit };
	}

	static void Garden()
	{
		Camera();
		StateSaverAndLoader saver = Make("Saver").AddComponent<StateSaverAndLoader>();
		// Empty lists, not null, for the Garden's saver.
		saver.arrayOfObjectStateToSave = new Interactable[0];
		saver.arrayOfAllObjects = new List<Transform>();
		// Both scenes with a saver build a character bar, whose Awake sets
		// CharacterBarController.instance.
		CharacterBar(Make("Character bar"));
		// The back button returns to the Room by name.
		Make("Back").AddComponent<BackButtonScript>().goToSceneName = "Room";
	}
}
