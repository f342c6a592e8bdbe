// What the engine's scene files would hold for build indices 0 (start), 1 (main menu) and 2 (game):
// objects, components, field values, UI events, prefabs, and blank placeholder sprites and clips.
using System;
using System.Reflection;
using AppodealAds.Unity.Common;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets._2D;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds each scene in code. Objects passed through Prefab are kept out of Player.roots so they
/// act as templates.
/// </summary>
public static class Scenes {
	/// <summary>
	/// The order matters: index 0 and 1 (Head, spine1) get no hinge in Stickman, and _partSprites
	/// and the fat sprites line up with it by index.
	/// </summary>
	static readonly string[] _parts = { "Head", "spine1", "spine2", "Hand_r", "Hand_l", "Hand_r2", "Hand_l2", "foot_r", "foot_l", "foot_low", "foot_low2" };
	/// <summary>
	/// Game fills this before it calls Stickman or Vehicle, both of which read it.
	/// </summary>
	static Sprite[] _partSprites;

	/// <summary>
	/// Any index other than 0, 1 or 2 builds nothing.
	/// </summary>
	public static void Build(int scene) {
		if (scene == 0) Start();
		if (scene == 1) Menu();
		if (scene == 2) Game();
	}

	static GameObject Go(string name, GameObject parent = null, string tag = "Untagged", int layer = 0) {
		GameObject g = new GameObject(name) { tag = tag, layer = layer };
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	static T Add<T>(GameObject g) where T : Component, new() { return g.AddComponent<T>(); }

	// A private serialized field, as the editor sets it.
	static void Set(object c, string field, object value) {
		// Only private and protected instance fields are found. If the name is wrong, GetField
		// returns null and SetValue throws a NullReferenceException.
		c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(c, value);
	}

	// Prefabs are kept out of the scene.
	static GameObject Prefab(GameObject g) {
		// Its children stay attached, so the whole subtree leaves Find and State.
		Player.roots.Remove(g);
		return g;
	}

	static Sprite Sp(string name) {
		// The texture is a blank 1×1. The name is what State prints for images and sprites.
		Sprite s = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), Vector2.zero);
		s.name = name;
		return s;
	}

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static GameObject Btn(string name, GameObject parent, Action click) {
		GameObject g = Go(name, parent);
		// The image's sprite takes the button's name. A null click adds no listener, so callers
		// wire their own handler.
		Add<Image>(g).sprite = Sp(name);
		Button button = Add<Button>(g);
		if (click != null) button.onClick.AddListener(click);
		return g;
	}

	static Text Txt(string name, GameObject parent = null) { return Add<Text>(Go(name, parent)); }

	/// <summary>
	/// An object with a "Count" text child.
	/// </summary>
	static GameObject Badge(string name) {
		GameObject g = Go(name);
		Txt("Count", g);
		return g;
	}

	static void Start() {
		Add<PreLoader>(Go("PreLoader"));
		lvlButton play = Add<lvlButton>(Btn("Play", null, null));
		// The listener is added after the script, so the handler is that script's own LoadLevel.
		play.GetComponent<Button>().onClick.AddListener(play.LoadLevel);
	}

	static void Menu() {
		MainMenu menu = Add<MainMenu>(Go("MainMenu"));
		Add<AudioSource>(menu.gameObject);
		menu._sfxClick = Clip("click");
		menu._txtScore = Txt("Score");
		SoundOptions sound = Add<SoundOptions>(Btn("Sound", null, null));
		sound.GetComponent<Button>().onClick.AddListener(sound.ChangeSound);
		// The Image on the Sound button itself, which Btn added.
		sound.img = sound.GetComponent<Image>();
		sound._spOn = Sp("sound_on");
		sound._spOff = Sp("sound_off");
		// The menu's controller gets colours but no Fatman, faces or dead parts; only Game adds
		// those.
		Controller();
		// There are eight prices: index i is the price of level i+1. The same array goes to both
		// the shop and PushLevel.
		int[] prices = { 0, 300, 600, 1000, 1500, 2000, 3000, 5000 };
		// The index passed is zero-based, so the "Level3" button calls NewGame(2).
		Shop("level", prices, n => menu.NewGame(n));
		PushLevel push = Add<PushLevel>(Go("PushLevel"));
		push._push = Badge("LevelBadge");
		push.price = prices;
		Add<LocalizationManager>(Go("LocalizationManager"));
		foreach (string key in new[] { "play", "levels", "vehicles", "sound", "exit" }) {
			LocaleString label = Add<LocaleString>(Go("Label_" + key));
			label.Key = key;
			// Each label gets its own "Text" child.
			Txt("Text", label.gameObject);
		}
		LinkButton like = Add<LinkButton>(Btn("Like", null, null));
		like.GetComponent<Button>().onClick.AddListener(like.OnClick);
		like.URL = "https://example.com/game";
		UrlButton promo = Add<UrlButton>(Btn("Promo", null, null));
		promo.GetComponent<Button>().onClick.AddListener(promo.OpenUrl);
		Add<PurchaseIABGame>(Go("PurchaseIABGame"));
		Add<Analytics>(Go("Analytics"));
	}

	static GameController Controller() {
		GameController gc = Add<GameController>(Go("GameController"));
		// GameController and PlayerSettings share one object, and Game looks PlayerSettings up
		// there.
		PlayerSettings ps = Add<PlayerSettings>(gc.gameObject);
		// The colour values stand in for what the editor would hold.
		ps._maleColor = new Color(1f, 0.8f, 0.6f);
		ps._hulkColor = new Color(0.3f, 0.7f, 0.2f); ps._hulkColor2 = new Color(0.2f, 0.6f, 0.1f); ps._hulkPans = new Color(0.4f, 0.1f, 0.5f);
		ps._spiderColor = new Color(0.9f, 0.1f, 0.1f); ps._spiderColor2 = new Color(0.8f, 0f, 0f); ps._spiderPans = new Color(0.1f, 0.2f, 0.8f);
		ps._ironColor = new Color(0.7f, 0.1f, 0.1f); ps._ironColor2 = new Color(0.6f, 0f, 0f); ps._ironPans = new Color(0.9f, 0.8f, 0.2f);
		ps._capColor = new Color(0.1f, 0.2f, 0.7f); ps._capColor2 = new Color(0f, 0.1f, 0.6f); ps._capPans = new Color(0.8f, 0.1f, 0.1f);
		ps._deadColor = new Color(0.8f, 0f, 0f); ps._deadColor2 = new Color(0.7f, 0f, 0f); ps._deadPans = new Color(0.1f, 0.1f, 0.1f);
		return gc;
	}

	// The shared buy panel, and one opening button a price, each with its ButtonLevel "keyN".
	static void Shop(string key, int[] prices, Action<int> open) {
		BuyLevel buy = Add<BuyLevel>(Go("Shop"));
		Add<AudioSource>(buy.gameObject);
		buy._clip = Clip("buy");
		buy._panelBuy = Go("PanelBuy");
		buy._okBuy = Btn("OK", buy._panelBuy, null).GetComponent<Button>();
		buy._noBuy = Btn("No", buy._panelBuy, buy.ButtonNo).GetComponent<Button>();
		// The panel is hidden only after its OK and No buttons are built under it.
		buy._panelBuy.SetActive(false);
		for (int i = 0; i < prices.Length; i++) {
			// A fresh copy each pass, so every button's lambda keeps its own index instead of the
			// loop's last value.
			int n = i;
			// For key "level" and i = 0 this gives "Level1". Its buy button becomes "BuyLevel1",
			// with Name "level1".
			string name = char.ToUpper(key[0]) + key.Substring(1) + (i + 1);
			// The inner Btn is the opening button; the buy button is made as its child.
			ButtonLevel item = Add<ButtonLevel>(Btn("Buy" + name, Btn(name, null, () => open(n)), null));
			item.GetComponent<Button>().onClick.AddListener(item.ConfirmBuy);
			item.Name = key + (i + 1);
			item.price = prices[i];
			Txt("Price", item.gameObject);
			Add<Animator>(item.gameObject);
		}
	}

	static void Game() {
		// The camera sits at z -10 and is tagged MainCamera.
		GameObject cam = Go("Camera", null, "MainCamera");
		cam.transform.position = new Vector3(0f, 0f, -10f);
		Add<Camera>(cam);
		Add<VignetteAndChromaticAberration>(cam);
		Add<Camera2DFollow>(cam);
		Image black = Add<Image>(Go("Black"));
		// A fully transparent black overlay, handed to CamEffect.
		black.color = new Color(0f, 0f, 0f, 0f);
		Add<CamEffect>(cam)._black = black;

		// This must run before Stickman and Vehicle below, which read _partSprites.
		_partSprites = Array.ConvertAll(_parts, Sp);
		GameController gc = Controller();
		PlayerSettings ps = gc.GetComponent<PlayerSettings>();
		ps._fatman = Add<Fatman>(gc.gameObject);
		ps._fatman._sprites = _partSprites;
		// Fat sprites share the same index as _sprites, which Fatman.ChangeSprite needs to swap
		// them.
		ps._fatman._fatSprites = Array.ConvertAll(_parts, p => Sp(p + "_fat"));
		ps._hulkFace = Sp("hulk_face"); ps._spiderFace = Sp("spider_face"); ps._ironFace = Sp("iron_face"); ps._capFace = Sp("cap_face"); ps._deadFace = Sp("dead_face");
		ps._deadHand = Prefab(Go("DeadHand"));
		Add<SpriteRenderer>(ps._deadHand).sprite = Sp("dead_hand");
		ps._deadFoot = Prefab(Go("DeadFoot"));
		Add<SpriteRenderer>(ps._deadFoot).sprite = Sp("dead_foot");

		IGameManager im = Add<IGameManager>(Go("GameManager"));
		im._btnFire = Btn("Fire", null, im.Fire);
		im._scoreTable = Go("ScoreTable");
		// The current-score text sits under the score table.
		Add<ScoreTotal>(Txt("CurrentScore", im._scoreTable).gameObject).isCurrentScore = true;

		EffectManager em = Add<EffectManager>(Go("EffectManager"));
		em._blood = Prefab(Go("Blood"));
		em._dust = Prefab(Go("Dust"));
		em._smoke = Prefab(Go("Smoke"));
		em._stickFire = Prefab(Go("StickFire"));
		em._vechicleFair = Prefab(Go("VehicleFire"));
		em._hitFire = Prefab(Go("HitFire"));
		em._explosion = Prefab(Go("Explosion"));
		em._bullet = Prefab(Go("Bullet"));
		Add<Rigidbody2D>(em._bullet);
		Add<BoxCollider2D>(em._bullet);
		// The bullet prefab gets a body, a collider and a speed of 500.
		Add<Bullet>(em._bullet).speed = 500f;

		// One dust prefab is shared by every wheel of every level and vehicle.
		GameObject wheelDust = Prefab(Go("WheelDust"));
		Add<ParticleSystem>(wheelDust);
		LevelManager lm = Add<LevelManager>(Go("LevelManager"));
		// Eight levels, one for each of the eight menu prices.
		lm.levels = new GameObject[8];
		for (int i = 0; i < 8; i++) lm.levels[i] = Level("Level" + (i + 1), wheelDust);
		TransportManager tm = Add<TransportManager>(Go("TransportManager"));
		// Index 0 is the Car, with nitro, and index 1 is the Tractor, with fire, matching the
		// vehicle prices {0, 500} below.
		tm.transport = new[] { Vehicle("Car", true, false, wheelDust), Vehicle("Tractor", false, true, wheelDust) };

		CreateStickman cs = Add<CreateStickman>(Go("CreateStickman"));
		cs.panel = Go("StickPanel");
		cs.goStick = new GameObject[5];
		cs._buttons = new Button[5];
		cs._images = new Image[5];
		for (int i = 0; i < 5; i++) {
			int n = i;
			// Stickman1 is plain and Stickman2 to Stickman5 are heroes.
			cs.goStick[i] = Stickman("Stickman" + (i + 1), i > 0);
			GameObject icon = Btn("Stick" + (i + 1), cs.panel, () => cs.ChangeStick(n));
			cs._buttons[i] = icon.GetComponent<Button>();
			// Each icon gets a "Fill" child image.
			cs._images[i] = Add<Image>(Go("Fill" + (i + 1), icon));
		}
		HandHelper hand = Add<HandHelper>(Go("Hand"));
		hand.transform.position = new Vector3(3f, 1f, 0f);
		cs.handler = hand.gameObject;
		// The chained assignment gives CreateStickman and HandHelper the same hint object.
		cs.textHelper = hand.text = Txt("HintText").gameObject;
		hand.gaz = Btn("Gas", null, null);
		// The stick panel, the hand and the hint all start hidden.
		cs.panel.SetActive(false);
		cs.handler.SetActive(false);
		cs.textHelper.SetActive(false);

		GameMenu menu = Add<GameMenu>(Go("GameMenu"));
		Add<AudioSource>(menu.gameObject);
		menu._sfxClick = Clip("click");
		Add<ScoreTotal>(Txt("TotalScore").gameObject);
		RewardedBtn rewarded = Add<RewardedBtn>(Btn("Rewarded", null, null));
		rewarded.GetComponent<Button>().onClick.AddListener(rewarded.ShowRewarded_video);
		rewarded._txt_rewarded = Txt("RewardText").gameObject;
		Add<TextRewVideo>(rewarded._txt_rewarded);
		rewarded._txt_rewarded.SetActive(false);
		int[] prices = { 0, 500 };
		Shop("vehicle", prices, n => tm.AddCar(n));
		PushVehicle push = Add<PushVehicle>(Go("PushVehicle"));
		push._push = Badge("VehicleBadge");
		push.price = prices;
		Add<RespawnMenu>(Go("RespawnMenu"));
		// Only a position; the object has no components.
		Go("RespawnPoint").transform.position = new Vector3(5f, 3f, 0f);
		Add<GoogleAnalyticsV3>(Go("GoogleAnalytics"));
	}

	// Ground as two quads: the outline runs (0,0) (10,1) (20,0) down to y -5.
	static GameObject Level(string name, GameObject wheelDust) {
		GameObject level = Prefab(Go(name));
		Add<Terrain2D>(level)._mat = new PhysicsMaterial2D { name = "ground" };
		// One triangle: (0,0), (20,0), (0,10).
		Add<MeshFilter>(Go("Background", level)).mesh = new Mesh { vertices = new[] { new Vector3(0f, 0f), new Vector3(20f, 0f), new Vector3(0f, 10f) }, triangles = new[] { 0, 1, 2 } };
		Add<MeshFilter>(Go("Ground", level)).mesh = new Mesh {
			vertices = new[] { new Vector3(0f, 0f), new Vector3(10f, 1f), new Vector3(20f, 0f), new Vector3(0f, -5f), new Vector3(10f, -5f), new Vector3(20f, -5f) },
			triangles = new[] { 0, 1, 4, 0, 4, 3, 1, 2, 5, 1, 5, 4 }
		};
		// Each child's name equals its tag. Only the Nitro pad gets a Nitro script, with speed 50.
		foreach (string tag in new[] { "Finish", "Nitro", "Oil", "Saw" }) {
			GameObject g = Go(tag, level, tag);
			Add<BoxCollider2D>(g);
			if (tag == "Nitro") Add<Nitro>(g).speed = 50f;
		}
		// The AI car and its parts are on layer 9, the same as player vehicles; stickmen are on
		// 13.
		GameObject ai = Go("AiCar", level, "Untagged", 9);
		GameObject body = Go("AiBody", ai, "Untagged", 9);
		Add<Rigidbody2D>(body).mass = 10f;
		Add<BoxCollider2D>(body);
		carControllerAi car = Add<carControllerAi>(body);
		car.speedF = 1000f; car.stepSpeed = 10f; car.torqueF = 100f;
		// The wheels are siblings of the body under AiCar, not its children.
		car.frontwheel = Wheel("AiWheelF", ai, wheelDust);
		car.backwheel = Wheel("AiWheelB", ai, wheelDust);
		return level;
	}

	static WheelJoint2D Wheel(string name, GameObject vehicle, GameObject wheelDust) {
		GameObject g = Go(name, vehicle, "Untagged", 9);
		Add<Rigidbody2D>(g);
		Add<BoxCollider2D>(g);
		Add<WheelEffects>(g).pref = wheelDust;
		Add<Chassis>(g);
		// The joint's connected body is not set here.
		return Add<WheelJoint2D>(g);
	}

	static GameObject Vehicle(string name, bool nitro, bool fire, GameObject wheelDust) {
		GameObject vehicle = Prefab(Go(name, null, "Untagged", 9));
		// Only the body carries the "Player" tag; the root and the wheels are untagged.
		GameObject body = Go(name + "Body", vehicle, "Player", 9);
		Add<Rigidbody2D>(body).mass = 10f;
		Add<BoxCollider2D>(body);
		Add<AudioSource>(body);
		carController car = Add<carController>(body);
		car.speedF = 1000f; car.speedB = 300f; car.torqueF = 100f; car.torqueB = 80f; car.stepSpeed = 10f;
		car.isNitro = nitro;
		car.isFire = fire;
		car.frontwheel = Wheel(name + "WheelF", vehicle, wheelDust);
		car.backwheel = Wheel(name + "WheelB", vehicle, wheelDust);
		// Two chassis pieces, each with a FixedJoint2D and _chassis set.
		foreach (string part in new[] { "ChassisF", "ChassisB" }) {
			GameObject g = Go(name + part, vehicle, "Untagged", 9);
			Add<Rigidbody2D>(g);
			Add<BoxCollider2D>(g);
			Add<FixedJoint2D>(g);
			Add<Chassis>(g)._chassis = true;
			Add<ChassisConnect>(g);
		}
		// The private _nitro is set to a "Flame" child of the body.
		Set(Add<CarNitro>(body), "_nitro", Go("Flame", body));
		GameObject rider = Stickman(name + "Rider", false);
		// Stickman has already taken the rider out of the roots, so it lives only under the
		// vehicle.
		rider.transform.parent = vehicle.transform;
		rider.GetComponent<Enemy>().hang = true;
		foreach (Body hand in rider.GetComponentsInChildren<Body>())
			if (hand.gameObject.name.StartsWith("Hand")) Add<FixedJoint2D>(hand.gameObject);
		return vehicle;
	}

	static GameObject Stickman(string name, bool hero) {
		GameObject man = Prefab(Go(name, null, "Character", 13));
		Add<Enemy>(man).is_super_hero = hero;
		Add<Animator>(man);
		for (int i = 0; i < _parts.Length; i++) {
			GameObject part = Go(_parts[i], man, "Character", 13);
			Add<SpriteRenderer>(part).sprite = _partSprites[i];
			Rigidbody2D body = Add<Rigidbody2D>(part);
			body.mass = 0.1f;
			// Each part stays kinematic until Enemy.WakeUpEnemy(false).
			body.isKinematic = true;
			Add<BoxCollider2D>(part);
			// From spine2 on, every part gets a hinge limited to ±30°; Head and spine1 get none.
			if (i > 1) Add<HingeJoint2D>(part).limits = new JointAngleLimits2D { min = -30f, max = 30f };
			Body script = Add<Body>(part);
			GameObject bone = Go("bone", part);
			Add<SpriteRenderer>(bone).sprite = Sp("bone");
			Set(script, "_bone", bone);
			// This is true only for Hand_l, Hand_l2 and foot_l; foot_low and foot_low2 count as
			// right.
			Set(script, "_leftBody", _parts[i].StartsWith("Hand_l") || _parts[i] == "foot_l");
		}
		return man;
	}
}
