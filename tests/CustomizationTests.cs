/*
 * Covers customization of the first garage car: paint swatches with their apply button, rims and
 * body kits with purchase and apply, and how a car dresses itself when switched on. Each choice is
 * saved in ObscuredPrefs under the car name plus a part key, and ModPoints pays for purchases. A
 * Show component previews a part and enables a Purchase or Apply object. That object then saves
 * the choice to prefs and to the car's selected fields.
 */
using System.Linq;
using StandIn;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class CustomizationTests : Scene
{
	/// <summary>
	/// Garage from the last OpenGarage or Garage call. Car reads the customization data of its
	/// first car.
	/// </summary>
	CarManager cars;
	CarCustomizationData Car => cars.Cars[0].GetComponent<CarCustomizationData>();

	/// <summary>
	/// Builds a fresh garage and switches its first car on, so saved or default parts are applied
	/// before any button is tapped.
	/// </summary>
	CarCustomizationData OpenGarage()
	{
		cars = Garage();
		cars.Cars[0].SetActive(true);
		return Car;
	}

	[Fact]
	public void A_swatch_previews_its_colour_and_apply_saves_it_and_marks_it_applied()
	{
		var car = OpenGarage();
		// The Matte palette starts hidden and the Metallic one shown. A tap swaps them, hides
		// Apply, sets the title and recolours both tab buttons.
		var palette = On(Wire(Off<ShowPalette>(), "myPalette", Obj("Matte", active: false), "otherPalette", Obj("Metallic"), "myTitle", "MATTE",
			"myButton", Wire(Add<UIButton>()).gameObject.AddComponent<UISprite>(), "OtherButton", Add<UIButton>().gameObject.AddComponent<UISprite>(),
			"SelectedColor", new Color(1, 1, 0), "OtherColor", new Color(0.2f, 0.2f, 0.2f), "ApplyButton", Obj("Apply")));
		Tap(palette);
		Assert.True(palette.myPalette.activeSelf && !palette.otherPalette.activeSelf && !palette.ApplyButton.activeSelf);
		Assert.Equal("MATTE", palette.Title.text);
		Assert.Equal(palette.SelectedColor, palette.myButton.GetComponent<UIButton>().defaultColor);
		Assert.Equal(palette.OtherColor, palette.OtherButton.color);

		var apply = Wire(Off<ApplyPaint>(), "carManager", cars);
		// Swatch makes an active paint button for one colour index on the matte or metallic
		// palette. Every swatch shares one ApplyPaint object, so a preview can enable it.
		ShowPaint Swatch(int i, bool matte) => On(Wire(Off<ShowPaint>(), "carManager", cars, "myColorIndex", i, "isMatte", matte, "ApplyButton", apply.gameObject));
		apply.MettalicPallets = Enumerable.Range(0, 3).Select(i => Swatch(i, false).gameObject).ToArray();
		apply.MattePallets = Enumerable.Range(0, 3).Select(i => Swatch(i, true).gameObject).ToArray();
		var swatch = apply.MattePallets[2].GetComponent<ShowPaint>();
		// Index 2 reads OWNED and not APPLIED because the default saved paint is 20.
		Assert.Equal("OWNED", swatch.myLabel.text);
		// A preview changes only the material: colour 2, and glossiness 0.3 for matte. The saved
		// index stays at the default 20 until Apply.
		Tap(swatch);
		Assert.True(apply.gameObject.activeSelf);
		Assert.Equal(car.Colors[2], car.BodyMaterial.GetColor("_Color"));
		Assert.Equal(0.3f, car.BodyMaterial.GetFloat("_Glossiness"));
		Assert.Equal(20, ObscuredPrefs.GetInt("BRZBodyPaintIndex"));

		// Apply saves index 2 and the matte flag, marks the matte swatch APPLIED and hides itself.
		// The metallic swatch with the same index stays OWNED, so the label depends on both index
		// and finish.
		Tap(apply);
		Assert.Equal(2, ObscuredPrefs.GetInt("BRZBodyPaintIndex"));
		Assert.Equal(1, ObscuredPrefs.GetInt("BRZBodyMatte"));
		Assert.Equal("APPLIED", swatch.myLabel.text);
		Assert.Equal("OWNED", apply.MettalicPallets[2].GetComponent<ShowPaint>().myLabel.text);
		Assert.False(apply.gameObject.activeSelf);

		// With isRim set, the same swatch and apply path targets the rim material and the
		// RimPaintIndex key instead of the body.
		var rim = Swatch(1, false);
		rim.isRim = true;
		Tap(rim);
		Assert.Equal(car.Colors[1], car.RimMaterials[0].GetColor("_Color"));
		apply.isRim = true;
		Tap(apply);
		Assert.Equal(1, ObscuredPrefs.GetInt("BRZRimPaintIndex"));
	}

	[Fact]
	public void A_locked_rim_is_previewed_bought_with_mod_points_and_applied()
	{
		var car = OpenGarage();
		var credits = GameObject.Find("CreditManager").GetComponent<CreditManager>();
		// The player holds 300 points and every rim costs 500.
		ObscuredPrefs.SetInt("ModPoints", 300);
		var purchase = Wire(Off<PurchaseRim>(), "carManager", cars);
		var apply = Wire(Off<ApplyRim>(), "carManager", cars);
		// With nothing saved, rim 0 is the applied default and the others show AVAILABLE.
		var buttons = Enumerable.Range(0, 3).Select(i => On(Wire(Off<ShowRims>(), "RimIndex", i, "RimPrice", 500, "carManager", cars,
			"PurchaseButton", purchase.gameObject, "ApplyButton", apply.gameObject))).ToArray();
		purchase.RimButtons = buttons.Select(b => b.gameObject).ToArray();
		Assert.Equal("APPLIED", buttons[0].myLabel.text);
		Assert.Equal("AVAILABLE", buttons[1].myLabel.text);

		// Previewing a rim never bought saves it as Locked, swaps the front-left rim model and
		// offers purchase at its price instead of apply.
		Tap(buttons[1]);
		Assert.Equal("Locked", ObscuredPrefs.GetString("BRZRim1"));
		Assert.True(car.FL_Rims[1].activeSelf && !car.FL_Rims[0].activeSelf);
		Assert.True(purchase.gameObject.activeSelf);
		Assert.Equal("500", purchase.PriceLabel.text);
		Assert.False(apply.gameObject.activeSelf);

		// RimModsMenu is switched on so the popups can be seen hiding it and the okay buttons
		// restoring it.
		car.RimModsMenu.SetActive(true);
		// 300 is below the 500 price. The result is an error popup, no purchase and no change to
		// prefs.
		Tap(purchase);
		Assert.True(car.ErrorPopUp.activeSelf);
		Assert.False(car.PurchasePopUp.activeSelf);
		Assert.Equal("Locked", ObscuredPrefs.GetString("BRZRim1"));
		Assert.Equal(300, ObscuredPrefs.GetInt("ModPoints"));
		Tap(car.ErrorContinue.GetComponent<PopupOkay>());
		Assert.True(car.RimModsMenu.activeSelf && !car.ErrorPopUp.activeSelf);

		// With 800 points the purchase goes through and leaves 300, which the credit manager label
		// shows. Rim 1 becomes unlocked and selected, and the purchase popup replaces the rim
		// menu.
		ObscuredPrefs.SetInt("ModPoints", 800);
		Tap(purchase);
		Assert.Equal("Unlocked", ObscuredPrefs.GetString("BRZRim1"));
		Assert.Equal(1, car.SelectedRim);
		Assert.Equal(300, ObscuredPrefs.GetInt("ModPoints"));
		Assert.Equal("300", credits.ModLabel.text);
		Assert.True(car.PurchasePopUp.activeSelf && !car.RimModsMenu.activeSelf);
		// ReCalculatePurchase refreshes the labels of the RimButtons, moving APPLIED from rim 0 to
		// rim 1.
		purchase.ReCalculatePurchase();
		Assert.Equal("APPLIED", buttons[1].myLabel.text);
		Assert.Equal("AVAILABLE", buttons[0].myLabel.text);
		Tap(car.PurchaseContinue.GetComponent<PopupOkay>());
		Assert.True(car.RimModsMenu.activeSelf);

		// Rim 0 is already owned, so its tap offers apply instead of purchase, and apply saves
		// index 0.
		Tap(buttons[0]);
		Assert.True(apply.gameObject.activeSelf);
		Tap(apply);
		Assert.Equal(0, ObscuredPrefs.GetInt("BRZRimIndex"));
		Assert.Equal(0, car.SelectedRim);
	}

	[Fact]
	public void A_body_kit_moves_the_body_and_wheels_and_kit_zero_takes_it_off()
	{
		var car = OpenGarage();
		ObscuredPrefs.SetInt("ModPoints", 5000);
		// Kit 2 gets a body offset and four wheel positions, which its preview copies onto the
		// body and wheel transforms.
		car.KitSetup[2].BodyPos = new Vector3(0, 0.3f, 0);
		car.KitSetup[2].RimPos = new[] { new Vector3(1, 0, 1), new Vector3(-1, 0, 1), new Vector3(1, 0, -1), new Vector3(-1, 0, -1) };
		var purchase = Wire(Off<PurchaseBodyKit>(), "carManager", cars);
		var apply = Wire(Off<ApplyBodyKit>(), "carManager", cars);
		var kit = On(Wire(Off<ShowBodyKit>(), "BodyKitIndex", 2, "BodyKitPrice", 4000, "carManager", cars,
			"PurchaseButton", purchase.gameObject, "ApplyButton", apply.gameObject));
		// BodyKitButtons is indexed by kit number, so the kit button under test sits at position 2
		// after two other objects.
		purchase.BodyKitButtons = new[] { Wire(Off<ShowBodyKit>()).gameObject, Obj(), kit.gameObject };
		Tap(kit);
		Assert.True(car.KitSetup[2].Kits[0].activeSelf);
		Assert.False(car.KitSetup[0].Kits[0].activeSelf);
		Assert.Equal(0.3f, car.Body.localPosition.y);
		Assert.Equal(-1, car.WheelTransforms[3].localPosition.x);
		// The purchase unlocks kit 2, sets HasBodyKit to Yes and charges 4000 of the 5000 points,
		// leaving 1000.
		Tap(purchase);
		Assert.Equal("Unlocked", ObscuredPrefs.GetString("BRZBodyKit2"));
		Assert.Equal("Yes", ObscuredPrefs.GetString("BRZHasBodyKit"));
		Assert.Equal(1000, ObscuredPrefs.GetInt("ModPoints"));

		// Applying kit 0 counts as having no body kit. It restores kit 0's setup and its body
		// height of 0.1.
		apply.BodyKitIndex = 0;
		Tap(On(apply));
		Assert.Equal("No", ObscuredPrefs.GetString("BRZHasBodyKit"));
		Assert.Equal(0, car.SelectedBodyKit);
		Assert.True(car.KitSetup[0].Kits[0].activeSelf && !car.KitSetup[2].Kits[0].activeSelf);
		Assert.Equal(0.1f, car.Body.localPosition.y);
	}

	[Fact]
	public void A_car_shows_its_saved_look_a_new_car_its_first_parts_and_an_enemy_a_random_look()
	{
		// Saved indices for every part are written before the garage is built, so switching on has
		// to read them back.
		foreach (var (part, index) in new[] { ("BodyPaintIndex", 3), ("BodyMatte", 1), ("RimPaintIndex", 2), ("RimIndex", 1), ("RimMatte", 1), ("HeadlightIndex", 2),
			("ScoopIndex", 1), ("RSpoilerIndex", 3), ("BodyKitIndex", 1), ("SpoilerIndex", 3), ("HoodIndex", 2) })
			ObscuredPrefs.SetInt("BRZ" + part, index);
		cars = Garage();
		// The rim material gets a reflection of 0.3 first, so the test can see a matte rim reset
		// it to 0.
		Car.RimMaterials[1].SetFloat("_Reflection", 0.3f);
		cars.Cars[0].SetActive(true);
		var car = Car;
		Assert.Equal(car.Colors[3], car.BodyMaterial.GetColor("_Color"));
		Assert.True(car.isBodyMatte);
		Assert.Equal(car.Colors[2], car.RimMaterials[1].GetColor("_Color"));
		Assert.Equal(0, car.RimMaterials[1].GetFloat("_Reflection"));
		// Rim index 1 shows only the second of the four back-right rims.
		Assert.Equal(new[] { false, true, false, false }, car.BR_Rims.Select(r => r.activeSelf));
		Assert.True(car.Headlights[2].activeSelf && car.Scoops[1].activeSelf && car.RSpoilers[3].activeSelf);
		Assert.True(car.Spoilers[3].activeSelf && car.Hoods[2].activeSelf && !car.Hoods[0].activeSelf);
		Assert.True(car.KitSetup[1].Kits[0].activeSelf);
		// Each case starts again after Host.Reset, and the next case sees no saved prefs.
		Host.Reset();

		// A car with no saved look should save paint 20 and, for each part, mark item 0 Unlocked
		// and its index 0.
		car = OpenGarage();
		Assert.Equal(20, ObscuredPrefs.GetInt("BRZBodyPaintIndex"));
		Assert.Equal(car.Colors[20], car.BodyMaterial.GetColor("_Color"));
		foreach (var part in new[] { "Rim", "Hood", "Headlight", "Scoop", "Spoiler", "RSpoiler", "BodyKit" })
		{
			Assert.Equal("Unlocked", ObscuredPrefs.GetString("BRZ" + part + "0"));
			Assert.Equal(0, ObscuredPrefs.GetInt("BRZ" + part + "Index"));
		}
		Assert.True(car.FL_Rims[0].activeSelf && car.Hoods[0].activeSelf);
		Host.Reset();

		// An enemy car shows one rim, one hood and a body colour from its Colors list. It writes
		// none of the prefs keys a player car writes.
		cars = Garage();
		Car.isEnemy = true;
		cars.Cars[0].SetActive(true);
		Assert.Single(Car.FL_Rims, r => r.activeSelf);
		Assert.Single(Car.Hoods, h => h.activeSelf);
		Assert.Contains(Car.BodyMaterial.GetColor("_Color"), Car.Colors);
		Assert.False(ObscuredPrefs.HasKey("BRZBodyPaintIndex") || ObscuredPrefs.HasKey("BRZRimIndex") || ObscuredPrefs.HasKey("BRZHasBodyKit"));
	}
}
