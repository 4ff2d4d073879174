// The scenes and prefabs the game's scripts look up, with their inspector values, built as the
// engine would load them. Art is blank: sprites and sounds carry only their names.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Scenes
{
	/// <summary>
	/// Layer number of the ground; cycles get it as the mask 1 &lt;&lt; 8 = 256.
	/// </summary>
	public const int GroundLayer = 8;
	/// <summary>
	/// The order sets rank (C1 is 1, C11 is 5) and the garage's page order, so the garage's name
	/// and price lists must follow it.
	/// </summary>
	public static readonly string[] cycles = { "C1", "C2", "C3", "C4", "C11" };

	/// <summary>
	/// Main calls this before Engine.Start, so every scene and prefab path below is known before
	/// the first load.
	/// </summary>
	public static void Register()
	{
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("Garage", Garage);
		// Holds only the script that loads the scene named in PlayerPrefs sceneToLoad.
		Engine.AddScene("LoadingScreen", () => Add<LoadingScreen>("LoadingScreen"));
		Engine.AddScene("GS_SP_Hills", () => Race(false));
		// Same track for both; the multiplayer build adds an opponent bike.
		Engine.AddScene("GS_MP_Hills_1", () => Race(true));
		Engine.AddScene("GameResult", () => Make("Canvas_Result"));
		for (int i = 0; i < cycles.Length; i++)
		{
			// Copied into locals because a for loop's variable is shared by all its lambdas:
			// without this, every prefab factory would see i as 5 and index past cycles.
			string id = cycles[i];
			int rank = i + 1;
			Resources.Add("Prefabs/Cycles/Cycle_" + id, () => Cycle(id, rank));
		}
		// AddComponent returns the collider, and .gameObject hands back the coin object.
		Resources.Add("Prefabs/Stages/Pickable Objects/Pickable_Coin", () => Make("Pickable_Coin").AddComponent<CircleCollider2D>().gameObject);
	}

	static GameObject Make(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent);
		// An object made inactive here cannot be reached with GameObject.Find, so scripts must be
		// given it through a field.
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, Transform parent = null) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	// Per part level 1 to 20.
	static List<T> Levels<T>(Func<int, T> value)
	{
		// Gets indices 0 to 19, so level n holds value(n - 1).
		return Enumerable.Range(0, 20).Select(value).ToList();
	}

	static void MainMenu()
	{
		// Its Awake loads the save or the new player's defaults.
		Add<DataManager>("DataManager");
		AudioManager audio = Add<AudioManager>("AudioManager");
		// Source names must match the names passed to playSound, since AudioManager finds sources
		// by object name.
		audio.music = new[] { "BG Music", "In Game BG Music" }.Select(n => Add<AudioSource>(n, audio.transform)).ToArray();
		audio.effects = new[] { "Button Press", "LevelUpFX", "Garage", "Race Start" }.Select(n => Add<AudioSource>(n, audio.transform)).ToArray();

		CyclePartData parts = Add<CyclePartData>("CyclePartData");
		// Level 1 is 60 and level 20 is 60 + 2 × 19 = 98.
		parts.allMaxSpeed = Levels(l => 60f + 2f * l);
		// Integer division steps every four levels: levels 1 to 4 give 3, level 20 gives 3 + 19 /
		// 4 = 7.
		parts.allMaxGear = Levels(l => 3 + l / 4);
		parts.allBreakFroce = Levels(l => 40 + 2 * l);
		parts.allTorque = Levels(l => 100f + 5f * l);
		parts.allStrengthPoint = Levels(l => 8f + 0.5f * l);
		parts.allFlipingFactor = Levels(l => 90f + 5f * l);
		// One material per level, named Wheel 1 to Wheel 20.
		parts.allPhysicsMaterials = Levels(l => new PhysicsMaterial2D("Wheel " + (l + 1)));

		Add<AdsManager>("AdsManager");
		Add<MultiplayerController>("MultiplayerController");
		Add<IAPManager>("IAPManager");

		LeageManager league = Add<LeageManager>("LeaguePanel");
		league.allLeagueName = new[] { "Bronze", "Silver", "Gold", "Platinum", "Diamond", "Legend" };
		league.allImage = league.allLeagueName.Select(n => new Sprite(n)).ToArray();
		league.currentLeage = Add<Image>("LeagesImage", league.transform);
		league.currentLeage.gameObject.AddComponent<Animator>().enabled = false;
		league.leagueName = Add<Text>("Text_LeagueName", league.transform);
		league.leageProgressBar = Add<Image>("Image_Progress", league.transform);
		league.leageChangePartycalSystem = Make("LeagueUpParticles", league.transform, false);
	}

	static void Garage()
	{
		GarageManager garage = Add<GarageManager>("GarageManager");
		// allCycles, cycleNames and cyclePrices are parallel by index: index 4 is C11, Neon, g500.
		garage.allCycles = cycles.ToList();
		garage.cycleNames = new List<string> { "Rookie", "Racer", "Thunder", "Phantom", "Neon" };
		garage.cyclePrices = new List<string> { "c0", "c5000", "g50", "c20000", "g500" };

		Transform canvas = Make("Canvas_Garage").transform;
		garage.coinText = Add<Text>("Text_Coins", canvas);
		garage.gemText = Add<Text>("Text_Gems", canvas);
		garage.matchmakingPanel = Make("Panel_Matchmaking", canvas, false);
		garage.playerOutfits = Make("Panel_Outfits", canvas, false);

		Transform panel = Make("Panel_Bicycle", canvas).transform;
		garage.bicycleGaragePanel = panel.gameObject;
		// One page per cycle under the scroll view, so its _currentPage runs 0 to 4 and lines up
		// with allCycles.
		Transform pages = Add<ScrollSnapRect>("Panel_Content", panel).transform;
		foreach (string id in cycles) Make("Page_" + id, pages);
		string[] partNames = { "Wheels", "Chain", "Brake", "Suspension" };
		// Part order matches DataManager's per-cycle levels: wheels, chain, brake, suspension.
		garage.bicyclePartsText = partNames.Select(n => Add<Text>("Text_Level_" + n, panel)).ToArray();
		garage.bicyclePartsCostText = partNames.Select(n => Add<Text>("Text_Cost_" + n, panel)).ToArray();
		garage.neonCycleName = Add<Text>("Text_CycleName", panel);
		garage.neonStsAvailable = Make("Neon_Available", panel);
		garage.neonStsUnavailable = Make("Neon_Unavailable", panel);
		garage.sellPriceTag = Add<Text>("Text_Price", panel);
		garage.cycleBuyingCurrenceCoin = Make("Icon_Coin", panel);
		garage.cycleBuyingCurrenceGem = Make("Icon_Gem", panel);
		garage.panelLockedItem = Make("Panel_Locked", panel);
		garage.upgreatAll = Make("Button_UpgradeAll", panel);
		garage.ultraUpgreat = Make("Button_UltraUpgrade", panel);

		// The dummy starts inactive, so PlayerManager gets its parts through a field, not by
		// lookup.
		garage.playerDummy = Make("PlayerDummy", canvas, false);
		PlayerManager outfit = Add<PlayerManager>("PlayerManager");
		// Seven parts, in the order of DataManager.playerDressCollection; LoadPlayerOutfit pairs
		// them by index.
		outfit.dummyParts = new[] { "Helmet", "Glasses", "Jersey", "Gloves", "Shorts", "Socks", "Shoes" }.Select(n => Add<SpriteRenderer>(n, garage.playerDummy.transform)).ToArray();
		// Sprites Dress 1 to Dress 7, so dress number n maps to dressSprites[n - 1].
		outfit.dressSprites = Enumerable.Range(1, 7).Select(n => new Sprite("Dress " + n)).ToArray();
	}

	static void Race(bool multiplayer)
	{
		// Named GameManager because Player, RaceStartFlag and AdsManager look it up by that name.
		GameManager gm = Add<GameManager>("GameManager");
		Add<InputManager>("InputManager");

		GameObject player = Make("Player");
		// MultiplayerController finds the rider through this tag.
		player.tag = "Player";
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<HingeJoint2D>();
		player.AddComponent<CircleCollider2D>();
		player.AddComponent<Player>();

		Transform ui = Make("UI_Game").transform;
		// UI_Game/Canvas_Joystick is the path Player.Start looks up.
		Make("Canvas_Joystick", ui);
		Transform popUp = Make("Canvas_PopUpDialog", ui).transform;
		Make("Panel_PlayerDown", popUp, false);
		Make("Panel_PlayerDownMain", popUp, false);
		Make("Panel_Out_Of_Stamina", popUp, false);
		Transform menu = Make("Canvas_InGameMenu", ui).transform;
		gm.toggleGameMusic = Add<Toggle>("Toggle_Music", menu);
		gm.toggleGameAudio = Add<Toggle>("Toggle_Audio", menu);

		GameObject flag = Make("Race_Starting_Point");
		flag.tag = "RaceStartFlag";
		flag.AddComponent<RaceStartFlag>();

		GameObject ground = Make("Ground");
		// Player.OnCollisionEnter2D reacts to the Ground tag; the box is 10000 wide, centred at y
		// -1.5.
		ground.tag = "Ground";
		ground.layer = GroundLayer;
		ground.transform.position = new Vector3(0f, -1.5f, 0f);
		ground.AddComponent<BoxCollider2D>().size = new Vector2(10000f, 1f);

		GameObject cam = Make("Main Camera");
		cam.tag = "MainCamera";
		// Both cameras sit at z -10, in front of the background at z 5.
		cam.transform.position = new Vector3(0f, 0f, -10f);
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraFollow>();
		CameraZoom zoom = cam.AddComponent<CameraZoom>();
		zoom.zoomOut = 8f;
		zoom.zoomIN = 5f;
		zoom.speenRangeForZoom = 10f;
		zoom.zoomIncreseFactor = 2f;
		GameObject backgroundCam = Make("Background Camera");
		backgroundCam.transform.position = new Vector3(0f, 0f, -10f);
		backgroundCam.AddComponent<Camera>();
		backgroundCam.AddComponent<BackgroundFollow>();

		Add<Light>("Directional light");
		Transform sky = Add<DayNightMaker>("Background").transform;
		sky.position = new Vector3(0f, 0f, 5f);
		Add<SpriteRenderer>("Sky_Day", sky);
		Add<SpriteRenderer>("Sky_Night", sky);
		Add<CoinGenerator>("Layer_Coins");

		BotBasic bot = Add<BotBasic>("Bot");
		bot.playerId = "bot";
		bot.playerName = "Bot";
		bot.gameObject.AddComponent<Rigidbody2D>();
		bot.transform.position = new Vector3(-2f, 0f, 0f);
		Add<Text>("Text_Name", Make("Canvas_HeadsUp", bot.transform).transform);
		Add<BotBody>("Rider", bot.transform).parentTransform = bot.transform;
		// Spawn parents the bike under the bot, at its position (-2, 0, 0).
		bot.cc = Spawn(bot.transform);
		bot.cc.isBotRider = true;
		bot.cc.GetComponent<OpCycleControl>().enabled = false;

		if (multiplayer)
		{
			// With no rider, the opponent's bike is a root object at the origin.
			CycleControl opponent = Spawn(null);
			opponent.name = "Opponent";
			opponent.isHumanRider = false;
			opponent.isOponentGhost = true;
			// Matched against a network message's senderId in
			// MultiplayerController.OnRealTimeMessageReceived.
			opponent.GetComponent<OpCycleControl>().playerId = "opponent";
		}
	}

	// A bike for a rider other than the player, under that rider.
	static CycleControl Spawn(Transform rider)
	{
		// Every spawned bike is the C1 prefab, whatever the rider.
		Object prefab = Resources.Load("Prefabs/Cycles/Cycle_C1", typeof(GameObject));
		// A null rider tests false and gives Vector3.zero.
		GameObject bike = (GameObject)Object.Instantiate(prefab, rider ? rider.position : Vector3.zero, Quaternion.identity);
		bike.transform.SetParent(rider);
		return bike.GetComponent<CycleControl>();
	}

	static GameObject Cycle(string id, int rank)
	{
		GameObject root = Make("Cycle_" + id);
		root.AddComponent<CycleLevel>();
		CycleControl cc = root.AddComponent<CycleControl>();
		cc.cycleId = id;
		cc.cycleName = "Cycle " + id;
		cc.rank = rank;
		// Defaults for the player's bike; Race overrides isHumanRider for the opponent.
		cc.isHumanRider = true;
		cc.canRideable = true;
		cc.health = 100f;
		cc.groundLayer = 1 << GroundLayer;
		root.AddComponent<OpCycleControl>();

		GameObject body = Make("Body", root.transform);
		// The root's hinge is connected to the body's Rigidbody2D.
		root.AddComponent<HingeJoint2D>().connectedBody = body.AddComponent<Rigidbody2D>();
		body.AddComponent<BoxCollider2D>();
		cc.wheelJointFront = body.AddComponent<WheelJoint2D>();
		cc.wheelJointBack = body.AddComponent<WheelJoint2D>();
		// Ground checkers sit 0.8 ahead of and behind the body's centre, and 1 below it.
		Make("GroundCheckerFront", body.transform).transform.localPosition = new Vector3(0.8f, -1f, 0f);
		Make("GroundCheckerBack", body.transform).transform.localPosition = new Vector3(-0.8f, -1f, 0f);
		Make("DustTrail", body.transform, false);

		Transform wheels = Make("Wheels", root.transform).transform;
		foreach (string side in new[] { "Front", "Back" })
		{
			GameObject wheel = Make(side, wheels);
			// Front wheel at x 0.8, back at -0.8, both 0.5 below the root.
			wheel.transform.localPosition = new Vector3(side == "Front" ? 0.8f : -0.8f, -0.5f, 0f);
			wheel.AddComponent<Rigidbody2D>();
			wheel.AddComponent<CircleCollider2D>();
			wheel.AddComponent<WheelCollision>();
		}
		// Only the back wheel gets CirlcleRot, found by its object name.
		wheels.Find("Back").gameObject.AddComponent<CirlcleRot>();
		Add<Text>("Text_Name", Make("Canvas_HeadsUp", root.transform).transform);
		return root;
	}
}
