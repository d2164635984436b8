/*
 * Shows and saves which unit sits in each main-menu slot, and turns the menu's canvases on and
 * off. Awake publishes the instance so PurchaseUnitSlot can store its picks here. Start shows each
 * slot's saved unit. AssignUnitToSlot then saves and shows the unit picked in the shop.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu's canvases, the unit chosen in the shop and the saved unit slots ("Unit"+i).
/// </summary>
public class UnitSlotsMainMenu : MonoBehaviour {
  /// <summary>
  /// Set in Awake; PurchaseUnitSlot.SelectUnit stores unitToBuy or unitSelectedFromShop through it.
  /// </summary>
  public static UnitSlotsMainMenu instance;

  public GameObject canvasConfirm, canvasConfirmPurchase, canvasAssignUnitsFirst, canvasMainMenuOptions;
  public GameObject canvasMainMenuUnitSlots, canvasPurchaseUnits, canvasMissionDetails, canvasMissions;
  public GameObject canvasMultiplayerOptions, canvasSearching, canvasStore, canvasGift;
  public PurchaseUnitSlot unitToBuy;
  public PurchaseUnitSlot unitSelectedFromShop;
  public bool loggedIn;
  /// <summary>
  /// The slot count is this array's length; slot i is saved under the key "Unit"+i.
  /// </summary>
  public Image[] unitSlotImages;

  void Awake(){
    instance = this;
  }

  void Start(){
    for(int i = 0; i < unitSlotImages.Length; i++){
      // A slot with nothing saved reads as an empty name and shows the emptyUnit icon.
      ShowUnitIcon(i, PlayerPrefs.GetString("Unit" + i, string.Empty));
    }
  }

  public bool CheckIfSavedUnitsEmpty(){
    for(int i = 0; i < unitSlotImages.Length; i++){
      // Returns false at the first saved name; e.g. with three slots and only "Unit1" = "Archer",
      // it stops at i = 1.
      if(!PlayerPrefs.GetString("Unit" + i, string.Empty).Equals(string.Empty)){
        return false;
      }
    }
    return true;
  }

  public void AssignUnitToSlot(int slot){
    SoundFunctions.PlaySelect();
    // Uses the unit that SelectUnit stored, which it does only for an owned unit; any earlier name
    // in this slot is replaced.
    PlayerPrefs.SetString("Unit" + slot, unitSelectedFromShop.unitName);
    ShowUnitIcon(slot, unitSelectedFromShop.unitName);
  }

  void ShowUnitIcon(int slot, string unitName){
    if(!unitName.Equals(string.Empty)){
      // Each unit needs a sprite named exactly after it under UnitIcons in Resources.
      unitSlotImages[slot].sprite = Resources.Load<Sprite>("UnitIcons/" + unitName);
    }
    else{
      unitSlotImages[slot].sprite = Resources.Load<Sprite>("UnitIcons/emptyUnit");
    }
  }

  public void ActivateCanvasConfirm(bool active){
    canvasConfirm.SetActive(active);
  }

  public void ActivateCanvasConfirmPurchase(bool active){
    canvasConfirmPurchase.SetActive(active);
  }

  public void ActivateCanvasAssignUnitsFirst(bool active){
    canvasAssignUnitsFirst.SetActive(active);
  }

  public void ActivateCanvasMainMenuOptions(bool active){
    canvasMainMenuOptions.SetActive(active);
  }

  public void ActivateCanvasMainMenuUnitSlots(bool active){
    canvasMainMenuUnitSlots.SetActive(active);
  }

  public void ActivateCanvasPurchaseUnits(bool active){
    canvasPurchaseUnits.SetActive(active);
  }

  public void ActivateCanvasMissionDetails(bool active){
    canvasMissionDetails.SetActive(active);
  }

  public void ActivateCanvasMissions(bool active){
    canvasMissions.SetActive(active);
  }

  public void ActivateCanvasMultiplayerOptions(bool active){
    canvasMultiplayerOptions.SetActive(active);
  }

  public void ActivateCanvasSearching(bool active){
    canvasSearching.SetActive(active);
  }

  public void ActivateCanvasStore(bool active){
    canvasStore.SetActive(active);
  }

  public void ActivateCanvasGift(bool active){
    canvasGift.SetActive(active);
  }
}
