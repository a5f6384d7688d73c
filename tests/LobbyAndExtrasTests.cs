/*
 * Exercises the online lobby, its connection check, quality settings and a set of item and effect
 * scripts. The connection test serves a small HTTP page on a free loopback port, so the check sees
 * a real answer and then a real failure. The lobby tests instead set the check's isConnected flag
 * by hand and let timed steps drive profile saving, server creation, searching and the countdown
 * into a race.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using CodeStage.AntiCheat.ObscuredTypes;
using GoogleMobileAds.Api;
using StandIn;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class LobbyTests : Scene
{
	/// <summary>
	/// Binds a listener to port 0 so the system picks an unused port, then reads that port and
	/// releases it. The result is a loopback URL for Serve, or a lobby URL with nothing listening
	/// behind it.
	/// </summary>
	static string FreeUrl()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return "http://127.0.0.1:" + port + "/";
	}

	// A page on this machine that answers every GET with a few bytes.
	static HttpListener Serve(string url)
	{
		var listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		// The accept loop runs in the background. Once Stop closes the listener, GetContextAsync
		// throws and the catch ends the loop.
		Task.Run(async () =>
		{
			while (listener.IsListening)
			{
				try
				{
					var context = await listener.GetContextAsync();
					context.Response.OutputStream.Write(new byte[] { 79, 75 });
					context.Response.Close();
				}
				catch (Exception) { return; }
			}
		});
		return listener;
	}

	[Fact]
	public void The_connection_check_reads_a_page_and_checks_again_every_three_seconds()
	{
		string url = FreeUrl();
		var server = Serve(url);
		var check = On(Wire(Off<CheckConnection>(), "url", url, "ConnectedColor", new Color(0, 1, 0), "DisconnectedColor", new Color(1, 0, 0)));
		Host.Frame();
		Host.Frame();
		Assert.True(check.isConnected);
		Assert.Equal("Connected", check.ConnectedLabel.text);
		Assert.Equal(check.ConnectedColor, check.ConenctedSprite.color);
		// With the server stopped, the 3.1 s step passes the three-second recheck. That request
		// now fails, and label and sprite colour switch to the disconnected values.
		server.Stop();
		Step(3.1f);
		Assert.False(check.isConnected);
		Assert.Equal("Not Connected", check.ConnectedLabel.text);
		Assert.Equal(check.DisconnectedColor, check.ConenctedSprite.color);
	}

	SetupMultiplayer Lobby(bool connected)
	{
		// An AdManager with test IDs sits on an object named Interstitial Ad. It backs the
		// InterstitialAd.shown count asserted after an opponent joins.
		var ads = Obj("Interstitial Ad").AddComponent<AdManager>();
		ads.InterstitialID = "lobby-ad";
		ads.UnityGameID = "game";
		var names = Enumerable.Range(0, 9).Select(i => "Car" + i).ToArray();
		// There are nine cars, and every enemy PR range runs from 300 to 350, so a chosen enemy PR
		// is expected within 300–349.
		var setup = Wire(Off<SetupMultiplayer>(), "url", FreeUrl(), "CarNames", names, "CarDisplayNames", Enumerable.Range(0, 9).Select(i => "Car " + i).ToArray(), "CarSpriteNames", names,
			"EnemyStockPR", Enumerable.Repeat(300, 9).ToArray(), "EnemyLeastPR", Enumerable.Repeat(350, 9).ToArray(), "EnemyNames", new[] { "Rex", "Kai" },
			"RaceTitle", "ONLINE", "backButton", Add<BackButton>());
		// Wire filled connectionCheck with a new, inactive CheckConnection. Setting its flag
		// directly decides which path the lobby takes.
		setup.connectionCheck.isConnected = connected;
		Step(0.1f);
		return On(setup);
	}

	[Fact]
	public void Without_a_connection_the_lobby_checks_itself_then_prompts()
	{
		var lobby = Lobby(false);
		Assert.True(lobby.ConnectingObj.activeSelf);
		Step(10.1f);
		Assert.False(lobby.ConnectingObj.activeSelf);
		Assert.True(lobby.Prompt.activeSelf);
	}

	[Fact]
	public void The_profile_is_saved_once_complete_then_a_created_server_finds_an_opponent_and_starts_the_race()
	{
		// SelectedIndex 2 and the Car2CarPR key produce the selected car sprite Car2 and the PR
		// label 333 that are checked once the profile has loaded.
		ObscuredPrefs.SetInt("SelectedIndex", 2);
		ObscuredPrefs.SetInt("Car2CarPR", 333);
		var lobby = Lobby(true);
		Assert.True(lobby.ProfileSetup.activeSelf);
		// The placeholder text counts as no username, and an empty email is refused after it.
		// Neither case writes the Username key.
		lobby.Username.text = "Tap here to Type";
		lobby.SaveProfile();
		Assert.Equal("Please Enter Username", lobby.Username.text);
		lobby.Username.text = "Ace";
		lobby.EmailID.text = "";
		lobby.SaveProfile();
		Assert.Equal("Please Enter Email ID", lobby.EmailID.text);
		Assert.False(ObscuredPrefs.HasKey("Username"));
		lobby.EmailID.text = "ace@example.com";
		lobby.SaveProfile();
		Assert.Equal("Ace", ObscuredPrefs.GetString("Username"));
		Assert.False(lobby.ProfileSetup.activeSelf);
		Assert.Equal("Fetching Online Profile...", lobby.ConnectingLabel.text);
		Step(7);
		Assert.True(lobby.MultiplayerMenu.activeSelf);
		Assert.Equal(("Car2", "333", "Ace"), (lobby.SelectedCar.spriteName, lobby.PRLabel.text, lobby.ProfileLabel.text));

		lobby.CreateMenu();
		Assert.Equal("CREATE CUSTOM GAME", lobby.TitleLabel.text);
		Assert.Equal(myState.atCreateCustom, lobby.backButton.state);
		// An empty server name is refused in place. With a name and the day track chosen, the
		// server is created under the player's name, with an enemy PR from the 300–349 range.
		lobby.ServerName.text = "";
		lobby.SendMessage("LoadServer");
		Assert.Equal("Please Enter Server Name", lobby.ServerName.text);
		lobby.ServerName.text = "Night Owls";
		lobby.DayTrack();
		lobby.SendMessage("LoadServer");
		Assert.Equal("SERVER CREATED", lobby.TitleLabel.text);
		Assert.Equal("Ace", lobby.ServerLabel.text);
		Assert.InRange(lobby.EnemyPR, 300, 349);
		Step(25);
		Assert.Equal("PLAYER JOINED", lobby.TitleLabel.text);
		Assert.True(lobby.EnemyMain.activeSelf && lobby.StartButton.activeSelf);
		Assert.Equal(1, InterstitialAd.shown);

		lobby.SendMessage("StartButtonClicked");
		// The countdown reads 1 after 14 s. 1.1 s later the race is handed on as a gold
		// multiplayer race worth 2 on the day track, with the player index taken from
		// SelectedIndex.
		Step(14);
		Assert.Equal("1", lobby.CountLabel.text);
		Step(1.1f);
		Assert.Equal(("Multiplayer", true, 2, "DayTrack"), (GameManager.GameType, GameManager.isGold, GameManager.GoldAmount, LoadLevel.LevelName));
		Assert.Equal(2, CarActivator.PlayerIndex);
		Assert.Equal(lobby.SelectedEnemy, CarActivator.EnemyIndex);
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void A_lobby_search_joins_an_opponent_counts_down_itself_and_back_stops_a_search()
	{
		ObscuredPrefs.SetString("Username", "Ace");
		var lobby = Lobby(true);
		Step(7);
		lobby.SendMessage("SearchMain");
		Assert.Equal("FIND LOBBIES", lobby.TitleLabel.text);
		Assert.True(lobby.isSearching);
		lobby.BackFromSearch();
		Assert.False(lobby.isSearching || lobby.SearchMainObj.activeSelf);
		Step(15);
		Assert.False(lobby.EnemyMain.activeSelf);

		// The flag is written to plain PlayerPrefs, not ObscuredPrefs. With it set, the joined
		// lobby is expected to show one Unity Ads advertisement.
		PlayerPrefs.SetInt("MultiplayerAds", 1);
		lobby.SendMessage("SearchMain");
		Step(14.1f);
		Assert.Equal("LOBBY JOINED", lobby.TitleLabel.text);
		Assert.Equal("Car " + lobby.SelectedEnemy, lobby.CarNameLabel.text);
		Assert.Equal(1, Advertisement.shown);
		Assert.Equal(myState.atLobbyJoined, lobby.backButton.state);
		Step(16);
		Assert.Contains(LoadLevel.LevelName, new[] { "DayTrack", "NightTrack" });
		Assert.Equal("Loading", Application.loadedLevelName);
	}
}

public class QualityTests : Scene
{
	[Fact]
	public void Quality_starts_at_the_saved_or_medium_setting_and_a_choice_is_marked_applied_and_saved()
	{
		// The object is named so that GameObject.Find can locate it after the scene load, which
		// checks that it survives the load.
		var manager = On(Off<QualityManager>(q => q.gameObject.name = "QualityManager"));
		Host.Frame();
		Assert.Equal("Medium", manager.Quality);
		// With nothing saved the setting is Medium, which maps to QualityLevel.Fast. A sleep
		// timeout of -1 is Unity's value for never sleeping.
		Assert.Equal(QualityLevel.Fast, QualitySettings.currentLevel);
		Assert.Equal(-1, Screen.sleepTimeout);
		SceneManager.LoadScene("Garage");
		Assert.True(GameObject.Find("QualityManager") != null);

		var getSet = On(Wire(Off<GetSetQuality>(), "Selections", new[] { Obj("Low"), Obj("Medium"), Obj("High") }));
		Host.Frame();
		Assert.Equal(new[] { false, true, false }, getSet.Selections.Select(s => s.activeSelf));
		// Tapping ChangeQuality with index 2 and setting High and then waiting 0.2 s marks the
		// third selection, applies QualityLevel.Beautiful and saves High. A fresh GetSetQuality
		// afterwards reads High back.
		var high = On(Wire(Off<ChangeQuality>(), "myIndex", 2, "mySetting", "High", "getSet", getSet));
		Tap(high);
		Step(0.2f);
		Assert.Equal(new[] { false, false, true }, getSet.Selections.Select(s => s.activeSelf));
		Assert.Equal(QualityLevel.Beautiful, QualitySettings.currentLevel);
		Assert.Equal("High", ObscuredPrefs.GetString("Quality"));

		var again = On(Wire(Off<GetSetQuality>(), "Selections", new[] { Obj("Low"), Obj("Medium"), Obj("High") }));
		Host.Frame();
		Assert.True(again.Selections[2].activeSelf && !again.Selections[1].activeSelf);
	}
}

public class ExtrasTests : Scene
{
	[Fact]
	public void Item_examples_equip_known_items_in_their_slots_and_warn_of_unknown_ids()
	{
		// Item 7 is a weapon with a level range of 3 to 5, and item 42 is not in the database,
		// which produces the logged warning.
		var db = Add<InvDatabase>();
		db.items.Add(new InvBaseItem { id16 = 7, name = "Sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 3, maxItemLevel = 5 });
		db.items.Add(new InvBaseItem { id16 = 8, name = "Helm", slot = InvBaseItem.Slot.Head, minItemLevel = 1, maxItemLevel = 1 });
		var hero = Obj("Hero", active: false);
		hero.AddComponent<EquipItems>().itemIDs = new[] { 7, 42 };
		hero.SetActive(true);
		Host.Frame();
		var equipment = hero.GetComponent<InvEquipment>();
		var sword = equipment.GetItem(InvBaseItem.Slot.Weapon);
		Assert.Equal("Sword", sword.baseItem.name);
		Assert.InRange(sword.itemLevel, 3, 5);
		Assert.InRange((int)sword.quality, 0, 11);
		Assert.Contains("Warning: Can't resolve the item ID of 42", Debug.logged);
		Assert.Null(hero.GetComponent<EquipItems>());

		var random = Add<EquipRandomItem>();
		random.equipment = equipment;
		Tap(random);
		Assert.True(equipment.GetItem(InvBaseItem.Slot.Head) != null || equipment.GetItem(InvBaseItem.Slot.Weapon) != sword);
	}

	[Fact]
	public void Effects_animate_the_sprite_sheet_untag_children_and_draw_gizmos()
	{
		var uv = Add<UVAnimation>();
		uv.mat = new Material();
		// 0.72 s on the default sheet reaches offset (0.25, 0.5) at a horizontal scale of 0.25.
		// After the tiles change to 8 by 2, the scale one frame later matches one over each count:
		// 1/8 = 0.125 and 1/2 = 0.5.
		Step(0.72f);
		Assert.Equal((0.25f, 0.5f), (uv.mat.GetTextureOffset("_MainTex").x, uv.mat.GetTextureOffset("_MainTex").y));
		Assert.Equal(0.25f, uv.mat.GetTextureScale("_MainTex").x);
		uv.uvTileX = 8;
		uv.uvTileY = 2;
		Host.Frame();
		Assert.Equal((0.75f, 0.5f), (uv.mat.GetTextureOffset("_MainTex").x, uv.mat.GetTextureOffset("_MainTex").y));
		Assert.Equal((0.125f, 0.5f), (uv.mat.GetTextureScale("_MainTex").x, uv.mat.GetTextureScale("_MainTex").y));

		var parent = Obj("Props", active: false);
		// The child is tagged Obstacle, and the parent is switched on only after RemoveTags is
		// added, so the tag is cleared when the parent activates.
		var child = Obj("Cone", "Obstacle");
		child.transform.parent = parent.transform;
		parent.AddComponent<RemoveTags>();
		parent.SetActive(true);
		Host.Frame();
		Assert.Equal("Untagged", child.tag);

		// OnDrawGizmos is sent directly, and two spheres are expected among the recorded draws.
		parent.AddComponent<DrawWaypointGizmos_Script>().SendMessage("OnDrawGizmos");
		Assert.Equal(2, Gizmos.drawn.Count(d => d.StartsWith("Sphere")));
		var sensor = Add<position_sensor>();
		sensor.transform.position = new Vector3(1, 2, 3);
		// The cube is expected 0.15 above the sensor (y 2 → 2.15), 0.3 on each side, in
		// half-transparent red.
		sensor.OnDrawGizmos();
		Assert.Equal("Cube (1.00, 2.15, 3.00) (0.30, 0.30, 0.30)", Gizmos.drawn.Last());
		Assert.Equal(new Color(1, 0, 0, 0.5f), Gizmos.color);
	}
}
