using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CoreTests : WorldTest
{
	[Fact]
	public void ChangeLanguageSwitchesMapTextsAndOpenQuestion()
	{
		Sprite spanish = Blank(), english = Blank();
		GameObject map = Make("Map");
		Image image = map.AddComponent<Image>();
		Script<MapChanger>(map, "mapSpanish", spanish, "mapEnglish", english);
		ChangeLanguage change = Script<ChangeLanguage>(Make("Language"));
		TriviaScene trivia = new TriviaScene(false);
		World.Frame(0.02f);
		Assert.Same(spanish, image.sprite);
		Questions open = Question(trivia.questionText.text);
		Assert.Equal(open.question, trivia.questionText.text);

		change.Change();

		Assert.Equal(AppManager.Language.English, AppManager.Instance.ActualLanguage);
		Assert.Same(english, image.sprite);
		Assert.Equal("Question", Singleton<TranslatorManager>.Instance.GetText(110));
		Assert.Equal(open.englishquestion, trivia.questionText.text);

		change.Change();
		map.SetActive(false);
		image.sprite = null;
		map.SetActive(true);
		Assert.Same(spanish, image.sprite);
		Assert.Equal("Publicando...", Singleton<TranslatorManager>.Instance.GetText(164));
	}

	[Fact]
	public void UnsubcribeAllLeavesOtherNotifiersSubscribed()
	{
		Notifier a = new Notifier(), b = new Notifier(), late = new Notifier();
		int aCalls = 0, bTotal = 0, lateCalls = 0;
		a.Subscribe("message", args => aCalls++);
		b.Subscribe("message", args =>
		{
			bTotal += (int)args[0];
			late.Subscribe("message", more => lateCalls++);
			b.UnsubcribeAll();
		});
		a.Subscribe("other", args => aCalls++);

		a.UnsubcribeAll();
		new Notifier().Notify("message", 2);
		new Notifier().Notify("other");

		Assert.Equal(0, aCalls);
		Assert.Equal(2, bTotal);
		Assert.Equal(0, lateCalls);
		new Notifier().Notify("message", 5);
		Assert.Equal(2, bTotal);
		Assert.Equal(1, lateCalls);
	}
}
