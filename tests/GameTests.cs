using System.Reflection;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets._2D;
using UnityStandardAssets.ImageEffects;
using Xunit;

// Scene 2: the game.
public class GameTests {
	static IGameManager Manager { get { return Game.Get<IGameManager>("GameManager"); } }

	static void Play() { Game.Run("frame", "press Jump", "frame", "release Jump", "frame 2"); }

	[Fact]
	public void Saved_level_and_vehicle_are_spawned_and_swapped() {
		Game.Open(2, "curLevel=1", "curPlayer=1");
		Assert.True(Game.Shown("Level2(Clone)") && Game.Shown("Tractor(Clone)"));
		PlayerPrefs.SetInt("curPose", 3);
		Game.Run("call LevelManager LevelManager.AddLevel 0", "call TransportManager TransportManager.AddCar 0", "frame");
		Assert.True(Game.Shown("Level1(Clone)") && Game.Shown("Car(Clone)"));
		Assert.False(Game.Shown("Level2(Clone)") || Game.Shown("Tractor(Clone)"));
		Assert.Equal(new[] { 0, 0, 0 }, new[] { PlayerPrefs.GetInt("curLevel"), PlayerPrefs.GetInt("curPlayer"), PlayerPrefs.GetInt("curPose") });
	}

	[Fact]
	public void Gas_builds_both_motors_and_starts_play() {
		Game.Open(2);
		Game.Run("frame");
		Rigidbody2D body = Game.Get<Rigidbody2D>("CarBody");
		WheelJoint2D front = Game.Get<WheelJoint2D>("CarWheelF"), back = Game.Get<WheelJoint2D>("CarWheelB");
		Assert.Equal(RigidbodyConstraints2D.FreezePositionX, body.constraints);
		Game.Run("press Jump", "frame");
		Assert.Equal(new[] { -10f, -20f }, new[] { front.motor.motorSpeed, back.motor.motorSpeed });
		Game.Run("frame");
		Assert.Equal(new[] { -40f, -60f }, new[] { front.motor.motorSpeed, back.motor.motorSpeed });
		Assert.True(Manager.play && front.useMotor);
		Assert.Equal(RigidbodyConstraints2D.None, body.constraints);
		Game.Run("release Jump", "frame");
		Assert.False(front.useMotor || back.useMotor);
	}

	[Fact]
	public void Brake_is_fixed_and_nitro_pushes_and_builds_speed() {
		Game.Open(2);
		Game.Run("frame", "press Brake", "frame", "frame", "release Brake");
		WheelJoint2D front = Game.Get<WheelJoint2D>("CarWheelF"), back = Game.Get<WheelJoint2D>("CarWheelB");
		Assert.Equal(new[] { -300f, 80f }, new[] { front.motor.motorSpeed, front.motor.maxMotorTorque });
		Game.Run("press Boom", "frame", "frame");
		// One push of 1000 on mass 10 over a step; 500 a driven wheel and frame up to speedF + 1000.
		Assert.Equal(2f, Game.Get<Rigidbody2D>("CarBody").velocity.x, 3);
		Assert.Equal(new[] { -300f - 500f - 1500f, -300f - 1000f - 2000f }, new[] { front.motor.motorSpeed, back.motor.motorSpeed });
	}

	[Fact]
	public void Pads_pitch_turn_and_airtime() {
		Game.Open(2);
		Game.Run("frame", "trigger CarBody Nitro");
		Rigidbody2D body = Game.Get<Rigidbody2D>("CarBody");
		Assert.Equal(1f, body.velocity.x, 3);
		body.velocity = new Vector2(50f, 0f);
		Game.Run("frame");
		Assert.Equal(1.25f, Game.Get<AudioSource>("CarBody").pitch, 3);
		Game.Run("press Turn", "frame", "release Turn", "frame");
		Assert.Equal(5f, Game.Get<Transform>("CarBody").position.y);
		Play();
		Game.Run("frame 40");
		Assert.Equal(0f, Manager.flyTime);
		Game.Run("press Turn", "frame", "release Turn");
		Assert.Equal(5f, Game.Get<Transform>("CarBody").position.y);
		Game.Run("hit CarChassisF Ground 1", "hit CarChassisB Ground 1", "frame", "frame 40");
		Assert.InRange(Manager.flyTime, 0.25f, 0.35f);
	}

