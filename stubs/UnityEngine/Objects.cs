// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, Behaviour): Unity is the host and is not here, this runs the game's scripts as it would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		internal bool keepOnLoad;

		public static void Destroy(Object obj)
		{
			// The object goes at once, unlike Unity, which destroys it at the end of the current
			// frame, so code after this call already sees it as null.
			if (obj is GameObject go) go.DestroyNow();
			else if (obj is Component c && c.gameObject != null) c.gameObject.RemoveComponent(c);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// A component passed here is ignored, unlike Unity, which keeps that component's whole
			// GameObject hierarchy across scene loads.
			if (target is GameObject go) go.transform.root.gameObject.keepOnLoad = true;
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		/// <summary>
		/// Only the name is returned, unlike Unity, which appends the type in parentheses.
		/// </summary>
		public override string ToString() => name;
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			StandIn.Host.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			bool now = activeInHierarchy;
			if (!was && now) Activated();
			else if (was && !now) Deactivated();
		}

		internal void Activated()
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Wake();
			foreach (var child in transform.children.ToList()) if (child.gameObject.activeSelf) child.gameObject.Activated();
		}

		internal void Deactivated()
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Sleep();
			foreach (var child in transform.children.ToList()) if (child.gameObject.activeSelf) child.gameObject.Deactivated();
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			// The name is copied once, so renaming the GameObject later leaves its components'
			// names unchanged, unlike Unity, where a component's name always is its GameObject's
			// name.
			c.name = name;
			Attach(c);
			if (c is MonoBehaviour b && activeInHierarchy) b.Wake();
			return c;
		}

		internal void RemoveComponent(Component c)
		{
			if (c is MonoBehaviour b && activeInHierarchy) b.Sleep();
			c.destroyed = true;
			components.Remove(c);
		}

		internal void DestroyNow()
		{
			if (destroyed) return;
			if (activeInHierarchy) Deactivated();
			foreach (var child in transform.children.ToList()) child.gameObject.DestroyNow();
			foreach (var b in components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList()) b.Invoke("OnDestroy");
			destroyed = true;
			foreach (var c in components) c.destroyed = true;
			if (transform.parent != null) transform.parent.children.Remove(transform);
			StandIn.Host.objects.Remove(this);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren(typeof(T)).Cast<T>().ToArray();
		public Component[] GetComponentsInChildren(Type type)
		{
			var found = new List<Component>();
			Collect(type, found);
			return found.ToArray();
		}

		void Collect(Type type, List<Component> found)
		{
			if (!activeInHierarchy) return;
			found.AddRange(components.Where(type.IsInstanceOfType));
			foreach (var child in transform.children) child.gameObject.Collect(type, found);
		}

		// Calls the named method on every component (private and inherited ones too); a method that
		// returns IEnumerator runs as a coroutine of its component.
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (var c in components.ToList())
					if (c is MonoBehaviour b && b.Invoke(methodName, value)) received = true;
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		public static GameObject Find(string name) => StandIn.Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
		/// <summary>
		/// Any tag is accepted: a tag that nothing carries gives null, unlike Unity, which throws
		/// for a tag that is not defined in the project.
		/// </summary>
		public static GameObject FindWithTag(string tag) => StandIn.Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour b) b.EnabledChanged();
			}
		}
	}

	// Positions and rotations through the parent chain; scale is kept but not applied.
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform root => parentTransform == null ? this : parentTransform.root;
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value);
		}

		public Vector3 forward => rotation * Vector3.forward;

		public void Translate(Vector3 translation) => position = position + rotation * translation;

		public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Inverse(rotation) * (point - position);
	}
}
