// The rules, branches and error paths that the game rests on, related cases grouped.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Play;

public class RuleTests
{
	const int Menu = 0, Room = 2;

	/// <summary>
	/// DropAt skips the pointer: it sets the parent and position directly, then calls
	/// InteractedWith as a release would. The 0.6 s wait matches Drag's default settle.
	/// </summary>
	static void DropAt(string name, float x, float y, Transform parent = null)
	{
		G(name).transform.parent = parent;
		G(name).transform.position = new Vector3(x, y, 0);
		C<Interactable>(name).InteractedWith();
		Wait(0.6f);
	}

	[Fact]
	public void DropOnAnAreaWithPointsKeepsItsOwnPointSkipsAFullAreaAndAvoidsTakenPoints()
	{
		Load(Room);
		// Dropped at 6.7, the teddy takes point 2.
		Drag(-7, -3.5f, 6.7f, 3.1f);
		Assert.Equal("Shelf point 2", Parent("Teddy"));
		// Nearer to the free point 1, but still on point 2: it stays.
		G("Teddy").transform.position = new Vector3(5.6f, 3, 0);
		C<Interactable>("Teddy").InteractedWith();
		Assert.Equal("Shelf point 2", Parent("Teddy"));

		// An item still parented elsewhere does not take a point that holds another item.
		DropAt("Cup", 6.6f, 3.1f, G("Basket").transform);
		Assert.Equal("Shelf point 1", Parent("Cup"));

		// The shelf is full: the item falls past it to the ground.
		G("Fruit (1)").SetActive(true);
		// Limited to the shelf alone, the fruit finds both points taken and falls to the floor
		// below x 6.
		C<Interactable>("Fruit (1)").arrayOfAreasToCollideWith = new[] { C<Collider2D>("Shelf") };
		DropAt("Fruit (1)", 6, 3.1f);
		Assert.Null(Parent("Fruit (1)"));
		Near(6, -3.5f, G("Fruit (1)").transform);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void DropWithoutPointsGroundOrNothingBelow()
	{
		Load(Room);
		// The basket has no points, so the teddy stays exactly where it was released and takes
		// order 2.
		Drag(-7, -3.5f, -7.5f, 0.2f);
		Assert.Equal("Basket", Parent("Teddy"));
		Near(-7.5f, 0.2f, G("Teddy").transform);
		Assert.Equal(2, C<SpriteRenderer>("Teddy").sortingOrder);

		// On the floor, the order drops by 100 per unit of height. At y -3.3 it is 540 + 330, and
		// at -3.5 it is 540 + 350.
		Drag(-7.5f, 0.2f, -6, -3.3f);
		Assert.Null(Parent("Teddy"));
		Near(-6, -3.3f, G("Teddy").transform);
		Assert.Equal(540 + 330, C<SpriteRenderer>("Teddy").sortingOrder);

		// Released above the basket at y 1.5, the teddy lands in the basket at y 0.
		Drag(-6, -3.3f, -7, 1.5f);
		Assert.Equal("Basket", Parent("Teddy"));
		Near(-7, 0, G("Teddy").transform);

		Drag(-7, 0, -3, -1.5f);
		Near(-3, -3.5f, G("Teddy").transform);
		Assert.Equal(540 + 350, C<SpriteRenderer>("Teddy").sortingOrder);

		// At x 25 nothing lies below, so the teddy returns to its start at -7, -3.5 with order 1.
		Drag(-3, -3.5f, 25, 3);
		Near(-7, -3.5f, G("Teddy").transform);
		Assert.Equal(1, C<SpriteRenderer>("Teddy").sortingOrder);

		// With isTouchedObjectReset set, a drop on the shelf sends the teddy home, and after the 1
		// s settle its scale is back to 1.
		C<PlacingObjectData>("Shelf").isTouchedObjectReset = true;
		Drag(-7, -3.5f, 5.5f, 3.1f, 1);
		Assert.Null(Parent("Teddy"));
		Near(-7, -3.5f, G("Teddy").transform);
		Assert.Equal(1, G("Teddy").transform.localScale.x);

		// An item that sets off the area's animation still shrinks out and resets.
		Scenes.Animate(G("Shelf"), "Shelf idle", "Shelf busy");
		C<Interactable>("Teddy").animationToTrigger = Scenes.Clip("Shelf busy");
		Drag(-7, -3.5f, 5.5f, 3.1f, 1);
		Assert.Null(Parent("Teddy"));
		Near(-7, -3.5f, G("Teddy").transform);
	}

	[Fact]
	public void PickingAnItemUpAgainResetsTheAreasAnimationAndLoopSound()
	{
		Load(Room);
		PlacingObjectData shelf = C<PlacingObjectData>("Shelf");
		// When an item that triggers the area's animation is placed, the busy clip plays along
		// with the looping hum. Picking the item up again returns the clip to idle and stops the
		// sound.
		Scenes.Animate(shelf.gameObject, "Shelf idle", "Shelf busy");
		shelf.isLoopType = true;
		shelf.myAudioSource = shelf.gameObject.AddComponent<AudioSource>();
		shelf.arrayOfObjectPlacedSounds = new[] { Scenes.Sound("Hum") };
		C<Interactable>("Teddy").animationToTrigger = Scenes.Clip("Shelf busy");

		Drag(-7, -3.5f, 5.5f, 3.1f);
		Assert.Equal("Shelf busy", C<Animator>("Shelf").state);
		Assert.True(shelf.myAudioSource.isPlaying);
		Drag(5.2f, 3, -6, -3.3f);
		Assert.Equal("Shelf idle", C<Animator>("Shelf").state);
		Assert.False(shelf.myAudioSource.isPlaying);
	}

	[Fact]
	public void ClothOverAFullAreaFallsToTheGround()
	{
		Load(Room);
		// These two drags fill both shelf points before the dress is dropped onto the shelf alone.
		Drag(-7, -3.5f, 6.7f, 3.1f);
		Drag(-5, -3.5f, 5.3f, 3.1f);
		C<ClothAttacherObjects>("Dress").arrayOfAreasToCollideWith = new[] { C<Collider2D>("Shelf") };
		DropAt("Dress", 6, 4.5f);
		Assert.Empty(Host.Errors);
		Near(6, -3.5f, G("Dress").transform);
	}

	[Fact]
	public void SortingOrdersFollowPlacesAndHeights()
	{
		Load(Room);
		Interactable glass = C<Interactable>("Glass");
		// The children's orders count up from the given order: the glass gets 10 and its child 11.
		glass.ChangeMySortingOrderAccordingToPlace(10);
		Assert.Equal(new[] { 10, 11 }, glass.GetComponentsInChildren<SpriteRenderer>().Select(r => r.sortingOrder));
		glass.transform.position = new Vector3(2, 2, 0);
		glass.ChangeMySortingOrder();
		// At height 2, the lowest order follows the same rule: 540 - 200.
		Assert.Equal(540 - 200, glass.GetLowesetSortingOrder());

		PlacingObjectData shelf = C<PlacingObjectData>("Shelf");
		Assert.Equal(new[] { "Shelf point 1", "Shelf point 2" }, shelf.arrayOfPoints.Select(p => p.name));
		C<SpriteRenderer>("Shelf").sortingOrder = 7;
		// Outside manual mode, the placing order is the shelf sprite's order plus 1, so 7 gives 8.
		// Manual mode uses the set value of 5 instead.
		Assert.Equal(8, shelf.getSortingOrderToPlace);
		shelf.isManualMode = true;
		shelf.sortingOrderOfPlacingObject = 5;
		Assert.Equal(5, shelf.getSortingOrderToPlace);
	}

	[Fact]
	public void ItemMoverPicksTheHighestDraggableOnlyOutsideTheUIAndKeepsItOnScreen()
	{
		Load(Room);
		// The ball now sits on the teddy with the higher order 5, so the drag picks the ball and
		// leaves the teddy.
		G("Ball").transform.position = new Vector3(-7, -3.5f, 0);
		C<SpriteRenderer>("Ball").sortingOrder = 5;
		Drag(-7, -3.5f, -6, -3.3f);
		Near(-6, -3.3f, G("Ball").transform);
		Near(-7, -3.5f, G("Teddy").transform);

		// An item with isAllowToDrag off is never moved by a drag.
		C<Interactable>("Teddy").isAllowToDrag = false;
		Drag(-7, -3.5f, -4, -3.3f);
		Near(-7, -3.5f, G("Teddy").transform);

		// After the promo cross is clicked, the same kind of drag leaves the ball where it is.
		Host.Click(G("Promo cross"));
		Drag(-6, -3.3f, -4, -3.3f);
		Near(-6, -3.3f, G("Ball").transform);

		Host.PointerDown(new Vector2(-6, -3.3f));
		Host.Step();
		// The pointer is still down while it moves to y 9, and the ball stops at
		// CameraController.maxHeight.
		Host.PointerMove(new Vector2(-6, 9));
		Host.Step();
		Assert.Equal(CameraController.maxHeight, G("Ball").transform.position.y);
	}

	[Fact]
	public void SaveHoldingAForeignTypeIsRefused()
	{
		Load(Room);
		// The file holds a valid serialized list, but of another type.
		using (FileStream file = File.Create(Path.Combine(Application.persistentDataPath, "Room.dat"))) {
			new BinaryFormatter().Serialize(file, new List<string> { "not level data" });
		}
		Host.LoadScene(Room);
		Wait(1.2f);
		// Reading it records exactly one SerializationException, and the teddy keeps its start
		// position.
		Assert.IsType<SerializationException>(Assert.Single(Host.Errors));
		Near(-7, -3.5f, G("Teddy").transform);
	}

	[Fact]
	public void AdsRotateOverEveryFivePresses()
	{
		Load(Menu);
		// These three values meet every promo condition, so the promo is eligible in turns 2 and
		// 4.
		GameManager.Instance.boolyesno = "true";
		GameManager.Instance.link = "https://example.com/other-game";
		GameManager.Instance.texture = new Texture2D(8, 8);
		string[] expected = { "interstitial ad shown", "Promo image shows sprite", "interstitial ad shown", "Promo image shows sprite", "vungle ad played" };
		foreach (bool door in new[] { true, false }) {
			for (int count = 1; count <= 5; count++) {
				// Both counters are set for each turn, so press n of five shows expected[n - 1]
				// from either button.
				DoorScripts.AdsCount = GoToNextSceneDirect.AdsCount = count - 1;
				// A video placement is loaded before each press, because playing one uses it up.
				TsAdsManager.loadVungleAd();
				Host.LoadScene(Room);
				Host.Step();
				// The time scale is reset because a shown promo leaves time paused. The output is
				// cleared so that First finds this press's ad.
				Time.timeScale = 1;
				Host.Output.Clear();
				if (door) Tap(7, 0);
				Host.Click(G(door ? "Next button" : "Garden button"));
				Assert.Equal(expected[count - 1], Host.Output.First(line => line.StartsWith("interstitial") || line.StartsWith("vungle ad played") || line.StartsWith("Promo image")).Substring(0, expected[count - 1].Length));
			}
		}
	}

	[Fact]
	public void UnityAdFallsBackToVideoThenToTheInterstitial()
	{
		Load(Room);
		TsAdsManager.ShowUnityAd();
		Assert.True(Said("interstitial ad shown"));
		// Before initialisation, ShowUnityAd falls back to the interstitial. Once it is
		// initialised and that entry is removed from the ready set, it shows the video instead of
		// the default.
		Advertisement.Initialize("1000001", false);
		Advertisement.ready.Remove("");
		TsAdsManager.ShowUnityAd();
		Assert.True(Said("unity ad shown video"));
		Assert.False(Said("unity ad shown (default)"));
	}

	[Fact]
	public void PromoShowsOnlyForAnotherGamesLinkAndOpensOnlyWebOrMarketLinks()
	{
		Load(Room);
		ShowImage promo = C<ShowImage>("Promo");
		GameManager game = GameManager.Instance;
		// Expect sets the promo data and shows the promo. Only a shown promo pauses time;
		// otherwise an interstitial is shown instead.
		void Expect(bool shown, string flag, string link, Texture2D texture)
		{
			game.boolyesno = flag;
			game.link = link;
			game.texture = texture;
			Host.Output.Clear();
			promo.showimage();
			Wait(1);
			Assert.Equal(shown, Time.timeScale == 0);
			Assert.Equal(!shown, Said("interstitial ad shown"));
			Host.Click(G("Promo cross"));
		}
		Texture2D image = new Texture2D(8, 8);
		Expect(false, "false", "https://example.com/other", image);
		Expect(false, "true", null, image);
		Expect(false, "true", "https://example.com/other", null);
		// The promo is refused when the link points to this game's own store page.
		Expect(false, "true", "https://play.google.com/store/apps/details?id=" + Application.identifier, image);
		Expect(true, "true", "https://example.com/other", image);

		// Only the http, https and market links are opened. The other three are skipped, and order
		// is kept.
		foreach (string link in new[] { "javascript:alert(1)", "ftp://example.com/game", "not a link", "http://example.com/a", "market://details?id=other", "https://example.com/b" }) {
			game.link = link;
			Host.Click(G("Promo install"));
		}
		Assert.Equal(new[] { "open URL http://example.com/a", "open URL market://details?id=other", "open URL https://example.com/b" }, Host.Output.Where(l => l.StartsWith("open URL")));
	}

	[Fact]
	public void GeneratorWithoutLoopingReleasesItsNextChild()
	{
		Load(Room);
		ObjectGenerator generator = C<ObjectGenerator>("Fruit basket");
		generator.isGenerateInfinite = false;
		// Even with the index set to 3, the taps hand out Fruit (1) and then Fruit (2), while
		// Fruit (3) stays in the basket.
		generator.currentIndexToActive = 3;
		Tap(8, 3.5f);
		Assert.True(G("Fruit (1)").activeSelf);
		Assert.Null(Parent("Fruit (1)"));
		Assert.True(C<Interactable>("Fruit (1)").isAllowToDrag);
		Assert.False(G("Fruit (2)").activeSelf);
		Tap(8, 3.5f);
		Assert.Null(Parent("Fruit (2)"));
		Assert.Equal("Fruit basket", Parent("Fruit (3)"));
	}

	[Fact]
	public void JuicerPicksTheColourByFruitNameAndPoursOnlyWithAGlass()
	{
		Load(Room);
		G("Fruit (3)").SetActive(true);
		// Fruit (3) on the point makes the juice purple, with colorMin slightly lighter than
		// colorMax.
		G("Fruit (3)").transform.parent = G("Fruit point").transform;
		Host.Step();
		ParticleSystem.MinMaxGradient colour = C<ParticleSystem>("Juice").main.startColor;
		Assert.Equal(new Color(0.5f, 0, 0.5f), colour.colorMax);
		Assert.Equal(new Color(0.6f, 0.1f, 0.6f), colour.colorMin);
		// With no glass in place, tapping the juicer does not start the juice.
		Tap(1, -0.3f);
		Assert.False(C<ParticleSystem>("Juice").isPlaying);
	}

	[Fact]
	public void ExitDialogDoesNotOpenOverThePrivacyPage()
	{
		Load(Menu);
		// While the privacy page is open, Escape leaves the exit dialog closed and the play button
		// showing.
		G("Privacy page").SetActive(true);
		Key();
		Assert.False(G("Exit dialog").activeSelf);
		Assert.True(G("Play button").activeSelf);
	}
}
