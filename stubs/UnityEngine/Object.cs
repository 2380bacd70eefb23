// Stand-in for the Unity engine: objects, the scene they are in, components and behaviours.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// == is not overloaded, so a destroyed object never equals null here, unlike Unity, where it does.
/// </summary>
public class Object
{
	public string name;

	public override string ToString() => (this is Component c ? c.gameObject.name : name) + " (" + GetType().FullName + ")";

	// A copy of the object with its children and components, in the scene; references inside the copied
	// hierarchy point at the copies, and each copy has its own material.
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
	{
		var map = new Dictionary<Object, object>();
		var copy = Copy((GameObject)original, map);
		foreach (var o in map.Values)
			for (var t = o.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var v = f.GetValue(o);
					if (v is Object r && map.TryGetValue(r, out var m)) f.SetValue(o, m);
					else if (v is Material mat) f.SetValue(o, new Material { color = mat.color });
					else if (v is List<Transform> l) f.SetValue(o, l.ConvertAll(c => (Transform)map[c]));
					else if (v is List<Component> cs) f.SetValue(o, cs.ConvertAll(c => (Component)map[c]));
				}
		copy.name += "(Clone)";
		copy.transform._parent = null;
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		return copy;
	}

	static GameObject Copy(GameObject g, Dictionary<Object, object> map)
	{
		var copy = (GameObject)(map[g] = g.MemberwiseClone());
		foreach (var c in g.components) map[c] = c.MemberwiseClone();
		foreach (var child in g.transform.children) Copy(child.gameObject, map);
		copy.inScene = true;
		GameObject.scene.Add(copy);
		return copy;
	}

	// Takes a GameObject and its children out of the scene at once.
	public static void Destroy(Object obj)
	{
		// A Component passed here throws an invalid cast, unlike Unity, which removes that
		// component. Removal also happens at once, whereas Unity delays it until after the current
		// Update loop.
		var g = (GameObject)obj;
		g.transform._parent?.children.Remove(g.transform);
		g.transform._parent = null;
		Engine.Prefab(g);
	}
}

public class GameObject : Object
{
	public static List<GameObject> scene = new List<GameObject>();
	public string tag = "Untagged";
	public Transform transform;
	public bool activeSelf = true;
	internal List<Component> components = new List<Component>();
	internal bool inScene = true;

	public GameObject(string name)
	{
		this.name = name;
		transform = AddComponent<Transform>();
		scene.Add(this);
	}

	public GameObject gameObject => this;
	public bool activeInHierarchy => activeSelf && (transform._parent == null || transform._parent.gameObject.activeInHierarchy);
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	public T AddComponent<T>() where T : Component, new()
	{
		var c = new T { gameObject = this };
		components.Add(c);
		return c;
	}
	public void SetActive(bool value) => activeSelf = value;
	internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

	public static GameObject Find(string name) => scene.Find(g => g.name == name && g.activeInHierarchy);
	public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

	// Calls the named method on each behaviour of this object, with the value if the method takes one.
	public void SendMessage(string methodName, object value = null)
	{
		// Nothing is reported when no behaviour has the method, unlike Unity, whose default
		// options log an error.
		foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
	}
}

public class Component : Object
{
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public string tag => gameObject.tag;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
	public void InvokeRepeating(string methodName, float time, float repeatRate) =>
		Engine.invokes.Add((this, methodName, Time.time + time, repeatRate));

	public static void print(object message) => Debug.Log(message);

	// A script's exception is logged and the frame goes on, as in Unity.
	internal void Call(string methodName, object value = null)
	{
		// Only public methods are found, so private Start or Update methods are never called here,
		// unlike Unity.
		var m = GetType().GetMethod(methodName);
		if (m == null) return;
		try { m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }); }
		catch (TargetInvocationException e)
		{
			Engine.exceptions++;
			Console.WriteLine(e.InnerException);
		}
	}
}

// Local position, rotation and scale; world ones follow the parent's.
public class Transform : Component
{
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	public Vector3 localScale = new Vector3(1, 1, 1);
	internal Transform _parent;
	internal List<Transform> children = new List<Transform>();

	// Keeps the world position, rotation and scale, as Unity does.
	public Transform parent
	{
		get => _parent;
		set
		{
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			_parent?.children.Remove(this);
			_parent = value;
			value?.children.Add(this);
			position = p;
			rotation = r;
			localScale = Vector3.Scale(s, Inverse(value?.lossyScale ?? new Vector3(1, 1, 1)));
		}
	}

	public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

	public Vector3 position
	{
		get => _parent == null ? localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition);
		set => localPosition = _parent == null ? value : Vector3.Scale(_parent.rotation.Inverse() * (value - _parent.position), Inverse(_parent.lossyScale));
	}

	public Quaternion rotation
	{
		get => _parent == null ? localRotation : _parent.rotation * localRotation;
		set => localRotation = _parent == null ? value : _parent.rotation.Inverse() * value;
	}

	public Vector3 eulerAngles => rotation.eulerAngles;
	public Vector3 up => rotation * Vector3.up;

	public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation *= Quaternion.Euler(xAngle, yAngle, zAngle);
	public void Rotate(Vector3 axis, float angle) => localRotation *= Quaternion.AngleAxis(angle, axis);

	public void LookAt(Vector3 worldPosition)
	{
		var d = worldPosition - position;
		rotation = Quaternion.Euler(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
	}

	internal bool IsChildOf(Transform t) => this == t || (_parent != null && _parent.IsChildOf(t));
	static Vector3 Inverse(Vector3 v) => new Vector3(1 / v.x, 1 / v.y, 1 / v.z);
}
