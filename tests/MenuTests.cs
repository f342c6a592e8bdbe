/*
 * Drives the start screen and main menu through the Game harness. Each test opens a scene by
 * index, optionally seeding PlayerPrefs with key=value strings. It then runs script steps such as
 * frame, click or call, and checks prefs, the loaded level, UI state or the text the steps return.
 * Game.Restart reloads a scene, and the counted launches show that prefs survive it. A module
 * initializer starts a loopback listener and points http_proxy at it, so promo downloads are
 * answered locally. The static _promoMissing flag, shared by every test in the process, switches
 * those replies to 404.
 */
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Scenes 0 and 1: start screen and main menu.
public class MenuTests {
	[Fact]
	public void Launches_are_counted_and_blood_comes_on_the_second() {
		Game.Open(0);
		Game.Run("frame");
		Assert.Equal(new[] { 0, 0 }, new[] { PlayerPrefs.GetInt("zapusk"), PlayerPrefs.GetInt("Blood") });
		Game.Restart(0);
		Game.Run("frame");
		Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("zapusk"), PlayerPrefs.GetInt("Blood") });
		// Clearing Blood by hand shows it is set only on the second launch: the third launch
		// counts zapusk as 2 but leaves Blood at 0.
		PlayerPrefs.SetInt("Blood", 0);
		Game.Restart(0);
		Game.Run("frame");
		Assert.Equal(new[] { 2, 0 }, new[] { PlayerPrefs.GetInt("zapusk"), PlayerPrefs.GetInt("Blood") });
	}

	[Fact]
	public void Play_opens_the_menu() {
		Game.Open(0);
		Game.Run("frame", "click Play", "frame");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Menu_shows_the_saved_score() {
		Game.Open(1);
		Game.Run("frame");
		Assert.Equal("Score: 0", Game.Get<Text>("Score").text);
		// Seeding totalScore replaces the default of zero, so the label follows the saved value.
		Game.Open(1, "totalScore=1234");
		Game.Run("frame");
		Assert.Equal("Score: 1234", Game.Get<Text>("Score").text);
	}

	[Fact]
	public void Menu_actions() {
		Game.Open(1);
		Game.Run("frame");
		Assert.Contains("[sound] click", Game.Run("call MainMenu MainMenu.PlayClickSound"));
		Game.Run("call MainMenu MainMenu.ChangeStyle 2");
		Assert.Equal(2, PlayerPrefs.GetInt("style"));
		Game.Run("call MainMenu MainMenu.ClearSave");
		Assert.False(PlayerPrefs.HasKey("style"));
		Game.Run("call MainMenu MainMenu.NewGame 3", "frame");
		Assert.Equal(new[] { 3, 2 }, new[] { PlayerPrefs.GetInt("curLevel"), Application.loadedLevel });
		// Each scene-changing call is preceded by a restart so it runs against the menu rather
		// than the scene just loaded.
		Game.Restart(1);
		Game.Run("call MainMenu MainMenu.LoadLevel 0", "frame");
		Assert.Equal(0, Application.loadedLevel);
		Game.Restart(1);
		Assert.Contains("[quit]", Game.Run("call MainMenu MainMenu.ExitGame"));
		Assert.True(Player.quit);
	}

	[Fact]
	public void Sound_switch_is_kept_over_a_restart() {
		Game.Open(1);
		Game.Run("frame", "click Sound");
		Assert.Equal(new[] { 0f, 1f }, new[] { AudioListener.volume, PlayerPrefs.GetInt("sound") });
		Game.Restart(1);
		Game.Run("frame");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("sound_off", Game.Get<Image>("Sound").sprite.name);
		Game.Run("click Sound");
		Assert.Equal("sound_on", Game.Get<Image>("Sound").sprite.name);
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void A_level_is_bought_with_points_through_the_shared_panel() {
		Game.Open(1, "totalScore=500");
		Game.Run("frame");
		// At 500 points the level 2 buy button shows a price of 300, while the level 3 buy button
		// and the Level2 button stay off.
		Assert.Equal("300", Game.Get<ButtonLevel>("BuyLevel2").GetComponentInChildren<Text>().text);
		Assert.False(Game.Get<Button>("BuyLevel3").interactable);
		Assert.False(Game.Get<Button>("Level2").interactable);
		Game.Run("click BuyLevel2");
		Assert.True(Game.Shown("PanelBuy"));
		Game.Run("click No");
		Assert.False(Game.Shown("PanelBuy"));
		// Confirming costs 300 of the 500 points, leaving 200, and sets level2 and open_icon to 1.
		Assert.Contains("[sound] buy", Game.Run("click BuyLevel2", "click OK"));
		Assert.Equal(new[] { 200, 1, 1 }, new[] { PlayerPrefs.GetInt("totalScore"), PlayerPrefs.GetInt("level2"), PlayerPrefs.GetInt("open_icon") });
		Assert.True(Game.Get<Button>("Level2").interactable);
		Assert.False(Game.Shown("BuyLevel2") || Game.Shown("PanelBuy"));
		Game.Restart(1);
		Game.Run("frame", "frame");
		Assert.True(Game.Get<Button>("Level2").interactable);
		Assert.False(Game.Shown("BuyLevel2"));
		// In the game a bought vehicle refreshes its badge.
		Game.Open(2, "totalScore=600");
		Game.Run("frame", "click BuyVehicle2", "click OK");
		Assert.Equal("1", Game.Get<Text>("VehicleBadge/Count").text);
		Assert.True(Game.Get<Button>("Vehicle2").interactable);
	}

	[Fact]
	public void A_level_is_paid_only_when_the_score_covers_it() {
		Game.Open(1, "totalScore=500");
		// Calling Buy directly skips the panel; at 500 points level 3 is not paid, so the score,
		// the key and the button are unchanged.
		Game.Run("frame", "call BuyLevel3 ButtonLevel.Buy");
		Assert.Equal(500, PlayerPrefs.GetInt("totalScore"));
		Assert.False(PlayerPrefs.HasKey("level3"));
		Assert.True(Game.Shown("BuyLevel3"));
	}

	[Fact]
	public void Badge_counts_what_the_saved_score_can_buy() {
		Game.Open(1, "totalScore=700");
		Game.Run("frame");
		// 700 points give a count of 3 with the default prices; with 100 points and level1 already
		// set, the badge is hidden.
		Assert.Equal("3", Game.Get<Text>("Count").text);
		Game.Open(1, "totalScore=100", "level1=1");
		Game.Run("frame");
		Assert.False(Game.Shown("LevelBadge"));
	}

	[Fact]
	public void Badge_skips_bought_items() {
		Game.Open(1, "totalScore=500");
		PushLevel push = Game.Get<PushLevel>("PushLevel");
		// Prices 0, 300 and 900 at 500 points give a count of 2; marking level2 bought and calling
		// RefreshPurchase drops it to 1.
		push.price = new[] { 0, 300, 900 };
		Game.Run("frame");
		Assert.Equal("2", Game.Get<Text>("Count").text);
		PlayerPrefs.SetInt("level2", 1);
		push.RefreshPurchase();
		Assert.Equal("1", Game.Get<Text>("Count").text);
	}

	[Fact]
	public void Labels_are_in_the_device_language() {
		Game.Open(1);
		Game.Run("frame");
		Assert.Equal("Exit", Game.Get<LocaleString>("Label_exit").GetComponentInChildren<Text>().text);
		CultureInfo culture = CultureInfo.CurrentUICulture;
		// The culture is swapped only around the restart and restored in finally, so later tests
		// keep the default culture.
		CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
		try {
			Game.Restart(1);
			Game.Run("frame");
		} finally { CultureInfo.CurrentUICulture = culture; }
		Assert.Equal("Играть", Game.Get<LocaleString>("Label_play").GetComponentInChildren<Text>().text);
	}

	// Stands for the promo server: http_proxy points the downloads here.
	static readonly TcpListener _proxy = new TcpListener(IPAddress.Loopback, 0);
	/// <summary>
	/// Read by the listener task on each request; true makes the reply 404 so the promo download
	/// fails.
	/// </summary>
	static bool _promoMissing;

	[ModuleInitializer]
	internal static void PointDownloadsHere() {
		// Port 0 lets the system pick a free port, which is read back to build the proxy address.
		_proxy.Start();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)_proxy.LocalEndpoint).Port);
		// The accept loop runs for the whole process. Each connection gets a single read of up to
		// 4096 bytes. A request mentioning ico.png is answered with the fixed image bytes; any
		// other request gets a package id as text.
		Task.Run(() => {
			while (true) {
				using (TcpClient client = _proxy.AcceptTcpClient()) {
					NetworkStream stream = client.GetStream();
					byte[] buffer = new byte[4096];
					string request = Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
					byte[] body = request.Contains("ico.png") ? new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 64, 0, 0, 0, 32 } : Encoding.ASCII.GetBytes("com.example.game");
					stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + (_promoMissing ? "404 Not Found" : "200 OK") + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
					stream.Write(body);
				}
			}
		});
	}

	[Fact]
	public void Links_open_in_the_browser() {
		Game.Open(1);
		Game.Run("frame");
		Assert.Contains("[browser] https://example.com/game", Game.Run("click Like"));
		Image promo = Game.Get<Image>("Promo");
		Assert.False(promo.enabled);
		// The download completes in the background, so frames run with 10 ms sleeps, up to 500
		// times, until the image turns on.
		for (int i = 0; i < 500 && !promo.enabled; i++) { Game.Run("frame"); Thread.Sleep(10); }
		Assert.True(promo.enabled && Game.Get<Button>("Promo").interactable);
		Assert.Equal(64f, promo.sprite.rect.width);
		Assert.Contains("[browser] market://details?id=com.example.game", Game.Run("click Promo"));
		// A failed download leaves the button hidden and off.
		_promoMissing = true;
		Game.Open(1);
		// A fixed 100 frames give the failing download time to finish before the flag is reset for
		// later tests.
		for (int i = 0; i < 100; i++) { Game.Run("frame"); Thread.Sleep(10); }
		_promoMissing = false;
		Assert.False(Game.Get<Image>("Promo").enabled || Game.Get<Button>("Promo").interactable);
	}

	[Fact]
	public void Store_and_analytics_find_their_managers() {
		Game.Open(1);
		Game.Run("frame");
		PurchaseIABGame store = Game.Get<PurchaseIABGame>("PurchaseIABGame");
		// Both fields are private, so reflection reads them; null means the manager was not found
		// after the first frame.
		foreach (string field in new[] { "_iManager", "_mAnalytics" })
			Assert.NotNull(typeof(PurchaseIABGame).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(store));
	}
}
