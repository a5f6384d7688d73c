using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The host's part in a test: a fresh world, objects built inactive, then switched on.
public abstract class Scene : IDisposable
{
	protected Scene() { Host.Reset(); }
	// A script that threw during a frame fails the test, after the world is cleared.
	public void Dispose()
	{
		var thrown = Debug.logged.Where(l => l.StartsWith("Exception")).ToList();
		Host.Reset();
		Assert.Empty(thrown);
	}

	protected static GameObject Obj(string name = "obj", string tag = null, bool active = true)
	{
		var go = new GameObject(name);
		if (tag != null) go.tag = tag;
		go.SetActive(active);
		return go;
	}

	protected static T Add<T>(GameObject go = null) where T : Component => (go ?? Obj(typeof(T).Name)).AddComponent<T>();

	protected static T Off<T>(Action<T> setup = null) where T : Component
	{
		var go = Obj(typeof(T).Name, active: false);
		var c = go.AddComponent<T>();
		setup?.Invoke(c);
		return c;
	}

	protected static T On<T>(T c) where T : Component { c.gameObject.SetActive(true); return c; }

	protected static UILabel Label() => Add<UILabel>();
	protected static UISprite Sprite() => Add<UISprite>();

	protected static void Tap(Component c) => c.SendMessage("OnClick");
	protected static void Step(float seconds) => Host.Step(seconds);
}
