// Stand-in for Unity 4's UnityEngine (engine not available here): GameObject and SendMessageOptions.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_DontDestroy;
		internal string m_Tag = "Untagged";
		Transform m_Transform;

		public int layer;

		public GameObject(string name, params Type[] components)
		{
			m_Name = name;
			m_Transform = (Transform)Attach(typeof(Transform));
			PlayerLoop.Objects.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return m_Transform; } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public string tag { get { return m_Tag; } set { m_Tag = value; } }
		public bool CompareTag(string tag) { return m_Tag == tag; }

		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			PlayerLoop.ChangeHierarchy(m_Transform, () => m_ActiveSelf = value);
		}

		// Creates a component with no callbacks; AddComponent and Instantiate do the rest.
		internal Component Attach(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			c.OnAdded();
			return c;
		}

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (rc.m_Type0 != null && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			Component c = Attach(componentType);
			if (c is MonoBehaviour mb) PlayerLoop.Added(mb);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components)
				if (c.GetType().Name == type && !c.m_Destroyed) return c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component { return (T[])Collect(typeof(T), false, false); }

		public Component GetComponentInChildren(Type type)
		{
			Component[] all = Collect(type, true, false);
			return all.Length > 0 ? all[0] : null;
		}
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return (T[])Collect(typeof(T), true, includeInactive); }

		// Depth first, this object first; the array's element type is the asked type.
		Component[] Collect(Type type, bool children, bool includeInactive)
		{
			var found = new List<Component>();
			Gather(this, type, children, includeInactive, found);
			Array arr = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Component[])arr;
		}

		static void Gather(GameObject go, Type type, bool children, bool includeInactive, List<Component> found)
		{
			if (children && !includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed) found.Add(c);
			if (children)
				foreach (Transform t in go.m_Transform.m_Children) Gather(t.gameObject, type, true, includeInactive, found);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in m_Components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
					MethodInfo m = PlayerLoop.FindMessage(mb.GetType(), methodName, value);
					if (m == null) continue;
					received = true;
					ParameterInfo[] ps = m.GetParameters();
					PlayerLoop.Call(mb, m, ps.Length == 0 ? null : new[] { value });
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			// Only the whole name is matched here; Unity reads a name containing '/' as a path
			// through the hierarchy.
			foreach (GameObject go in PlayerLoop.Objects)
				if (!go.m_Destroyed && go.m_Name == name && go.activeInHierarchy) return go;
			return null;
		}
	}
}
