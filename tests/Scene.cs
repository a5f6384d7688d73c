using System;
using System.Linq;
using System.Reflection;
using Object = UnityEngine.Object;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The host's part in a test: a fresh world, objects built inactive, then switched on.
public abstract class Scene : IDisposable
{
	/// <summary>
	/// Every test starts from Host.Reset. The host and the prefs are shared statics, which is why
	/// the assembly runs tests one at a time.
	/// </summary>
	protected Scene() { Host.Reset(); }
	// A script that threw during a frame fails the test, after the world is cleared.
	public void Dispose()
	{
		// Read before the reset, so a throw fails the test only after the world is cleared for the
		// next one.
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

	/// <summary>
	/// The object is active, so the component's scripts run at once.
	/// </summary>
	protected static T Add<T>(GameObject go = null) where T : Component => (go ?? Obj(typeof(T).Name)).AddComponent<T>();

	protected static T Off<T>(Action<T> setup = null) where T : Component
	{
		// Inactive, so setup runs before the component's Awake or OnEnable.
		var go = Obj(typeof(T).Name, active: false);
		var c = go.AddComponent<T>();
		setup?.Invoke(c);
		return c;
	}

	protected static T On<T>(T c) where T : Component { c.gameObject.SetActive(true); return c; }

	// Fills a component's empty inspector fields as a scene would: the named values first, then a
	// new object for each other reference (widgets active, menus and scripts inactive).
	protected static T Wire<T>(T c, params object[] named) where T : Component
	{
		// named holds name and value pairs. An unknown name is skipped, and a named value replaces
		// even a non-null field.
		for (int i = 0; i < named.Length; i += 2) c.GetType().GetField((string)named[i])?.SetValue(c, named[i + 1]);
		// Only null fields are filled. Value types stay as they are, as does any type that Make
		// returns null for.
		foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.GetValue(c) == null && Make(f.FieldType, f.Name) is object v) f.SetValue(c, v);
		return c;
	}

	static object Make(Type t, string name)
	{
		if (t == typeof(GameObject)) return Menu(name, false);
		if (t == typeof(Material)) return new Material();
		if (t == typeof(AudioClip)) return new AudioClip(name);
		if (t == typeof(Transform)) return Obj(name).transform;
		// 21 colors running from (0, 1, 0.5) to (1, 0, 0.5) in steps of 0.05.
		if (t == typeof(Color[])) return Enumerable.Range(0, 21).Select(i => new Color(i / 20f, 1 - i / 20f, 0.5f)).ToArray();
		if (t == typeof(BodyKits)) return new BodyKits { RimPos = new Vector3[4], BodyPos = new Vector3(0, 0.1f, 0) };
		if (t.IsArray && (typeof(Object).IsAssignableFrom(t.GetElementType()) || t.GetElementType() == typeof(BodyKits)))
		{
			// Arrays get four elements, each named with its index: name0 to name3.
			var a = Array.CreateInstance(t.GetElementType(), 4);
			for (int i = 0; i < 4; i++) a.SetValue(Make(t.GetElementType(), name + i), i);
			return a;
		}
		if (typeof(UIWidget).IsAssignableFrom(t) || t == typeof(UIButton)) return Obj(name).AddComponent(t);
		// Components other than widgets and buttons sit on inactive objects. Abstract types stay
		// null.
		if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) return Obj(name, active: false).AddComponent(t);
		return null;
	}

	// A menu screen: its AnimSpeed slides it in on enable and, reversed, switches it off.
	protected static GameObject Menu(string name, bool active = true)
	{
		var go = Obj(name, active: false);
		go.AddComponent<Animation>();
		var a = go.AddComponent<AnimSpeed>();
		a.Anim = "Slide";
		a.Speed = 1;
		a.RevSpeed = 1;
		go.SetActive(active);
		return go;
	}

	// The garage's BRZ as the customization scripts see it, behind a CarManager.
	protected static CarManager Garage()
	{
		// Kept under the name "CreditManager" so tests can find it with GameObject.Find.
		Wire(Obj("CreditManager").AddComponent<CreditManager>());
		var car = Wire(Off<CarCustomizationData>(), "CarName", "BRZ", "HaveRoofScoop", true, "HasRSpoiler", true);
		Wire(car.PurchaseContinue.AddComponent<PopupOkay>(), "MainPopUp", car.PurchasePopUp);
		Wire(car.ErrorContinue.AddComponent<PopupOkay>(), "MainPopUp", car.ErrorPopUp);
		// The continue buttons are switched on only after MainPopUp is wired.
		car.PurchaseContinue.SetActive(true);
		car.ErrorContinue.SetActive(true);
		// Kit slot i pairs front bumper i with side skirt i.
		for (int i = 0; i < 4; i++) car.KitSetup[i].Kits = new[] { car.FrontBumpers[i], car.SideSkirts[i] };
		var manager = Add<CarManager>(Obj("CarManager"));
		// The BRZ is car 0, matching CarNames[0].
		manager.Cars = new[] { car.gameObject, Obj("Mustang", active: false) };
		manager.CarNames = new[] { "BRZ", "Mustang" };
		return manager;
	}

	protected static Camera MainCamera()
	{
		var cam = Obj("Main Camera", "MainCamera");
		cam.AddComponent<Animation>();
		return cam.AddComponent<Camera>();
	}

	protected static UILabel Label() => Add<UILabel>();
	protected static UISprite Sprite() => Add<UISprite>();

	/// <summary>
	/// Taps arrive as an OnClick message, the way NGUI buttons send them.
	/// </summary>
	protected static void Tap(Component c) => c.SendMessage("OnClick");
	protected static void Step(float seconds) => Host.Step(seconds);
}
