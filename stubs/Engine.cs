// Stand-in for the Unity engine: objects, components, their lifecycle messages and coroutines.
// The host runs each frame with Engine.Frame(): pending Starts, Updates, coroutines, then destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
	internal static readonly List<GameObject> objects = new();
	static readonly List<(MonoBehaviour owner, Stack<IEnumerator> stack)> routines = new();
	internal static readonly List<Object> doomed = new();
	const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	public static void Frame(float deltaTime = 1 / 60f)
	{
		Time.frameCount++;
		(Time.unscaledDeltaTime, Time.deltaTime) = (deltaTime, deltaTime * Time.timeScale);
		Input.Step();
		foreach (var b in Live().OfType<MonoBehaviour>().Where(b => !b.started).ToList())
			if (b.isActiveAndEnabled && !b.started && (b.started = true) && Send(b, "Start") is IEnumerator e) b.StartCoroutine(e);
		foreach (var b in Live().OfType<MonoBehaviour>().Where(b => b.started).ToList())
			if (b.isActiveAndEnabled) Send(b, "Update");
		foreach (var r in routines.ToList())
			if (!r.owner || !r.owner.gameObject.activeInHierarchy || !Step(r.stack)) routines.Remove(r);
		for (; doomed.Count > 0; doomed.RemoveAt(0)) if (doomed[0]) doomed[0].DestroyNow();
	}

	// Destroys every object.
	public static void Quit()
	{
		foreach (var o in objects.Where(o => !o.transform.parent).ToList()) o.DestroyNow();
		routines.Clear();
		doomed.Clear();
	}

	internal static IEnumerable<Component> Live() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components);

	internal static void Start(MonoBehaviour owner, IEnumerator routine)
	{
		if (new Stack<IEnumerator>(new[] { routine }) is var s && Step(s)) routines.Add((owner, s));
	}

	// To the next yield: a yielded IEnumerator runs nested, anything else waits a frame.
	static bool Step(Stack<IEnumerator> stack)
	{
		// Any yielded value that is not an IEnumerator, a Coroutine included, waits just one frame
		// here, while Unity waits for a yielded Coroutine to finish.
		while (stack.Count > 0)
			if (!stack.Peek().MoveNext()) stack.Pop();
			else if (stack.Peek().Current is IEnumerator inner) stack.Push(inner);
			else return true;
		return false;
	}

	internal static object Send(object target, string message)
	{
		for (var t = target.GetType(); t != null; t = t.BaseType)
			if (t.GetMethod(message, Declared, Type.EmptyTypes) is MethodInfo m) return m.Invoke(target, null);
		return null;
	}

	static IEnumerable<FieldInfo> Serialized(Type type)
	{
		for (var t = type; t != typeof(object); t = t.BaseType)
			foreach (var f in t.GetFields(Declared))
				if (f.IsPublic || f.IsDefined(typeof(SerializeField))) yield return f;
	}

	// As the serializer leaves a new object.
	internal static void Fill(object o)
	{
		foreach (var f in Serialized(o.GetType()).Where(f => f.GetValue(o) == null))
			if (f.FieldType == typeof(string)) f.SetValue(o, "");
			else if (f.FieldType.IsSerializable && f.FieldType.GetConstructor(Type.EmptyTypes) != null) f.SetValue(o, Activator.CreateInstance(f.FieldType));
	}

	// References into the cloned hierarchy point at the clones; events come new, lists are copied.
	internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
	{
		object Copy(object v) => v switch
		{
			Object o => map.GetValueOrDefault(o, o),
			Events.UnityEventBase => Activator.CreateInstance(v.GetType()),
			IList l when v.GetType().IsGenericType => l.Cast<object>().Aggregate((IList)Activator.CreateInstance(v.GetType()), (c, x) => { c.Add(Copy(x)); return c; }),
			_ => v,
		};
		foreach (var f in Serialized(from.GetType())) f.SetValue(to, Copy(f.GetValue(from)));
	}
}

public class Object
{
	internal bool destroyed;
	public virtual string name { get; set; }
	public static implicit operator bool(Object o) => o is not null && !o.destroyed;
	static Object Live(Object o) => o ? o : null;
	public static bool operator ==(Object a, Object b) => ReferenceEquals(Live(a), Live(b));
	public static bool operator !=(Object a, Object b) => !(a == b);

	public static void Destroy(Object o) => Engine.doomed.Add(o);
	internal virtual void DestroyNow() => destroyed = true;
	/// <summary>
	/// Does nothing here; in Unity it keeps the object when a new scene loads.
	/// </summary>
	public static void DontDestroyOnLoad(Object o) { }
	public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
	public static T[] FindObjectsOfType<T>() where T : Object => Engine.Live().OfType<T>().Where(c => c).ToArray();

	public static T Instantiate<T>(T original, Transform parent = null) where T : Object
	{
		var map = new Dictionary<Object, Object>();
		var clone = (original as GameObject ?? (original as Component).gameObject).Clone(map);
		foreach (var pair in map.Where(p => p.Key is Component)) Engine.CopyFields(pair.Key, pair.Value, map);
		clone.transform.parent = parent;
		if (clone.activeInHierarchy) clone.Activate(true);
		return (T)map[original];
	}
}

