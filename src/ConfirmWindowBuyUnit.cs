/*
 * Keeps the buy-unit confirm window in step with the unit picked in UnitSlotsMainMenu, polling
 * every frame. It shows the unit's name and onion cost, and shows either the OK button or the
 * get-more-coins button depending on whether CurrencyManager's cached balance covers the cost.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmWindowBuyUnit : MonoBehaviour {
  public Text onionAmountText;
  public Text unitNameText;
  public PurchaseUnitSlot purchaseUnitSlot;
  public GameObject okButton;
  public GameObject getMoreCoinsButton;

  void Update() {
    // Texts are rewritten only when a different non-null slot is selected; when the selection is
    // cleared, the last slot stays and its buttons keep updating.
    if(UnitSlotsMainMenu.instance.unitToBuy != null && purchaseUnitSlot != UnitSlotsMainMenu.instance.unitToBuy){
      purchaseUnitSlot = UnitSlotsMainMenu.instance.unitToBuy;
      onionAmountText.text = purchaseUnitSlot.onionCost.ToString();
      unitNameText.text = purchaseUnitSlot.unitName;
    }
    if(purchaseUnitSlot != null){
      // A balance equal to the cost counts as enough, so OK is shown. The activeSelf checks call
      // SetActive only when a button actually needs to change state.
      if(CurrencyManager.instance.currencyAmount < purchaseUnitSlot.onionCost){
        if(okButton.activeSelf){
          okButton.SetActive(false);
        }
        if(!getMoreCoinsButton.activeSelf){
          getMoreCoinsButton.SetActive(true);
        }
      }
      else{
        if(!okButton.activeSelf){
          okButton.SetActive(true);
        }
        if(getMoreCoinsButton.activeSelf){
          getMoreCoinsButton.SetActive(false);
        }
      }
    }
  }
}
