// Stand-in for UnityEngine.MonoBehaviour and coroutines: the engine calls the scripts' messages
// (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy) by name as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.methodName = methodName;
			stack.Push(routine);
		}

		// Runs until the next yield that has to wait, or until the routine has ended.
		internal void Advance()
		{
			while (!done)
			{
				if (owner.destroyed || !owner.gameObject.activeInHierarchy) { done = true; return; }
				var top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); done = true; return; }
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				waitingFor = y is WaitForSeconds w ? Time.clock + w.seconds : y;
				return;
			}
		}

		internal bool Ready()
		{
			switch (waitingFor)
			{
				case double until: return Time.clock >= until - 1e-4;
				// A pending download blocks the whole frame here until it ends or six seconds
				// pass, while Unity keeps running frames and resumes the coroutine only once the
				// download is done.
				case WWW www: www.Wait(); return true;
				case Coroutine other: return other.done;
				default: return true;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enableCalled;

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod)
					.OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(type, name)] = m;
		}

		internal bool Invoke(string name, object value = null)
		{
			var m = Find(GetType(), name);
			if (m == null) return false;
			var ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) };
			object result;
			try { result = m.Invoke(this, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return true; }
			if (result is IEnumerator routine) StartCoroutine(routine);
			return true;
		}

		static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			return System.Convert.ChangeType(value, type);
		}

		internal void Wake()
		{
			if (!awoken) { awoken = true; Invoke("Awake"); }
			if (enabled && !enableCalled && gameObject.activeInHierarchy && !destroyed) { enableCalled = true; Invoke("OnEnable"); }
		}

		internal void Sleep()
		{
			StandIn.Host.StopAll(this);
			if (enableCalled) { enableCalled = false; Invoke("OnDisable"); }
		}

		internal void EnabledChanged()
		{
			if (!gameObject.activeInHierarchy || !awoken) return;
			if (enabled && !enableCalled) { enableCalled = true; Invoke("OnEnable"); }
			else if (!enabled && enableCalled) { enableCalled = false; Invoke("OnDisable"); }
		}

		public Coroutine StartCoroutine(IEnumerator routine) => StandIn.Host.Start(this, routine, null);

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var m = Find(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			return StandIn.Host.Start(this, routine, methodName);
		}

		public void StopCoroutine(IEnumerator routine) => StandIn.Host.Stop(this, c => c.stack.Contains(routine));
		public void StopCoroutine(Coroutine routine) => StandIn.Host.Stop(this, c => c == routine);
		public void StopCoroutine(string methodName) => StandIn.Host.Stop(this, c => c.methodName == methodName);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}

namespace StandIn
{
	using UnityEngine;

	// The host's part that is not Unity API: build objects with `new GameObject`, then step frames
	// and reset the world between runs.
	public static class Host
	{
		public const float FrameTime = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Action> nextFrame = new List<Action>();

		// Runs one frame: Start, FixedUpdate (not while time is stopped), Update, the coroutines that
		// are due, LateUpdate.
		public static void Frame()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.clock += Time.deltaTime;
			var due = nextFrame.ToList();
			nextFrame.Clear();
			foreach (var a in due) a();
			var live = Behaviours().OfType<MonoBehaviour>().ToList();
			foreach (var b in live)
				if (Live(b) && !b.started) { b.started = true; b.Invoke("Start"); }
			// FixedUpdate runs exactly once per frame whenever time is not stopped, unlike Unity,
			// which runs it zero or more times a frame at a fixed step, so a time scale between 0
			// and 1 does not thin it out here.
			if (Time.timeScale > 0)
				foreach (var b in live) if (Live(b) && b.started) b.Invoke("FixedUpdate");
			foreach (var b in live) if (Live(b) && b.started) b.Invoke("Update");
			foreach (var c in coroutines.ToList())
				if (!c.done && c.Ready()) c.Advance();
			coroutines.RemoveAll(c => c.done);
			foreach (var b in live) if (Live(b) && b.started) b.Invoke("LateUpdate");
			// Animation time advances after LateUpdate here, whereas Unity updates animations
			// between Update and LateUpdate.
			foreach (var a in Behaviours().OfType<Animation>().ToList()) a.Tick(Time.deltaTime);
		}

		// Steps frames of 0.02 s until the given time has passed.
		public static void Step(float seconds)
		{
			for (int i = 0, n = Math.Max(1, (int)Math.Round(seconds / FrameTime)); i < n; i++) Frame();
		}

		// Forgets every object, coroutine, pref and stand-in state; the random seed starts again.
		public static void Reset(int seed = 0)
		{
			foreach (var go in objects.ToList()) { go.keepOnLoad = false; go.DestroyNow(); }
			objects.Clear();
			coroutines.Clear();
			nextFrame.Clear();
			Time.clock = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			AudioListener.pause = false;
			PlayerPrefs.DeleteAll();
			Random.InitState(seed);
			Debug.logged.Clear();
			Gizmos.drawn.Clear();
			Application.quitCalled = false;
			Application.loadedLevelName = "";
			QualitySettings.currentLevel = QualityLevel.Good;
			GoogleMobileAds.Api.RewardBasedVideoAd.instance = null;
			GoogleMobileAds.Api.InterstitialAd.shown = 0;
			UnityEngine.Advertisements.Advertisement.Reset();
		}

		internal static void Later(Action action) => nextFrame.Add(action);

		internal static void UnloadScene()
		{
			foreach (var go in objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToList()) go.DestroyNow();
		}

		static List<Behaviour> Behaviours() =>
			objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Behaviour>().ToList();

		static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(owner, routine, name);
			coroutines.Add(c);
			c.Advance();
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (var c in coroutines.Where(c => c.owner == (object)owner && which(c))) c.done = true;
		}

		internal static void StopAll(MonoBehaviour owner) => Stop(owner, c => true);
	}
}
