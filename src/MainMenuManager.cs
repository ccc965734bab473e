/*
 * Drives the main menu. On start it sets up the in-app store if needed, then unlocks level entries
 * and hides the no-ads button according to owned item balances. Buy requests go to the store by
 * item id, and the market-purchase handler applies the same unlock to the one item just bought, so
 * the menu updates without a restart. Item ids follow the pattern levelN, which maps to
 * levelsList[N-2], and the play button fades out the logo and buttons before showing level
 * selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Soomla.Store;
public class MainMenuManager : MonoBehaviour {
	
	public GameObject levelSelection;
	public GameObject Logo;
	public GameObject Buttons;
	public GameObject noADsButton;
	/// <summary>
	/// Needs at least nine entries in level order: index 0 is level 2 and index 8 is level 10; with
	/// fewer, an owned or bought higher level raises an out-of-range error.
	/// </summary>
	public List<LevelSelectionLocker> levelsList=new List<LevelSelectionLocker> ();
	void Start () {
		if (!SoomlaStore.Initialized) {
						SoomlaStore.Initialize(new StoreAssets());	
				}
		// Runs right after Initialize, so balances are read from the store that was just set up.
		storeInitialized ();
	}
	public void NoADs()
	{
		StoreInventory.BuyItem ("no_ads");

	}
	/// <summary>
	/// Builds the item id from the number, so purchaseLevel(3) buys "level3"; the id must match one
	/// declared in StoreAssets.
	/// </summary>
	public void purchaseLevel(int level)
	{
		StoreInventory.BuyItem ("level"+level);
	}
	private void storeInitialized()
	{


		// A balance above zero means owned: hide the lock, show the label and enable the collider
		// so the entry can be tapped.
		if (StoreInventory.GetItemBalance ("level2") > 0) {

			levelsList[0].lockObject.SetActive(false);
			levelsList[0].levelLabel.SetActive(true);
			levelsList[0].collider.enabled=true;
			Debug.Log("here");
				}
		if (StoreInventory.GetItemBalance ("level3") > 0) {
			levelsList[1].lockObject.SetActive(false);
			levelsList[1].levelLabel.SetActive(true);
			levelsList[1].collider.enabled=true;
		}
		if (StoreInventory.GetItemBalance ("level4") > 0) {
			levelsList[2].lockObject.SetActive(false);
			levelsList[2].levelLabel.SetActive(true);
			levelsList[2].collider.enabled=true;
		}
		if (StoreInventory.GetItemBalance ("level5") > 0) {
			levelsList[3].lockObject.SetActive(false);
			levelsList[3].levelLabel.SetActive(true);
			levelsList[3].collider.enabled=true;
		}
		if (StoreInventory.GetItemBalance ("level6") > 0) {
			levelsList[4].lockObject.SetActive(false);
			levelsList[4].levelLabel.SetActive(true);
			levelsList[4].collider.enabled=true;
		}
		if (StoreInventory.GetItemBalance ("level7") > 0) {
			levelsList[5].lockObject.SetActive(false);
			levelsList[5].levelLabel.SetActive(true);
			levelsList[5].collider.enabled=true;
		}
		if (StoreInventory.GetItemBalance ("level8") > 0) {
			levelsList[6].lockObject.SetActive(false);
			levelsList[6].levelLabel.SetActive(true);
			levelsList[6].collider.enabled=true;
		}
		if (StoreInventory.GetItemBalance ("level9") > 0) {
			levelsList[7].lockObject.SetActive(false);
			levelsList[7].levelLabel.SetActive(true);
			levelsList[7].collider.enabled=true;
		}
		if (StoreInventory.GetItemBalance ("level10") > 0) {
			levelsList[8].lockObject.SetActive(false);
			levelsList[8].levelLabel.SetActive(true);
			levelsList[8].collider.enabled=true;
		}
		if (StoreInfo.GetItemByItemId ("no_ads").GetBalance () > 0) {
			noADsButton.SetActive(false);
				}
	}

	// Update is called once per frame
	void Update () {
	
	}
	void onItemPurchased(PurchasableVirtualItem pvi, string payload)
	{
			
	}
	/// <summary>
	/// Subscribes while enabled; OnDisable removes the same handlers, so a disabled or destroyed
	/// menu stops receiving store events.
	/// </summary>
	void OnEnable()
	{
		StoreEvents.OnItemPurchased += onItemPurchased;
		StoreEvents.OnMarketPurchase += onMarketPurchase;
		
	}
	/// <summary>
	/// Called for each completed market purchase; only the item bought is unlocked, e.g. "level5"
	/// unlocks levelsList[3], and ids not listed are ignored.
	/// </summary>
	public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {


		if (pvi.ItemId == "no_ads") {
						noADsButton.SetActive(false);
				}
		else if (pvi.ItemId == "level2") {
			levelsList[0].lockObject.SetActive(false);
			levelsList[0].levelLabel.SetActive(true);
			levelsList[0].collider.enabled=true;
				} else if (pvi.ItemId == "level3") {
			levelsList[1].lockObject.SetActive(false);
			levelsList[1].levelLabel.SetActive(true);
			levelsList[1].collider.enabled=true;
				} else if (pvi.ItemId == "level4") {
			levelsList[2].lockObject.SetActive(false);
			levelsList[2].levelLabel.SetActive(true);
			levelsList[2].collider.enabled=true;
				} else if (pvi.ItemId == "level5") {
					levelsList[3].lockObject.SetActive(false);
					levelsList[3].levelLabel.SetActive(true);
					levelsList[3].collider.enabled=true;
				} else if (pvi.ItemId == "level6") {
					levelsList[4].lockObject.SetActive(false);
					levelsList[4].levelLabel.SetActive(true);
					levelsList[4].collider.enabled=true;
				} else if (pvi.ItemId == "level7") {
					levelsList[5].lockObject.SetActive(false);
					levelsList[5].levelLabel.SetActive(true);
					levelsList[5].collider.enabled=true;
				} else if (pvi.ItemId == "level8") {
					levelsList[6].lockObject.SetActive(false);
					levelsList[6].levelLabel.SetActive(true);
					levelsList[6].collider.enabled=true;
				} else if (pvi.ItemId == "level9") {
					levelsList[7].lockObject.SetActive(false);
					levelsList[7].levelLabel.SetActive(true);
					levelsList[7].collider.enabled=true;
				} else if (pvi.ItemId == "level10") {
					levelsList[8].lockObject.SetActive(false);
					levelsList[8].levelLabel.SetActive(true);
					levelsList[8].collider.enabled=true;
				}

	}
	void OnDisable() {
	    StoreEvents.OnItemPurchased -= onItemPurchased;
		StoreEvents.OnMarketPurchase -= onMarketPurchase;
	}
	public void loadLevel(int level)
	{
		// The int is a scene build index, as Application.LoadLevel treats it.
		Application.LoadLevel (level);
	}
	public void playButton()
	{
		StartCoroutine (playButtonDelay ());
	}
	/// <summary>
	/// Starts the logo and button fades, waits 0.2 seconds, then activates the level selection
	/// before starting its own fade-in.
	/// </summary>
	IEnumerator playButtonDelay()
	{		
		Logo.GetComponent<TweenAlpha> ().PlayForward ();
		Buttons.GetComponent<TweenAlpha> ().PlayForward ();
		yield return new WaitForSeconds (0.2f);
		levelSelection.SetActive (true);
		levelSelection.GetComponent<TweenAlpha>().PlayForward();
	}
}
