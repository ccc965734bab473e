/*
 * Describes the in-app catalogue to the store library: no currencies, packs or categories, and ten
 * goods, a no-ads item and levels 2 to 10. Each is a lifetime good bought once through the
 * platform market. The item ids given here are the strings MainMenuManager buys and checks
 * balances for.
 */
using Soomla;

using Soomla.Store;

public class StoreAssets : IStoreAssets {


	public int GetVersion() {
		return 0;
	}

	

	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{
			
		};
	}
	/// <summary>
	/// Arguments are name, description, item id and the market purchase; the item id is what
	/// StoreInventory calls use.
	/// </summary>
	public static VirtualGood NO_ADS = new LifetimeVG(
		"No Ads",
		"Remove Ads",
		"no_ads",
		new PurchaseWithMarket("com.alvinia.hookyworm.noads", 1.99)
		);
	public static VirtualGood Level2 = new LifetimeVG(
		"Level 2",
		string.Empty,
		"level2",
		new PurchaseWithMarket("com.alvinia.hookyworm.level2",1.99)
		);
	public static VirtualGood Level3 = new LifetimeVG(
		"Level 3",
		string.Empty,
		"level3",
		new PurchaseWithMarket("com.alvinia.hookyworm.level3",1.99)
		);
	public static VirtualGood Level4 = new LifetimeVG(
		"Level 4",
		string.Empty,
		"level4",
		new PurchaseWithMarket("com.alvinia.hookyworm.level4",1.99)
		);
	public static VirtualGood Level5 = new LifetimeVG(
		"Level 5",
		string.Empty,
		"level5",
		new PurchaseWithMarket("com.alvinia.hookyworm.level5",1.99)
		);
	public static VirtualGood Level6 = new LifetimeVG(
		"Level 6",
		string.Empty,
		"level6",
		new PurchaseWithMarket("com.alvinia.hookyworm.level6",1.99)
		);
	public static VirtualGood Level7 = new LifetimeVG(
		"Level 7",
		string.Empty,
		"level7",
		new PurchaseWithMarket("com.alvinia.hookyworm.level7",1.99)
		);
	public static VirtualGood Level8 = new LifetimeVG(
		"Level 8",
		string.Empty,
		"level8",
		new PurchaseWithMarket("com.alvinia.hookyworm.level8",1.99)
		);
	public static VirtualGood Level9 = new LifetimeVG(
		"Level 9",
		string.Empty,
		"level9",
		new PurchaseWithMarket("com.alvinia.hookyworm.level9",1.99)
		);
	public static VirtualGood Level10 = new LifetimeVG(
		"Level 10",
		string.Empty,
		"level10",
		new PurchaseWithMarket("com.alvinia.hookyworm.level10",1.99)
		);
	/// <summary>
	/// Builds a new array on each call from the static goods, which are created once for the type.
	/// </summary>
	public VirtualGood[] GetGoods() {
		return new VirtualGood[]{
			NO_ADS,
			Level2,
			Level3,
			Level4,
			Level5,
			Level6,
			Level7,
			Level8,
			Level9,
			Level10
		};
	}
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[]{
			
		};
	}
	
	
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{
			
		};
	}
}
