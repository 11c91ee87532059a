// Stand-in for the Unity engine, not Unity itself: objects, components and the hierarchy, with only
// the members that the project's scripts, stand-ins, example and tests call. World does the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public string name { get; set; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;

		public override int GetHashCode() => base.GetHashCode();

		// Destroys a GameObject with its children: OnDisable and OnDestroy on their behaviours.
		public static void Destroy(Object obj) => World.Destroy((GameObject)obj);

		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}

		// Finds a component of type T on an object that is active in the hierarchy.
		public static T FindObjectOfType<T>() where T : Object
		{
			return World.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		private bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			World.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];

		public bool activeSelf => active;

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active != value)
				World.ChangeActivity(this, () => active = value);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		// A UI component or RectTransform turns the object's Transform into a RectTransform, as in Unity.
		public T AddComponent<T>() where T : Component
		{
			Type type = typeof(T);
			if ((type == typeof(RectTransform) || type == typeof(Canvas) || type.Namespace == "UnityEngine.UI") && !(transform is RectTransform))
				transform.MoveTo(new RectTransform { gameObject = this });
			if (type == typeof(RectTransform))
				return (T)(Component)transform;
			T component = (T)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour b && activeInHierarchy)
				World.Enable(b);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) => World.invokes.Add(new World.Invocation(this, methodName, World.time + time));

		public void CancelInvoke() => World.invokes.RemoveAll(i => i.owner == this);

		public Coroutine StartCoroutine(IEnumerator routine) => World.StartCoroutine(this, routine);
	}

	public sealed class Coroutine
	{
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public sealed class WaitForEndOfFrame
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Vector3 eulerAngles { get; private set; }

		// Keeps localPosition: the world position follows the new parent.
		public Transform parent
		{
			get => parentTransform;
			set => World.ChangeActivity(gameObject, () =>
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			});
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			eulerAngles = new Vector3((eulerAngles.x + xAngle) % 360, (eulerAngles.y + yAngle) % 360, (eulerAngles.z + zAngle) % 360);
		}

		// No rotation or scale is applied: a local point is an offset from the position.
		public Vector3 TransformPoint(Vector3 point) => position + point;

		internal void MoveTo(Transform replacement)
		{
			replacement.localPosition = localPosition;
			replacement.localScale = localScale;
			replacement.parentTransform = parentTransform;
			replacement.children = children;
			if (parentTransform != null)
				parentTransform.children[parentTransform.children.IndexOf(this)] = replacement;
			children.ForEach(c => c.parentTransform = replacement);
			gameObject.components[0] = replacement;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }

		public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);

		public Vector2 anchoredPosition
		{
			get => localPosition;
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}
	}
}