	[Fact]
	public void Finish_banks_the_round_once() {
		Game.Open(2, "totalScore=100");
		Play();
		Manager.scoreUdary = 40;
		Manager.flyTime = 2.5f;
		Game.Run("trigger CarBody Finish", "trigger CarBody Finish", "frame");
		Assert.Equal(142, PlayerPrefs.GetInt("totalScore"));
		Assert.Equal("42", Game.Get<Text>("CurrentScore").text);
		Assert.False(Game.Get<Camera2DFollow>("Camera").enabled);
		Assert.True(Game.Get<AudioSource>("CarBody").mute);
		// A vehicle with no engine sound finishes too.
		Game.Open(2);
		Object.Destroy(Game.Get<TransportManager>("TransportManager").transport[0].GetComponentInChildren<AudioSource>());
		Game.Run("frame", "call TransportManager TransportManager.AddCar 0");
		Play();
		Assert.DoesNotContain("[error]", Game.Run("trigger CarBody Finish", "frame"));
		Assert.True(Manager.finish);
	}

	[Fact]
	public void Flame_shows_while_boom_is_held() {
		Game.Open(2);
		Game.Run("frame", "press Boom", "frame");
		Assert.True(Game.Shown("Flame"));
		Game.Run("release Boom", "frame");
		Assert.False(Game.Shown("Flame"));
	}

	[Fact]
	public void Computer_car_drives_itself() {
		Game.Open(2);
		Game.Run("frame");
		Assert.Equal(new[] { 10f, 20f }, new[] { Game.Get<WheelJoint2D>("AiWheelF").motor.motorSpeed, Game.Get<WheelJoint2D>("AiWheelB").motor.motorSpeed });
		Game.Run("trigger AiBody Nitro");
		Assert.Equal(0.1f, Game.Get<Rigidbody2D>("AiBody").velocity.x, 3);
		Game.Run("trigger AiBody Finish");
		Assert.False(Game.Get<Camera2DFollow>("Camera").enabled);
	}

	[Fact]
	public void A_hard_hit_breaks_the_vehicle_and_drops_the_rider() {
		Game.Open(2);
		Game.Run("frame", "hit CarChassisF Ground 5");
		Assert.True(Game.Get<ChassisConnect>("CarChassisF")._onGround);
		Assert.False(Game.Get<Chassis>("CarChassisF")._detach);
		Game.Run("frame");
		Assert.False(Game.Get<ChassisConnect>("CarChassisF")._onGround);
		Game.Run("hit CarChassisF Saw 5", "frame");
		foreach (Chassis part in Host.Find("Car(Clone)").GetComponentsInChildren<Chassis>()) Assert.True(part._detach);
		Assert.False(Game.Get<FixedJoint2D>("CarChassisB").enabled || Game.Get<WheelJoint2D>("CarWheelF").enabled);
		Assert.True(Game.Shown("Smoke(Clone)"));
		Enemy rider = Game.Get<Enemy>("CarRider");
		Assert.False(rider.hang || Game.Get<FixedJoint2D>("CarRider/Hand_r").enabled);
		Assert.Null(rider.transform.parent);
		Assert.Contains("collision ignored", Game.Run("hit CarChassisF Saw 5"));
	}

	[Fact]
	public void Stickmen_are_placed_at_a_touch_after_a_cool_down() {
		Game.Open(2);
		Game.Run("frame", "touch 500 240", "press Create", "frame", "release Create");
		Assert.False(Game.Shown("Stickman1(Clone)") || Game.Shown("StickPanel"));
		Play();
		Assert.True(Game.Shown("StickPanel") && Game.Shown("Hand") && Game.Shown("HintText"));
		Assert.False(Game.Shown("Stick2"));
		Game.Run("call CreateStickman CreateStickman.ChangeStick 1", "press Create", "frame", "frame", "release Create");
		Assert.Equal(2.08f, Game.Get<Transform>("Stickman2(Clone)").position.x, 2);
		Assert.InRange(Game.Get<PlayerSettings>("GameController")._skin, 1, 5);
		Assert.Equal(0.02f, Game.Get<Image>("Fill1").fillAmount, 3);
		Assert.Single(Host.State(null).FindAll(line => line.StartsWith("Stickman2(Clone) ")));
		Game.Run("frame 300");
		Assert.False(Game.Shown("Stickman2(Clone)"));
	}

