// Stand-in for the Unity engine (not Unity's code): objects, components and the transform hierarchy,
// with Unity's rules for activation, destruction at frame end and copies made by Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj)
		{
			if (!(obj is null)) Host.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component).gameObject;
			go.transform.root.gameObject.keep = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Host.objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				found.AddRange(go.components.Where(c => type.IsInstanceOfType(c)));
			}
			return found.ToArray();
		}

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be copied here; Unity's Instantiate also takes a component and
			// returns the matching component of the copy.
			return Copy((GameObject)original, ((GameObject)original).transform.position);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The rotation is ignored, unlike Unity, which sets it on the copy.
			return Copy((GameObject)original, position);
		}

		// Copies the object with its children and scripts; references into the copied tree point at
		// the copies, and lists and arrays are copied per clone.
		static GameObject Copy(GameObject source, Vector3 position)
		{
			var map = new Dictionary<object, object>();
			GameObject copy = CopyTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>())
			{
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.DeclaringType.Assembly != typeof(Object).Assembly)
							f.SetValue(c, Remap(f.GetValue(c), map));
			}
			copy.transform.localPosition = position;
			Host.Activate(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name, source.transform.GetType());
			go.activeSelf = source.activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.CopyLocal(source.transform);
			foreach (Component c in source.components.Skip(1))
			{
				// Every field is copied, private and unserialized ones too; Unity copies by
				// serialization, so there such fields start at their defaults in the copy.
				var k = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
				k.gameObject = go;
				k.Cloned();
				go.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in source.transform)
				CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value is Object && map.TryGetValue(value, out object mapped)) return mapped;
			if (value is Array a)
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool keep;
		public Transform transform { get; internal set; }

		public GameObject(string name) : this(name, typeof(Transform)) { }

		internal GameObject(string name, Type transformType)
		{
			this.name = name;
			transform = (Transform)Activator.CreateInstance(transformType);
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active { get { return activeInHierarchy; } }

		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			if (value)
			{
				activeSelf = true;
				Host.Activate(this);
			}
			else
			{
				Host.Deactivate(this);
				activeSelf = false;
			}
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T AddComponent<T>() where T : Component, new()
		{
			if (typeof(T) == typeof(RectTransform))
			{
				// A UI object's transform is a RectTransform; it takes the old transform's place.
				var rect = new RectTransform { gameObject = this, parentTransform = transform.parent };
				rect.CopyLocal(transform);
				if (!(rect.parent is null)) rect.parent.children[rect.parent.children.IndexOf(transform)] = rect;
				foreach (Transform child in transform.children.ToArray()) child.SetParent(rect, false);
				components[0] = rect;
				transform = rect;
				return rect as T;
			}
			var c = new T { gameObject = this };
			// A script's public strings, lists and arrays start empty, as Unity's serialization leaves them.
			foreach (FieldInfo f in c is MonoBehaviour ? typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public) : new FieldInfo[0])
				if (f.GetValue(c) == null && f.DeclaringType.Assembly != typeof(Object).Assembly)
					f.SetValue(c, f.FieldType == typeof(string) ? string.Empty : f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0)
						: f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) ? Activator.CreateInstance(f.FieldType) : null);
			components.Add(c);
			if (activeInHierarchy && !Host.loading) Host.Wake(c);
			return c;
		}

		public void SendMessage(string methodName) { Host.Send(this, methodName, new object[0], true); }
		public void SendMessage(string methodName, object value) { Host.Send(this, methodName, new[] { value }, true); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		// Finds an active object by name.
		public static GameObject Find(string name)
		{
			// The name is compared whole; Unity's GameObject.Find also takes a path with slashes.
			return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal virtual void Cloned() { }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (value == isEnabled) return;
				isEnabled = value;
				if (this is MonoBehaviour mb && gameObject.activeInHierarchy && mb.awoken)
					Host.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		internal Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localEulerAngles;

		internal void CopyLocal(Transform other)
		{
			localPosition = other.localPosition;
			localScale = other.localScale;
			localEulerAngles = other.localEulerAngles;
			if (this is RectTransform r && other is RectTransform o) r.sizeDelta = o.sizeDelta;
		}

		internal Vector3 lossyScale
		{
			get { return parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 position
		{
			// Rotation takes no part in the world position, unlike Unity; localEulerAngles is
			// stored and copied but never applied.
			get { return parentTransform is null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
			set { localPosition = parentTransform is null ? value : Vector3.Divide(value - parentTransform.position, parentTransform.lossyScale); }
		}

		// Setting the parent keeps the world position and scale, as in Unity.
		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		internal void SetParent(Transform newParent, bool keepWorld)
		{
			Vector3 world = position, scale = lossyScale;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			if (keepWorld)
			{
				position = world;
				localScale = newParent is null ? scale : Vector3.Divide(scale, newParent.lossyScale);
			}
		}

		public Transform root { get { return parentTransform is null ? this : parentTransform.root; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Only direct children are searched by exact name; Unity's Transform.Find also takes a
		/// path of names separated by slashes.
		/// </summary>
		public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }
		public Transform FindChild(string name) { return Find(name); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}
