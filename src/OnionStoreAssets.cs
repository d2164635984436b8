using Soomla.Store;

/// <summary>
/// The store's items: the onion currency, the onion packs and the ad removal (both paid in the market), and
/// one good per buyable unit. Unit goods are given and charged by BuyOnionsButtons itself (GiveItem and
/// TakeItem of PurchaseUnitSlot.onionCost); their listed price is only what a BuyItem would take.
/// </summary>
public class OnionStoreAssets : IStoreAssets {

  public const string ONION_CURRENCY_ITEM_ID = "currency_onion";
  public const int UNIT_LIST_PRICE = 100;

  public static VirtualCurrency ONION_CURRENCY = new VirtualCurrency("Onions", "The game's currency", ONION_CURRENCY_ITEM_ID);

  public static VirtualCurrencyPack COIN100_PACK = OnionPack(100, 0.99);
  public static VirtualCurrencyPack COIN250_PACK = OnionPack(250, 1.99);
  public static VirtualCurrencyPack COIN500_PACK = OnionPack(500, 3.49);
  public static VirtualCurrencyPack COIN1000_PACK = OnionPack(1000, 5.99);

  public static VirtualGood NO_ADS = new VirtualGood("No Ads", "Removes the ads", "no_ads", new PurchaseWithMarket("no_ads", 1.99));

  public static VirtualGood UNIT_DEFENDER = UnitGood("Defender");
  public static VirtualGood UNIT_ROGUE = UnitGood("Rogue");
  public static VirtualGood UNIT_PYROMANCER = UnitGood("Pyromancer");
  public static VirtualGood UNIT_NECROMANCER = UnitGood("Necromancer");
  public static VirtualGood UNIT_ICEMAGE = UnitGood("IceMage");
  public static VirtualGood UNIT_PRIEST = UnitGood("Priest");
  public static VirtualGood UNIT_LANCER = UnitGood("Lancer");
  public static VirtualGood UNIT_SKELETON = UnitGood("Skeleton");
  public static VirtualGood UNIT_NINJA = UnitGood("Ninja");
  public static VirtualGood UNIT_MADBOMBER = UnitGood("MadBomber");
  public static VirtualGood UNIT_DEMON = UnitGood("Demon");
  public static VirtualGood UNIT_PIKEMAN = UnitGood("Pikeman");
  public static VirtualGood UNIT_ELITEARCHER = UnitGood("EliteArcher");
  public static VirtualGood UNIT_AXEMAN = UnitGood("Axeman");
  public static VirtualGood UNIT_ASSASSIN = UnitGood("Assassin");

  public VirtualCurrency[] GetCurrencies(){
    return new VirtualCurrency[] { ONION_CURRENCY };
  }

  public VirtualCurrencyPack[] GetCurrencyPacks(){
    return new VirtualCurrencyPack[] { COIN100_PACK, COIN250_PACK, COIN500_PACK, COIN1000_PACK };
  }

  public VirtualGood[] GetGoods(){
    return new VirtualGood[] {
      NO_ADS,
      UNIT_DEFENDER, UNIT_ROGUE, UNIT_PYROMANCER, UNIT_NECROMANCER, UNIT_ICEMAGE,
      UNIT_PRIEST, UNIT_LANCER, UNIT_SKELETON, UNIT_NINJA, UNIT_MADBOMBER,
      UNIT_DEMON, UNIT_PIKEMAN, UNIT_ELITEARCHER, UNIT_AXEMAN, UNIT_ASSASSIN
    };
  }

  // A pack of onions paid in the market, item id "onion_" + amount.
  private static VirtualCurrencyPack OnionPack(int amount, double price){
    string itemId = "onion_" + amount;
    return new VirtualCurrencyPack(amount + " Onions", "A pack of " + amount + " onions", itemId, amount,
      ONION_CURRENCY_ITEM_ID, new PurchaseWithMarket(itemId, price));
  }

  // The good that marks a unit as owned, item id "unit_" + the lower-case unit name.
  private static VirtualGood UnitGood(string unitName){
    return new VirtualGood(unitName, "The " + unitName + " unit", "unit_" + unitName.ToLower(),
      new PurchaseWithVirtualItem(ONION_CURRENCY_ITEM_ID, UNIT_LIST_PRICE));
  }
}