	[Fact]
	public void A_hero_skin_colours_the_parts() {
		Game.Open(2);
		Play();
		Game.Run("call CreateStickman CreateStickman.ChangeStick 1", "touch 400 240", "press Create", "frame", "release Create");
		PlayerSettings settings = Game.Get<PlayerSettings>("GameController");
		settings._skin = 2;
		Game.Run("frame");
		Assert.Equal("spider_face", Game.Get<SpriteRenderer>("Stickman2(Clone)/Head").sprite.name);
		Assert.Equal(settings._spiderColor, Game.Get<SpriteRenderer>("Stickman2(Clone)/spine1").color);
		Assert.Equal(settings._spiderColor2, Game.Get<SpriteRenderer>("Stickman2(Clone)/Hand_l2").color);
		Assert.Equal(settings._spiderPans, Game.Get<SpriteRenderer>("Stickman2(Clone)/Hand_l").color);
	}

	[Fact]
	public void A_heavy_hit_wakes_scores_shows_bones_and_slows_time_once() {
		Game.Open(2, "Blood=1");
		Play();
		Game.Run("hit CarRider/spine2 Saw 100");
		Assert.False(Game.Get<Rigidbody2D>("CarRider/Head").isKinematic || Game.Get<Animator>("CarRider").enabled);
		Assert.Equal(new[] { 2, 2 }, new[] { Manager.scoreUdary, Manager.scorePerelomy });
		Assert.True(Game.Shown("CarRider/spine2/bone") && Game.Shown("Dust(Clone)") && Game.Shown("Blood(Clone)"));
		Assert.Equal(0.3f, Time.timeScale);
		Game.Run("frame 100");
		Assert.Equal(1f, Time.timeScale);
		Game.Run("hit CarRider/foot_r Saw 100");
		Assert.Equal(1f, Time.timeScale);
		Game.Run("hit CarRider/Head Saw 5");
		Assert.Equal(new[] { 4, 4 }, new[] { Manager.scoreUdary, Manager.scorePerelomy });
		Assert.False(Game.Shown("CarRider/Head/bone"));
	}

	[Fact]
	public void Level_8_scores_fractures_by_its_own_rule() {
		Game.Open(2, "curLevel=7");
		Play();
		Game.Run("hit CarRider/spine2 Saw 100");
		Assert.Equal(new[] { 16, 402 }, new[] { Manager.scoreUdary, Manager.scorePerelomy });
	}

	[Fact]
	public void A_hit_over_15_tears_a_part_off_and_over_2_drops_the_rider() {
		Game.Open(2);
		Play();
		Game.Run("hit CarRider/Hand_r Saw 15");
		Assert.True(Game.Get<Enemy>("CarRider").hang);
		Game.Run("hit CarRider/Hand_l Saw 30");
		Assert.False(Game.Get<Enemy>("CarRider").hang);
		Assert.NotNull(Game.Get<HingeJoint2D>("CarRider/Hand_l"));
		Game.Run("hit CarRider/foot_r Saw 160", "frame");
		Assert.Null(Game.Get<HingeJoint2D>("CarRider/foot_r"));
		Assert.Equal(1, Manager.scoreBodyParts);
		Assert.False(Game.Shown("Blood(Clone)"));
		Game.Run("frame 320");
		Assert.False(Game.Shown("CarRider/foot_r"));
	}

	[Fact]
	public void Oil_sets_a_part_on_fire() {
		Game.Open(2);
		Game.Run("frame", "trigger CarRider/Hand_r Oil", "trigger CarRider/spine2 Oil");
		Assert.True(Game.Shown("CarRider/Hand_r/StickFire(Clone)"));
		Assert.False(Game.Shown("CarRider/spine2/StickFire(Clone)"));
	}

