using System.Collections.Generic;
using UnityEngine;
using Xunit;

// UnitSpawner, UnitSlot, CameraDragger and the base doors in a live campaign match.
public class ControlsTests
{
	// Screen y (x 640) of each lane 1..5 through the match camera, and two points outside every lane.
	static readonly float[] LaneY = { 160f, 240f, 320f, 400f, 480f };
	static readonly float[] OutsideY = { 40f, 700f };

	// Mission 1 with Swordsman and Archer in slots 1 and 2 (slots 3..5 empty), the computer kept out.
	static GameBehaviour Campaign()
	{
		World.Campaign();
		GameBehaviour game = World.Get<GameBehaviour>();
		game.currentGoldP1 = 1000;
		Engine.Step();
		return game;
	}

	static void Mouse(float y)
	{
		Input.mousePosition = new Vector3(640f, y, 0f);
	}

	static List<UnitCommonBehaviour> Placed()
	{
		List<UnitCommonBehaviour> found = new List<UnitCommonBehaviour>();
		foreach (UnitCommonBehaviour unit in Object.FindObjectsOfType<UnitCommonBehaviour>())
		{
			if (unit.isActive)
			{
				found.Add(unit);
			}
		}
		return found;
	}

	// The one unit placed since `before`.
	static UnitCommonBehaviour NewUnit(List<UnitCommonBehaviour> before)
	{
		List<UnitCommonBehaviour> now = Placed();
		now.RemoveAll(delegate(UnitCommonBehaviour u) { return before.Contains(u); });
		return Assert.Single(now);
	}

	[Fact]
	public void SpawnUnitPlacesSlotUnitOnLaneUnderMousePaysAndStartsCooldown()
	{
		GameBehaviour game = Campaign();
		UnitSpawner spawner = World.Get<UnitSpawner>();
		for (int lane = 1; lane <= 5; lane++)
		{
			List<UnitCommonBehaviour> before = Placed();
			int gold = game.currentGoldP1;
			game.unitsP1[0].cooldownFramesCont = 0;
			Mouse(LaneY[lane - 1]);
			spawner.SpawnUnit(1);
			UnitCommonBehaviour unit = NewUnit(before);
			Assert.Equal("Swordsman", unit.unitName);
			Assert.Equal(lane, unit.line);
			Assert.True(unit.isPlayer1);
			Assert.Equal(gold - 50, game.currentGoldP1);
			Assert.Equal(60f, game.unitsP1[0].cooldownFramesCont);
		}
		foreach (float y in OutsideY)
		{
			List<UnitCommonBehaviour> before = Placed();
			int gold = game.currentGoldP1;
			Mouse(y);
			spawner.SpawnUnit(2);
			Assert.Equal(before.Count, Placed().Count);
			Assert.Equal(gold, game.currentGoldP1);
			Assert.Equal(0f, game.unitsP1[1].cooldownFramesCont);
		}
	}

	[Fact]
	public void SelectThenTapLaneSpawnsAndSecondTapOrMissCancels()
	{
		GameBehaviour game = Campaign();
		UnitSpawner spawner = World.Get<UnitSpawner>();

		spawner.SelectUnitByClick(2);
		World.Frames(1);
		Assert.True(World.Active("UnitSelected2") && World.Active("UnitLineSelector"));
		Assert.True(spawner.lineSelected1.enabled && spawner.lineSelected5.enabled);
		List<UnitCommonBehaviour> before = Placed();
		Mouse(LaneY[3]);
		spawner.SpawnSelectedUnitOnLineClick();
		UnitCommonBehaviour archer = NewUnit(before);
		Assert.Equal("Archer", archer.unitName);
		Assert.Equal(4, archer.line);
		Assert.Equal(1000 - 60, game.currentGoldP1);
		Assert.Equal(60f, game.unitsP1[1].cooldownFramesCont);
		Assert.False(World.Active("UnitSelected2") || World.Active("UnitLineSelector"));

		// A second tap on the same slot cancels (a third selects afresh): the lane tap places nothing.
		before = Placed();
		int swordsmen = World.Pooled(UnitObjectPool.instance, "Swordsman");
		spawner.SelectUnitByClick(1);
		spawner.SelectUnitByClick(1);
		Assert.False(World.Active("UnitSelected1") || spawner.lineSelected1.enabled);
		spawner.SelectUnitByClick(1);
		Assert.True(World.Active("UnitSelected1"));
		spawner.SelectUnitByClick(1);
		spawner.SpawnSelectedUnitOnLineClick();
		// A tap outside every lane cancels too: a later lane tap places nothing.
		spawner.SelectUnitByClick(1);
		Mouse(OutsideY[1]);
		spawner.SpawnSelectedUnitOnLineClick();
		Mouse(LaneY[2]);
		spawner.SpawnSelectedUnitOnLineClick();
		World.Frames(1);
		Assert.Equal(before.Count, Placed().Count);
		Assert.Equal(0f, game.unitsP1[0].cooldownFramesCont);
		Assert.False(World.Active("UnitLineSelector"));
		Assert.Equal(swordsmen, World.Pooled(UnitObjectPool.instance, "Swordsman"));

		// Switching slots, then a drag spawn, puts back each unit taken at selection.
		World.Frames(60);
		int archers = World.Pooled(UnitObjectPool.instance, "Archer");
		spawner.SelectUnitByClick(1);
		spawner.SelectUnitByClick(2);
		spawner.SpawnUnit(1);
		Assert.Equal(swordsmen - 1, World.Pooled(UnitObjectPool.instance, "Swordsman"));
		Assert.Equal(archers, World.Pooled(UnitObjectPool.instance, "Archer"));
	}

