/*
 * Sells onion packs and a no-ads item through the Soomla store, and lets the player trade onions
 * for units. After each pack purchase it reads the "currency_onion" balance back into
 * CurrencyManager. Unit purchases read the unit picked in UnitSlotsMainMenu, give that unit's
 * store item, take its onion cost, then bump a unit counter kept in PlayerPrefs that can unlock
 * achievements. Two bulk methods give every unit, or clear all PlayerPrefs and take back every
 * unit and all onions.
 */
using Soomla.Store;
using UnityEngine;

public class BuyOnionsButtons : MonoBehaviour {

  /// <summary>
  /// The four pack buttons differ only in the pack item; after buying, each copies the store's
  /// current onion balance into CurrencyManager.instance so displays reading currencyAmount match
  /// the store.
  /// </summary>
  public void Buy100Onions(){
    SoundFunctions.PlaySelect();
    StoreInventory.BuyItem(OnionStoreAssets.COIN100_PACK.ItemId);
    VirtualCurrency coin_new = (VirtualCurrency)StoreInfo.GetItemByItemId("currency_onion");
    CurrencyManager.instance.UpdateCurrency(coin_new.GetBalance());
  }

  public void Buy250Onions(){
    SoundFunctions.PlaySelect();
    StoreInventory.BuyItem(OnionStoreAssets.COIN250_PACK.ItemId);
    VirtualCurrency coin_new = (VirtualCurrency)StoreInfo.GetItemByItemId("currency_onion");
    CurrencyManager.instance.UpdateCurrency(coin_new.GetBalance());
  }

  public void Buy500Onions(){
    SoundFunctions.PlaySelect();
    StoreInventory.BuyItem(OnionStoreAssets.COIN500_PACK.ItemId);
    VirtualCurrency coin_new = (VirtualCurrency)StoreInfo.GetItemByItemId("currency_onion");
    CurrencyManager.instance.UpdateCurrency(coin_new.GetBalance());
  }

  public void Buy1000Onions(){
    SoundFunctions.PlaySelect();
    StoreInventory.BuyItem(OnionStoreAssets.COIN1000_PACK.ItemId);
    VirtualCurrency coin_new = (VirtualCurrency)StoreInfo.GetItemByItemId("currency_onion");
    CurrencyManager.instance.UpdateCurrency(coin_new.GetBalance());
  }

  /// <summary>
  /// Unlike the pack buttons, this does not refresh CurrencyManager, since no onion balance is
  /// involved; CurrencyManager.CheckIfRemoveAds reads this item's balance.
  /// </summary>
  public void BuyRemoveAds(){
    SoundFunctions.PlaySelect();
    StoreInventory.BuyItem(OnionStoreAssets.NO_ADS.ItemId);
  }