	[Fact]
	public void Scores_are_grouped_by_three_digits() {
		Game.Open(2, "totalScore=1234567");
		Play();
		Manager.scoreUdary = 123456;
		Game.Run("trigger CarBody Finish", "frame");
		Assert.Equal("1 358 023", Game.Get<Text>("TotalScore").text);
		Assert.Equal("123 456", Game.Get<Text>("CurrentScore").text);
	}

	[Fact]
	public void The_fire_button_shoots_along_the_car() {
		Game.Open(2, "curPlayer=1");
		Game.Run("frame");
		Assert.False(Game.Shown("Fire"));
		Play();
		Game.Get<Transform>("TractorBody").rotation = Quaternion.AngleAxis(90f, Vector3.forward);
		Game.Run("click Fire", "frame");
		Vector3 at = Game.Get<Transform>("Bullet(Clone)").position;
		Assert.Equal(new[] { 0f, 10f }, new[] { (float)System.Math.Round(at.x, 3), at.y });
		Game.Run("hit Bullet(Clone) TractorBody 1", "frame");
		Assert.False(Game.Shown("Explosion(Clone)"));
		Game.Run("hit Bullet(Clone) Saw 1", "frame");
		Assert.True(Game.Shown("Explosion(Clone)"));
		Assert.False(Game.Shown("Bullet(Clone)"));
		Game.Run("frame 80", "click Fire", "frame", "trigger Bullet(Clone) TractorRider/Head", "frame");
		Assert.True(Game.Shown("Explosion(Clone)") && !Game.Shown("Bullet(Clone)"));
	}

