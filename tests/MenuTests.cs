using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : WorldTest
{
	private class MenuScene
	{
		public readonly SlideController[] sections = new SlideController[5]; // sections -2, 0, 1, 2 and 3
		public readonly MenuButtonContainerController[] bars = new MenuButtonContainerController[4];
		public readonly MenuController menu;
		public readonly MenuButtonScript button;
		public readonly RectTransform selector;
		public readonly GameObject areaExtra = Make("AreaExtra");
		public readonly Sprite lines = Blank(), back = Blank();

		public MenuScene()
		{
			int[] indexes = { -2, 0, 1, 2, 3 };
			for (int i = 0; i < indexes.Length; i++)
			{
				GameObject parent = Make("Section " + indexes[i]);
				parent.AddComponent<Canvas>();
				sections[i] = Script<SlideController>(Rect("View " + indexes[i], 1080, 1920, parent.transform).gameObject, "sectionIndex", indexes[i],
					"name", "Section " + indexes[i], "startHide", indexes[i] != 0, "startOffset", indexes[i] != 0);
			}
			for (int k = 0; k < bars.Length; k++)
			{
				GameObject bar = Make("Bar " + k);
				for (int b = 0; b < 3; b++)
					Rect("Button " + b, 120 + 10 * k, 100, bar.transform).anchoredPosition = new Vector2(130 * b, 0);
				bars[k] = Script<MenuButtonContainerController>(bar, "sectionIndex", k, "firstBarMenu", k == 0);
			}
			menu = Script<MenuController>(Rect("Menu", 600, 1920).gameObject, "areaExtra", areaExtra);
			GameObject menuButton = Make("MenuButton");
			menuButton.AddComponent<Image>();
			button = Script<MenuButtonScript>(menuButton, "Menu", menu, "menuLines", lines, "back", back);
			selector = Rect("Selector", 0, 10);
			Script<SelectorController>(selector.gameObject);
		}

		public SlideController Section(int index) => sections[index + (index < 0 ? 2 : 1)];

		public float[] BarY(int k) => Enumerable.Range(0, 3).Select(b => ((RectTransform)bars[k].transform.GetChild(b)).anchoredPosition.y).ToArray();

		private static RectTransform Rect(string name, float width, float height, Transform parent = null)
		{
			RectTransform r = Make(name, parent).AddComponent<RectTransform>();
			r.sizeDelta = new Vector2(width, height);
			return r;
		}
	}

	private static void AssertShown(SlideController section)
	{
		Assert.Same(section, AppManager.Instance.CurrentView);
		Assert.Equal(0, section.transform.localPosition.x);
		Assert.True(section.transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void MenuOpensAndClosesAndChoosesASection()
	{
		MenuScene s = new MenuScene();
		World.Run(1);
		AssertShown(s.Section(0));
		Assert.False(s.menu.gameObject.activeSelf);
		Assert.Equal(new[] { -150f, -150f, -150f }, s.BarY(0));
		Assert.Equal(120, s.selector.sizeDelta.x);
		Assert.Equal(60, s.selector.anchoredPosition.x);

		s.button.PushMenuButton();
		Assert.True(s.areaExtra.activeSelf);
		World.Run(1);
		Assert.Equal(0, ((RectTransform)s.menu.transform).anchoredPosition.x);
		Assert.Equal(new[] { -50f, -50f, -50f }, s.BarY(0));
		Assert.Equal(0, s.selector.sizeDelta.x);

		s.menu.Slide(2);
		World.Run(0.06f);
		float[] staggered = s.BarY(2);
		Assert.True(staggered[0] < -50 && staggered[1] == -50 && staggered[2] == -50);
		World.Run(1.5f);
		AssertShown(s.Section(2));
		Assert.Equal(2, AppManager.Instance.CurrentSectionIndex);
		Assert.Equal(-1080, s.Section(0).transform.localPosition.x);
		Assert.False(s.Section(0).transform.parent.gameObject.activeSelf);
		Assert.False(s.menu.gameObject.activeSelf);
		Assert.False(s.areaExtra.activeSelf);
		Assert.Equal(-600, ((RectTransform)s.menu.transform).anchoredPosition.x);
		Assert.Equal(new[] { -150f, -150f, -150f }, s.BarY(2));
		Assert.Equal(140, s.selector.sizeDelta.x);
		Assert.Equal(70, s.selector.anchoredPosition.x);
		Assert.Equal(("EnterSection", "Section 2"), (World.AnalyticsEvents.Single().name, World.AnalyticsEvents[0].data["name"]));

		s.button.PushMenuButton();
		World.Run(1);
		Assert.Equal(new[] { -50f, -50f, -50f }, s.BarY(2));
		s.menu.Slide(2);
		World.Run(1);
		Assert.False(s.menu.gameObject.activeSelf);
		Assert.Equal(new[] { -150f, -150f, -150f }, s.BarY(2));
		Assert.Equal(140, s.selector.sizeDelta.x);
		AssertShown(s.Section(2));
		Assert.Single(World.AnalyticsEvents);
	}

	[Fact]
	public void BackButtonBringsTheSectionBackFromTheLeft()
	{
		MenuScene s = new MenuScene();
		World.Run(1);
		Image icon = s.button.GetComponent<Image>();

		s.button.ChangeMenuButton(s.Section(1));
		Assert.Same(s.back, icon.sprite);
		s.button.PushMenuButton();
		Assert.Same(s.lines, icon.sprite);
		Assert.True(s.Section(1).transform.localPosition.x < 0);
		World.Run(1.5f);

		AssertShown(s.Section(1));
		Assert.Equal(1080, s.Section(0).transform.localPosition.x);
		Assert.False(s.Section(0).transform.parent.gameObject.activeSelf);
		Assert.False(s.menu.gameObject.activeSelf);

		s.button.ChangeMenuButton();
		s.button.PushMenuButton();
		Assert.Same(s.lines, icon.sprite);
	}

	[Fact]
	public void InteractiveSceneOpensOnceAndTheMenuComesBackOnSectionThree()
	{
		MenuScene s = new MenuScene();
		World.Run(1);
		AppManager.Instance.OpenInteractive = "Trivia";
		s.button.PushMenuButton();
		World.Run(1);
		s.menu.Slide(1);
		World.Run(1.5f);
		Assert.Equal("Trivia", World.LoadedScene);
		Assert.Equal(string.Empty, AppManager.Instance.OpenInteractive);
		Assert.True(AppManager.Instance.ReturnFromInteractive);
		Assert.True(s.menu == null);

		TriviaScene trivia = new TriviaScene(false);
		trivia.manager.ReturnMenu("Menu");
		Assert.Equal("Menu", World.LoadedScene);
		Assert.True(trivia.manager == null);

		s = new MenuScene();
		World.Frame(0.02f);
		AssertShown(s.Section(-2));
		Assert.False(s.Section(0).transform.parent.gameObject.activeSelf);
		World.Run(0.45f);
		Assert.False(s.Section(3).transform.parent.gameObject.activeSelf);
		World.Run(1.5f);
		AssertShown(s.Section(3));
		Assert.Equal(new[] { -150f, -150f, -150f }, s.BarY(3));
		Assert.Equal("Menu", World.LoadedScene);
	}

	[Fact]
	public void MenuTakesMinusOneAlwaysAndIgnoresASectionWhileSlidingOut()
	{
		MenuScene s = new MenuScene();
		World.Run(1);
		s.button.PushMenuButton();
		World.Run(1);

		s.menu.Slide(-1);
		World.Frame(0.02f);
		s.menu.Slide(2);
		Assert.Equal(0, AppManager.Instance.CurrentSectionIndex);
		World.Frame(0.02f);
		s.menu.Slide(-1);
		World.Run(1);

		Assert.True(s.menu.gameObject.activeSelf);
		Assert.Equal(0, ((RectTransform)s.menu.transform).anchoredPosition.x);
		AssertShown(s.Section(0));
		Assert.Empty(World.AnalyticsEvents);
	}
}