  /// <summary>
  /// With no unit selected this does nothing, not even the sound. Otherwise the selected slot's
  /// unitName is matched exactly, case included, against fifteen names; a name matching none of
  /// them plays the sound but grants and charges nothing.
  /// </summary>
  public void BuyUnitWithOnions(){
    if(UnitSlotsMainMenu.instance.unitToBuy != null){
      SoundFunctions.PlaySelect();
      if(UnitSlotsMainMenu.instance.unitToBuy.unitName.Equals("Defender")){
        // The unit item is given before onionCost is taken from "currency_onion", and each branch
        // repeats this order; AddUnitQty then counts the new unit.
        StoreInventory.GiveItem(OnionStoreAssets.UNIT_DEFENDER.ItemId, 1);
        VirtualCurrency coin_new = (VirtualCurrency)StoreInfo.GetItemByItemId("currency_onion");
        StoreInventory.TakeItem("currency_onion", UnitSlotsMainMenu.instance.unitToBuy.onionCost);
        AddUnitQty();
      }
      else if(UnitSlotsMainMenu.instance.unitToBuy.unitName.Equals("Rogue")){
        StoreInventory.GiveItem(OnionStoreAssets.UNIT_ROGUE.ItemId, 1);
        VirtualCurrency coin_new = (VirtualCurrency)StoreInfo.GetItemByItemId("currency_onion");
        StoreInventory.TakeItem("currency_onion", UnitSlotsMainMenu.instance.unitToBuy.onionCost);
        AddUnitQty();
      }
      else if(UnitSlotsMainMenu.instance.unitToBuy.unitName.Equals("Pyromancer")){
        StoreInventory.GiveItem(OnionStoreAssets.UNIT_PYROMANCER.ItemId, 1);
        VirtualCurrency coin_new = (VirtualCurrency)StoreInfo.GetItemByItemId("currency_onion");
        StoreInventory.TakeItem("currency_onion", UnitSlotsMainMenu.instance.unitToBuy.onionCost);
        AddUnitQty();
      }
      else if(UnitSlotsMainMenu.instance.unitToBuy.unitName.Equals("Necromancer")){
        StoreInventory.GiveItem(OnionStoreAssets.UNIT_NECROMANCER.ItemId, 1);
        VirtualCurrency coin_new = (VirtualCurrency)StoreInfo.GetItemByItemId("currency_onion");
        StoreInventory.TakeItem("currency_onion", UnitSlotsMainMenu.instance.unitToBuy.onionCost);
        AddUnitQty();
      }
      else if(UnitSlotsMainMenu.instance.unitToBuy.unitName.Equals("IceMage")){
        StoreInventory.GiveItem(OnionStoreAssets.UNIT_ICEMAGE.ItemId, 1);
        VirtualCurrency coin_new = (VirtualCurrency)StoreInfo.GetItemByItemId("currency_onion");
        StoreInventory.TakeItem("currency_onion", UnitSlotsMainMenu.instance.unitToBuy.onionCost);
        AddUnitQty();
      }
      else if(UnitSlotsMainMenu.instance.unitToBuy.unitName.Equals("Priest")){
        StoreInventory.GiveItem(OnionStoreAssets.UNIT_PRIEST.ItemId, 1);
        VirtualCurrency coin_new = (VirtualCurrency)StoreInfo.GetItemByItemId("currency_onion");
        StoreInventory.TakeItem("currency_onion", UnitSlotsMainMenu.instance.unitToBuy.onionCost);
        AddUnitQty();
      }
      else if(UnitSlotsMainMenu.instance.unitToBuy.unitName.Equals("Lancer")){
        StoreInventory.GiveItem(OnionStoreAssets.UNIT_LANCER.ItemId, 1);
        VirtualCurrency coin_new = (VirtualCurrency)StoreInfo.GetItemByItemId("currency_onion");
        StoreInventory.TakeItem("currency_onion", UnitSlotsMainMenu.instance.unitToBuy.onionCost);
        AddUnitQty();
      }
      else if(UnitSlotsMainMenu.instance.unitToBuy.unitName.Equals("Skeleton")){
        StoreInventory.GiveItem(OnionStoreAssets.UNIT_SKELETON.ItemId, 1);
        VirtualCurrency coin_new = (VirtualCurrency)StoreInfo.GetItemByItemId("currency_onion");
        StoreInventory.TakeItem("currency_onion", UnitSlotsMainMenu.instance.unitToBuy.onionCost);
        AddUnitQty();
      }
      else if(UnitSlotsMainMenu.instance.unitToBuy.unitName.Equals("Ninja")){
        StoreInventory.GiveItem(OnionStoreAssets.UNIT_NINJA.ItemId, 1);
        VirtualCurrency coin_new = (VirtualCurrency)StoreInfo.GetItemByItemId("currency_onion");
        StoreInventory.TakeItem("currency_onion", UnitSlotsMainMenu.instance.unitToBuy.onionCost);
        AddUnitQty();
      }
      else if(UnitSlotsMainMenu.instance.unitToBuy.unitName.Equals("MadBomber")){
        StoreInventory.GiveItem(OnionStoreAssets.UNIT_MADBOMBER.ItemId, 1);
        VirtualCurrency coin_new = (VirtualCurrency)StoreInfo.GetItemByItemId("currency_onion");
        StoreInventory.TakeItem("currency_onion", UnitSlotsMainMenu.instance.unitToBuy.onionCost);
        AddUnitQty();
      }
      else if(UnitSlotsMainMenu.instance.unitToBuy.unitName.Equals("Demon")){
        StoreInventory.GiveItem(OnionStoreAssets.UNIT_DEMON.ItemId, 1);
        VirtualCurrency coin_new = (VirtualCurrency)StoreInfo.GetItemByItemId("currency_onion");
        StoreInventory.TakeItem("currency_onion", UnitSlotsMainMenu.instance.unitToBuy.onionCost);
        AddUnitQty();
      }
      else if(UnitSlotsMainMenu.instance.unitToBuy.unitName.Equals("Pikeman")){
        StoreInventory.GiveItem(OnionStoreAssets.UNIT_PIKEMAN.ItemId, 1);
        VirtualCurrency coin_new = (VirtualCurrency)StoreInfo.GetItemByItemId("currency_onion");
        StoreInventory.TakeItem("currency_onion", UnitSlotsMainMenu.instance.unitToBuy.onionCost);
        AddUnitQty();
      }
      else if(UnitSlotsMainMenu.instance.unitToBuy.unitName.Equals("EliteArcher")){
        StoreInventory.GiveItem(OnionStoreAssets.UNIT_ELITEARCHER.ItemId, 1);
        VirtualCurrency coin_new = (VirtualCurrency)StoreInfo.GetItemByItemId("currency_onion");
        StoreInventory.TakeItem("currency_onion", UnitSlotsMainMenu.instance.unitToBuy.onionCost);
        AddUnitQty();
      }
      else if(UnitSlotsMainMenu.instance.unitToBuy.unitName.Equals("Axeman")){
        StoreInventory.GiveItem(OnionStoreAssets.UNIT_AXEMAN.ItemId, 1);
        VirtualCurrency coin_new = (VirtualCurrency)StoreInfo.GetItemByItemId("currency_onion");
        StoreInventory.TakeItem("currency_onion", UnitSlotsMainMenu.instance.unitToBuy.onionCost);
        AddUnitQty();
      }
      else if(UnitSlotsMainMenu.instance.unitToBuy.unitName.Equals("Assassin")){
        StoreInventory.GiveItem(OnionStoreAssets.UNIT_ASSASSIN.ItemId, 1);
        VirtualCurrency coin_new = (VirtualCurrency)StoreInfo.GetItemByItemId("currency_onion");
        StoreInventory.TakeItem("currency_onion", UnitSlotsMainMenu.instance.unitToBuy.onionCost);
        AddUnitQty();
      }
    }
  }

