// Stand-in for Unity 4's UnityEngine (engine not available here): Object (null semantics, Destroy, Instantiate, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		int m_InstanceID = ++s_NextId;
		internal string m_Name = "";
		internal bool m_Destroyed;

		public string name
		{
			get { return this is Component c ? c.gameObject.m_Name : m_Name; }
			set { if (this is Component c) c.gameObject.m_Name = value; else m_Name = value; }
		}

		// A component made with new, not added to an object, has no engine side and equals null, as in Unity.
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed || o is Component c && ReferenceEquals(c.m_GameObject, null); }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return m_InstanceID; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj, float t = 0f) { PlayerLoop.ScheduleDestroy(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		// The array's element type is the asked type, so `as T[]` works as in Unity.
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in PlayerLoop.Objects)
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.m_Components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Array arr = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Object[])arr;
		}

		public static Object Instantiate(Object original) { return Clone(original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

		static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.m_InstanceID = ++s_NextId;
				copy.m_Name = original.m_Name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(src, null, map);
			root.m_Name = src.m_Name + "(Clone)";
			if (position.HasValue)
			{
				root.transform.localPosition = position.Value;
				root.transform.localRotation = rotation;
			}
			else
			{
				root.transform.localPosition = src.transform.position;
				root.transform.localRotation = src.transform.rotation;
			}
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			foreach (Object c in map.Values)
				if (c is ParticleSystem ps && ps.playOnAwake) ps.Play();   // a copy plays from its own waking, not the original's
			PlayerLoop.Instantiated(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.m_Name);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.m_Tag = src.m_Tag;
			go.layer = src.layer;
			Transform st = src.transform, t = go.transform;
			t.m_Parent = parent;
			if (parent != null) parent.m_Children.Add(t);
			t.m_LocalPosition = st.m_LocalPosition;
			t.m_LocalRotation = st.m_LocalRotation;
			t.m_LocalScale = st.m_LocalScale;
			map[src] = go;
			map[st] = t;
			foreach (Component c in src.m_Components)
				if (!(c is Transform)) map[c] = go.Attach(c.GetType());
			foreach (Transform child in st.m_Children.ToArray()) CloneTree(child.gameObject, t, map);
			return go;
		}

		// Copies the fields a component's own classes declare (Behaviour's enabled too, not the engine's bookkeeping).
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			// Private and non-serialized fields are copied too; Unity's Instantiate copies only
			// serialized fields and leaves the rest at their initial values.
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour)) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, Remap(f.GetValue(from), map));
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return !ReferenceEquals(o, null) && map.TryGetValue(o, out Object m) ? m : value;
			if (value is Array a)
			{
				var copy = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}
}
