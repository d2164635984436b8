// The host's part of the scenes: Unity would load MainMenu and Game from its scene files; here they are built
// from the game's own components with placeholder data (unit stats, costs, clips, sizes). The tests use the
// same builders: Scenes.Register(), then Engine.LoadScene("MainMenu").
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Commands.ShowActive and Commands.FindComponent walk SceneObjects() to reach objects that are
/// inactive, so every object a builder makes goes through New or NewUI and is recorded in `built`,
/// while the trees handed to Prefab are excluded.
/// </summary>
public static class Scenes
{
	// One unit's placeholder data. extra: Priest heal, Ninja assassinate damage, MadBomber explosion radius,
	// Demon fire circle radius.
	public class UnitRow
	{
		/// <summary>
		/// Units holds one row per unit kind; the columns follow the order of the table header
		/// below.
		/// </summary>
		public string name;
		/// <summary>
		/// goldCost goes to the unit prefab and to its pooled slot; onionCost is the price set on
		/// the menu's shop slot.
		/// </summary>
		public int goldCost, onionCost;
		/// <summary>
		/// extra is read only by AddBehaviour's Demon, Priest, Ninja and MadBomber cases; every
		/// other row gives 0.
		/// </summary>
		public float speed, hp, damage, attackSpeed, attackRadius, extra;

		/// <summary>
		/// The arguments are taken in the same order as the table's columns, so a row reads left to
		/// right as name, gold, onion, speed, hp, damage, attack speed, radius, extra.
		/// </summary>
		public UnitRow(string name, int goldCost, int onionCost, float speed, float hp, float damage, float attackSpeed, float attackRadius, float extra)
		{
			this.name = name;
			this.goldCost = goldCost;
			this.onionCost = onionCost;
			this.speed = speed;
			this.hp = hp;
			this.damage = damage;
			this.attackSpeed = attackSpeed;
			this.attackRadius = attackRadius;
			this.extra = extra;
		}
	}

	// Gold costs are at or below what MissionRoutines waits for before it sends them.
	public static readonly UnitRow[] Units = {
		//          name           gold onion speed  hp    damage atkSpd radius extra
		new UnitRow("GoldMiner",    30,  20,  4f,  60f,   5f,  15f,  20f,  0f),
		new UnitRow("Swordsman",    50,  20,  4f, 120f,  15f,  15f,  25f,  0f),
		new UnitRow("Archer",       60,  30,  4f,  80f,  10f,  12f,  90f,  0f),
		new UnitRow("Defender",    100,  40,  3f, 300f,  10f,  12f,  25f,  0f),
		new UnitRow("Pyromancer",  120,  60,  3f, 100f,  30f,  10f, 120f,  0f),
		new UnitRow("Rogue",        75,  40,  6f,  90f,  12f,  20f,  25f,  0f),
		new UnitRow("Necromancer", 120,  60,  3f, 100f,  20f,  10f, 120f,  0f),
		new UnitRow("Skeleton",     30,  30,  4f,  60f,   8f,  15f,  25f,  0f),
		new UnitRow("Priest",      150,  70,  3f, 100f,   5f,  10f,  80f, 20f),
		new UnitRow("Lancer",      210,  80,  6f, 200f,  30f,  12f,  30f,  0f),
		new UnitRow("IceMage",     120,  60,  3f, 100f,  15f,  10f, 120f,  0f),
		new UnitRow("Ninja",       180,  90,  5f, 120f,  20f,  15f, 100f, 40f),
		new UnitRow("MadBomber",   150,  70,  5f,  80f,  40f,  15f,  20f, 50f),
		new UnitRow("Demon",       250, 100,  3f, 300f,  40f,  10f,  40f, 60f),
		new UnitRow("Pikeman",      75,  40,  4f, 150f,  18f,  12f,  35f,  0f),
		new UnitRow("EliteArcher", 150,  80,  4f, 100f,  20f,  15f, 110f,  0f),
		new UnitRow("Axeman",      120,  60,  4f, 150f,  25f,  12f, 100f,  0f),
		new UnitRow("Assassin",    150,  80,  6f, 100f,  35f,  20f,  25f,  0f),
	};

	// The menu's unit slots and the Game scene's unitsP1 / unitsP2 / unitSlotsUI have this length.
	public const int SlotCount = 5;
	/// <summary>
	/// Both bases get this value: BuildGame assigns it to MatchStarter.p1BaseHp and p2BaseHp.
	/// </summary>
	public const float BaseHp = 300f;
	/// <summary>
	/// This is the midpoint of the five lanes, (155 + 315) / 2 = 235; the cameras and both kinds of
	/// base are placed at this y.
	/// </summary>
	public const float LanesCentreY = 235f;	// Constants.base1Y..base5Y = 155..315
	/// <summary>
	/// The index is the field size 0..2, the same index used by FieldNames and by Field(size); for
	/// the Normal field, player 2's gold deposits sit at 464 - 50 = 414.
	/// </summary>
	public static readonly int[] BaseP2X = { 240, 464, 664 };	// Constants.SetMapConstants(0/1/2).baseP2X
	/// <summary>
	/// These names are appended to "Field" and "P2Bases" to give FieldShort, P2BasesNormal and the
	/// other objects.
	/// </summary>
	public static readonly string[] FieldNames = { "Short", "Normal", "Long" };