  /// <summary>
  /// Counts owned units in PlayerPrefs "unitQty", which starts at 3 when the key is absent, so the
  /// first purchase stores 4. The checks use ==, so each achievement fires only on the purchase
  /// that lands exactly on 10 or 18. Starting from 3, buying all fifteen units once ends at 3 + 15
  /// = 18.
  /// </summary>
  private void AddUnitQty(){
    PlayerPrefs.SetInt("unitQty", PlayerPrefs.GetInt("unitQty", 3) + 1);
    if(PlayerPrefs.GetInt("unitQty", 3) == 10){
      MultiplayerController.Instance.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_1");
    }
    else if(PlayerPrefs.GetInt("unitQty", 3) == 18){
      MultiplayerController.Instance.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_2");
    }
  }

  /// <summary>
  /// PlayerPrefs.DeleteAll clears every saved key, not just "unitQty", so the unit count falls back
  /// to its default of 3. Each unit item is then reduced by one, and the whole onion balance read
  /// from the store is taken, leaving it at 0.
  /// </summary>
  public void ResetAllUnitPurchases(){
    PlayerPrefs.DeleteAll();
    StoreInventory.TakeItem(OnionStoreAssets.UNIT_DEFENDER.ItemId, 1);
    StoreInventory.TakeItem(OnionStoreAssets.UNIT_ROGUE.ItemId, 1);
    StoreInventory.TakeItem(OnionStoreAssets.UNIT_PYROMANCER.ItemId, 1);
    StoreInventory.TakeItem(OnionStoreAssets.UNIT_NECROMANCER.ItemId, 1);
    StoreInventory.TakeItem(OnionStoreAssets.UNIT_ICEMAGE.ItemId, 1);
    StoreInventory.TakeItem(OnionStoreAssets.UNIT_PRIEST.ItemId, 1);
    StoreInventory.TakeItem(OnionStoreAssets.UNIT_LANCER.ItemId, 1);
    StoreInventory.TakeItem(OnionStoreAssets.UNIT_SKELETON.ItemId, 1);
    StoreInventory.TakeItem(OnionStoreAssets.UNIT_NINJA.ItemId, 1);
    StoreInventory.TakeItem(OnionStoreAssets.UNIT_MADBOMBER.ItemId, 1);
    StoreInventory.TakeItem(OnionStoreAssets.UNIT_DEMON.ItemId, 1);
    StoreInventory.TakeItem(OnionStoreAssets.UNIT_PIKEMAN.ItemId, 1);
    StoreInventory.TakeItem(OnionStoreAssets.UNIT_ELITEARCHER.ItemId, 1);
    StoreInventory.TakeItem(OnionStoreAssets.UNIT_AXEMAN.ItemId, 1);
    StoreInventory.TakeItem(OnionStoreAssets.UNIT_ASSASSIN.ItemId, 1);
    VirtualCurrency coin_new = (VirtualCurrency)StoreInfo.GetItemByItemId("currency_onion");
    StoreInventory.TakeItem("currency_onion", coin_new.GetBalance());
  }

