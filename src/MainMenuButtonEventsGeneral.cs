/*
 * Handles main menu button events by telling UnitSlotsMainMenu which canvases to show or hide. On
 * start it reopens the missions screen after a local PvP mission or the multiplayer screen in
 * online PvP mode. Buying a unit goes through two steps: confirming hides the confirm canvas,
 * shows a purchase canvas, and a coroutine hides that canvas once the unit is marked purchased or
 * a frame limit passes. Other buttons switch screens, give a gift, or load a mission.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;

public class MainMenuButtonEventsGeneral : MonoBehaviour {

  void Start(){
    // A local PvP mode with a non-zero current mission sends the player back to the missions list;
    // online PvP goes to multiplayer options; in any other case the default menu stays.
    if(GameSceneLoader.Instance.CurrentMission != 0 && GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_LOCAL_PVP){
      GoToMissions();
    }
    else if(GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_ONLINE_PVP){
      GoToMultiplayerOptions();
    }
  }

  /// <summary>
  /// Clearing unitToBuy makes BuyOnionsButtons.BuyUnitWithOnions do nothing until another unit is
  /// picked.
  /// </summary>
  public void CancelUnitPurchase(){
    SoundFunctions.PlaySelect();
    UnitSlotsMainMenu.instance.unitToBuy = null;
    UnitSlotsMainMenu.instance.ActivateCanvasConfirm(false);
  }

  public void ConfirmUnitPurchase(){
    SoundFunctions.PlaySelect();
    UnitSlotsMainMenu.instance.ActivateCanvasConfirm(false);
    UnitSlotsMainMenu.instance.ActivateCanvasConfirmPurchase(true);
    StartCoroutine(ConfirmPurchaseCoroutine());
  }

  /// <summary>
  /// Polls once per frame for up to 300 frames and stops early once the selected unit reports
  /// purchased, by forcing the counter to 300. unitToBuy is read every frame, so it has to stay
  /// non-null while this runs, which matters because CancelUnitPurchase and GoToStore set it to
  /// null.
  /// </summary>
  IEnumerator ConfirmPurchaseCoroutine(){
    int currentFrame = 0;
    while(currentFrame < 300){
      yield return null;
      currentFrame++;
      if(UnitSlotsMainMenu.instance.unitToBuy.purchased){
        currentFrame = 300;
      }
    }
    UnitSlotsMainMenu.instance.ActivateCanvasConfirmPurchase(false);
  }

  public void GoToManageUnits(){
    SoundFunctions.PlaySelect();
    UnitSlotsMainMenu.instance.ActivateCanvasAssignUnitsFirst(false);
    UnitSlotsMainMenu.instance.ActivateCanvasMainMenuOptions(false);
    UnitSlotsMainMenu.instance.ActivateCanvasMainMenuUnitSlots(true);
    UnitSlotsMainMenu.instance.ActivateCanvasPurchaseUnits(true);
  }

  public void GoToMissions(){
    SoundFunctions.PlaySelect();
    // If no units are saved, only the assign-units-first canvas is shown and the menu stays where
    // it is; GoToMultiplayerOptions uses the same check.
    if(UnitSlotsMainMenu.instance.CheckIfSavedUnitsEmpty()){
      UnitSlotsMainMenu.instance.ActivateCanvasAssignUnitsFirst(true);
    }
    else{
      UnitSlotsMainMenu.instance.ActivateCanvasMainMenuOptions(false);
      UnitSlotsMainMenu.instance.ActivateCanvasMissionDetails(false);
      UnitSlotsMainMenu.instance.ActivateCanvasMissions(true);
      UnitSlotsMainMenu.instance.ActivateCanvasMainMenuUnitSlots(true);
    }
  }

  public void GoToMissionDetails(){
    SoundFunctions.PlaySelect();
    UnitSlotsMainMenu.instance.ActivateCanvasMainMenuOptions(false);
    UnitSlotsMainMenu.instance.ActivateCanvasMissions(false);
    UnitSlotsMainMenu.instance.ActivateCanvasMissionDetails(true);
    UnitSlotsMainMenu.instance.ActivateCanvasMainMenuUnitSlots(true);
  }

  public void GoToMultiplayerOptions(){
    SoundFunctions.PlaySelect();
    if(UnitSlotsMainMenu.instance.CheckIfSavedUnitsEmpty()){
      UnitSlotsMainMenu.instance.ActivateCanvasAssignUnitsFirst(true);
    }
    else{
      UnitSlotsMainMenu.instance.ActivateCanvasMainMenuOptions(false);
      UnitSlotsMainMenu.instance.ActivateCanvasMultiplayerOptions(true);
      UnitSlotsMainMenu.instance.ActivateCanvasMainMenuUnitSlots(true);
    }
  }

  public void GoToSearching(){
    SoundFunctions.PlaySelect();
    UnitSlotsMainMenu.instance.ActivateCanvasMainMenuOptions(false);
    UnitSlotsMainMenu.instance.ActivateCanvasMultiplayerOptions(false);
    UnitSlotsMainMenu.instance.ActivateCanvasMainMenuUnitSlots(true);
    UnitSlotsMainMenu.instance.ActivateCanvasSearching(true);
  }

  public void GoToStore(){
    SoundFunctions.PlaySelect();
    // Leaving for the store clears the pending unit selection and its confirm window.
    UnitSlotsMainMenu.instance.unitToBuy = null;
    UnitSlotsMainMenu.instance.ActivateCanvasConfirm(false);
    UnitSlotsMainMenu.instance.ActivateCanvasMainMenuOptions(false);
    UnitSlotsMainMenu.instance.ActivateCanvasMainMenuUnitSlots(false);
    UnitSlotsMainMenu.instance.ActivateCanvasPurchaseUnits(false);
    UnitSlotsMainMenu.instance.ActivateCanvasMissions(false);
    UnitSlotsMainMenu.instance.ActivateCanvasMultiplayerOptions(false);
    UnitSlotsMainMenu.instance.ActivateCanvasStore(true);
  }

  /// <summary>
  /// Hides every other main menu canvas before showing the options, so this returns to the root
  /// menu from any screen.
  /// </summary>
  public void GoToMainMenuOptions(){
    SoundFunctions.PlaySelect();
    UnitSlotsMainMenu.instance.ActivateCanvasMainMenuUnitSlots(false);
    UnitSlotsMainMenu.instance.ActivateCanvasPurchaseUnits(false);
    UnitSlotsMainMenu.instance.ActivateCanvasMissions(false);
    UnitSlotsMainMenu.instance.ActivateCanvasMissionDetails(false);
    UnitSlotsMainMenu.instance.ActivateCanvasStore(false);
    UnitSlotsMainMenu.instance.ActivateCanvasMultiplayerOptions(false);
    UnitSlotsMainMenu.instance.ActivateCanvasSearching(false);
    UnitSlotsMainMenu.instance.ActivateCanvasGift(false);
    UnitSlotsMainMenu.instance.ActivateCanvasMainMenuOptions(true);
  }

  public void GoToGift(){
    SoundFunctions.PlaySelect();
    // Each call gives 10 onions through CurrencyManager, which refreshes the cached balance right
    // away.
    UnitSlotsMainMenu.instance.ActivateCanvasGift(true);
    CurrencyManager.instance.GiveOnions(10);
  }

  /// <summary>
  /// The mission number is handed to GameSceneLoader before the details canvas opens, and
  /// PlayMission later loads GameSceneLoader's CurrentMission.
  /// </summary>
  public void LoadMissionDetails(int missionNumber){
    GameSceneLoader.Instance.LoadMissionNumber(missionNumber);
    GoToMissionDetails();
  }

  public void PlayMission(){
    SoundFunctions.PlaySelect();
    GameSceneLoader.Instance.LoadMission(GameSceneLoader.Instance.CurrentMission);
  }
}