public class GameObject : Object
{
	internal readonly List<Component> components = new();
	public Transform transform { get; }
	public bool activeSelf { get; private set; } = true;
	public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

	public GameObject(string name = "New Game Object")
	{
		this.name = name;
		Engine.objects.Add(this);
		// Every object gets a RectTransform here, where Unity gives a plain Transform to objects
		// without UI components.
		transform = AddComponent<RectTransform>();
	}

	public void SetActive(bool value)
	{
		var was = activeInHierarchy;
		activeSelf = value;
		if (was != activeInHierarchy) Activate(value);
	}

	internal void Activate(bool on)
	{
		components.OfType<Behaviour>().ToList().ForEach(b => b.Turn(on));
		foreach (var child in transform.children.ToList())
			if (child.gameObject.activeSelf) child.gameObject.Activate(on);
	}

	internal GameObject Clone(Dictionary<Object, Object> map)
	{
		var clone = new GameObject(name) { activeSelf = activeSelf };
		map[this] = clone;
		map[transform] = clone.transform;
		foreach (var c in components.Where(c => c != transform))
			clone.components.Add((Component)(map[c] = (Component)Activator.CreateInstance(c.GetType())));
		clone.components.ForEach(c => c.gameObject = clone);
		foreach (var child in transform.children) child.gameObject.Clone(map).transform.parent = clone.transform;
		return clone;
	}

	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

	public Component AddComponent(Type type)
	{
		foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			if (!GetComponent(r.type)) AddComponent(r.type);
		var c = (Component)Activator.CreateInstance(type);
		Engine.Fill(c);
		c.gameObject = this;
		components.Add(c);
		if (c is Behaviour b && activeInHierarchy) b.Turn(true);
		return c;
	}

	public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && c);
	public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
	public T[] GetComponents<T>() => components.Where(c => c).OfType<T>().ToArray();
	public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
	public T[] GetComponentsInChildren<T>() => !activeInHierarchy ? new T[0] :
		GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
	public T GetComponentInParent<T>() => GetComponent<T>() is T c && c != null ? c : transform.parent ? transform.parent.gameObject.GetComponentInParent<T>() : default;

	/// <summary>
	/// A message that no component handles is ignored here, where Unity's SendMessage by default
	/// logs an error.
	/// </summary>
	public void SendMessage(string message) => components.ToList().ForEach(c => Engine.Send(c, message));

	internal override void DestroyNow()
	{
		if (!Engine.objects.Remove(this)) return;
		foreach (var child in transform.children.ToList()) child.gameObject.DestroyNow();
		foreach (var c in components.ToList()) c.DestroyNow();
		base.DestroyNow();
		transform.parent = null;
	}
}

public class Component : Object
{
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public override string name { get => gameObject.name; set => gameObject.name = value; }
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
	public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
	public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

	internal override void DestroyNow()
	{
		if (destroyed) return;
		if (this is Behaviour { enabled: true } && gameObject.activeInHierarchy) Engine.Send(this, "OnDisable");
		if (this is not Behaviour { awake: false }) Engine.Send(this, "OnDestroy");
		base.DestroyNow();
	}
}

public class Behaviour : Component
{
	internal bool awake, started;
	[SerializeField] bool m_Enabled = true;
	public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy && this;

	internal void Turn(bool on)
	{
		if (on && !awake && (awake = true)) Engine.Send(this, "Awake");
		if (enabled && this) Engine.Send(this, on ? "OnEnable" : "OnDisable");
	}

	public bool enabled
	{
		get => m_Enabled;
		set
		{
			if (m_Enabled != (m_Enabled = value) && gameObject.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
		}
	}
}

public class MonoBehaviour : Behaviour
{
	public Coroutine StartCoroutine(IEnumerator routine)
	{
		Engine.Start(this, routine);
		return new Coroutine();
	}

	public static void print(object message) => Debug.Log(message);
}

public class Transform : Component
{
	Transform _parent;
	internal readonly List<Transform> children = new();
	/// <summary>
	/// These are plain fields here: moving or scaling a parent leaves its children where they were,
	/// and eulerAngles keeps whatever was written. In Unity, children follow their parent and
	/// eulerAngles reads back from 0 to 360.
	/// </summary>
	public Vector3 position, eulerAngles, localScale = Vector3.one;
	public int childCount => children.Count;
	public Transform GetChild(int index) => children[index];

	public Transform parent
	{
		get => _parent;
		set
		{
			_parent?.children.Remove(this);
			(_parent = value)?.children.Add(this);
		}
	}
}

public class RectTransform : Transform
{
	public Vector2 anchoredPosition, sizeDelta;
}

public class ScriptableObject : Object
{
	/// <summary>
	/// Only calls new here, with no Awake or OnEnable, which Unity sends to a new ScriptableObject.
	/// </summary>
	public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
}

public class YieldInstruction { }
public class Coroutine : YieldInstruction { }