	[Fact]
	public void SelectLineLightsOnlyTheLaneUnderTheMouse()
	{
		Campaign();
		UnitSpawner spawner = World.Get<UnitSpawner>();
		Renderer[] lines = { spawner.lineSelected1, spawner.lineSelected2, spawner.lineSelected3, spawner.lineSelected4, spawner.lineSelected5 };
		for (int lane = 1; lane <= 5; lane++)
		{
			Mouse(LaneY[lane - 1]);
			spawner.SelectLine();
			for (int i = 0; i < 5; i++)
			{
				Assert.Equal(i == lane - 1, lines[i].enabled);
			}
		}
		Mouse(OutsideY[0]);
		spawner.SelectLine();
		Assert.DoesNotContain(true, System.Array.ConvertAll(lines, delegate(Renderer r) { return r.enabled; }));
	}

	[Fact]
	public void UnitSlotShowsUnitFillsCooldownAndDisablesWhenUnusable()
	{
		GameBehaviour game = Campaign();
		UnitSlot slot = game.unitSlotsUI[0];
		UnitSlot empty = game.unitSlotsUI[2];
		Assert.Equal("UnitIcons/Swordsman", slot.unitImage.sprite.name);
		Assert.Equal("50", slot.goldValueText.text);
		Assert.True(slot.unitEventTrigger.enabled);
		Assert.False(slot.disabledImage.activeSelf);
		Assert.Equal("UnitIcons/emptyUnit", empty.unitImage.sprite.name);
		Assert.False(empty.unitEventTrigger.enabled);
		Assert.True(empty.disabledImage.activeSelf);

		// On cooldown: disabled, and the cooldown image empties as the 60 frames run down.
		Mouse(LaneY[2]);
		World.Get<UnitSpawner>().SpawnUnit(1);
		World.Frames(1);
		Assert.False(slot.unitEventTrigger.enabled);
		Assert.True(slot.disabledImage.activeSelf);
		float fill = slot.cooldownImage.fillAmount;
		Assert.InRange(fill, 0.9f, 1f);
		World.Frames(30);
		Assert.InRange(slot.cooldownImage.fillAmount, 0.4f, 0.6f);
		Assert.False(slot.unitEventTrigger.enabled);
		World.Frames(31);
		Assert.True(slot.unitEventTrigger.enabled);
		Assert.False(slot.disabledImage.activeSelf);

		// Gold short of the cost: disabled until there is enough again.
		game.currentGoldP1 = 10;
		World.Frames(1);
		Assert.False(slot.unitEventTrigger.enabled);
		Assert.True(slot.disabledImage.activeSelf);
		game.currentGoldP1 = 50;
		World.Frames(1);
		Assert.True(slot.unitEventTrigger.enabled);
	}

	// A touch at the centre, the finger moved to screen x, the drag read once (or on `frames` frames in a row).
	static void Swipe(CameraDragger dragger, float x, int frames)
	{
		Input.mousePosition = new Vector3(640f, 360f, 0f);
		dragger.SetInitialTouch();
		Input.mousePosition = new Vector3(x, 360f, 0f);
		for (int i = 0; i < frames; i++)
		{
			dragger.DragCamera();
			World.Frames(1);
		}
	}

	[Fact]
	public void CameraDragMovesViewWithinTheMap()
	{
		Campaign();
		CameraDragger dragger = World.Get<CameraDragger>();
		Transform view = dragger.theCamera;
		float start = view.position.x;
		// 64 pixels left is 32 world units of the 640-wide view; the camera moves twice that, right, and the view follows.
		Swipe(dragger, 576f, 1);
		Assert.Equal(start + 64f, dragger.thePhantomCamera.position.x);
		World.Frames(60);
		Assert.InRange(view.position.x, start + 63f, start + 65f);
		Swipe(dragger, 576f, 1);
		World.Frames(60);
		Assert.InRange(view.position.x, start + 127f, start + 129f);

		Swipe(dragger, 0f, 1);
		World.Frames(60);
		Assert.InRange(view.position.x, Constants.maxCameraX - 1f, Constants.maxCameraX);
		Swipe(dragger, 1280f, 1);
		World.Frames(60);
		Assert.InRange(view.position.x, Constants.minCameraX, Constants.minCameraX + 1f);

		// Read again at the same mouse while the view moves: it settles between the touch and the target.
		float touch = view.position.x;
		Swipe(dragger, 576f, 10);
		float settled = view.position.x;
		Assert.InRange(settled, touch + 1f, touch + 63f);
		dragger.DragCamera();
		World.Frames(1);
		Assert.InRange(view.position.x, settled - 0.5f, settled + 0.5f);
	}

	[Fact]
	public void BaseDoorOpensForOwnUnitsAndClosesBehindThem()
	{
		Campaign();
		tk2dSpriteAnimator door = GameObject.Find("Player1Base").GetComponent<tk2dSpriteAnimator>();

		// An enemy unit at the door does not open it.
		UnitCommonBehaviour enemy = UnitObjectPool.instance.GetObjectForType("Swordsman", false).GetComponent<UnitCommonBehaviour>();
		enemy.ActivateInPlace(3, false, Constants.baseP1X);
		World.Frames(2);
		Assert.False(door.IsPlaying("Open"));
		enemy.transform.position = new Vector3(300f, 240f, 0f);

		UnitCommonBehaviour own = UnitObjectPool.instance.GetObjectForType("Swordsman", false).GetComponent<UnitCommonBehaviour>();
		own.ActivateInPlace(3, true, Constants.baseP1X);
		World.Frames(2);
		Assert.True(door.IsPlaying("Open"));
		own.transform.position = new Vector3(0f, 240f, 0f);
		World.Frames(2);
		Assert.True(door.IsPlaying("Close"));
	}
}
