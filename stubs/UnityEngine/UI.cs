// Stand-in for the Unity engine, not Unity itself: the UI components and events that the project's
// scripts call. Nothing is drawn: each component holds what a script or the host sets on it.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;

		public RectTransform rectTransform => (RectTransform)transform;
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = string.Empty;
	}

	public class InputField : MonoBehaviour
	{
		public string text { get; set; } = string.Empty;
	}

	public class AspectRatioFitter : MonoBehaviour
	{
		public float aspectRatio { get; set; } = 1;
	}

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

		public Image image => GetComponent<Image>();
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) => listeners.Add(call);

		public void RemoveAllListeners() => listeners.Clear();

		public void Invoke() => new List<UnityAction>(listeners).ForEach(l => l());
	}
}