	[Fact]
	public void Ground_gets_a_collider_along_its_outline() {
		Game.Open(2);
		Game.Run("frame", "frame");
		GameObject ground = Host.Find("Ground");
		PolygonCollider2D collider = ground.GetComponent<PolygonCollider2D>();
		Assert.Equal(new[] { "Concrete", "11", "ground" }, new[] { ground.tag, ground.layer.ToString(), collider.sharedMaterial.name });
		Assert.Equal(new[] { 0f, 10f, 20f, 20f, 10f, 0f }, System.Array.ConvertAll(collider.GetPath(0), p => p.x));
		// Two separate pieces give two paths.
		GameObject pieces = new GameObject("Pieces");
		pieces.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { new Vector3(0f, 0f), new Vector3(1f, 0f), new Vector3(0f, 1f), new Vector3(5f, 0f), new Vector3(6f, 0f), new Vector3(5f, 1f) }, triangles = new[] { 0, 1, 2, 3, 4, 5 } };
		pieces.AddComponent<ColliderCreator>();
		Game.Run("frame");
		PolygonCollider2D two = pieces.GetComponent<PolygonCollider2D>();
		Assert.Equal(2, two.pathCount);
		Assert.Equal(new[] { 5f, 6f, 5f }, System.Array.ConvertAll(two.GetPath(1), p => p.x));
	}

	[Fact]
	public void Wheel_dust_follows_the_ground_contact() {
		Game.Open(2);
		Game.Run("frame", "frame");
		Game.Get<Transform>("CarWheelF").position = new Vector3(2f, 1f, 0f);
		Game.Get<Transform>("CarWheelB").position = new Vector3(4f, 1f, 0f);
		Game.Run("hit CarWheelF Ground 10", "hit CarWheelB Saw 1", "frame");
		FieldInfo emitter = typeof(WheelEffects).GetField("go", BindingFlags.Instance | BindingFlags.NonPublic);
		GameObject front = (GameObject)emitter.GetValue(Game.Get<WheelEffects>("CarWheelF")), back = (GameObject)emitter.GetValue(Game.Get<WheelEffects>("CarWheelB"));
		Assert.Equal(2f, front.transform.position.x);
		Assert.Equal(5f, front.GetComponent<ParticleSystem>().main.simulationSpeed, 3);
		Assert.Equal(0f, back.transform.position.x);
	}

	[Fact]
	public void Screen_fades_and_respawn() {
		Game.Open(2);
		VignetteAndChromaticAberration vignette = Game.Get<VignetteAndChromaticAberration>("Camera");
		Game.Run("frame");
		Assert.Equal(1f, vignette.intensity);
		Game.Run("frame 12");
		Assert.Equal(0.15f, vignette.intensity);
		Game.Run("call Camera CamEffect.RestartLevel", "frame 12");
		Assert.Equal(1f, vignette.intensity);
		Game.Run("call Camera CamEffect.PlayScreenBlack RespawnPoint");
		float darkest = 0f;
		for (int i = 0; i < 25; i++) { Game.Run("frame"); darkest = System.Math.Max(darkest, Game.Get<Image>("Black").color.a); }
		Assert.InRange(darkest, 0.9f, 1f);
		Assert.Equal(new[] { 5f, 3f }, new[] { Game.Get<Transform>("CarBody").position.x, Game.Get<Transform>("CarBody").position.y });
		Game.Run("call Camera CamEffect.PlayLevel 1", "frame 12");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Game_menu() {
		Game.Open(2);
		Game.Run("frame");
		Assert.Contains("[sound] click", Game.Run("call GameMenu GameMenu.PlayClickSound"));
		Game.Run("call GameMenu GameMenu.ResumeGame true");
		Assert.Equal(0f, Time.timeScale);
		Game.Run("call GameMenu GameMenu.ResumeGame false");
		Assert.Equal(1f, Time.timeScale);
		Game.Run("call GameMenu GameMenu.RestartGame", "frame");
		Assert.Equal(2, Application.loadedLevel);
		Game.Run("call GameMenu GameMenu.BackMenu", "frame");
		Assert.Equal(1, Application.loadedLevel);
		Game.Restart(2);
		Assert.Contains("[quit]", Game.Run("call GameMenu GameMenu.ExitGame"));
	}

	[Fact]
	public void A_finished_video_pays_500() {
		Game.Open(2, "totalScore=100");
		Game.Run("frame");
		Assert.Equal("1", Game.Get<Text>("VehicleBadge/Count").text);
		string output = Game.Run("click Rewarded");
		Assert.Contains("[analytics] Ads / Rewarded video", output);
		Assert.Equal(600, PlayerPrefs.GetInt("totalScore"));
		Assert.Equal("2", Game.Get<Text>("VehicleBadge/Count").text);
		Assert.True(Game.Shown("RewardText"));
		Game.Run("call RewardText TextRewVideo.HideGO");
		Assert.False(Game.Shown("RewardText"));
		Play();
		Assert.False(Game.Shown("Rewarded"));
	}

	[Fact]
	public void No_video_is_shown_before_one_is_loaded() {
		Game.Open(2, "totalScore=100");
		Appodeal.setRewardedVideoCallbacks(null);
		Assert.DoesNotContain("[ad]", Game.Run("click Rewarded"));
		Assert.Equal(100, PlayerPrefs.GetInt("totalScore"));
	}

	[Fact]
	public void First_time_hint() {
		Game.Open(2);
		Play();
		Assert.False(Game.Shown("Gas"));
		Game.Run("call Hand HandHelper.AddStick", "frame");
		Assert.Equal(3f, Game.Get<Transform>("Stickman1(Clone)").position.x);
		Game.Run("call Hand HandHelper.HideHelper");
		Assert.Equal(1, PlayerPrefs.GetInt("helper"));
		Assert.True(Game.Shown("Gas"));
		Assert.False(Game.Shown("Hand") || Game.Shown("HintText"));
		Game.Restart(2);
		Play();
		Assert.False(Game.Shown("Hand") || Game.Shown("HintText"));
		Assert.True(Game.Shown("Gas"));
		Camera camera = Game.Get<Camera>("Camera");
		Assert.Equal(new[] { 640f, 240f }, new[] { HandHelper.WorldToScreenPoint(camera, new Vector3(5f, 0f, 0f)).x, HandHelper.WorldToScreenPoint(camera, new Vector3(5f, 0f, 0f)).y });
		Assert.Equal(5f, HandHelper.WorldToScreenPoint(null, new Vector3(5f, 0f, 0f)).x);
	}
}
