using Soomla.Store;
using UnityEngine;

/// <summary>
/// One unit in the menu's shop: owned units are picked for the slots, others offered for onions.
/// </summary>
public class PurchaseUnitSlot : MonoBehaviour {
  public string unitName;
  public int onionCost;
  public bool purchased;

  void Update(){
    // The three starter units are owned from the start; the others once the store holds their good.
    if(unitName.Equals("GoldMiner") || unitName.Equals("Swordsman") || unitName.Equals("Archer")){
      purchased = true;
    }
    else{
      purchased = StoreInventory.GetItemBalance("unit_" + unitName.ToLower()) > 0;
    }
  }

  public void SelectUnit(){
    SoundFunctions.PlaySelect();
    if(purchased){
      UnitSlotsMainMenu.instance.unitSelectedFromShop = this;
    }
    else{
      UnitSlotsMainMenu.instance.unitToBuy = this;
      UnitSlotsMainMenu.instance.ActivateCanvasConfirm(true);
    }
  }
}