	public static readonly string[] ProjectileNames = { "Axe", "IceProjectile", "NecroProjectile", "Shuriken", "FireBall" };
	/// <summary>
	/// EtcPool makes one effect prefab per name, 5 copies each, and each effect's single clip
	/// carries the same name.
	/// </summary>
	public static readonly string[] EffectNames = { "HitBase", "NinjaX", "FireCircle", "HealCircle" };
	/// <summary>
	/// EtcPool pools 5 copies of each particle prefab.
	/// </summary>
	public static readonly string[] ParticleNames = { "RogueEvadeParticles", "FireExplosionUnitSize", "BarrelExplosion", "FireCircleParticles" };
	/// <summary>
	/// SoundPool pools these after SoundFunctions.soundNames, 5 copies each, in both scenes.
	/// </summary>
	public static readonly string[] ExtraSoundNames = { "SoundVictory", "SoundDefeat", "SoundBonus" };

	// What the builders made for the current scene (prefab trees marked), so the host can find inactive objects.
	private static readonly List<GameObject> built = new List<GameObject>();
	/// <summary>
	/// Prefab records each prefab root here, and IsPrefab compares an object's root against this
	/// list, so an entire prefab tree is left out of SceneObjects; BeginScene clears it.
	/// </summary>
	private static readonly List<GameObject> prefabRoots = new List<GameObject>();

