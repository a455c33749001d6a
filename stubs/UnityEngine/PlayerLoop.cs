// Stand-in for Unity 4's UnityEngine (engine not available here): the player loop (script messages, coroutines, invokes, destruction, level loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class PlayerLoop
	{
		sealed class InvokeEntry { public MonoBehaviour Owner; public string Method; public double Due; public float Rate; }
		sealed class PendingDestroy { public Object Target; public double Due; }
		enum Phase { Normal, Fixed, EndOfFrame }

		internal static readonly List<GameObject> Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> s_LoadQueue = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly List<PendingDestroy> s_Destroys = new List<PendingDestroy>();
		static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
		internal static readonly Dictionary<int, Action> Levels = new Dictionary<int, Action>();
		static int s_PendingLevel = -1;
		static bool s_Loading;
		static float s_FixedAccumulator;
		internal static bool InFixedStep;

		internal static void Clear()
		{
			foreach (GameObject go in Objects.ToArray())
				if (!go.m_Destroyed && go.transform.m_Parent == null) DestroyNow(go);
			foreach (GameObject go in Objects) go.m_Destroyed = true;
			Objects.Clear();
			s_Behaviours.Clear(); s_StartQueue.Clear(); s_LoadQueue.Clear();
			s_Coroutines.Clear(); s_Invokes.Clear(); s_Destroys.Clear(); Levels.Clear();
			s_PendingLevel = -1;
			s_Loading = InFixedStep = false;
			s_FixedAccumulator = 0f;
		}

		internal static void Frame()
		{
			Time.BeginFrame(Host.FrameTime);
			Input.BeginFrame();
			if (s_PendingLevel >= 0) LoadPendingLevel();
			RunStarts();
			float step = Time.fixedDeltaTime;
			s_FixedAccumulator += Time.deltaTime;
			while (step > 0f && s_FixedAccumulator >= step)
			{
				s_FixedAccumulator -= step;
				InFixedStep = true;
				try
				{
					Broadcast("FixedUpdate");
					Physics.Step(step);
					RunCoroutines(Phase.Fixed);
				}
				finally { InFixedStep = false; }
			}
			// Coroutines waiting on a frame, on seconds, on another coroutine or on a WWW resume
			// here, before Update; in Unity they resume after Update and before LateUpdate.
			RunCoroutines(Phase.Normal);
			RunStarts();
			Broadcast("Update");
			RunInvokes();
			Broadcast("LateUpdate");
			GUI.BeginPass();
			Broadcast("OnGUI");
			GUI.EndPass();
			RunCoroutines(Phase.EndOfFrame);
			RunDestroys();
			if (s_PendingLevel >= 0) LoadPendingLevel();
			Input.EndFrame();
		}

		// ---- messages ----

		// The most derived method of that name taking no argument or one the value fits; any access level.
		internal static MethodInfo FindMessage(Type type, string name, object value)
		{
			bool cache = value == null;
			if (cache && s_Messages.TryGetValue((type, name), out MethodInfo found)) return found;
			found = null;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
					{
						found = m;
						if (value != null) break;
					}
					else if (ps.Length == 0 && (found == null || value == null)) found = m;
				}
			if (cache) s_Messages[(type, name)] = found;
			return found;
		}

		// Calls a script method; an exception is logged and the loop goes on. A method returning IEnumerator runs as a coroutine.
		internal static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			object result;
			try { result = m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return; }
			if (result is IEnumerator routine && !mb.m_Destroyed) StartCoroutine(mb, routine, m.Name);
		}

		static void Send(MonoBehaviour mb, string message)
		{
			MethodInfo m = FindMessage(mb.GetType(), message, null);
			if (m != null) Call(mb, m, m.GetParameters().Length == 0 ? null : new object[1]);
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (!mb.m_Destroyed && mb.m_Started && mb.m_OnEnableCalled) Send(mb, message);
		}

		internal static void SendToAll(string message)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (!mb.m_Destroyed && mb.gameObject.activeInHierarchy) Send(mb, message);
		}

		// ---- lifecycle ----

		internal static void Added(MonoBehaviour mb)
		{
			s_Behaviours.Add(mb);
			if (mb.gameObject.activeInHierarchy) Wake(mb);
		}

		// Awake once, then OnEnable when enabled; Start waits for the next Start pass. During a level build all of it waits for the build to end.
		static void Wake(MonoBehaviour mb)
		{
			if (s_Loading) { s_LoadQueue.Add(mb); return; }
			if (mb.m_Destroyed || !mb.gameObject.activeInHierarchy) return;
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Send(mb, "Awake");
				if (mb.m_Destroyed || !mb.gameObject.activeInHierarchy) return;
			}
			if (mb.enabled && !mb.m_OnEnableCalled)
			{
				mb.m_OnEnableCalled = true;
				Send(mb, "OnEnable");
				if (!mb.m_Started && !mb.m_StartQueued)
				{
					mb.m_StartQueued = true;
					s_StartQueue.Add(mb);
				}
			}
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.m_OnEnableCalled) return;
			mb.m_OnEnableCalled = false;
			Send(mb, "OnDisable");
		}

		// Registers the new scripts of a cloned hierarchy and wakes those that are active.
		internal static void Instantiated(GameObject root)
		{
			Register(root.transform);
			WakeTree(root);
		}

		static void Register(Transform t)
		{
			foreach (Component c in t.gameObject.m_Components)
				if (c is MonoBehaviour mb) s_Behaviours.Add(mb);
			foreach (Transform child in t.m_Children) Register(child);
		}

		static void WakeTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour mb) Wake(mb);
			foreach (Transform t in go.transform.m_Children.ToArray()) WakeTree(t.gameObject);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.m_Destroyed || !mb.m_Awoken || !mb.gameObject.activeInHierarchy) return;
			if (mb.enabled) Wake(mb); else Disable(mb);
		}

		// Applies a change of activity or parent, then wakes or disables the objects whose activity changed.
		internal static void ChangeHierarchy(Transform t, Action change)
		{
			var before = new List<(GameObject, bool)>();
			Collect(t, before);
			change();
			foreach (var (go, was) in before)
			{
				bool now = go.activeInHierarchy;
				if (was == now || go.m_Destroyed) continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					if (!(c is MonoBehaviour mb)) continue;
					if (now) Wake(mb);
					else
					{
						Disable(mb);
						StopCoroutines(mb, co => true);
					}
				}
			}
		}

		static void Collect(Transform t, List<(GameObject, bool)> list)
		{
			list.Add((t.gameObject, t.gameObject.activeInHierarchy));
			foreach (Transform c in t.m_Children) Collect(c, list);
		}

		static void RunStarts()
		{
			while (s_StartQueue.Count > 0)
			{
				MonoBehaviour[] batch = s_StartQueue.ToArray();
				s_StartQueue.Clear();
				foreach (MonoBehaviour mb in batch)
				{
					mb.m_StartQueued = false;
					if (mb.m_Destroyed || mb.m_Started || !mb.m_OnEnableCalled) continue;
					mb.m_Started = true;
					Send(mb, "Start");
				}
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
			s_Coroutines.Add(c);
			Resume(c);
			return c;
		}

		static void Resume(Coroutine c)
		{
			try
			{
				if (!c.m_Routine.MoveNext())
				{
					// A coroutine waiting for this one goes on in the same frame.
					Finish(c);
					foreach (Coroutine parent in s_Coroutines.ToArray())
						if (parent.m_Wait == c && !parent.m_Done) Resume(parent);
					return;
				}
			}
			catch (Exception e)
			{
				Finish(c);
				Debug.LogException(e);
				return;
			}
			object wait = c.m_Routine.Current;
			if (wait is IEnumerator nested) wait = StartCoroutine(c.m_Owner, nested, null);
			c.m_Wait = wait;
			c.m_ResumeFrame = Time.frameCount + 1;
			if (wait is WaitForSeconds ws) c.m_ResumeTime = Time.time + ws.m_Seconds;
		}

		static void Finish(Coroutine c)
		{
			c.m_Done = true;
			s_Coroutines.Remove(c);
		}

		static bool Ready(Coroutine c, Phase phase)
		{
			object w = c.m_Wait;
			if (w is WaitForFixedUpdate) return phase == Phase.Fixed;
			if (w is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
			if (phase != Phase.Normal) return false;
			if (w is WaitForSeconds) return Time.time >= c.m_ResumeTime;
			if (w is Coroutine child) return child.m_Done;
			if (w is WWW www) return www.isDone;
			return Time.frameCount >= c.m_ResumeFrame;
		}

		static void RunCoroutines(Phase phase)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (!c.m_Done && Ready(c, phase)) Resume(c);
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (c.m_Owner == (object)owner && match(c)) Finish(c);
		}

		// ---- invokes ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeatRate)
		{
			s_Invokes.Add(new InvokeEntry { Owner = owner, Method = method, Due = Time.timeExact + time, Rate = repeatRate });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_Invokes.RemoveAll(e => e.Owner == (object)owner && (method == null || e.Method == method));
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (!s_Invokes.Contains(e)) continue;
				if (e.Owner.m_Destroyed) { s_Invokes.Remove(e); continue; }
				if (Time.timeExact < e.Due || !e.Owner.gameObject.activeInHierarchy) continue;
				if (e.Rate > 0f) e.Due += e.Rate; else s_Invokes.Remove(e);
				MethodInfo m = FindMessage(e.Owner.GetType(), e.Method, null);
				if (m == null) Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
				else Call(e.Owner, m, m.GetParameters().Length == 0 ? null : new object[1]);
			}
		}

		// ---- destruction ----

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (obj) s_Destroys.Add(new PendingDestroy { Target = obj, Due = Time.timeExact + delay });
		}

		static void RunDestroys()
		{
			foreach (PendingDestroy d in s_Destroys.ToArray())
				if (Time.timeExact >= d.Due)
				{
					s_Destroys.Remove(d);
					DestroyNow(d.Target);
				}
		}

		// OnDisable, then OnDestroy (for scripts that woke) on every component of the hierarchy, then all of it equals null.
		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			var parts = new List<Component>();
			var objects = new List<GameObject>();
			if (obj is GameObject go) CollectTree(go.transform, objects, parts);
			else if (obj is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
			else if (obj is Component c) parts.Add(c);
			else { obj.m_Destroyed = true; return; }
			foreach (Component c in parts)
				if (c is MonoBehaviour mb) Disable(mb);
			foreach (Component c in parts)
				if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) Send(mb, "OnDestroy");
			foreach (Component c in parts)
			{
				c.m_Destroyed = true;
				c.gameObject.m_Components.Remove(c);
				if (c is MonoBehaviour mb)
				{
					s_Behaviours.Remove(mb);
					StopCoroutines(mb, co => true);
					CancelInvoke(mb, null);
				}
			}
			if (obj is GameObject root)
			{
				Transform p = root.transform.m_Parent;
				if (p != null) p.m_Children.Remove(root.transform);
				foreach (GameObject o in objects)
				{
					o.m_Destroyed = true;
					o.transform.m_Destroyed = true;
					Objects.Remove(o);
				}
			}
		}

		static void CollectTree(Transform t, List<GameObject> objects, List<Component> parts)
		{
			objects.Add(t.gameObject);
			foreach (Component c in t.gameObject.m_Components)
				if (!(c is Transform)) parts.Add(c);
			foreach (Transform child in t.m_Children) CollectTree(child, objects, parts);
		}

		// ---- levels ----

		internal static void RequestLevel(int level) { s_PendingLevel = level; }

		static void LoadPendingLevel()
		{
			int level = s_PendingLevel;
			s_PendingLevel = -1;
			if (!Levels.TryGetValue(level, out Action build))
			{
				Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in Objects.ToArray())
				if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_DontDestroy) DestroyNow(go);
			Application.loadedLevel = level;
			Time.LevelLoaded();
			s_Loading = true;
			try { build(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { s_Loading = false; }
			MonoBehaviour[] woken = s_LoadQueue.ToArray();
			s_LoadQueue.Clear();
			foreach (MonoBehaviour mb in woken) Wake(mb);
		}
	}
}
