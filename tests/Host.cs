using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one global world: tests run one at a time, each from an empty world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class WorldTest
{
	protected WorldTest() => World.Reset();

	protected static GameObject Make(string name, Transform parent = null)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		return g;
	}

	// As a scene loads: the object inactive, the script's serialized fields set, then active.
	protected static T Script<T>(GameObject g, params object[] fields) where T : Component
	{
		g.SetActive(false);
		T script = g.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2)
			World.Set(script, (string)fields[i], fields[i + 1]);
		g.SetActive(true);
		return script;
	}

	protected static RectTransform Point(float x, float y)
	{
		RectTransform point = Make("Point").AddComponent<RectTransform>();
		point.position = new Vector3(x, y, 0);
		return point;
	}

	protected static Sprite Blank() => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));

	protected static Questions Question(string text)
	{
		TextAsset file = (TextAsset)Resources.Load("interactivoQuestionsZennenor");
		return JsonUtility.FromJson<JSONQuestions>(file.text).questions.Single(q => q.question == text || q.englishquestion == text);
	}
}