	/// <summary>
	/// This must run before Engine.LoadScene("MainMenu"), as Program.Main does, because loading
	/// looks up the builder by scene name.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("MainMenu", BuildMainMenu);
		Engine.RegisterScene("Game", BuildGame);
	}

	/// <summary>
	/// A linear search by exact name that returns null when no row matches; BuildMainMenu uses the
	/// result without a null check, so each name Constants.getUnitNameFromNumber gives for
	/// 0..Units.Length-1 must appear in Units.
	/// </summary>
	public static UnitRow FindUnit(string unitName)
	{
		foreach (UnitRow row in Units)
		{
			if (row.name == unitName)
			{
				return row;
			}
		}
		return null;
	}

	// ---------------------------------------------------------------- MainMenu

	public static void BuildMainMenu()
	{
		// BeginScene runs before anything else so the object lists are reset before this scene's
		// objects are added.
		BeginScene();
		// First, so the store is initialised before anything reads it.
		New("CurrencyManager", null).AddComponent<CurrencyManager>();
		New("GameConfig", null).AddComponent<GameConfig>();
		// Each scene builds its own SoundObjectPool, so the menu's sounds do not depend on the
		// Game scene.
		SoundPool();
		Music("MenuMusic", false);

		GameObject menu = New("UnitSlotsMainMenu", null);
		UnitSlotsMainMenu slots = menu.AddComponent<UnitSlotsMainMenu>();
		// Of the twelve canvases, only CanvasMainMenuOptions starts active; the others stay hidden
		// until a menu action shows them.
		slots.canvasConfirm = Canvas("CanvasConfirm", false);
		slots.canvasConfirmPurchase = Canvas("CanvasConfirmPurchase", false);
		slots.canvasAssignUnitsFirst = Canvas("CanvasAssignUnitsFirst", false);
		slots.canvasMainMenuOptions = Canvas("CanvasMainMenuOptions", true);
		slots.canvasMainMenuUnitSlots = Canvas("CanvasMainMenuUnitSlots", false);
		slots.canvasPurchaseUnits = Canvas("CanvasPurchaseUnits", false);
		slots.canvasMissionDetails = Canvas("CanvasMissionDetails", false);
		slots.canvasMissions = Canvas("CanvasMissions", false);
		slots.canvasMultiplayerOptions = Canvas("CanvasMultiplayerOptions", false);
		slots.canvasSearching = Canvas("CanvasSearching", false);
		slots.canvasStore = Canvas("CanvasStore", false);
		slots.canvasGift = Canvas("CanvasGift", false);

		// The shop: one slot per unit, named "Shop" + unit name.
		PurchaseUnitSlot goldMiner = null;
		for (int i = 0; i < Units.Length; i++)
		{
			// The loop covers one index per row of Units, and the row's name comes from the game's
			// number-to-name mapping rather than from the table order.
			string unitName = Constants.getUnitNameFromNumber(i);
			GameObject shopSlot = NewUI("Shop" + unitName, slots.canvasPurchaseUnits.transform);
			shopSlot.AddComponent<Image>().sprite = Resources.Load<Sprite>("UnitIcons/" + unitName);
			PurchaseUnitSlot purchase = shopSlot.AddComponent<PurchaseUnitSlot>();
			purchase.unitName = unitName;
			purchase.onionCost = FindUnit(unitName).onionCost;
			if (unitName == "GoldMiner")
			{
				goldMiner = purchase;
			}
		}
		// The shop begins with the GoldMiner slot selected; this is null if no index maps to
		// "GoldMiner".
		slots.unitSelectedFromShop = goldMiner;

		// The menu's unit slots, "UnitSlot0".."UnitSlot4" (slot i saves "Unit" + i).
		slots.unitSlotImages = new Image[SlotCount];
		// This creates five images, UnitSlot0 through UnitSlot4, in the same order as
		// unitSlotImages.
		for (int i = 0; i < SlotCount; i++)
		{
			slots.unitSlotImages[i] = NewImage("UnitSlot" + i, slots.canvasMainMenuUnitSlots.transform);
		}
		// AssingUnitImage is added to an Image that shares the unit-slot canvas.
		NewImage("AssignUnitImage", slots.canvasMainMenuUnitSlots.transform).gameObject.AddComponent<AssingUnitImage>();

		New("MainMenuButtons", null).AddComponent<MainMenuButtonEventsGeneral>();
		New("BuyOnionsButtons", slots.canvasStore.transform).AddComponent<BuyOnionsButtons>();
		New("MultiplayerButtons", slots.canvasMultiplayerOptions.transform).AddComponent<MultiplayerButtonFunctions>();
		NewText("WinQuantity", slots.canvasMultiplayerOptions.transform).gameObject.AddComponent<WinQuantity>();

		GameObject confirm = NewUI("ConfirmWindow", slots.canvasConfirm.transform);
		ConfirmWindowBuyUnit window = confirm.AddComponent<ConfirmWindowBuyUnit>();
		window.onionAmountText = NewText("OnionCostText", confirm.transform);
		window.unitNameText = NewText("UnitNameText", confirm.transform);
		window.okButton = NewUI("OkButton", confirm.transform);
		window.getMoreCoinsButton = NewUI("GetMoreCoinsButton", confirm.transform);

		Text onions = NewText("OnionAmount", null);
		// OnionAmountText is given the Text on its own object and has no parent, so it sits at the
		// scene root, outside every canvas.
		onions.gameObject.AddComponent<OnionAmountText>().onionAmount = onions;

		// Two pages of missions; each page's button turns to the other one.
		GameObject page1 = NewUI("MissionPage1", slots.canvasMissions.transform);
		GameObject page2 = NewUI("MissionPage2", slots.canvasMissions.transform);
		// Only the first mission page starts visible; MissionSetButton(1, …) places a button on
		// page 1 that turns to page 2, and MissionSetButton(2, …) does the reverse.
		page2.SetActive(false);
		MissionSetButton(1, page1, page2);
		MissionSetButton(2, page2, page1);

		// The splash Image is also parentless, so it stays active whichever canvas is shown.
		NewImage("Splash", null).gameObject.AddComponent<ZenlaLinSplash>();
	}

	/// <summary>
	/// The casts to RectTransform only succeed because both pages were made with NewUI; a page made
	/// with New has a plain Transform, and the cast would throw InvalidCastException.
	/// </summary>
	static void MissionSetButton(int setNumber, GameObject ownPage, GameObject otherPage)
	{
		MissionSetButton button = NewUI("MissionSetButton" + setNumber, ownPage.transform).AddComponent<MissionSetButton>();
		button.setNumber = setNumber;
		button.ownSet = (RectTransform)ownPage.transform;
		button.setToGoTo = (RectTransform)otherPage.transform;
	}

	/// <summary>
	/// The canvas is parentless, and its active flag is set at build time.
	/// </summary>
	static GameObject Canvas(string name, bool active)
	{
		GameObject canvas = NewUI(name, null);
		canvas.SetActive(active);
		return canvas;
	}

	// ---------------------------------------------------------------- Game

	public static void BuildGame()
	{
		// BeginScene clears the record of the previous scene's prefab roots before the Game
		// scene's pools add their own.
		BeginScene();
		// The match; MatchStarter after GameBehaviour and before everything whose Start reads the match.
		GameBehaviour game = New("GameBehaviour", null).AddComponent<GameBehaviour>();
		MatchStarter starter = New("MatchStarter", null).AddComponent<MatchStarter>();
		starter.p1BaseHp = BaseHp;
		starter.p2BaseHp = BaseHp;
		// MissionRoutines is added right after MatchStarter, before the cameras and HUD.
		New("MissionRoutines", null).AddComponent<MissionRoutines>();

		// Cameras: the lanes are on screen; the drag moves the phantom camera.
		GameObject cameraObject = Place(New("MainCamera", null), 0f, LanesCentreY, -10f);
		Camera mainCamera = cameraObject.AddComponent<Camera>();
		GameObject phantom = Place(New("PhantomCamera", null), 0f, LanesCentreY, -10f);
		CameraDragger dragger = New("CameraDragger", null).AddComponent<CameraDragger>();
		dragger.theCamera = cameraObject.transform;
		dragger.thePhantomCamera = phantom.transform;
		CameraSizer sizer = New("CameraSizer", null).AddComponent<CameraSizer>();
		// Only the main camera is sized; sizes are clamped between 480×320 and 960×640 in
		// landscape, and between the swapped 320×480 and 640×960 in portrait.
		sizer.cameras = new Camera[] { mainCamera };
		sizer.minSizeLandscape = new Vector2(480f, 320f);
		sizer.maxSizeLandscape = new Vector2(960f, 640f);
		sizer.minSizePortrait = new Vector2(320f, 480f);
		sizer.maxSizePortrait = new Vector2(640f, 960f);
		sizer.scale = 1f;

		GameObject canvas = NewUI("GameCanvas", null);
		// BuildSpawner also fills game.unitSlotsUI, so it runs before the HUD arrays are assigned.
		BuildSpawner(mainCamera, canvas, game);
		Music("GameplayMusic", true);
		// The surrender button reuses MultiplayerButtonFunctions, the same component the menu puts
		// on MultiplayerButtons.
		New("SurrenderButton", canvas.transform).AddComponent<MultiplayerButtonFunctions>();

		// HUD
		game.p1HPBar = NewImage("P1HPBar", canvas.transform);
		game.p1HPBar.rectTransform.sizeDelta = new Vector2(100f, 10f);
		game.p2HPBar = NewImage("P2HPBar", canvas.transform);
		game.p2HPBar.rectTransform.sizeDelta = new Vector2(100f, 10f);
		game.goldContUI = NewText("GoldText", canvas.transform);
		game.gameTimeUIText = NewText("GameTimeText", canvas.transform);
		game.p1Name = NewText("P1Name", canvas.transform);
		game.p2Name = NewText("P2Name", canvas.transform);
		// unitsP1 and unitsP2 are created with SlotCount empty entries; nothing in this builder
		// fills them.
		game.unitsP1 = new UnitSlot[SlotCount];
		game.unitsP2 = new UnitSlot[SlotCount];

		// End screen, hidden until the match ends.
		game.endBackgroundGO = Hidden(NewImage("EndBackground", canvas.transform).gameObject);
		game.victoryGO = Hidden(NewImage("Victory", canvas.transform).gameObject);
		game.defeatGO = Hidden(NewImage("Defeat", canvas.transform).gameObject);
		game.continueGO = Hidden(NewUI("Continue", canvas.transform));
		game.onionsEarnedGO = Reward("OnionsEarned", canvas, false);
		game.matchWonGO = Reward("MatchWon", canvas, false);
		game.matchLostGO = Reward("MatchLost", canvas, false);
		game.firstWinGO = Reward("FirstWin", canvas, false);
		// Only TimeBonus and HPBonus get a caption Text.
		game.timeBonusGO = Reward("TimeBonus", canvas, true);
		game.HPBonusGO = Reward("HPBonus", canvas, true);
		game.LostConnectionGO = Hidden(NewUI("LostConnection", canvas.transform));
		Image stars = NewImage("Stars", canvas.transform);
		for (int i = 1; i <= 3; i++)
		{
			// The three grey stars stay active themselves, but they are inactive in the hierarchy
			// while their hidden parent is.
			NewImage("Star" + i, stars.transform).color = Color.grey;
		}
		game.starShit = Hidden(stars.gameObject);

		// The field: player 1's base, and per field size the field (gold deposits) and player 2's base.
		Base("Player1Base", null, Constants.baseP1X, true);
		GameObject[] fields = new GameObject[3];
		GameObject[] p2Bases = new GameObject[3];
		for (int size = 0; size < 3; size++)
		{
			fields[size] = Field(size);
			p2Bases[size] = New("P2Bases" + FieldNames[size], null);
			// The three player-2 bases are all named "Player2Base", one under each P2Bases parent;
			// `show active Player2Base` prints true as long as any one of them is active in the
			// hierarchy.
			Base("Player2Base", p2Bases[size].transform, BaseP2X[size], false);
			// The medium field (GameSceneLoader's starting size) is shown until the match picks one.
			fields[size].SetActive(size == 1);
			p2Bases[size].SetActive(size == 1);
		}
		game.fieldShort = fields[0];
		game.fieldNormal = fields[1];
		game.fieldLong = fields[2];
		game.p2BasesShort = p2Bases[0];
		game.p2BasesNormal = p2Bases[1];
		game.p2BasesLong = p2Bases[2];

		EtcPool();
		UnitPool();
		SoundPool();
	}

	/// <summary>
	/// Builds the lane highlights and the five in-game unit slots; index i in each array holds the
	/// button numbered i + 1.
	/// </summary>
	static void BuildSpawner(Camera mainCamera, GameObject canvas, GameBehaviour game)
	{
		GameObject spawnerObject = New("UnitSpawner", null);
		UnitSpawner spawner = spawnerObject.AddComponent<UnitSpawner>();
		spawner.usedCamera = mainCamera;
		Renderer[] lines = new Renderer[5];
		int[] laneY = { Constants.base1Y, Constants.base2Y, Constants.base3Y, Constants.base4Y, Constants.base5Y };
		for (int i = 0; i < 5; i++)
		{
			// LineSelected1 through LineSelected5 sit at their lanes' y under the spawner, with
			// their renderers disabled until a lane is selected.
			lines[i] = Place(New("LineSelected" + (i + 1), spawnerObject.transform), 0f, laneY[i], 0f).AddComponent<Renderer>();
			lines[i].enabled = false;
		}
		spawner.lineSelected1 = lines[0];
		spawner.lineSelected2 = lines[1];
		spawner.lineSelected3 = lines[2];
		spawner.lineSelected4 = lines[3];
		spawner.lineSelected5 = lines[4];
		spawner.unitLineSelector = New("UnitLineSelector", spawnerObject.transform);

		// The in-game unit slots (buttons 1..5), each with its highlight.
		game.unitSlotsUI = new UnitSlot[SlotCount];
		spawner.unitSelectedGraphicArray = new GameObject[SlotCount];
		for (int i = 0; i < SlotCount; i++)
		{
			// Each UnitSlotUI gets an EventTrigger, cooldown, unit and disabled images, a gold
			// Text and a hidden UnitSelected highlight; that highlight is also stored in the
			// spawner's array.
			GameObject slotObject = NewUI("UnitSlotUI" + (i + 1), canvas.transform);
			UnitSlot slot = slotObject.AddComponent<UnitSlot>();
			slot.unitEventTrigger = slotObject.AddComponent<EventTrigger>();
			slot.cooldownImage = NewImage("CooldownImage", slotObject.transform);
			slot.unitImage = NewImage("UnitImage", slotObject.transform);
			slot.goldValueText = NewText("GoldValueText", slotObject.transform);
			slot.disabledImage = NewImage("DisabledImage", slotObject.transform).gameObject;
			game.unitSlotsUI[i] = slot;
			spawner.unitSelectedGraphicArray[i] = Hidden(NewUI("UnitSelected" + (i + 1), slotObject.transform));
		}
	}

	// An end-screen panel with a child Text "AmountOnions" (and a caption Text "Text" for the bonuses).
	static GameObject Reward(string name, GameObject canvas, bool withCaption)
	{
		// The panel is returned hidden; with withCaption, the caption's text is the panel's own
		// name, for example "TimeBonus".
		GameObject panel = NewUI(name, canvas.transform);
		if (withCaption)
		{
			NewText("Text", panel.transform).text = name;
		}
		NewText("AmountOnions", panel.transform);
		return Hidden(panel);
	}

	// A base: as tall as the five lanes (y 135..335), 40 wide, with a door that opens for its own units.
	static GameObject Base(string name, Transform parent, float x, bool player1)
	{
		// The base is centred at y 235, and its collider is 200 tall, so it spans 235 ± 100, which
		// gives the 135..335 range.
		GameObject theBase = Place(New(name, parent), x, LanesCentreY, 0f);
		// The tag and layer depend on the side, which keeps player 1's and player 2's bases apart.
		theBase.tag = player1 ? Constants.player1BaseTag : Constants.player2BaseTag;
		theBase.layer = player1 ? Constants.player1BaseLayer : Constants.player2BaseLayer;
		theBase.AddComponent<BoxCollider>().size = new Vector3(40f, 200f, 10f);
		theBase.AddComponent<tk2dBaseSprite>();
		tk2dSpriteAnimator door = theBase.AddComponent<tk2dSpriteAnimator>();
		// Both door clips are 8-frame once-clips with the same settings.
		door.AddClip("Open", 8, false);
		door.AddClip("Close", 8, false);
		theBase.AddComponent<OpenBaseDoor>();
		return theBase;
	}

	// A field of one size: gold deposits near each side's start (lanes 2 and 4) and a rich one mid-field in lane 3.
	static GameObject Field(int size)
	{
		GameObject field = New("Field" + FieldNames[size], null);
		// The deposits stand 50 units in from each base, for example at baseP1X + 50 and 464 - 50
		// = 414 on the Normal field.
		float p1X = Constants.baseP1X + 50;
		float p2X = BaseP2X[size] - 50;
		GoldDeposit("GoldSediment", field, p1X, Constants.base2Y);
		GoldDeposit("GoldSedimentLarge", field, p1X, Constants.base4Y);
		GoldDeposit("GoldSediment", field, p2X, Constants.base2Y);
		GoldDeposit("GoldSedimentLarge", field, p2X, Constants.base4Y);
		// Dividing by 2f keeps the half when the sum of the two base x values is odd.
		GoldDeposit("GoldSedimentMax", field, (Constants.baseP1X + BaseP2X[size]) / 2f, Constants.base3Y);
		return field;
	}

	static void GoldDeposit(string name, GameObject field, float x, float laneY)
	{
		// Each deposit sits 3 units above its lane's y and has a 16×16 collider on the gold
		// sediment layer.
		GameObject deposit = Place(New(name, field.transform), x, laneY + 3f, 0f);
		deposit.layer = Constants.goldSedimentLayer;
		deposit.AddComponent<BoxCollider>().size = new Vector3(16f, 16f, 10f);
	}

	// ---------------------------------------------------------------- Pools and prefabs

	static void EtcPool()
	{
		// This builds 9 entries: the AddGoldText prefab, the four effects and the four particles,
		// each with 5 copies.
		List<EtcObjectPool.ObjectPoolEntry> entries = new List<EtcObjectPool.ObjectPoolEntry>();
		GameObject goldText = New("AddGoldText", null);
		goldText.AddComponent<Text>();
		goldText.AddComponent<AddGoldTextPooled>();
		entries.Add(Entry(Prefab(goldText), 5));
		foreach (string name in EffectNames)
		{
			entries.Add(Entry(EffectPrefab(name), 5));
		}
		foreach (string name in ParticleNames)
		{
			entries.Add(Entry(ParticlePrefab(name), 5));
		}
		EtcObjectPool pool = New("EtcObjectPool", null).AddComponent<EtcObjectPool>();
		pool.PoolName = "EtcPool";
		pool.Entries = entries.ToArray();
	}

	/// <summary>
	/// There are two entries per row (the unit ×3 and its slot ×1), then the empty slot and five
	/// projectiles, for 18×2 + 1 + 5 = 42 entries.
	/// </summary>
	static void UnitPool()
	{
		List<EtcObjectPool.ObjectPoolEntry> entries = new List<EtcObjectPool.ObjectPoolEntry>();
		foreach (UnitRow row in Units)
		{
			entries.Add(Entry(UnitPrefab(row), 3));
			entries.Add(Entry(SlotPrefab(row.name, row.goldCost), 1));
		}
		// The empty slot prefab is named just "Slot", costs 0, and gets one copy per slot
		// position.
		entries.Add(Entry(SlotPrefab(string.Empty, 0), SlotCount));
		entries.Add(Entry(ProjectilePrefab<AxeProjectileBehaviour>("Axe"), 5));
		entries.Add(Entry(ProjectilePrefab<IceProjectileBehaviour>("IceProjectile"), 5));
		entries.Add(Entry(ProjectilePrefab<NecroProjectileBehaviour>("NecroProjectile"), 5));
		entries.Add(Entry(ProjectilePrefab<ShurikenBehaviour>("Shuriken"), 5));
		entries.Add(Entry(ProjectilePrefab<FireBallBehaviour>("FireBall"), 5));
		UnitObjectPool pool = New("UnitObjectPool", null).AddComponent<UnitObjectPool>();
		pool.PoolName = "UnitPool";
		pool.Entries = entries.ToArray();
	}

	static void SoundPool()
	{
		List<EtcObjectPool.ObjectPoolEntry> entries = new List<EtcObjectPool.ObjectPoolEntry>();
		foreach (string name in SoundFunctions.soundNames)
		{
			entries.Add(Entry(SoundPrefab(name), 5));
		}
		foreach (string name in ExtraSoundNames)
		{
			entries.Add(Entry(SoundPrefab(name), 5));
		}
		SoundObjectPool pool = New("SoundObjectPool", null).AddComponent<SoundObjectPool>();
		pool.PoolName = "SoundPool";
		pool.Entries = entries.ToArray();
	}

	/// <summary>
	/// Wraps a prefab and its copy count in a pool entry.
	/// </summary>
	static EtcObjectPool.ObjectPoolEntry Entry(GameObject prefab, int count)
	{
		EtcObjectPool.ObjectPoolEntry entry = new EtcObjectPool.ObjectPoolEntry();
		entry.Prefab = prefab;
		entry.Count = count;
		return entry;
	}

	// A unit from its row: hurt box, sprite, the six clips, stats, HP bar, minimap dot and its kind's behaviour.
	public static GameObject UnitPrefab(UnitRow row)
	{
		GameObject root = New(row.name, null);
		// Every unit prefab is tagged and layered as player 1's hurt box; no player-2 variant is
		// built here.
		root.tag = Constants.player1HurtBoxTag;
		root.layer = Constants.player1HurtBoxLayer;
		root.AddComponent<BoxCollider>().size = new Vector3(20f, 40f, 10f);
		root.AddComponent<tk2dBaseSprite>();
		tk2dSpriteAnimator animator = root.AddComponent<tk2dSpriteAnimator>();
		// Walking and Attacking loop; ReleasingAttack, Dying, Emerging and Special play once.
		animator.AddClip("Walking", 8, true);
		animator.AddClip("Attacking", 8, true);
		animator.AddClip("ReleasingAttack", 10, false);
		animator.AddClip("Dying", 15, false);
		animator.AddClip("Emerging", 15, false);
		animator.AddClip("Special", 10, false);

		UnitCommonBehaviour unit = root.AddComponent<UnitCommonBehaviour>();
		unit.unitName = row.name;
		unit.goldCost = row.goldCost;
		unit.speed = row.speed;
		unit.hpMax = row.hp;
		// A pooled unit starts at full health because currentHp equals hpMax.
		unit.currentHp = row.hp;
		unit.damage = row.damage;
		unit.attackSpeed = row.attackSpeed;
		// The HP bar sits 25 above the unit's centre, which is 5 above the top of its 40-tall
		// collider.
		GameObject hpBar = Place(New("HpBar", root.transform), 0f, 25f, 0f);
		hpBar.AddComponent<Renderer>();
		hpBar.AddComponent<tk2dBaseSprite>();
		unit.HpBar = hpBar.transform;
		unit.minimapSprite = New("Minimap", root.transform).AddComponent<tk2dBaseSprite>();

		// The kind's behaviour is added before Prefab so the pooled copies carry it.
		AddBehaviour(root, unit, row);
		return Prefab(root);
	}

	/// <summary>
	/// Rows without their own case (Swordsman, Archer, Defender, Skeleton, Lancer, Pikeman,
	/// EliteArcher, Assassin) get the common attack; Rogue gets the common attack plus an evade hit
	/// box.
	/// </summary>
	static void AddBehaviour(GameObject root, UnitCommonBehaviour unit, UnitRow row)
	{
		switch (row.name)
		{
		case "GoldMiner":
			UnitMinerAttackBehaviour miner = root.AddComponent<UnitMinerAttackBehaviour>();
			miner.unit = unit;
			miner.attackRadius = row.attackRadius;
			break;
		case "Pyromancer":
			UnitPyromancerAttackBehaviour pyromancer = root.AddComponent<UnitPyromancerAttackBehaviour>();
			pyromancer.unit = unit;
			pyromancer.attackRadius = row.attackRadius;
			break;
		case "Necromancer":
			UnitNecromancerAttackBehaviour necromancer = root.AddComponent<UnitNecromancerAttackBehaviour>();
			necromancer.unit = unit;
			necromancer.attackRadius = row.attackRadius;
			break;
		case "IceMage":
			UnitIceMageAttackBehaviour iceMage = root.AddComponent<UnitIceMageAttackBehaviour>();
			iceMage.unit = unit;
			iceMage.attackRadius = row.attackRadius;
			break;
		case "Axeman":
			UnitAxemanAttackBehaviour axeman = root.AddComponent<UnitAxemanAttackBehaviour>();
			axeman.unit = unit;
			axeman.attackRadius = row.attackRadius;
			break;
		case "Demon":
			UnitDemonAttackBehaviour demon = root.AddComponent<UnitDemonAttackBehaviour>();
			demon.unit = unit;
			demon.attackRadius = row.attackRadius;
			demon.fireCircleRadius = row.extra;
			break;
		case "Priest":
			UnitPriestHealBehaviour priest = root.AddComponent<UnitPriestHealBehaviour>();
			priest.unit = unit;
			priest.attackRadius = row.attackRadius;
			priest.healValue = row.extra;
			break;
		case "Ninja":
			UnitNinjaBehaviour ninja = root.AddComponent<UnitNinjaBehaviour>();
			ninja.unit = unit;
			ninja.attackRadius = row.attackRadius;
			// The assassinate behaviour lives on a separate hit box child, and the Ninja behaviour
			// holds a reference to it.
			UnitNinjaAssassinateBehaviour assassinate = HitBox(root).AddComponent<UnitNinjaAssassinateBehaviour>();
			assassinate.unit = unit;
			assassinate.assassinateDamage = row.extra;
			ninja.assassinateBehaviour = assassinate;
			break;
		case "Rogue":
			CommonAttack(root, unit, row);
			HitBox(root).AddComponent<UnitRogueEvadeBehaviour>().unit = unit;
			break;
		case "MadBomber":
			UnitSuicideAttackBehaviour bomber = root.AddComponent<UnitSuicideAttackBehaviour>();
			bomber.unit = unit;
			bomber.attackRadius = row.attackRadius;
			bomber.explosionRadius = row.extra;
			break;
		default:
			CommonAttack(root, unit, row);
			break;
		}
	}

	static void CommonAttack(GameObject root, UnitCommonBehaviour unit, UnitRow row)
	{
		UnitCommonAttackBehaviour attack = root.AddComponent<UnitCommonAttackBehaviour>();
		attack.unit = unit;
		attack.attackRadius = row.attackRadius;
	}

	// A child hit box a little wider than the unit (centred: child offsets do not turn with the unit).
	static GameObject HitBox(GameObject root)
	{
		// At 60 wide, the hit box is three times the root's 20-wide collider, while its height
		// stays the same at 40.
		GameObject hitBox = New("HitBox", root.transform);
		hitBox.tag = Constants.player1HitBoxTag;
		hitBox.layer = Constants.player1HitBoxLayer;
		hitBox.AddComponent<BoxCollider>().size = new Vector3(60f, 40f, 10f);
		return hitBox;
	}

	// A unit slot as the pool holds it: "Slot" + unit name ("Slot" for an empty slot).
	public static GameObject SlotPrefab(string unitName, int goldCost)
	{
		// With an empty name the object is named "Slot"; every slot gets the same 60-frame
		// cooldown.
		UnitSlot slot = New("Slot" + unitName, null).AddComponent<UnitSlot>();
		slot.unitName = unitName;
		slot.unitGoldValue = goldCost;
		slot.cooldownFrames = 60;
		return Prefab(slot.gameObject);
	}

	public static GameObject ProjectilePrefab<T>(string name) where T : ProjectileBehaviour
	{
		GameObject projectile = New(name, null);
		projectile.AddComponent<tk2dBaseSprite>();
		projectile.AddComponent<T>();
		return Prefab(projectile);
	}

	// A tk2d effect with one once-clip, back to the pool when it ends.
	public static GameObject EffectPrefab(string name)
	{
		GameObject effect = New(name, null);
		effect.AddComponent<tk2dBaseSprite>();
		// The clip is named after the object and plays 12 frames once;
		// PooledAnimationFXCommonManager is added after the animator.
		effect.AddComponent<tk2dSpriteAnimator>().AddClip(name, 12, false);
		effect.AddComponent<PooledAnimationFXCommonManager>();
		return Prefab(effect);
	}

	public static GameObject ParticlePrefab(string name)
	{
		GameObject particles = New(name, null);
		// Particles and sounds alike last 20 frames.
		particles.AddComponent<ParticleSystem>().durationFrames = 20;
		particles.AddComponent<ParticleSystemCommonManager>();
		return Prefab(particles);
	}

	public static GameObject SoundPrefab(string name)
	{
		GameObject sound = New(name, null);
		sound.AddComponent<AudioSource>().lengthFrames = 20;
		sound.AddComponent<PooledSound>();
		return Prefab(sound);
	}

	static void Music(string name, bool gameplay)
	{
		GameObject music = New(name, null);
		music.AddComponent<AudioSource>().loop = true;
		// The music loops, and gameplayMusic marks which scene's track this is: false for the
		// menu, true for the game.
		music.AddComponent<MusicController>().gameplayMusic = gameplay;
	}

	// ---------------------------------------------------------------- Building blocks

	static void BeginScene()
	{
		// RemoveAll must run before prefabRoots is cleared, because IsPrefab still needs the
		// previous roots to drop their trees; it also removes objects that now compare equal to
		// null, and keeps any that outlived the previous scene.
		built.RemoveAll(delegate(GameObject go) { return go == null || IsPrefab(go); });
		prefabRoots.Clear();
	}

	/// <summary>
	/// New gives a plain Transform, while NewUI adds a RectTransform, which UI parents and the
	/// RectTransform casts need.
	/// </summary>
	static GameObject New(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		return Adopt(go, parent);
	}

	static GameObject NewUI(string name, Transform parent)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		return Adopt(go, parent);
	}

	static GameObject Adopt(GameObject go, Transform parent)
	{
		if (parent != null)
		{
			// SetParent with false keeps the local values, so a later Place positions the object
			// relative to its parent.
			go.transform.SetParent(parent, false);
		}
		// Every object is recorded, including the parts of prefab trees, which SceneObjects
		// filters out later.
		built.Add(go);
		return go;
	}

	static Image NewImage(string name, Transform parent)
	{
		return NewUI(name, parent).AddComponent<Image>();
	}

	static Text NewText(string name, Transform parent)
	{
		return NewUI(name, parent).AddComponent<Text>();
	}

	static GameObject Place(GameObject go, float x, float y, float z)
	{
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static GameObject Prefab(GameObject root)
	{
		// The root is recorded before it is handed to Engine.Prefab, and the caller receives
		// whatever Engine.Prefab returns.
		prefabRoots.Add(root);
		return Engine.Prefab(root);
	}

	static bool IsPrefab(GameObject go)
	{
		// Checking the root means every child of a prefab tree also counts as a prefab.
		return prefabRoots.Contains(go.transform.root.gameObject);
	}

	// The scene objects the builders made that are still there (not prefabs), active or not, in build order.
	public static List<GameObject> SceneObjects()
	{
		// A new list is built on each call, so callers may change it without affecting `built`.
		List<GameObject> found = new List<GameObject>();
		foreach (GameObject go in built)
		{
			if (go != null && !IsPrefab(go))
			{
				found.Add(go);
			}
		}
		return found;
	}
}
