/*
 * Drives the two reader overlays. Opening either reader switches the Pause menu off. The report
 * reader uses the selected inventory item to decide which report label to show. It waits, then
 * scrolls the body while the cursor is near the bottom, clamps at an end and hides its hint
 * arrows. When disabled, it restores the scroll and the labels. The bible reader swaps its
 * background sprite, texts and arrows when an arrow is clicked.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ReaderTests
{
	static Image NewImage(string name) => new GameObject(name, typeof(Image)).GetComponent<Image>();

	[Fact]
	public void ReportOfTheUsedItemScrollsAndItsHintArrowsFade()
	{
		TestGame.Start();
		// Pause is switched on first so the test can see the reader turn it off when it wakes.
		PlayerMenus.GetMenuWithName("Pause").TurnOn(false);
		foreach (string name in new[] { "DrowningText", "GrandpaText", "BurglaryText" })
		{
			MenuLabel label = (MenuLabel)PlayerMenus.GetElementWithName("Report", name);
			label.uiText = new GameObject(name, typeof(Text)).GetComponent<Text>();
			label.uiText.rectTransform.anchoredPosition = new Vector2(0, -10);
			label.uiText.rectTransform.sizeDelta = new Vector2(200, 600);
		}
		// The selected item picks the report, and the assertions expect the grandpa and burglary
		// labels to be hidden while it is open.
		KickStarter.runtimeInventory.SelectItem(KickStarter.inventoryManager.GetItem(12));
		GameObject reader = new GameObject("Report", typeof(Image));
		// The object stays inactive until every field is set, because the component reads them
		// when it is enabled.
		reader.SetActive(false);
		ReportScrolling scrolling = reader.AddComponent<ReportScrolling>();
		scrolling.waitTime = 0.5f;
		scrolling.docBody = new GameObject("Body", typeof(RectTransform)).GetComponent<RectTransform>();
		scrolling.leftArrow = NewImage("Left");
		scrolling.rightArrow = NewImage("Right");
		scrolling.middleArrow = NewImage("Middle");
		scrolling.oldBG = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
		scrolling.scrollSpeed = 120;
		scrolling.yScrollBorderTop = scrolling.yScrollBorderBottom = 0.1f;
		scrolling.xNoScrollZoneLeft = 0.1f;
		scrolling.xNoScrollZoneRight = scrolling.yNoScrollZone = 0.9f;
		// The cursor starts mid-screen, inside the no-scroll zone, so the body stays at 0 for the
		// first 120 frames.
		Input.mousePosition = new Vector3(960, 540);
		reader.SetActive(true);
		TestGame.Frames(120);

		Assert.False(PlayerMenus.GetMenuWithName("Pause").IsEnabled());
		Assert.Equal(scrolling.oldBG, reader.GetComponent<Image>().sprite);
		Assert.False(PlayerMenus.GetElementWithName("Report", "GrandpaText").IsVisible || PlayerMenus.GetElementWithName("Report", "BurglaryText").IsVisible);
		Assert.Equal(0f, scrolling.docBody.anchoredPosition.y);
		Assert.True(scrolling.leftArrow.enabled);

		Input.mousePosition = new Vector3(960, 54);
		TestGame.Frames(60);
		// At 60 frames a second this is one second: 0.5 s of waitTime, then 0.5 s at scrollSpeed
		// 120, which gives 60.
		Assert.Equal(60f, scrolling.docBody.anchoredPosition.y, 0);
		TestGame.Frames(400);
		// Another 400 frames would carry the body far past 385, so it has been clamped there, and
		// every hint arrow is off at the end.
		Assert.Equal(385f, scrolling.docBody.anchoredPosition.y);
		Assert.False(scrolling.leftArrow.enabled || scrolling.middleArrow.enabled || scrolling.rightArrow.enabled);

		// Disabling the reader puts the scroll back to 0 and shows the hidden labels again.
		reader.SetActive(false);
		Assert.Equal(0f, scrolling.docBody.anchoredPosition.y);
		Assert.True(PlayerMenus.GetElementWithName("Report", "GrandpaText").IsVisible);
	}

	[Fact]
	public void BiblePagesTurnWithTheArrows()
	{
		TestGame.Start();
		PlayerMenus.GetMenuWithName("Pause").TurnOn(false);
		GameObject bible = new GameObject("Bible", typeof(Sound));
		bible.SetActive(false);
		BiblePages pages = bible.AddComponent<BiblePages>();
		pages.bibleBackground = NewImage("Background");
		pages.pageOne = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
		pages.pageTwo = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
		bible.SetActive(true);
		Menu menu = PlayerMenus.GetMenuWithName("BiblePages");
		Assert.False(PlayerMenus.GetMenuWithName("Pause").IsEnabled());

		// A single click on slot 0 of the arrow turns to page two, swaps which texts and arrows
		// are visible, and plays the Sound added with the object.
		menu.GetElementWithName("RightArrow").ProcessClick(menu, 0, MouseState.SingleClick);
		Assert.Equal(pages.pageTwo, pages.bibleBackground.sprite);
		Assert.True(menu.GetElementWithName("SacramentsText").IsVisible && menu.GetElementWithName("LeftArrow").IsVisible);
		Assert.False(menu.GetElementWithName("MendingText").IsVisible || menu.GetElementWithName("RightArrow").IsVisible);
		Assert.True(bible.GetComponent<AudioSource>().isPlaying);

		menu.GetElementWithName("LeftArrow").ProcessClick(menu, 0, MouseState.SingleClick);
		Assert.Equal(pages.pageOne, pages.bibleBackground.sprite);
		Assert.True(menu.GetElementWithName("MendingText").IsVisible && menu.GetElementWithName("RightArrow").IsVisible);
		Assert.False(menu.GetElementWithName("SacramentsText").IsVisible || menu.GetElementWithName("LeftArrow").IsVisible);
	}
}