  /// <summary>
  /// Gives one of each of the fifteen unit items without charging onions or changing "unitQty", so
  /// AddUnitQty achievements are not reached this way.
  /// </summary>
  public void BuyAllUnits(){
    StoreInventory.GiveItem(OnionStoreAssets.UNIT_DEFENDER.ItemId, 1);
    StoreInventory.GiveItem(OnionStoreAssets.UNIT_ROGUE.ItemId, 1);
    StoreInventory.GiveItem(OnionStoreAssets.UNIT_PYROMANCER.ItemId, 1);
    StoreInventory.GiveItem(OnionStoreAssets.UNIT_NECROMANCER.ItemId, 1);
    StoreInventory.GiveItem(OnionStoreAssets.UNIT_ICEMAGE.ItemId, 1);
    StoreInventory.GiveItem(OnionStoreAssets.UNIT_PRIEST.ItemId, 1);
    StoreInventory.GiveItem(OnionStoreAssets.UNIT_LANCER.ItemId, 1);
    StoreInventory.GiveItem(OnionStoreAssets.UNIT_SKELETON.ItemId, 1);
    StoreInventory.GiveItem(OnionStoreAssets.UNIT_NINJA.ItemId, 1);
    StoreInventory.GiveItem(OnionStoreAssets.UNIT_MADBOMBER.ItemId, 1);
    StoreInventory.GiveItem(OnionStoreAssets.UNIT_DEMON.ItemId, 1);
    StoreInventory.GiveItem(OnionStoreAssets.UNIT_PIKEMAN.ItemId, 1);
    StoreInventory.GiveItem(OnionStoreAssets.UNIT_ELITEARCHER.ItemId, 1);
    StoreInventory.GiveItem(OnionStoreAssets.UNIT_AXEMAN.ItemId, 1);
    StoreInventory.GiveItem(OnionStoreAssets.UNIT_ASSASSIN.ItemId, 1);
  }
}
