/*
 * Tests the game's UI components by sending them UICamera events and running Host frames. The
 * helpers build each scene: MakeMenu supplies four named sound clips that Played reports back,
 * MakeToggle and MakeMarker build group toggles, and MakeStrip fills the view and items fields
 * with a clipped four-item strip for the centering tests. Tests that touch toggles call the local
 * Reset, because the toggles' static registry must also be emptied.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class UiComponentTests
{
	class Receiver : MonoBehaviour
	{
		/// <summary>
		/// Records the argument of every OnActivate message in arrival order.
		/// </summary>
		public List<bool> got = new List<bool>();
		void OnActivate(bool on) { got.Add(on); }
	}

	class FillCounter : UIWidget
	{
		/// <summary>
		/// Counts OnFill calls without adding any geometry, so the map test can check that the
		/// panel was filled exactly once.
		/// </summary>
		public int fills;
		public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols) { fills++; }
	}

	// The toggles' static registry outlives Host.Reset (no OnDisable is sent), so each test starts it empty.
	static void Reset()
	{
		Host.Reset();
		UIToggleCustom.list = new BetterList<UIToggleCustom>();
	}

	static GameObject Make(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		// Setting transform.parent makes the item's later localPosition relative to the parent.
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	static UIFont Font(string name)
	{
		return Make(name).AddComponent<UIFont>();
	}

	static Menu MakeMenu()
	{
		// Played strips the "Default Button " prefix from the clip names, so each played sound
		// reads as one of these four words.
		string[] clips = { "Hover", "Press", "Release", "Unavailable" };
		Menu menu = Make("Menu").AddComponent<Menu>();
		menu.soundEffects = new AudioClip[clips.Length];
		for (int i = 0; i < clips.Length; i++)
		{
			menu.soundEffects[i] = new AudioClip();
			menu.soundEffects[i].name = "Default Button " + clips[i];
		}
		return menu;
	}

	static string Played(Menu menu)
	{
		List<string> names = new List<string>();
		// Reads the AudioSource on the menu's object and joins the clip names with spaces, giving
		// strings such as "Hover Press Release".
		foreach (AudioClip clip in menu.GetComponent<AudioSource>().Played) names.Add(clip.name.Replace("Default Button ", ""));
		return string.Join(" ", names);
	}

	static UIToggleCustom MakeToggle(string name, int group)
	{
		UIToggleCustom toggle = Make(name).AddComponent<UIToggleCustom>();
		toggle.group = group;
		return toggle;
	}

	// Fields set before Awake, as a scene would: the object is built inactive, then shown.
	static UIMarkerButton MakeMarker(string name)
	{
		// The toggle is in group 1, the same group the map test reads back. The two fonts are
		// separate objects, so Assert.Same can tell them apart.
		GameObject go = Make(name);
		go.SetActive(false);
		go.AddComponent<Collider>();
		go.AddComponent<UIButton>();
		go.AddComponent<UIToggleCustom>().group = 1;
		UIMarkerButton marker = go.AddComponent<UIMarkerButton>();
		marker.starSprite = Make("Stars", go).AddComponent<UISprite>();
		marker.levelNumberLabel = Make("Number", go).AddComponent<UILabel>();
		marker.unlockedFont = Font("Open");
		marker.lockedFont = Font("Shut");
		go.SetActive(true);
		return marker;
	}

	static string Capture(Action action)
	{
		// Everything the action writes to Console.Out is captured and returned; the URL test reads
		// the logged call from it.
		StringWriter w = new StringWriter();
		TextWriter old = Console.Out;
		Console.SetOut(w);
		action();
		Console.SetOut(old);
		return w.ToString();
	}

	static void Drag(GameObject view, float dx, int steps)
	{
		// The total move is dx times steps; for example, -20 six times is -120.
		UICamera.Send(view, "OnPress", true);
		for (int i = 0; i < steps; i++) UICamera.Send(view, "OnDrag", new Vector2(dx, 0f));
		UICamera.Send(view, "OnPress", false);
	}

	/// <summary>
	/// xUnit builds a new class instance for every test, so these fields, set by MakeStrip, are
	/// never shared between tests.
	/// </summary>
	GameObject view;
	Transform[] items;

	// A clipped panel 200 wide at the origin over a grid of four items 200 apart.
	UICenterOnChildX MakeStrip()
	{
		// The items sit at x 0, 200, 400 and 600 inside a 200-wide clip, so each centered item is
		// a whole clip width from the next.
		view = Make("View");
		view.AddComponent<UIPanel>().clipSize = new Vector2(200f, 100f);
		view.AddComponent<UIScrollView>();
		GameObject grid = Make("Grid", view);
		items = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			items[i] = Make("Item" + i, grid).transform;
			items[i].localPosition = new Vector3(200f * i, 0f, 0f);
		}
		return grid.AddComponent<UICenterOnChildX>();
	}

	/// <summary>
	/// UIButtonX.current is set only while onClick runs and is null afterwards. A press that drags
	/// out and then clicks, and a click on a disabled button, both leave seen at one entry.
	/// </summary>
	[Fact]
	public void ButtonXClickRunsOnClickOnceWithCurrentSet()
	{
		Host.Reset();
		GameObject go = Make("Button");
		go.AddComponent<Collider>();
		UIButtonX button = go.AddComponent<UIButtonX>();
		List<UIButtonX> seen = new List<UIButtonX>();
		EventDelegate.Add(button.onClick, delegate { seen.Add(UIButtonX.current); });
		Host.Frame();

		UICamera.Click(go);
		Assert.Equal(new UIButtonX[] { button }, seen);
		Assert.Null(UIButtonX.current);

		UICamera.Send(go, "OnPress", true);
		UICamera.Send(go, "OnDragOut", null);
		UICamera.Send(go, "OnClick", null);
		button.isEnabled = false;
		UICamera.Click(go);
		Assert.Single(seen);
	}

	/// <summary>
	/// Releasing after hover has ended restores the normal sprite. Disabling turns off the
	/// collider, sets alpha to 0.25, swaps in disabledFont, hides disableObject and shows the
	/// disabled sprite; enabling restores the first font and the object. Passing true to
	/// SetAlphaMultiplier applies it at once, while without it the alpha eases to the target within
	/// 0.5 s. While disabled the 0.25 factor multiplies in, giving 0.2 × 0.25 = 0.05.
	/// </summary>
	[Fact]
	public void ButtonXStatesSpritesDisablingAndAlpha()
	{
		Host.Reset();
		GameObject go = Make("Button");
		Collider collider = go.AddComponent<Collider>();
		UISprite sprite = go.AddComponent<UISprite>();
		sprite.spriteName = "up";
		UILabel label = Make("Label", go).AddComponent<UILabel>();
		UIFont font = Font("Font");
		label.bitmapFont = font;
		GameObject extra = Make("Extra", go);
		UIButtonX button = go.AddComponent<UIButtonX>();
		button.hoverSprite = "over";
		button.pressedSprite = "down";
		button.disabledSprite = "off";
		button.disabledFont = Font("Grey");
		button.disableObject = extra;
		Host.Frame();

		UICamera.Send(go, "OnHover", true);
		Assert.Equal("over", sprite.spriteName);
		UICamera.Send(go, "OnPress", true);
		Assert.Equal("down", sprite.spriteName);
		UICamera.Send(go, "OnHover", false);
		UICamera.Send(go, "OnPress", false);
		Assert.Equal("up", sprite.spriteName);

		button.isEnabled = false;
		Assert.False(collider.enabled);
		Assert.Equal(0.25f, sprite.alpha);
		Assert.Same(button.disabledFont, label.bitmapFont);
		Assert.False(extra.activeSelf);
		Assert.Equal("off", sprite.spriteName);
		button.isEnabled = true;
		Assert.Same(font, label.bitmapFont);
		Assert.True(extra.activeSelf);

		button.SetAlphaMultiplier(0.5f, true);
		Assert.Equal(0.5f, sprite.alpha);
		button.SetAlphaMultiplier(0.2f);
		Host.Run(0.5f);
		Assert.Equal(0.2f, sprite.alpha, 4);
		button.isEnabled = false;
		Host.Run(0.5f);
		Assert.Equal(0.05f, sprite.alpha, 4);
	}

	/// <summary>
	/// No frame runs before the events, so the button answers sends right away. Unlike UIButtonX,
	/// releasing while still hovered returns to the hover sprite. Once unavailable, a press shows
	/// the locked sprite, and that press and release add the last two entries, "Press" and
	/// "Unavailable".
	/// </summary>
	[Fact]
	public void ImageButtonXSpritesAndSoundsPerState()
	{
		Host.Reset();
		Menu menu = MakeMenu();
		GameObject go = Make("Image");
		Collider collider = go.AddComponent<Collider>();
		UISprite sprite = go.AddComponent<UISprite>();
		GameObject extra = Make("Extra", go);
		UIImageButtonX button = go.AddComponent<UIImageButtonX>();
		button.normalSprite = "up";
		button.hoverSprite = "over";
		button.pressedSprite = "down";
		button.disabledSprite = "off";
		button.unavailableSprite = "locked";
		button.itemsToDeactivateWhenDisabled = extra;

		UICamera.Send(go, "OnHover", true);
		Assert.Equal("over", sprite.spriteName);
		UICamera.Send(go, "OnPress", true);
		Assert.Equal("down", sprite.spriteName);
		UICamera.Send(go, "OnPress", false);
		Assert.Equal("over", sprite.spriteName);
		button.isAvailable = false;
		UICamera.Send(go, "OnPress", true);
		Assert.Equal("locked", sprite.spriteName);
		UICamera.Send(go, "OnPress", false);
		Assert.Equal("Hover Press Release Press Unavailable", Played(menu));

		button.isEnabled = false;
		Assert.False(collider.enabled);
		Assert.Equal("off", sprite.spriteName);
		Assert.Equal(0.25f, sprite.alpha);
		Assert.False(extra.activeSelf);
	}

	/// <summary>
	/// startsActive makes A the active toggle after the first frame. Clicking B turns A off. A
	/// second click on B leaves it on, because without optionCanBeNone the group cannot be left
	/// with nothing on. Across all of this, B's onChange reports false and then true, and nothing
	/// more.
	/// </summary>
	[Fact]
	public void ToggleCustomGroupKeepsOneOn()
	{
		Reset();
		UIToggleCustom a = MakeToggle("A", 1);
		a.startsActive = true;
		UIToggleCustom b = MakeToggle("B", 1);
		List<string> changes = new List<string>();
		EventDelegate.Add(b.onChange, delegate { changes.Add(UIToggleCustom.current.name + UIToggleCustom.current.value); });
		Host.Frame();
		Assert.True(a.value);

		UICamera.Click(b.gameObject);
		Assert.True(b.value);
		Assert.False(a.value);
		UICamera.Click(b.gameObject);
		Assert.True(b.value);
		Assert.Same(b, UIToggleCustom.GetActiveToggle(1));
		Assert.Equal(new string[] { "BFalse", "BTrue" }, changes);
	}

	[Fact]
	public void ToggleCustomFontsOffsetsNoneAndLegacyMessage()
	{
		Reset();
		UIToggleCustom toggle = MakeToggle("Tab", 2);
		toggle.optionCanBeNone = true;
		toggle.label = Make("Label", toggle.gameObject).AddComponent<UILabel>();
		toggle.label.transform.localPosition = new Vector3(10f, 0f, 0f);
		toggle.normalFont = Font("Normal");
		toggle.selectFont = Font("Select");
		toggle.lockedFont = Font("Locked");
		toggle.selectFontOffset = new Vector3(0f, 2f, 0f);
		toggle.lockedFontOffset = new Vector3(0f, -3f, 0f);
		Receiver receiver = Make("Receiver").AddComponent<Receiver>();
		// eventReceiver is a non-public field, so reflection is used to set it on the toggle.
		typeof(UIToggleCustom).GetField("eventReceiver", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(toggle, receiver.gameObject);
		// Set before Start, as a menu does while it builds: the label keeps its place.
		toggle.value = false;
		// Start runs during this frame with value already false, so the label shows normalFont.
		Host.Frame();
		Assert.Same(toggle.normalFont, toggle.label.bitmapFont);

		// Locking switches to lockedFont and moves the label's y to -3 from its original 0.
		toggle.Locked = true;
		Assert.Same(toggle.lockedFont, toggle.label.bitmapFont);
		Assert.Equal(-3f, toggle.label.transform.localPosition.y);
		UICamera.Click(toggle.gameObject);
		// Selecting gives (10, 2, 0), which is the original (10, 0, 0) plus the select offset; the
		// locked offset of -3 is not added on top.
		Assert.Same(toggle.selectFont, toggle.label.bitmapFont);
		Assert.Equal(new Vector3(10f, 2f, 0f), toggle.label.transform.localPosition);
		// optionCanBeNone lets a second click turn the toggle off, and it drops back to lockedFont
		// because it is still locked. The receiver saw one message for each state: off, on, off.
		UICamera.Click(toggle.gameObject);
		Assert.False(toggle.value);
		Assert.Same(toggle.lockedFont, toggle.label.bitmapFont);
		Assert.Equal(new bool[] { false, true, false }, receiver.got);
	}

	/// <summary>
	/// The plain button's click plays Press and Release with no Hover, because no hover was sent to
	/// it. The toggle plays Hover, Press and Release while turning on. Once it is on, the second
	/// hover and click play nothing, which accounts for the five clips in all.
	/// </summary>
	[Fact]
	public void ButtonSoundPlaysHoverPressReleaseButNotForAToggleOn()
	{
		Reset();
		Menu menu = MakeMenu();
		GameObject plain = Make("Plain");
		plain.AddComponent<UIButtonSound>();
		GameObject go = MakeToggle("Tab", 1).gameObject;
		go.AddComponent<UIButtonSound>();
		Host.Frame();
		UICamera.Click(plain);
		UICamera.Send(go, "OnHover", true);
		UICamera.Click(go);
		Assert.True(go.GetComponent<UIToggleCustom>().value);
		UICamera.Send(go, "OnHover", true);
		UICamera.Click(go);
		Assert.Equal("Press Release Hover Press Release", Played(menu));
	}

	/// <summary>
	/// A click sends OnMenuButtonPressed with the object's name and queues one analytics item whose
	/// event_id is eventName. Once the UIImageButtonX is unavailable, a click adds to neither.
	/// </summary>
	[Fact]
	public void ButtonEventAndAnalyticsEventOnClick()
	{
		Host.Reset();
		List<object> got = new List<object>();
		EventManager.Get().Add("OnMenuButtonPressed", delegate(object p) { got.Add(p); });
		GameObject go = Make("Shop");
		go.AddComponent<Collider>();
		UIImageButtonX image = go.AddComponent<UIImageButtonX>();
		go.AddComponent<UIButtonEvent>();
		go.AddComponent<UIButtonAnalyticsEvent>().eventName = "Shop Opened";

		UICamera.Send(go, "OnClick", null);
		Assert.Equal(new object[] { "Shop" }, got);
		Assert.Single(GA_Queue.Items);
		Assert.Equal("Shop Opened", GA_Queue.Items[0].Parameters["event_id"]);

		image.isAvailable = false;
		UICamera.Send(go, "OnClick", null);
		Assert.Single(got);
		Assert.Single(GA_Queue.Items);
	}

	/// <summary>
	/// The star sprite stays hidden until Stars is set. A count of 7 yields the same "_4" suffix,
	/// so the count is capped at 4. Locking disables the collider, uses lockedFont and locks the
	/// toggle, and unlocking undoes all three. A click sends MarkerPressed with the object's name.
	/// </summary>
	[Fact]
	public void MarkerButtonLockStarsAndClick()
	{
		Reset();
		List<object> got = new List<object>();
		EventManager.Get().Add("MarkerPressed", delegate(object p) { got.Add(p); });
		UIMarkerButton marker = MakeMarker("Level3");
		Assert.False(marker.starSprite.enabled);
		marker.Stars = 2;
		Assert.True(marker.starSprite.enabled);
		Assert.Equal("Star3_2", marker.starSprite.spriteName);
		marker.Stars = 7;
		Assert.Equal("Star3_4", marker.starSprite.spriteName);

		marker.Locked = true;
		Assert.False(marker.GetComponent<Collider>().enabled);
		Assert.Same(marker.lockedFont, marker.levelNumberLabel.bitmapFont);
		Assert.True(marker.GetComponent<UIToggleCustom>().Locked);
		marker.Locked = false;
		Assert.True(marker.GetComponent<Collider>().enabled);
		Assert.Same(marker.unlockedFont, marker.levelNumberLabel.bitmapFont);

		UICamera.Click(marker.gameObject);
		Assert.Equal(new object[] { "Level3" }, got);
	}

	/// <summary>
	/// After the -120 drag, item 0 is 120 left of the centre and item 1 is 80 right of it, so item
	/// 1 wins. The spring then moves the view to -200 and the clip offset to +200, which keeps the
	/// content under the clip, and onFinished fires when it arrives.
	/// </summary>
	[Fact]
	public void CenterOnChildXCentresNearestChild()
	{
		Host.Reset();
		UICenterOnChildX center = MakeStrip();
		bool finished = false;
		center.onFinished = delegate { finished = true; };

		Drag(view, -20f, 6);
		Assert.Same(items[1].gameObject, center.centeredObject);
		Host.Run(2f);
		Assert.True(finished);
		Assert.Equal(-200f, view.transform.localPosition.x, 2);
		Assert.Equal(200f, view.GetComponent<UIPanel>().clipOffset.x, 2);
	}

	/// <summary>
	/// With item 1 ignored, item 0 at -120 beats item 2 at 280. A -60 drag keeps item 0, which is
	/// 60 away against 140 for item 1. With nextPageThreshold at 50, the same 60-unit drag moves
	/// one item onward, and a drag back of +60 returns to item 0.
	/// </summary>
	[Fact]
	public void CenterOnChildXIgnoreAndPaging()
	{
		Host.Reset();
		UICenterOnChildX center = MakeStrip();
		items[1].gameObject.AddComponent<UIIgnoreChild>();
		Drag(view, -20f, 6);
		Assert.Same(items[0].gameObject, center.centeredObject);

		Host.Reset();
		center = MakeStrip();
		Drag(view, -20f, 3);
		Assert.Same(items[0].gameObject, center.centeredObject);
		center.nextPageThreshold = 50f;
		Host.Run(2f);
		Drag(view, -20f, 3);
		Assert.Same(items[1].gameObject, center.centeredObject);
		Host.Run(2f);
		Drag(view, 20f, 3);
		Assert.Same(items[0].gameObject, center.centeredObject);
	}

	/// <summary>
	/// Clicking item 2, at x 400, springs the view to -400. While the UICenterOnChildX is disabled,
	/// clicking item 3 moves nothing.
	/// </summary>
	[Fact]
	public void CenterOnClickXCentresClickedItem()
	{
		Host.Reset();
		UICenterOnChildX center = MakeStrip();
		items[2].gameObject.AddComponent<UICenterOnClickX>();
		items[3].gameObject.AddComponent<UICenterOnClickX>();
		Host.Frame();

		UICamera.Click(items[2].gameObject);
		Host.Run(2f);
		Assert.Equal(-400f, view.transform.localPosition.x, 2);
		center.enabled = false;
		UICamera.Click(items[3].gameObject);
		Host.Run(2f);
		Assert.Equal(-400f, view.transform.localPosition.x, 2);

		// Without a UICenterOnChildX a clipped panel springs so that each clicked item in turn ends at its centre.
		Host.Reset();
		GameObject panel = Make("Panel");
		panel.AddComponent<UIPanel>().clipping = UIDrawCall.Clipping.SoftClip;
		foreach (float x in new float[] { 240f, 360f })
		{
			GameObject item = Make("Item" + x, panel);
			item.transform.localPosition = new Vector3(x, 0f, 0f);
			item.AddComponent<UICenterOnClickX>();
			Host.Frame();
			UICamera.Click(item);
			Host.Run(2f);
			Assert.Equal(0f, item.transform.position.x, 2);
		}
	}

	[Fact]
	public void ScrollViewClampKeepsXInRange()
	{
		// The panel's clip offset starts at 50, off from the view's x of 0, and the asserts then
		// expect the offset to stay the negative of x. A +120 drag is held at maxX 0 with offset
		// 0, and a -500 drag is held at minX -400 with offset 400.
		Host.Reset();
		GameObject view = Make("Map");
		UIPanel panel = view.AddComponent<UIPanel>();
		view.AddComponent<UIScrollView>();
		UIScrollViewClamp clamp = view.AddComponent<UIScrollViewClamp>();
		clamp.minX = -400f;
		clamp.maxX = 0f;
		panel.clipOffset = new Vector2(50f, 0f);
		Host.Frame();

		Drag(view, 30f, 4);
		Host.Frame();
		Assert.Equal(0f, view.transform.localPosition.x);
		Assert.Equal(0f, panel.clipOffset.x);
		Drag(view, -50f, 10);
		Host.Frame();
		Assert.Equal(-400f, view.transform.localPosition.x);
		Assert.Equal(400f, panel.clipOffset.x);
	}

	/// <summary>
	/// The test expects a UIPopupList on the object once LanguageSelection is added, with its items
	/// filled by the first frame. Setting the list's value changes Localization.language, and
	/// lookups then return the new language's text.
	/// </summary>
	[Fact]
	public void LanguageSelectionFillsAndSetsLanguage()
	{
		Host.Reset();
		GameObject go = Make("Languages");
		go.AddComponent<LanguageSelection>();
		UIPopupList list = go.GetComponent<UIPopupList>();
		Host.Frame();
		Assert.Equal(new string[] { "English", "Deutsch" }, list.items);
		Assert.Equal("English", list.value);
		list.value = "Deutsch";
		Assert.Equal("Deutsch", Localization.language);
		Assert.Equal("MISSION GESCHEITERT", Localization.Get("MISSION FAILED"));
	}

	/// <summary>
	/// The first frame lets the fader start before the event fires. With a 0.25 s fade-in, 0.125 s
	/// later alpha is 0.5. At 1.5 s after the trigger alpha is 0.5 again and at 2.0 s it is 0, so
	/// the 0.5 s fade-out starts 1.25 s after the trigger. After disabling the fader mid-show,
	/// alpha ends at 0 one second later.
	/// </summary>
	[Fact]
	public void WidgetFaderFadesOnItsEvent()
	{
		Host.Reset();
		GameObject go = Make("Hint");
		UILabel widget = go.AddComponent<UILabel>();
		WidgetFader fader = go.AddComponent<WidgetFader>();
		fader.eventToListenFor = "ShowHint";
		fader.fadeInTime = 0.25f;
		fader.fadeOutTime = 0.5f;
		Assert.Equal(0f, widget.alpha);
		Host.Frame(0.0625f);

		EventManager.Get().Trigger("ShowHint", null);
		Host.Run(0.125f, 0.0625f);
		Assert.Equal(0.5f, widget.alpha);
		Host.Run(0.5f, 0.0625f);
		Assert.Equal(1f, widget.alpha);
		Host.Run(0.875f, 0.0625f);
		Assert.Equal(0.5f, widget.alpha);
		Host.Run(0.5f, 0.0625f);
		Assert.Equal(0f, widget.alpha);

		EventManager.Get().Trigger("ShowHint", null);
		Host.Run(0.5f, 0.0625f);
		fader.enabled = false;
		Host.Run(1f, 0.0625f);
		Assert.Equal(0f, widget.alpha);
	}

	/// <summary>
	/// The map is built inactive and then activated, as a scene would be. It selects the marker at
	/// CurrentLevelIndex 1, which is L2, in toggle group 1, and fills the panel's widget exactly
	/// once.
	/// </summary>
	[Fact]
	public void MapMarkerSelectorSelectsCurrentLevel()
	{
		Reset();
		Menu menu = MakeMenu();
		menu.levelMarkers = new UIMarkerButton[] { MakeMarker("L1"), MakeMarker("L2"), MakeMarker("L3") };
		menu.Data.CurrentLevelIndex = 1;
		GameObject map = Make("Map");
		map.SetActive(false);
		FillCounter widget = Make("Panel", map).AddComponent<FillCounter>();
		widget.gameObject.AddComponent<UIPanel>();
		map.AddComponent<MapMarkerSelector>();
		map.SetActive(true);
		Host.Frame();
		Assert.Same(menu.levelMarkers[1].GetComponent<UIToggleCustom>(), UIToggleCustom.GetActiveToggle(1));
		Assert.Equal(1, widget.fills);
	}

	/// <summary>
	/// The click is seen only through the console line it logs. A MobileEnabler on a plain object
	/// deactivates it, while a prefab with enableOnAndroid set stays active once instantiated. No
	/// exception text may appear in the captured output.
	/// </summary>
	[Fact]
	public void UrlButtonOpensItsAddressAndMobileEnablerFollowsThePlatform()
	{
		Host.Reset();
		URLButton button = Make("Url").AddComponent<URLButton>();
		button.url = "http://news.example/";
		string output = Capture(delegate
		{
			UICamera.Click(button.gameObject);
			GameObject other = Make("Other");
			other.AddComponent<MobileEnabler>();
			Assert.False(other.activeSelf);
			GameObject prefab = Host.CreatePrefab("Android");
			prefab.AddComponent<MobileEnabler>().enableOnAndroid = true;
			Assert.True(((GameObject)UnityEngine.Object.Instantiate(prefab)).activeSelf);
		});
		Assert.Contains("Application.OpenURL: http://news.example/", output);
		Assert.DoesNotContain("Exception", output);
	}
}
