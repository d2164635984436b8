/*
 * Keeps one persistent copy of the player's onion balance for the UI, mirrored from the Soomla
 * store. The first instance survives scene loads, starts the store with OnionStoreAssets and
 * restores transactions; any later copy destroys itself. While no game is in progress it re-reads
 * the balance every 31 frames.
 */
using Soomla.Store;
using UnityEngine;

public class CurrencyManager : MonoBehaviour {
  public int currencyAmount;
  int currentFrame;

  public static CurrencyManager instance{
    get; private set;
  }

	// Use this for initialization
	void Awake () {
    if(instance == null){
      instance = this;
      DontDestroyOnLoad(gameObject);
      Initialize();
    }
    else{
      Destroy(gameObject);
    }
  }

  /// <summary>
  /// The store is initialized before the balance is read, because GetItemByItemId looks the item up
  /// in the store data that this initialization loads.
  /// </summary>
  void Initialize(){
    SoomlaStore.Initialize(new OnionStoreAssets());
    VirtualCurrency coin_new = (VirtualCurrency)StoreInfo.GetItemByItemId("currency_onion");
    instance.UpdateCurrency(coin_new.GetBalance());
    SoomlaStore.RestoreTransactions();
  }

  void Update(){
    if(!GameSceneLoader.Instance.getGameInProgress()){
      // currentFrame steps from 0 to 30 and the refresh runs on the frame it would go past 30, so
      // the balance is re-read once every 31 frames outside gameplay.
      if(currentFrame < 30){
        currentFrame++;
      }
      else{
        currentFrame = 0;
        VirtualCurrency coin_new = (VirtualCurrency)StoreInfo.GetItemByItemId("currency_onion");
        instance.UpdateCurrency(coin_new.GetBalance());
      }
    }
  }


  /// <summary>
  /// AddCurrency and SubtractCurrency change only the cached value, not the store, so the next
  /// refresh overwrites them with the store balance.
  /// </summary>
  public void AddCurrency(int valueToAdd){
    currencyAmount += valueToAdd;
  }

  public void SubtractCurrency(int valueToSubtract){
    currencyAmount -= valueToSubtract;
  }

  public void UpdateCurrency(int newCurrencyValue){
    currencyAmount = newCurrencyValue;
  }

  public void GiveOnions(int amount){
    StoreInventory.GiveItem("currency_onion", amount);
    VirtualCurrency coin_new = (VirtualCurrency)StoreInfo.GetItemByItemId("currency_onion");
    instance.UpdateCurrency(coin_new.GetBalance());
  }

  /// <summary>
  /// Any non-zero balance of the no-ads item returns true.
  /// </summary>
  public bool CheckIfRemoveAds(){
    if(StoreInventory.GetItemBalance(OnionStoreAssets.NO_ADS.ItemId) == 0){
      return false;
    }
    return true;
  }
}
